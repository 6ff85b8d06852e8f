/*
 * Tests sending and listing service calls against the in-memory support-centre server under stubs.
 * The fixture starts that server once for the ServiceCallTests class at the address in App.config,
 * and frmSendServiceCall and frmOpenServicesCalls post to it and read from it there. Calls stay in
 * the server's memory for the whole class, so each test marks its calls with a contact name made
 * unique by a GUID. The clinic query and the call parser are also checked on their own.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DoctorSupportCenter.Tests
{
    /// <summary>Runs the support-centre stand-in at the address of the tests' App.config.</summary>
    public class SupportCenterFixture : IDisposable
    {
        private readonly Process m_Process;

        public SupportCenterFixture()
        {
            // This is the Release net48 build of the server, started through mono, so it must be
            // built before the tests run.
            string exe = Path.Combine(Sample.Root, "stubs", "SupportCenter", "bin", "Release", "net48", "SupportCenter.exe");
            m_Process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + ConfigurationManager.AppSettings["SupportCenterUrl"]) { UseShellExecute = false, RedirectStandardOutput = true });
            // The server prints one line once its listener has started. Reading that line blocks
            // the fixture until requests can be accepted, so no test posts too early.
            m_Process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Kill is needed because the server loops forever, and WaitForExit makes sure the port
            // is free before the next test class runs.
            m_Process.Kill();
            m_Process.WaitForExit();
        }
    }

    [Collection("registry")]
    public class ServiceCallTests : IClassFixture<SupportCenterFixture>
    {
        private static List<clsClinic> Clinics()
        {
            return new List<clsClinic> { new clsClinic(1, "מרפאת הרצל", "03-5551234"), new clsClinic(2, "מרפאת הגפן", "04-8765432") };
        }

        private static frmSendServiceCall NewCall(string contact, string desc, int clinicIndex)
        {
            var f = new frmSendServiceCall();
            // The client ID "12345" is the one the sample licence gives. The server keeps calls
            // per client ID, and LoadCalls reads with this same ID.
            f.Init("12345", Clinics());
            ((ComboBox)f.Controls.Find("cmbClinics", true)[0]).SelectedIndex = clinicIndex;
            f.Controls.Find("txtContact", true)[0].Text = contact;
            f.Controls.Find("txtDesc", true)[0].Text = desc;
            return f;
        }

        private static List<clsClientCall> LoadCalls()
        {
            string msg = "";
            // The form gets two separate copies of the sample, one as its database path and one
            // for the licence reader. Both give the same client ID.
            var f = new frmOpenServicesCalls(Sample.NewMdb(), new clsLicenceData(Sample.NewMdb()));
            return f.LoadCalls(ref msg);
        }

        [Fact]
        public void SentCall_IsListedWithContactClinicAndDescription_AndItsClinicIsPreselectedNextTime()
        {
            string contact = "Dana " + Guid.NewGuid().ToString("N");
            string msg = "";
            // On success, msg holds the number in the queue that the server answered, so it must
            // parse as a positive integer.
            Assert.True(NewCall(contact, "printer, scanner\r\nsince morning", 1).SendCall(ref msg), msg);
            Assert.True(int.Parse(msg) > 0);

            clsClientCall call = LoadCalls().Single(c => c.ContactName == contact);
            Assert.Equal("מרפאת הגפן", call.ClinicName);
            // The line break becomes a space while the comma stays, which the parsing shown in
            // ClientCall_SplitsContactClinicAndDropsThePhone allows, since only the first three
            // commas separate fields.
            Assert.Equal("printer, scanner since morning", call.Desc);
            Assert.Equal(msg, call.NumberInQueue);

            var next = new frmSendServiceCall();
            next.Init("12345", Clinics());
            // A new form must preselect the clinic used last, index 1 here, and show its phone. So
            // the choice outlives the first form, and the class belongs to the registry
            // collection.
            Assert.Equal("04-8765432", next.Controls.Find("txtPhone", true)[0].Text);
        }

        [Fact]
        public void EmptyDescriptionOrBadPhone_IsRefusedWithoutSending()
        {
            string contact = "Avi " + Guid.NewGuid().ToString("N");
            string msg = "";
            // A description of spaces alone is refused with a reason, and it is not sent.
            Assert.False(NewCall(contact, "  ", 0).SendCall(ref msg));
            Assert.NotEqual("", msg);

            var badPhone = NewCall(contact, "no network", 0);
            // The phone is changed after NewCall, so the description is valid and the letter in
            // the phone is the only reason to refuse.
            badPhone.Controls.Find("txtPhone", true)[0].Text = "03-555x";
            Assert.False(badPhone.SendCall(ref msg));
            Assert.DoesNotContain(LoadCalls(), c => c.ContactName == contact);
        }

        [Fact]
        public void ClinicQuery_LoadsOnlyActiveClinics()
        {
            var conn = new syteTor.velsaRix.clsVelsaRix();
            conn.Init(Sample.NewMdb(), "", "", syteTor.velsaRix.enmDWCTypeDB.edwctdb_Access);
            var sc = new clsSendServiceCall();
            // FillClinics is private and keeps its result in the private m_Clinics field, so both
            // are reached by name through reflection.
            typeof(clsSendServiceCall).GetMethod("FillClinics", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sc, new object[] { conn });
            var clinics = (List<clsClinic>)typeof(clsSendServiceCall).GetField("m_Clinics", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sc);
            // The sample holds three clinics, and only IDs 1 and 2 are active.
            Assert.Equal(new[] { 1, 2 }, clinics.Select(c => c.ID).OrderBy(i => i).ToArray());
            Assert.Contains(clinics, c => c.Name == "מרפאת הרצל" && c.Phone == "03-5551234");
        }

        [Fact]
        public void ClientCall_SplitsContactClinicAndDropsThePhone()
        {
            // The text "A,B,C,d,e" splits at its first three commas into contact A, clinic B and
            // phone C. The phone is not kept, and the rest, "d,e", stays whole as the description.
            var call = new clsClientCall("1", "10:00", "A,B,C,d,e");
            Assert.Equal("A", call.ContactName);
            Assert.Equal("B", call.ClinicName);
            Assert.Equal("d,e", call.Desc);
        }
    }

    /// <summary>In the same collection as ServiceCallTests, so the stand-in is not running here.</summary>
    [Collection("registry")]
    public class UnreachableSupportCenterTests
    {
        [Fact]
        public void LoadCalls_WithNoServer_GivesNullAndAReason()
        {
            string msg = "";
            var f = new frmOpenServicesCalls(Sample.NewMdb(), new clsLicenceData(Sample.NewMdb()));
            Assert.Null(f.LoadCalls(ref msg));
            Assert.NotEqual("", msg);
        }
    }
}
