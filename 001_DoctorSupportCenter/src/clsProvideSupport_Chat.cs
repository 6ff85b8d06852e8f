/*
 * Opens a support chat page. It writes HTML text from an embedded resource to chat.html in the
 * temp folder, then hands that file to the shell, which opens it with the program associated with
 * .html files.
 */
using System;
using System.Text;
using System.IO;

namespace DoctorSupportCenter
{
    public class clsProvideSupport_Chat
    {
        public bool Run(ref string strMessage)
        {
            try
            {
             
                System.Resources.ResourceManager rs = new System.Resources.ResourceManager("DoctorSupportCenter.Resources.resProvideSupport_Chat", this.GetType().Assembly);


                string strHtmlText = rs.GetString("HtmlText");

                string strHtmlFile = Path.Combine(Path.GetTempPath(), "chat.html");


                // CreateHtmlFile fills strMessage only when the old file cannot be deleted. Any
                // other failure returns false and leaves the message unchanged.
                if (!CreateHtmlFile(strHtmlFile, strHtmlText, ref strMessage))
                {
                    return false;
                }

                // Passing a document path to Process.Start opens it with its associated program,
                // and the call does not wait.
                System.Diagnostics.Process.Start(strHtmlFile);

                return true;
            }
            catch
                (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
            return false;
        }

        private bool CreateHtmlFile(string strHtmlFile, string strHtmlCode, ref string strMessage)
        {
            try
            {
                // Deleting first is needed because the stream below opens with OpenOrCreate and
                // seeks to the end. An old file left in place would get the new page appended
                // after its old content.
                if (!clsSystemFunctions.DeleteFile(strHtmlFile))
                {
                    strMessage = "Can't delete file " + strHtmlFile;
                    return false;
                }

                using (FileStream fs = new FileStream(strHtmlFile, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    // Encoding.Unicode is UTF-16 little-endian, and because the file starts empty
                    // the writer puts a byte order mark at its start.
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                    {
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        sw.WriteLine(strHtmlCode);
                        sw.Flush();
                    }
                }

                return true;
            }
            catch
                (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }

            return false;
        }

    }
}
