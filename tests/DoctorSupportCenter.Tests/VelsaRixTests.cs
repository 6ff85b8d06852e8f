/*
 * Tests the data layer: parameterised commands, transactions, user parameters and error results on
 * copies of the Access sample, then connection-string recognition, SQL Server parameter filling,
 * batch splitting and the licence reader. Execute gives the number of rows affected, 0 for a table
 * create and -1 on failure. Queries give null on failure, with the reason kept in GetLastError.
 * Every test opens its own sample copy, so the rows it changes are seen by no other test.
 */
using System;
using System.Data;
using System.IO;
using syteTor.velsaRix;
using Xunit;

namespace DoctorSupportCenter.Tests
{
    public class VelsaRixAccessTests
    {
        /// <summary>
        /// Init must succeed on a fresh copy, so a missing sample database stops the test here.
        /// </summary>
        private static clsVelsaRix OpenSample()
        {
            var conn = new clsVelsaRix();
            Assert.True(conn.Init(Sample.NewMdb(), "", "", enmDWCTypeDB.edwctdb_Access));
            return conn;
        }

        [Fact]
        public void Execute_InsertWithParameters_ThenExecuteScalarCounts()
        {
            using (var conn = OpenSample())
            {
                var prm = new clsDWParameters();
                // Strings are added with just a name and value, while numbers use the overload
                // with two flags and a DbType. Adding in order matches the positional question
                // marks.
                prm.Add("@num", 10, false, false, DbType.Int32);
                prm.Add("@name", "מרפאה חדשה");
                prm.Add("@tel", "02-1234567");
                Assert.Equal(1, conn.Execute("INSERT INTO HAG_T_CLINIC (CLINIC_NUM, CLINIC_NAME, Tel1, CLINIC_STATUS) VALUES (?, ?, ?, 0)", prm));

                // The sample's three clinics plus the inserted one give 4.
                Assert.Equal(4, clsVelsaRix.ConvertToInt(conn.ExecuteScalar("SELECT COUNT(*) FROM HAG_T_CLINIC")));
                Assert.Equal("מרפאה חדשה", clsVelsaRix.LookUP(conn, "HAG_T_CLINIC", "CLINIC_NUM = 10", "CLINIC_NAME"));
            }
        }

        [Fact]
        public void RolledBackTransaction_LeavesNoRow()
        {
            using (var conn = OpenSample())
            {
                // The connection is opened explicitly before the transaction starts, and it is
                // closed explicitly at the end, so the insert and lookup run on that same open
                // connection.
                Assert.True(conn.Open());
                Assert.True(conn.BeginTransaction());
                var prm = new clsDWParameters();
                prm.Add("@num", 20, false, false, DbType.Int32);
                prm.Add("@name", "x");
                prm.Add("@tel", "1");
                Assert.Equal(1, conn.Execute("INSERT INTO HAG_T_CLINIC (CLINIC_NUM, CLINIC_NAME, Tel1, CLINIC_STATUS) VALUES (?, ?, ?, 0)", prm));
                Assert.True(conn.RollbackTransaction());
                Assert.False(conn.InTransaction());
                // LookUP gives an empty string when no row matches, so an empty result proves the
                // rollback removed the row.
                Assert.Equal("", clsVelsaRix.LookUP(conn, "HAG_T_CLINIC", "CLINIC_NUM = 20", "CLINIC_NUM"));
                conn.Close();
            }
        }

        [Fact]
        public void CommitOnALostConnection_ReportsFailure()
        {
            using (var conn = OpenSample())
            {
                Assert.True(conn.Open());
                Assert.True(conn.BeginTransaction());
                // Exactly one sample clinic has status 1, so this deletes one row.
                Assert.Equal(1, conn.Execute("DELETE FROM HAG_T_CLINIC WHERE CLINIC_STATUS = 1"));
                // Closing the inner connection under the open transaction makes the commit fail.
                // InTransaction must still be cleared, so the object does not stay stuck in a
                // transaction.
                conn.GetDBConnection().Close();
                Assert.False(conn.CommitTransaction());
                Assert.False(conn.InTransaction());
            }
        }

        [Fact]
        public void SetUserParameter_InsertsThenUpdatesTheNamedValue()
        {
            using (var conn = OpenSample())
            {
                // The sample has no UserParameters table, so it is created here with the three
                // columns the helpers use.
                Assert.Equal(0, conn.Execute("CREATE TABLE UserParameters (UserID INTEGER, ParamName TEXT, ParamValue TEXT)"));
                Assert.True(clsVelsaRix.SetUserParameter(conn, 7, "Printer", "HP"));
                Assert.Equal("HP", clsVelsaRix.GetUserParameter(conn, 7, "Printer"));
                Assert.True(clsVelsaRix.SetUserParameter(conn, 7, "Printer", "Canon"));
                Assert.Equal("Canon", clsVelsaRix.GetUserParameter(conn, 7, "Printer"));
                // The second set must update the row for user 7 and name "Printer", not add one,
                // so the count stays 1.
                Assert.Equal(1, clsVelsaRix.ConvertToInt(conn.ExecuteScalar("SELECT COUNT(*) FROM UserParameters")));
            }
        }

        [Fact]
        public void FailedQuery_ReturnsNullAndKeepsLastError()
        {
            using (var conn = OpenSample())
            {
                Assert.Null(conn.GetDataSet("SELECT * FROM NO_SUCH_TABLE", "a"));
                Assert.NotEqual("", conn.GetLastError());
                // A failed command gives -1, which differs from the 0 of a command that affects no
                // rows.
                Assert.Equal(-1, conn.Execute("DELETE FROM NO_SUCH_TABLE"));
            }
        }
    }

