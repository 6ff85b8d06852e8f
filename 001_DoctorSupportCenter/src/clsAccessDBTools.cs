/*
 * Compacts an Access database in place through a DAO engine created from a COM class ID. The
 * constructor stores the path and creates the engine. RepairAndCompactDB renames the database to a
 * timestamped temp name, compacts that copy back onto the original path and then deletes the temp
 * file. If compaction fails, the renamed database is moved back to its path. Failures come back as
 * a false return with a reason in the ref message, not as exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.Odbc;
using System.IO;


namespace DoctorSupportCenter
{
    class clsAccessDBTools
    {
        private string m_PathToDB { get; set; }
        /// <summary>
        /// Stays null if COM creation fails in the constructor, which is why RepairAndCompactDB
        /// checks it first.
        /// </summary>
        private dao.DBEngine m_DAODBEngine;

        public clsAccessDBTools(string PathToDB)
        {
            m_PathToDB = PathToDB;

            try
            {
                // The engine is created from the class ID through COM rather than a typed
                // constructor, and a failure here is only logged.
                Type type = Type.GetTypeFromCLSID(new Guid("00000100-0000-0010-8000-00AA006D2EA4"));
                m_DAODBEngine = (dao.DBEngine)Activator.CreateInstance(type);
            }
            catch (Exception exp)
            {
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);
            }
        }

        public bool RepairAndCompactDB(ref string strMessage)
        {
            string strTempDB = null;
            try
            {

                if (m_DAODBEngine == null)
                {
                    strMessage = "Error to open engine";
                    return false;
                }


                // The temp name is the original path with a dot and a timestamp down to
                // milliseconds appended, so it stays in the same folder as the database.
                strTempDB = string.Format("{0}.{1:yyyyMMddhhmmssfff}" , m_PathToDB, DateTime.Now);

                if (!clsSystemFunctions.DeleteFile(strTempDB))
                {
                    strMessage = "Error to delete file:" + strTempDB;
                    return false;
                }


                // Moving the file away fails while another program holds it open, so that case is
                // reported as an open file. On success the original path is free for the compacted
                // output.
                if (!clsSystemFunctions.MoveFile(m_PathToDB, strTempDB))
                {
                    strMessage = "File is open :" + m_PathToDB;
                    return false;
                }



                m_DAODBEngine.CompactDatabase(strTempDB, m_PathToDB, null, null, ";pwd=DB_PASSWORD_PLACEHOLDER");
                // CompactDatabase has written a new file at the original path, so the renamed
                // source is removed here and its delete result is not checked.
                clsSystemFunctions.DeleteFile(strTempDB);

                return true;
            }
            catch (Exception exp)
            {
                strMessage = exp.Message;
                syteTor.clsLogs.Log(syteTor.clsLogs.enmLogLevels.ell_Error, true, exp.Message);

                // The database was already renamed: any partial output at its path gives way to it.
                if (strTempDB != null && File.Exists(strTempDB))
                    clsSystemFunctions.MoveFile(strTempDB, m_PathToDB);
            }

            return false;
        }


    }

}
