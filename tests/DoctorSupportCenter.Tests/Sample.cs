using System;
using System.IO;

namespace DoctorSupportCenter.Tests
{
    /// <summary>
    /// Copies of the sample doctorwn.mdb that build.sh makes in build/sample, and the other folders the
    /// tests make, all in one temp folder of this run that is removed when the tests end.
    /// </summary>
    static class Sample
    {
        private static readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dsc-test-" + Guid.NewGuid().ToString("N"))).FullName;

        static Sample()
        {
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(Temp, true);
        }

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "build.sh")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static string NewEmptyFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Temp, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>A new folder holding a copy of the sample database; returns the folder.</summary>
        public static string NewFolder()
        {
            string folder = NewEmptyFolder();
            File.Copy(Path.Combine(Root, "build", "sample", "doctorwn.mdb"), Path.Combine(folder, "doctorwn.mdb"));
            return folder;
        }

        public static string NewMdb()
        {
            return Path.Combine(NewFolder(), "doctorwn.mdb");
        }
    }
}