    public class ConnectionRecognitionTests
    {
        [Fact]
        public void SqlServerStringWithUserAndPassword_KeepsThem()
        {
            string outCs = "";
            enmDWCTypeDB outType = enmDWCTypeDB.edwctdb_none;
            // Each key is renamed: Server to Data Source, Database to DataBase, UID to User Id and
            // PWD to Password. The timeout of 30 is appended as CONNECTION TIMEOUT=30.
            Assert.True(clsConnHelpfulFuncs.TryToRecognizeConnectionData("Server=db1;Database=clinic;UID=doc;PWD=secret", "", "", enmDWCTypeDB.edwctdb_MSSQL, 30, ref outCs, ref outType));
            Assert.Equal(enmDWCTypeDB.edwctdb_MSSQL, outType);
            Assert.Equal("Data Source=db1;DataBase=clinic;User Id=doc;Password=secret;CONNECTION TIMEOUT=30", outCs);
            // Integrated Security=False is dropped when a user and password are given, so the
            // result is the same as above.
            Assert.True(clsConnHelpfulFuncs.TryToRecognizeConnectionData("Server=db1;Database=clinic;UID=doc;PWD=secret;Integrated Security=False", "", "", enmDWCTypeDB.edwctdb_MSSQL, 30, ref outCs, ref outType));
            Assert.Equal("Data Source=db1;DataBase=clinic;User Id=doc;Password=secret;CONNECTION TIMEOUT=30", outCs);
        }

        [Fact]
        public void SqlServerStringWithoutCredentials_UsesIntegratedSecurity()
        {
            string outCs = "";
            enmDWCTypeDB outType = enmDWCTypeDB.edwctdb_none;
            Assert.True(clsConnHelpfulFuncs.TryToRecognizeConnectionData("Data Source=db1;Initial Catalog=clinic", "", "", enmDWCTypeDB.edwctdb_MSSQL, -1, ref outCs, ref outType));
            // Initial Catalog also becomes DataBase, and with no credentials Integrated
            // Security=SSPI is added. A timeout of -1 leaves the value after CONNECTION TIMEOUT=
            // empty.
            Assert.Equal("Data Source=db1;DataBase=clinic;Integrated Security=SSPI;CONNECTION TIMEOUT=", outCs);
        }

        [Fact]
        public void PathWithoutSemicolon_IsAccess()
        {
            string outCs = "";
            enmDWCTypeDB outType = enmDWCTypeDB.edwctdb_none;
            // A string with no semicolon is taken as an Access file path and kept unchanged.
            Assert.True(clsConnHelpfulFuncs.TryToRecognizeConnectionData(@"c:\doctorwn\doctorwn.mdb", "", "", enmDWCTypeDB.edwctdb_Access, -1, ref outCs, ref outType));
            Assert.Equal(enmDWCTypeDB.edwctdb_Access, outType);
            Assert.Equal(@"c:\doctorwn\doctorwn.mdb", outCs);
        }

        [Fact]
        public void MSSQLFillParams_MinDateBecomes1753AndMillisecondsDrop()
        {
            var conn = new clsMSSQLConnection();
            // Init succeeds with an unreachable server, so it only stores the string and does not
            // connect.
            Assert.True(conn.Init("Data Source=nowhere;DataBase=x;Integrated Security=SSPI"));
            var cmd = conn.GetNewCommand("select 1");
            var prm = new clsDWParameters();
            prm.Add("@d1", DateTime.MinValue);
            prm.Add("@d2", new DateTime(2020, 5, 6, 7, 8, 9, 123));
            conn.FillParams(cmd, prm.m_Params);
            // DateTime.MinValue is below SQL Server's datetime range, which starts in 1753, so it
            // becomes 1 January 1753 at 12:00.
            Assert.Equal(new DateTime(1753, 1, 1, 12, 0, 0), cmd.Parameters["@d1"].Value);
            // The 123 milliseconds are dropped and the seconds are kept.
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), cmd.Parameters["@d2"].Value);
        }

        [Fact]
        public void ParseBatch_SplitsOnGo()
        {
            // A line holding GO splits the batch. The first part ends before the line break, and
            // the second keeps its leading line break.
            Assert.Equal(new[] { "select 1", "\r\nselect 2" }, clsVelsaRix.ParseBatch("select 1\r\nGO\r\nselect 2"));
        }
    }

    public class LicenseTests
    {
        [Fact]
        public void DWLicense_ReturnsStoredFieldAndEmptyPastTheList()
        {
            var lic = new syteTor.DWLicense();
            string mdb = Sample.NewMdb();
            // Field 2 of the stored licence data is the client ID "12345". An index past the list,
            // such as 150, gives an empty string rather than an error.
            Assert.Equal("12345", lic.GetLicenseData(mdb, (int)enmDWCTypeDB.edwctdb_Access, 2));
            Assert.Equal("", lic.GetLicenseData(mdb, (int)enmDWCTypeDB.edwctdb_Access, 150));
        }

        [Fact]
        public void GetAllLicenseData_UnreadableDatabaseGivesNull()
        {
            string mdb = Path.Combine(Sample.NewEmptyFolder(), "doctorwn.mdb");
            Assert.Null(new dwLicenceInfo.clsDWLicenseInfo().GetAllLicenseData(mdb));
            // A missing database gives null, and the attempt to read it must not create the file.
            Assert.False(File.Exists(mdb));
        }
    }
}
