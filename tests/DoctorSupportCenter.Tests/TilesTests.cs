/*
 * Tests the support tiles' helpers: killing listed programs by process name, writing an embedded
 * program from resources and starting it, and writing the chat page. Processes are started with
 * /bin/sleep, pgrep and chmod, so these tests need a Unix-like system with those tools. Each test
 * cleans up the processes it started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace DoctorSupportCenter.Tests
{
    public class TilesTests
    {
        /// <summary>Starts a copy of /bin/sleep under the given process name.</summary>
        private static Process StartNamed(string name)
        {
            // Copying sleep to a file of the given name makes the started process carry that name.
            // The copy goes in a fresh folder so that names cannot clash.
            string exe = Path.Combine(Sample.NewEmptyFolder(), name);
            File.Copy("/bin/sleep", exe);
            // chmod is run and awaited before the start, so the copy can be executed.
            Process.Start("chmod", "+x " + exe).WaitForExit();
            // An argument of 60 keeps the process alive long enough for the checks, and it ends by
            // itself after that.
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }

        [Fact]
        public void KillDoctorProcesses_KillsListedProgramsOnly()
        {
            Process listed = StartNamed("TEL"), other = StartNamed("NOTLISTED");
            try
            {
                Assert.True(clsProcesses.ProcessIsAlive("TEL"));
                // The kill must end the process named TEL and leave the unlisted one running. Only
                // the unlisted one is killed in finally.
                Assert.True(new clsProcesses().KillDoctorProcesses());
                Assert.True(listed.WaitForExit(5000));
                Assert.False(clsProcesses.ProcessIsAlive("TEL"));
                Assert.False(other.HasExited);
            }
            finally
            {
                other.Kill();
            }
        }

        [Fact]
        public void ExecuteEmbeddedExe_WritesTheResourceAndStartsIt()
        {
            string msg = "";
            // The resource is written into the temp folder under its name plus ".exe", and that
            // file is compared below.
            string exe = Path.Combine(Path.GetTempPath(), "AnyDesk.exe");
            string[] before = AnyDeskPids();
            Assert.True(new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "AnyDesk").Execute(ref msg), msg);
            // Under Mono the started program's process name is mono's, so it is found by its command line
            string started = AnyDeskPids().Except(before).Single();
            try
            {
                // The resource must hold the exact bytes of the built RemoteSupport.exe.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sample.Root, "build", "RemoteSupport", "RemoteSupport.exe")), File.ReadAllBytes(exe));
            }
            finally
            {
                Process.GetProcessById(int.Parse(started)).Kill();
            }
        }

        private static string[] AnyDeskPids()
        {
            // The -f option makes pgrep match the whole command line, not just the process name,
            // and it prints one PID a line.
            Process p = Process.Start(new ProcessStartInfo("pgrep", "-f AnyDesk.exe") { UseShellExecute = false, RedirectStandardOutput = true });
            string[] pids = p.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            p.WaitForExit();
            return pids;
        }

        [Fact]
        public void ExecuteEmbeddedExe_UnknownResourceGivesFalseAndAMessage()
        {
            string msg = "";
            Assert.False(new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "NoSuchProgram").Execute(ref msg));
            // An unknown resource name must fail with a message that starts "Can't create file".
            Assert.StartsWith("Can't create file", msg);
        }

        [Fact]
        public void Chat_WritesThePageOnceAsUtf16WithBom()
        {
            string html = Path.Combine(Path.GetTempPath(), "chat.html");
            // The old content is written first, so the test can prove that Run overwrites the page
            // rather than appending to it.
            File.WriteAllText(html, "old page");
            string msg = "";
            new clsProvideSupport_Chat().Run(ref msg);

            byte[] bytes = File.ReadAllBytes(html);
            // FF FE is the byte order mark of UTF-16 little-endian, which Encoding.Unicode then
            // decodes after those two bytes.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2).ToArray());
            string text = Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2);
            Assert.DoesNotContain("old page", text);
            // Splitting on the title and taking one from the part count gives how many times the
            // title appears. For example, one match gives two parts, so 1, and a page written
            // twice gives 2.
            Assert.Equal(1, text.Split(new[] { "<title>צ'אט עם נציג</title>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("dir=\"rtl\"", text);
        }
    }
}
