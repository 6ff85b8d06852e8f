/*
 * Stops the medical system's running programs by name. KillDoctorProcesses reads a CRLF-separated
 * list of executable names from an embedded resource, trims the suffix from each, and kills every
 * running process with that name. Static helpers also check whether a named process is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace DoctorSupportCenter
{
    class clsProcesses
    {
        public bool KillDoctorProcesses()
        {
            try
            {
                // Null means the resource could not be read, so nothing is killed.
                List<string> proccesesToKill = GetProccesesToKill();
                if (proccesesToKill == null)
                {
                    return false;
                }

                foreach (string processName in proccesesToKill )
                {
                    // GetProcessesByName expects names without the extension. Replace is
                    // case-sensitive: a line TEL.EXE becomes TEL, while a lower-case suffix is
                    // left in place.
                    KillProcessByName(processName.Replace(".EXE",""));
                }

                // Returns true even if some kills failed, because each failure is logged inside
                // KillProcessByName.
                return true;
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
            return false;
        }


        internal static void KillProcessByName(string processName)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(processName);

                // Each kill has its own try, so a process that cannot be stopped, for example one
                // that has already exited, does not stop the rest.
                for (int i = 0; i < processes.Count(); i++)
                {
                    try
                    {
                        processes[i].Kill();
                    }
                    catch (Exception exp)
                    {
                        syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
                    }
                }

            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
        }


        /// <summary>
        /// True when at least one process with that extension-less name is running. An error counts
        /// as not running.
        /// </summary>
        internal static bool ProcessIsAlive(string processName)
        {
            try
            {
                Process[] processes = Process.GetProcessesByName(processName);
                return processes != null && processes.Count() > 0;
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }


        private List<string> GetProccesesToKill()
        {
            try
            {

                System.Resources.ResourceManager rs = new System.Resources.ResourceManager("DoctorSupportCenter.Resources.resProcessesToKill", this.GetType().Assembly);

                string sProcessData = rs.GetString("ProcessesToKill");

                // Splits on CRLF only and drops empty entries, so blank lines and a trailing
                // newline add no names.
                string[] del = new string[] { "\r\n" };

                List<string> ProcList = sProcessData.Split(del, StringSplitOptions.RemoveEmptyEntries).ToList();


                return ProcList;
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return null;

        }


    }
}
