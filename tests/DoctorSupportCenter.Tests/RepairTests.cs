/*
 * Tests how the database tools repair and compact an Access file and how a connection opens a
 * linked Access database, each on its own copy of the sample. The repair tests look at the folder
 * afterwards, because a repair must leave neither a second file nor a changed original when it
 * fails.
 */
using System;
using System.Data;
using System.IO;
using syteTor.velsaRix;
using Xunit;

namespace DoctorSupportCenter.Tests
{
    public class RepairTests
    {
        [Fact]
        public void RepairAndCompactDB_CompactsInPlaceAndLeavesNoTempFile()
        {
            string folder = Sample.NewFolder();
            string mdb = folder + @"\doctorwn.mdb";
            string msg = "";
            // The message filled through ref is passed to Assert.True, so a failed repair shows
            // the tool's own reason.
            Assert.True(new clsAccessDBTools(mdb).RepairAndCompactDB(ref msg), msg);

            // Exactly one file must remain, so any working copy the compaction makes must be
            // renamed back over or deleted.
            Assert.Equal(new[] { Path.Combine(folder, "doctorwn.mdb") }, Directory.GetFiles(folder));
            var conn = new clsVelsaRix();
            conn.Init(mdb, "", "", enmDWCTypeDB.edwctdb_Access);
            // The compacted file must still open and hold the sample's three clinic rows.
            Assert.Equal(3, clsVelsaRix.ConvertToInt(conn.ExecuteScalar("SELECT COUNT(*) FROM HAG_T_CLINIC")));
        }

        [Fact]
        public void RepairAndCompactDB_MissingFileIsReportedAsOpen()
        {
            // The folder "none" does not exist. The expected message shows that a missing file
            // gets the same "File is open :" text as a locked one, followed by the full path.
            string mdb = Path.Combine(Sample.NewEmptyFolder(), "none", "doctorwn.mdb");
            string msg = "";
            Assert.False(new clsAccessDBTools(mdb).RepairAndCompactDB(ref msg));
            Assert.Equal("File is open :" + mdb, msg);
        }

        [Fact]
        public void RepairAndCompactDB_CorruptDatabaseFailsAndStaysAtItsPath()
        {
            string folder = Sample.NewEmptyFolder();
            string mdb = Path.Combine(folder, "doctorwn.mdb");
            File.WriteAllText(mdb, "not a database");
            string msg = "";
            Assert.False(new clsAccessDBTools(mdb).RepairAndCompactDB(ref msg));
            Assert.Equal(new[] { mdb }, Directory.GetFiles(folder));
            // A failed repair must leave the bad file at its path with its bytes untouched.
            Assert.Equal("not a database", File.ReadAllText(mdb));
        }

        [Fact]
        public void LinkedAccess_ReadsTheLinkedDatabase()
        {
            string front = Sample.NewMdb(), back = Sample.NewMdb();
            var backConn = new clsVelsaRix();
            backConn.Init(back, "", "", enmDWCTypeDB.edwctdb_Access);
            var name = new clsDWParameters();
            name.Add("@name", "linked");
            name.Add("@num", 1, false, false, DbType.Int32);
            Assert.Equal(1, backConn.Execute("UPDATE HAG_T_CLINIC SET CLINIC_NAME = ? WHERE CLINIC_NUM = ?", name));

            var frontConn = new clsVelsaRix();
            frontConn.Init(front, "", "", enmDWCTypeDB.edwctdb_Access);
            // A table create gives 0 rows affected, which tells it apart from a failure, where
            // Execute gives -1.
            Assert.Equal(0, frontConn.Execute("CREATE TABLE MSysObjects (Name TEXT, Connect TEXT)"));
            var prm = new clsDWParameters();
            // The Connect value ";DATABASE=" followed by a path is what the linked mode must read
            // to find the back-end file. Here that value is written by hand into a plain
            // MSysObjects table.
            prm.Add("@connect", ";DATABASE=" + back);
            Assert.Equal(1, frontConn.Execute("INSERT INTO MSysObjects VALUES ('HAG_T_CLINIC', ?)", prm));

            var linked = new clsVelsaRix();
            // In linked mode, Init must follow the HAG_T_CLINIC row of MSysObjects to the
            // back-end. It then reports plain Access as its real type, and it reads the name
            // changed there rather than the front copy's own.
            Assert.True(linked.Init(front, "", "", enmDWCTypeDB.edwctdb_LinkedAccess));
            Assert.Equal(enmDWCTypeDB.edwctdb_Access, linked.GetRealTypeDB());
            Assert.Equal("linked", clsVelsaRix.LookUP(linked, "HAG_T_CLINIC", "CLINIC_NUM = 1", "CLINIC_NAME"));
        }
    }
}
