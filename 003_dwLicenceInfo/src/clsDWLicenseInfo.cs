/*
 * A disposable class whose public Dispose calls the overridable Dispose(bool) with true and then
 * suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace dwLicenceInfo
{
    public class clsDWLicenseInfo :IDisposable
    {
        public clsDWLicenseInfo()
        {
         }

        /// <summary>
        /// Reads all licence fields of an Access database
        /// </summary>
        /// <param name="pathToMdb"> Path to mdb file</param>
        /// <returns> List indexed by licence type, null when the database can't be read</returns>
        public List<string> GetAllLicenseData(string pathToMdb)
        {
            return GetAllLicenseData(pathToMdb, 2);
        }

        /// <summary>
        /// Reads all licence fields (table HAG_T_LICENSE) of a database
        /// </summary>
        /// <param name="connectionString"> SQL Server connection string, or path to mdb file</param>
        /// <param name="typeDB"> 1 - SQL Server, other - Access</param>
        /// <returns> List indexed by licence type ("" where nothing is stored), null when the database can't be read</returns>
        public List<string> GetAllLicenseData(string connectionString, int typeDB)
        {
            try
            {
                using (DbConnection conn = (typeDB == 1) ? (DbConnection)new SqlConnection(connectionString)
                    : new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + connectionString))
                {
                    conn.Open();
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT LIC_TYPE, LIC_VALUE FROM HAG_T_LICENSE";
                        List<string> lResult = new List<string>();
                        using (DbDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                if (dr.IsDBNull(0))
                                    continue;
                                int iType = Convert.ToInt32(dr.GetValue(0));
                                if (iType < 0)
                                    continue;
                                while (lResult.Count <= iType)
                                    lResult.Add("");
                                lResult[iType] = dr.IsDBNull(1) ? "" : dr.GetValue(1).ToString();
                            }
                        }
                        return lResult;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        #region dispose

        private void Cleanup()
        {

        }

        /// <summary>
        /// Subclasses override this to release resources; disposing is true when it is called from
        /// Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
