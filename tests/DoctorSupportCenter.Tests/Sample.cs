using System;
using System.IO;

namespace DoctorSupportCenter.Tests
{
    /// <summary>Copies of the sample doctorwn.mdb that build.sh makes in build/sample.</summary>
    static class Sample
    {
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

        /// <summary>A new folder holding a copy of the sample database; returns the folder.</summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dsc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(Root, "build", "sample", "doctorwn.mdb"), Path.Combine(folder, "doctorwn.mdb"));
            return folder;
        }

        public static string NewMdb()
        {
            return Path.Combine(NewFolder(), "doctorwn.mdb");
        }
    }
}
