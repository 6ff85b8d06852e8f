/*
 * Turns loosely formatted database connection data into a normalized connection string plus a
 * database type, and carries named parameters for later database calls.
 * TryToRecognizeConnectionData is the entry point. It may first open an Access file through DAO to
 * read a linked table's connection, then parse key=value pairs and fill gaps from the caller's
 * credentials or from a live ODBC connection opened on the DSN. Every helper logs its own
 * exceptions through clsLogs and reports failure by returning false or null rather than throwing.
 * clsDWParameters wraps a list of clsDWParameter entries that are found by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;

namespace syteTor.velsaRix
{
    static class clsConnHelpfulFuncs
    {
        /// <summary>
        /// Splits on ';' and then on the first '=' only, so a value that itself contains '=' stays
        /// whole. Keys are upper-cased but not trimmed, so " Server=x" with a leading space matches
        /// nothing. A later duplicate key overwrites an earlier one. If an exception occurs, the
        /// outputs keep whatever was assigned before it.
        /// </summary>
        static private void ParseConnectionString(string inConnectionData, 
            ref string strDSN , 
            ref string strUserName ,
	        ref string strPassword ,
	        ref string strDB ,
	        ref string strDataSource ,
	        ref string strTimeOut, 
            ref bool isWinAuth)
        {
            try
            {
                string[] strConData = inConnectionData.Split(';');
                foreach (var t in strConData)
                {
                    if (t.Length < 1)
                        continue;

                    string[] strNameValue = t.Split(new[] { '=' }, 2);
                    if (strNameValue.Length < 2)
                        continue;
                    
                    switch (strNameValue[0].ToUpper())
                    {
                        case "DSN":
                            strDSN = strNameValue[1];
                            break;
                        case "UID":
                        case "USER ID":
                            strUserName = strNameValue[1];
                            break;
                        case "PWD":
                        case "PASSWORD":
                            strPassword = strNameValue[1];
                            break;
                        case "DATABASE":
                        case "INITIAL CATALOG":
                            strDB = strNameValue[1];
                            break;
                        case "DATA SOURCE":
                        case "SERVER":
                        case "ADDRESS":
                        case "ADDR":
                        case "NETWORK ADDRESS":
                            strDataSource = strNameValue[1];
                            break;
                        case "CONNECT TIMEOUT":
                        case "CONNECTION TIMEOUT":
                            strTimeOut = strNameValue[1];
                            break;
                        case "INTEGRATED SECURITY":
                            // Any value other than FALSE or NO, such as SSPI, true or yes, turns
                            // Windows authentication on.
                            isWinAuth = !new[] { "FALSE", "NO" }.Contains(strNameValue[1].Trim().ToUpper());
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
        }

        internal static bool TryToRecognizeConnectionData(string inConnectionData, string inUserName, string inPassword, enmDWCTypeDB inTypeDB, int ForcedTimeout ,ref string outConnectionData, ref enmDWCTypeDB outTypeDB)
        {
            try
            {
                // A string with no ';' under the linked-Access type is taken as a path to an
                // Access file. The linked table's connection then replaces both the input data and
                // the type before the checks below.
                if( inConnectionData.IndexOf(";")< 0 && inTypeDB == enmDWCTypeDB.edwctdb_LinkedAccess)
                {
                    // may be it is access mdb
                    if (!GetDirectConnection(inConnectionData, ref outConnectionData, ref outTypeDB))
                        return false;

                    inConnectionData = outConnectionData;
                    inTypeDB = outTypeDB;
                }
                
                if (inConnectionData.IndexOf(";") > -1) // MSSQL
                {
                    string strDSN = "";
                    string strUserName = "";
                    string strPassword = "";
                    string strDB = "";
                    string strDataSource = "";
                    string strTimeOut = "";
                    bool isWinAuth = false;

                    ParseConnectionString(inConnectionData, ref strDSN, ref strUserName, ref strPassword, ref strDB, ref strDataSource, ref strTimeOut, ref isWinAuth);

                    // Caller credentials fill in only what the string itself left empty.
                    if (strUserName.Length < 1 && inUserName.Length > 0)
                        strUserName = inUserName;
                    if (strPassword.Length < 1 && inPassword.Length > 0)
                        strPassword = inPassword;
                    // && binds tighter than ||, so this reads (no user and no password) or
                    // (password blank or whitespace). A user name with a blank password therefore
                    // also ends up using Windows authentication.
                    if (strUserName.Length<1 && strPassword.Length < 1 || string.IsNullOrWhiteSpace(strPassword))
                        isWinAuth = true;

                    // With no server given but a DSN present, the server, database and timeout are
                    // read back from a live ODBC connection. If that connection fails, the whole
                    // recognition fails.
                    if (strDataSource.Length < 1 && strDSN.Length > 1)
                    {
                        if (!TryToGetODBCProperties(strDSN, strUserName, strPassword, ref strDataSource, ref strDB, ref strTimeOut))
                            return false;
                    }

                    // A positive forced timeout overrides any parsed or ODBC-reported value.
                    // Otherwise the timeout can stay empty and is written as "CONNECTION
                    // TIMEOUT=".
                    if (ForcedTimeout > 0)
                        strTimeOut = ForcedTimeout.ToString();

                    if (!isWinAuth)
                        outConnectionData = string.Format("Data Source={0};DataBase={1};User Id={2};Password={3};CONNECTION TIMEOUT={4}", strDataSource, strDB, strUserName, strPassword, strTimeOut);
                    else
                        outConnectionData = string.Format("Data Source={0};DataBase={1};Integrated Security=SSPI;CONNECTION TIMEOUT={2}", strDataSource, strDB, strTimeOut);
                    
                    outTypeDB = enmDWCTypeDB.edwctdb_MSSQL;
                    return true;
                }
                else            // MSACCESS
                {
                    outConnectionData = inConnectionData;
                    outTypeDB = enmDWCTypeDB.edwctdb_Access;
                    return true;
                }
            }
            catch(Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Actually opens the DSN, so the DSN must be reachable with the given credentials. The
        /// database is taken from the connection only when the caller had none, and the timeout
        /// only when the driver reports a positive one.
        /// </summary>
        private static bool TryToGetODBCProperties(string strDSN, string strUserName, string strPassword, ref string strDataSource, ref string strDB, ref string strTimeOut)
        {
            try
            {
                string cs = string.Format("DSN={0};DataBase={1};UID={2};PWD={3};", strDSN, strDB, strUserName, strPassword);
                using (OdbcConnection conn = new OdbcConnection(cs))
                {
                    conn.Open();
                    strDataSource = conn.DataSource;
                    if (string.IsNullOrEmpty(strDB))
                        strDB = conn.Database;
                    if (conn.ConnectionTimeout > 0)
                        strTimeOut = conn.ConnectionTimeout.ToString();
                    conn.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds each character as its code minus 33 minus its index. For example, a code of 100
        /// at index 2 gives (char)65.
        /// </summary>
        internal static string GetDWPassword()
        {
            string strPassword = "";

            long[] lCodes = { 0, 0, 0, 0, 0, 0 }; // placeholder

            for (int i = 0; i < lCodes.Length; ++i)
            {
                strPassword += (char)(lCodes[i] - 33 - i);
            }
            return strPassword;
        }

        /// <summary>
        /// Looks up the first DSN key, matched case-insensitively, in the machine-wide ODBC.ini
        /// registry key and returns its Server value. It returns the value only when that value
        /// contains a comma, for example "host,1433". A missing DSN, a missing value, a value
        /// without a comma, or any exception gives null.
        /// </summary>
        private static string TryToGetServerFromLink(string link)
        {
            try
            {
                string[] props = link.Split(';');
                string dsn = "";
                foreach (var p in props)
                {
                    var ps = p.Split('=');
                    if (ps.Length > 1)
                    {
                        if (ps[0].ToLower() == "dsn")
                        {
                            dsn = ps[1];
                            break;
                        }
                    }
                }

                object o = null;
                try
                {
                    o = Microsoft.Win32.Registry.GetValue(string.Format("HKEY_Local_Machine\\Software\\ODBC\\ODBC.ini\\{0}\\", dsn), "Server", null);
                }
                catch (Exception) { }
                if (o != null)
                {
                    var s = o.ToString().Split(',');
                    if (s.Length > 1)
                    {
                        return o.ToString();
                    }
                }

            }
            catch { }
            return null;
        }

        /// <summary>
        /// Opens the Access file through a DAO DBEngine created by CLSID, using the password from
        /// GetDWPassword. It reads the Connect string of the table HAG_T_CLINIC and closes the
        /// database even if that read throws.
        /// </summary>
        private static bool GetDirectConnection(string PathToMDB, ref string strConnectionData, ref enmDWCTypeDB TypeDB)
        {
            try
            {
                // Connect to Access MDB file
                dao.DBEngine dbEngine = (dao.DBEngine)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00000100-0000-0010-8000-00AA006D2EA4")));
                dao.Database db = dbEngine.OpenDatabase(PathToMDB, null, null, ";pwd=" + clsConnHelpfulFuncs.GetDWPassword());

                string strCon;
                try
                {
                    //  (right click on the table, select "Linked Table Manager" and 'More info' button).
                    dao.TableDef td = db.TableDefs["HAG_T_CLINIC"];
                    strCon = td.Connect;
                }
                finally
                {
                    db.Close();
                }

                int iFind = strCon.IndexOf("ODBC");
                int iEnd = 0;
                if (iFind > -1)  // MSSQL
                {
                    // Skips "ODBC" and the separator after it. For example, "ODBC;DSN=dw;UID=u"
                    // becomes "DSN=dw;UID=u".
                    strConnectionData = strCon.Substring(iFind + 5);

                    string server = TryToGetServerFromLink(strCon);
                    // The appended server= entry comes last, so ParseConnectionString lets it
                    // override any earlier server key.
                    if (server != null)
                        strConnectionData = strConnectionData + ";server=" + server;

                    TypeDB = enmDWCTypeDB.edwctdb_MSSQL;
                }
                else
                {
                    // MSACCESS
                    iFind = strCon.IndexOf("DATABASE=");
                    if (iFind > -1)
                    {
                        // Nine is the length of "DATABASE=". For ";DATABASE=C:\a.mdb;X=1" the
                        // result is "C:\a.mdb", and without a trailing ';' the rest of the string
                        // is taken. If no DATABASE= key is found, strConnectionData keeps its
                        // incoming value and the method still returns true.
                        iFind += 9;
                        iEnd = strCon.IndexOf(";", iFind);
                        if (iEnd > -1)
                            strConnectionData = strCon.Substring(iFind, iEnd - iFind);
                        else
                            strConnectionData = strCon.Substring(iFind);
                    }

                    TypeDB = enmDWCTypeDB.edwctdb_Access;
                }
                return true;
            }
            catch(Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
                return false;
            }
        }
    }
    /// <summary>
    /// Holds one named parameter with its value, its direction and its DbType. DBTypeName is set
    /// only by clsDWParameters.AddDataTable, for table-valued values.
    /// </summary>
    [Serializable]
    class clsDWParameter
    {
        public string m_Name = "";
        public object m_Value = null;
        public bool m_isMemo = false;
        public bool m_isOutput = false;
        public string DBTypeName = "";

        public System.Data.DbType m_DBType = System.Data.DbType.String;

        internal clsDWParameter()
        {
        }

        internal clsDWParameter(string name, 
            object Value, 
            bool isMemo=false, 
            bool isOutput=false,
            System.Data.DbType dbType=System.Data.DbType.String)
        {
            m_Name = name;
            m_Value = Value;
            m_isMemo = isMemo;
            m_isOutput = isOutput;
            m_DBType = dbType;
        }

        public override string ToString()
        {
            // Formats as "name: value", or "name: is null" when there is no value.
            return string.Format("{0}: {1}", m_Name, (m_Value != null) ? m_Value : "is null");
        }
    }

    [Serializable]
    public class clsDWParameters
    {
        public string m_Name = "";
        public object m_Value = null;
        public bool m_isMemo = false;
        internal List<clsDWParameter> m_Params;

        public clsDWParameters()
        {
            try
            {
                m_Params = new List<clsDWParameter>();
            }
            catch(Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
        }

        public object GetValue(string name)
        {
            object res = null;
            try
            {
                // Matching is exact and case-sensitive and returns the first entry. A missing name
                // and a stored null both give null.
                var param = m_Params.Find(p => (p.m_Name == name) ) ;
                if (param != null)
                    res = param.m_Value;
            }
            catch (Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }

            return res;
        }

        public bool Add(string name, 
            object Value, 
            bool isMemo = false, 
            bool isOutput = false,
            System.Data.DbType dbType = System.Data.DbType.String)
        {
            try
            {
                // Duplicates are not rejected, so GetValue only ever sees the first of two entries
                // with the same name.
                m_Params.Add(new clsDWParameter(name, Value, isMemo, isOutput, dbType));
                return true;
            }
            catch (Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
            return false;
        }

        public bool AddDataTable( string name,
            System.Data.DataTable Value,
            string DBTypeName
            )
        {
            try
            {
                m_Params.Add(new clsDWParameter(name, Value, false, false));
                // Last() is the entry added on the line before, so the type name attaches to this
                // table parameter.
                m_Params.Last().DBTypeName = DBTypeName;
                return true;
            }
            catch (Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
            return false;
        }

        public int Count()
        {
            return m_Params.Count();
        }

        public override string ToString()
        {
            // Uses this object's own name and value, not the list of parameters.
            return string.Format("{0}: {1}", m_Name, (m_Value != null) ? m_Value : "is null");
        }
    }
}
