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
            string dir = Path.Combine(Path.GetTempPath(), "dsc-proc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(dir, name);
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            return Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
        }

        [Fact]
        public void KillDoctorProcesses_KillsListedProgramsOnly()
        {
            Process listed = StartNamed("TEL"), other = StartNamed("NOTLISTED");
            try
            {
                Assert.True(clsProcesses.ProcessIsAlive("TEL"));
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
            string exe = Path.Combine(Path.GetTempPath(), "AnyDesk.exe");
            Assert.True(new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "AnyDesk").Execute(ref msg), msg);
            try
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(Sample.Root, "build", "RemoteSupport", "RemoteSupport.exe")), File.ReadAllBytes(exe));
                // Under Mono the started program's process name is mono's, so it is found by its command line
                Assert.True(Run("pgrep", "-f AnyDesk.exe"));
            }
            finally
            {
                Run("pkill", "-f AnyDesk.exe");
            }
        }

        private static bool Run(string cmd, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(cmd, args) { UseShellExecute = false, RedirectStandardOutput = true });
            p.WaitForExit();
            return p.ExitCode == 0;
        }

        [Fact]
        public void ExecuteEmbeddedExe_UnknownResourceGivesFalseAndAMessage()
        {
            string msg = "";
            Assert.False(new clsExecuterEmbeddedExe("DoctorSupportCenter.Resources.resExecutefiles", "NoSuchProgram").Execute(ref msg));
            Assert.StartsWith("Can't create file", msg);
        }

        [Fact]
        public void Chat_WritesThePageOnceAsUtf16WithBom()
        {
            string html = Path.Combine(Path.GetTempPath(), "chat.html");
            File.WriteAllText(html, "old page");
            string msg = "";
            new clsProvideSupport_Chat().Run(ref msg);

            byte[] bytes = File.ReadAllBytes(html);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2).ToArray());
            string text = Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2);
            Assert.DoesNotContain("old page", text);
            Assert.Equal(1, text.Split(new[] { "<title>צ'אט עם נציג</title>" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("dir=\"rtl\"", text);
        }
    }
}
