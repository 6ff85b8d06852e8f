/*
 * Checks the main window and the settings class against copies of the sample database and saved
 * registry settings. Each window test first writes the last-used folder setting and then builds
 * frmMain, because the form reads that setting while it is constructed and fills its status strip
 * at once. The helpers reach controls by their designer names through Controls.Find, and reach
 * private handlers through reflection, so renaming a control or handler breaks these tests rather
 * than the build. The settings test also writes workplace folders under HKEY_LOCAL_MACHINE, which
 * needs rights to write there.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DoctorSupportCenter.Tests
{
    /// <summary>The program's registry settings are shared: these tests run one at a time.</summary>
    [Collection("registry")]
    public class MainWindowTests
    {
        /// <summary>
        /// Controls.Find searches all nested controls. A missing strip makes the [0] index throw,
        /// and a missing item name makes Items[name] null, so the test fails at once instead of
        /// comparing text.
        /// </summary>
        private static string StatusText(frmMain f, string name)
        {
            var ss = (StatusStrip)f.Controls.Find("ssMainStript", true)[0];
            return ss.Items[name].Text;
        }

        [Fact]
        public void Start_ShowsPathClientIdAndExpiryOfTheLastUsedFolder()
        {
            string folder = Sample.NewFolder();
            clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, folder);
            using (var f = new frmMain())
            {
                // The path is the folder joined to the fixed file name doctorwn.mdb with a
                // backslash, so a folder setting with no trailing separator still gives exactly
                // one separator.
                Assert.Equal(folder + @"\doctorwn.mdb", StatusText(f, "tssPathToMDB"));
                Assert.Equal("12345", StatusText(f, "tssClientID"));
                Assert.Equal("31/12/2027", StatusText(f, "tssExpireData"));
            }
        }

        [Fact]
        public void Start_ExpiryOfAnotherLengthIsBlank()
        {
            string folder = Sample.NewFolder();
            var conn = new syteTor.velsaRix.clsVelsaRix();
            conn.Init(folder + @"\doctorwn.mdb", "", "", syteTor.velsaRix.enmDWCTypeDB.edwctdb_Access);
            var prm = new syteTor.velsaRix.clsDWParameters();
            // The question marks are filled by position, so @value must be added before @type. The
            // seven-character value replaces the licence row of type 3.
            prm.Add("@value", "2027123");
            prm.Add("@type", 3, false, false, System.Data.DbType.Int32);
            // A result of 1 proves that exactly one licence row of that type exists, so the form
            // below reads the changed value.
            Assert.Equal(1, conn.Execute("UPDATE HAG_T_LICENSE SET LIC_VALUE = ? WHERE LIC_TYPE = ?", prm));
            clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, folder);
            using (var f = new frmMain())
            {
                Assert.Equal("12345", StatusText(f, "tssClientID"));
                // The client ID still shows while the expiry turns blank, so the expiry depends
                // only on the changed row.
                Assert.Equal("", StatusText(f, "tssExpireData"));
            }
        }

        [Fact]
        public void Start_EmptySettingFallsBackToDefaultFolderAndSavesIt()
        {
            // An empty setting makes the form fall back to c:\doctorwn, and it writes that folder
            // back to the setting. The last assertion runs after the form is disposed, so the
            // setting must already be saved by then.
            clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, "");
            using (var f = new frmMain())
            {
                Assert.Equal(@"c:\doctorwn\doctorwn.mdb", StatusText(f, "tssPathToMDB"));
                Assert.Equal("", StatusText(f, "tssClientID"));
            }
            Assert.Equal(@"c:\doctorwn", clsSettings.GetValue(clsSettings.enmValue.LastUsedDoctorPath));
        }

        [Fact]
        public void Hover_TurnsTheTileLabelBlueThenWhite_AndEachLabelStandsUnderItsPicture()
        {
            clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, Sample.NewFolder());
            using (var f = new frmMain())
            {
                Control pic = f.Controls.Find("picRepairDB", true)[0];
                Control lbl = f.Controls.Find("lblRepairDB", true)[0];
                // Both handlers take the picture as sender. The form must find the matching label
                // from the picture, and it does not need the label itself.
                typeof(frmMain).GetMethod("MouseEnterOnItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { pic, EventArgs.Empty });
                Assert.Equal(System.Drawing.Color.Blue, lbl.ForeColor);
                typeof(frmMain).GetMethod("MouseLeaveOnItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { pic, EventArgs.Empty });
                Assert.Equal(System.Drawing.Color.White, lbl.ForeColor);
                foreach (string row in new[] { "tlpRow1", "tlpRow2" })
                {
                    var tlp = (TableLayoutPanel)f.Controls.Find(row, true)[0];
                    foreach (Control tile in tlp.Controls.OfType<PictureBox>())
                        Assert.Equal(tlp.GetPositionFromControl(tile).Column, tlp.GetPositionFromControl(f.Controls.Find("lbl" + tile.Name.Substring(3), true)[0]).Column);
                }
            }
        }

        [Fact]
        public void MsgBox_ReturnsTheIndexOfTheClickedButton()
        {
            using (var box = new frmMsgBox())
            {
                // The handler clicks btn1 as soon as the dialog appears, so the modal ShowMsgBox
                // call returns without a user, and clicking btn1 must give 1.
                box.Shown += (s, e) => ((Button)box.Controls.Find("btn1", true)[0]).PerformClick();
                Assert.Equal(1, box.ShowMsgBox("?", new[] { "אישור", "ביטול" }));
            }
        }
    }

    [Collection("registry")]
    public class SettingsTests
    {
        [Fact]
        public void FillDoctorInstances_KeepsEachFolderWithDatabaseOnce_AndSaveGivesThemBack()
        {
            string saved = Sample.NewFolder(), workplace = Sample.NewFolder(), last = Sample.NewFolder();
            string empty = Sample.NewEmptyFolder();
            // The list holds one folder twice, once with a trailing double backslash, plus a
            // folder with no database in it.
            clsSettings.SetValue(clsSettings.enmValue.AllDoctorPaths, new[] { saved, saved + @"\\", empty, last });
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn", "NumInstanses", 2);
            // The workplace folder is stored with a trailing backslash. Workplace 0001 has an
            // empty folder, and NumInstanses says two workplaces should be read.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn\WorkPlaces\0000", "Folder", workplace + @"\");
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn\WorkPlaces\0001", "Folder", "");
            clsSettings.SetValue(clsSettings.enmValue.LastUsedDoctorPath, last);

            var settings = new clsSettings();
            var cmb = new ComboBox();
            settings.FillDoctorInstances(cmb);

            // The expected list shows the rules the fill must keep: the duplicate folder, the
            // folder without a database and the empty workplace are all dropped, and the workplace
            // loses its trailing backslash. Saved folders come before the workplace, and a fixed
            // entry comes last.
            Assert.Equal(new[] { saved, last, workplace, "<בחר ...>" }, cmb.Items.Cast<string>().ToArray());
            Assert.Equal(last, cmb.SelectedItem);

            settings.SaveDoctorPaths(workplace);
            // Saving gives back the folders only, without the fixed last entry, and it makes the
            // given folder the last-used one.
            Assert.Equal(new[] { saved, last, workplace }, (string[])clsSettings.GetValue(clsSettings.enmValue.AllDoctorPaths));
            Assert.Equal(workplace, clsSettings.GetValue(clsSettings.enmValue.LastUsedDoctorPath));
        }
    }
}
