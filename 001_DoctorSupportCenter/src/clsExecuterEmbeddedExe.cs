/*
 * Runs a helper program that is stored as a byte resource in this assembly. Execute loads the
 * bytes by base name and resource name, writes them to an .exe in the temp folder and starts it.
 * Errors are logged and returned through the ref message.
 */
using System;
using System.IO;
using System.Diagnostics;


namespace DoctorSupportCenter
{
    class clsExecuterEmbeddedExe
    {
        private string m_ResourceName { get; set; }
        private string m_baseName { get; set; }

        public clsExecuterEmbeddedExe(string baseName = "", string ResourceName = "")
        {
            m_baseName = baseName;
            m_ResourceName = ResourceName;
        }

        public bool Execute(ref string strMessage)
        {
            strMessage = "";

            try
            {
                System.Resources.ResourceManager rs = new System.Resources.ResourceManager(m_baseName, this.GetType().Assembly);


                // The cast expects a byte array. If the resource is missing and the result is
                // null, WriteAllBytes fails inside CreateFileFromByteArray and the message becomes
                // "Can't create file".
                byte[] data = (byte[])rs.GetObject(m_ResourceName);

                // The file name is the resource name plus .exe in the temp folder, so each run
                // reuses the same path. A copy that is still running cannot be deleted, and
                // Execute then stops with false.
                string sTempFileName = System.IO.Path.GetTempPath() + "\\" + m_ResourceName + ".exe";

                if (!clsSystemFunctions.DeleteFile(sTempFileName))
                {
                    strMessage = "Can't delete file " + sTempFileName;
                    return false;
                }

                if (!CreateFileFromByteArray(sTempFileName, data))
                {
                    strMessage = "Can't create file " + sTempFileName;
                    return false;
                }

                // Process.Start returns without waiting, so true only means the program was
                // launched.
                Process.Start(sTempFileName);

                return true;
            }
            catch (Exception exp)
            {
                strMessage = exp.Message;
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }


        /// <summary>
        /// Overwrites any existing file at the path, and logs and returns false instead of
        /// throwing.
        /// </summary>
        internal static bool CreateFileFromByteArray(string FullFileName, byte[] data)
        {
            try
            {
                System.IO.File.WriteAllBytes(FullFileName, data);
                return true;
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }

    }
}
