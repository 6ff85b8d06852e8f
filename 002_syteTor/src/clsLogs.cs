using System;
using System.IO;

namespace syteTor
{
    /// <summary>
    /// Simple file log: one line per call in the temp folder, never throws
    /// </summary>
    public static class clsLogs
    {
        public enum enmLogLevels
        {
            Concretly,
            ell_Error,
            ell_WarningLevel1
        }

        private static readonly object m_Locker = new object();

        /// <summary>
        /// Append line (time, level, formatted text) to the log file
        /// </summary>
        /// <param name="level"> Level of message</param>
        /// <param name="bWithTime"> Write time of message</param>
        /// <param name="format"> Text or format of message</param>
        /// <param name="args"> Format arguments</param>
        public static void Log(enmLogLevels level, bool bWithTime, string format, params object[] args)
        {
            try
            {
                string strText = (args == null || args.Length == 0) ? format : string.Format(format, args);
                string strLine = string.Format("{0}{1}\t{2}", bWithTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff\t") : "", level, strText);

                lock (m_Locker)
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "syteTor.log"), strLine + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
