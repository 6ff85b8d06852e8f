using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace syteTor.velsaRix
{
    /// <summary>
    /// Implementation of class with database connection
    /// </summary>
    public class clsVelsaRix : IDisposable
    {
        /// <summary>
        /// Object is disposed
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// On command state change delegate
        /// </summary>
        public delegate void OnCommandStateChange(DbCommand command);

        /// <summary>
        /// On command before run event
        /// </summary>
        public event OnCommandStateChange CommandBeforeRun;

        /// <summary>
        /// On command after run event
        /// </summary>
        public event OnCommandStateChange CommandAfterRun;

        #region public properties
        /// <summary>
        /// Last error string read
        /// </summary>
        string m_LastError = "";
        #endregion

        /// <summary>
        /// Db connection
        /// </summary>
        private IDBConnection m_Conn = null;

        /// <summary>
        /// Real type of connection
        /// </summary>
        private enmDWCTypeDB m_RealTypeDb = enmDWCTypeDB.edwctdb_none;

        /// <summary>
        /// Database type
        /// </summary>
        private enmDWCTypeDB m_DBType = enmDWCTypeDB.edwctdb_none;

        /// <summary>
        /// Current forced timeout
        /// </summary>
        int ForcedTimeout = -1;

        #region private properties
        /// <summary>
        /// Transaction object
        /// </summary>
        private DbTransaction m_Transaction = null;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public clsVelsaRix()
        {
        }

        /// <summary>
        /// Get real type of database connection
        /// </summary>
        /// <returns> Type of connection</returns>
        public enmDWCTypeDB GetRealTypeDB()
        {
            return m_RealTypeDb;
        }

        /// <summary>
        /// Get last error text
        /// </summary>
        /// <returns> Last error</returns>
        public string GetLastError()
        {
            return m_LastError;
        }

        /// <summary>
        /// Clear last error text
        /// </summary>
        public void ClearLastError()
        {
            m_LastError = "";
        }

        /// <summary>
        /// Get connection string
        /// </summary>
        /// <returns> Connection string copy, "" when failed</returns>
        public string GetDirectConnectionString()
        {
            if (m_Conn != null)
                return m_Conn.GetConnection().ConnectionString;

            return "";
        }

        /// <summary>
        /// Set default connection timeout (in seconds)
        /// </summary>
        /// <param name="timeout"></param>
        public void SetTimeOut(Int32 timeout)
        {
            ForcedTimeout = timeout;
        }
        
        /// <summary>
        /// Init database from connection string
        /// </summary>
        /// <param name="strConnectionData"> DB connection data</param>
        /// <param name="typeDB"> database type</param>
        /// <returns> true if success</returns>
        public bool Init(string strConnectionData, string strUserName, string strPassword, enmDWCTypeDB typeDB = enmDWCTypeDB.edwctdb_MSSQL)
        {
            m_RealTypeDb = enmDWCTypeDB.edwctdb_none;
            try
            {
                string calculatedConnectionString = "";
                enmDWCTypeDB calculatedTypeOfConnection = enmDWCTypeDB.edwctdb_none;

                // trying to determine, probably exchanging connection string for using from Access/Excel/Word etc.
                if (!clsConnHelpfulFuncs.TryToRecognizeConnectionData(strConnectionData, strUserName, strPassword, typeDB, ForcedTimeout, ref calculatedConnectionString, ref calculatedTypeOfConnection))
                    return false;

                // we will work with already calculated connection type and calculated connection string to open
                switch (calculatedTypeOfConnection)
                {
                    case enmDWCTypeDB.edwctdb_MSSQL:
                        {
                            m_Conn = new clsMSSQLConnection();
                        }
                        break;
                    case enmDWCTypeDB.edwctdb_Access:
                        {
                            m_Conn = new clsAccessConnection();
                        }
                        break;
                    default:
                        break;
                }

                if (m_Conn == null)
                    return false;

                // store real type of database connection 
                m_RealTypeDb = calculatedTypeOfConnection;
                m_DBType = calculatedTypeOfConnection;

                // create connection and execute command
                m_Conn.Init(calculatedConnectionString);

                return true;
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, ex.Message);
            }
            return false;
        }
        
        /// <summary>
        /// Convert date as string for query
        /// </summary>
        /// <param name="Field"> Input Field</param>
        /// <param name="typeDate"> Type of date</param>
        /// <returns> Field for database query</returns>
        public string ConvertDateForQuery(string Field, enmTypeDate typeDate)
        {
            var strResult = "";

            if (m_DBType == enmDWCTypeDB.edwctdb_MSSQL)
            {
                switch (typeDate)
                {
                    case enmTypeDate.etd_OnlyTime:
                        strResult = string.Format(" convert(varchar, {0}, 108) ", Field);
                        break;
                }
            }
            else
            {
                switch (typeDate)
                {
                    case enmTypeDate.etd_OnlyTime:
                        strResult = string.Format(" format( {0}, 'hh:mm:ss') ", Field);
                        break;
                }
            }

            return strResult;
        }

        /// <summary>
        /// Execute query
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="lParams"> Params</param>
        /// <param name="Type"> Command type</param>
        /// <returns> Number of affected rows, or -1 when failed</returns>
        public Int32 Execute(string strQuery, clsDWParameters lParams = null, CommandType Type = CommandType.Text)
        {
            var nResult = -1;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                nResult = _Execute(strQuery, lParams == null ? null : lParams.m_Params, Type);

                if (!wasOpen)
                    Close();
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return nResult;
        }
        /// <summary>
        /// Execute query and return data reader
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="strTableName"> Name of table</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> DBDataReader or NULL when failed</returns>
        public DbDataReader GetDataReader(string strQuery, string strTableName, clsDWParameters lParams = null)
        {
            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                var Result = _GetDataReader(strQuery, lParams == null ? null : lParams.m_Params);
                if (Result == null && !wasOpen)
                    Close();

                return Result;
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Execute query and return data reader
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="strTableName"> Name of table</param>
        /// <param name="commandType"> Command type</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> DBDataReader or NULL when failed</returns>
        public DbDataReader GetDataReader(string strQuery, string strTableName, CommandType commandType, clsDWParameters lParams = null)
        {
            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                var Result = _GetDataReader(strQuery, lParams == null ? null : lParams.m_Params, commandType);
                if (Result == null && !wasOpen)
                    Close();

                return Result;
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Execute query
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="strTableName"> Name of table</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> DataSet or NULL when failed</returns>
        public DataSet GetDataSet(string strQuery, string strTableName, clsDWParameters lParams = null)
        {
            DataSet Result = null;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                Result = _GetDataSet(strQuery, strTableName, lParams == null ? null : lParams.m_Params);

                if (!wasOpen)
                    Close();

                return Result;
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Execute query
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="strTableName"> Name of table</param>
        /// <param name="commandType"> Command type</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> DataSet or NULL when failed</returns>
        public DataSet GetDataSet(string strQuery, string strTableName, CommandType commandType, clsDWParameters lParams = null)
        {
            DataSet Result = null;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                Result = _GetDataSet(strQuery, strTableName, commandType, lParams == null ? null : lParams.m_Params);

                if (!wasOpen)
                    Close();

                return Result;
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return null;
        }
              
        /// <summary>
        /// Execute query and return single value
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> Value or NULL when failed</returns>
        public object ExecuteScalar(string strQuery, clsDWParameters lParams = null)
        {
            object Result = null;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                Result = _ExecuteScalar(strQuery, CommandType.Text, lParams == null ? null : lParams.m_Params);

                if (!wasOpen)
                    Close();
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return Result;
        }
        public object ExecuteTypedScalar(string strQuery, CommandType type = CommandType.Text, clsDWParameters lParams = null)
        {
            object Result = null;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                Result = _ExecuteScalar(strQuery, type, lParams == null ? null : lParams.m_Params);

                if (!wasOpen)
                    Close();
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return Result;
        }
        /// <summary>
        /// Query Schema of query
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <param name="lParams"> Parameters list</param>
        /// <returns> DataTable or NULL when failed</returns>
        public DataTable GetSchema(string strQuery, clsDWParameters lParams = null)
        {
           DataTable schema = null;

            var wasOpen = false;
            try
            {
                Open(ref wasOpen);

                schema = _GetSchema(strQuery, lParams == null ? null : lParams.m_Params);

                if (!wasOpen)
                    Close();
            }
            catch (Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            return schema;
        }
        /// <summary>
        /// Get state of connection
        /// </summary>
        /// <returns> State of object</returns>
        public ConnectionState State()
        {
            return m_Conn.GetConnection().State;
        }

        /// <summary>
        /// Get underlying database connection
        /// </summary>
        /// <returns> Database connection</returns>
        public DbConnection GetDBConnection()
        {
            return m_Conn.GetConnection();
        }

        /// <summary>
        /// Clone of connection object
        /// </summary>
        /// <returns> New connection with the same connection string</returns>
        public clsVelsaRix Clone()
        {
            var oClone = new clsVelsaRix();
            oClone.Init(GetDirectConnectionString(), "", "", enmDWCTypeDB.edwctdb_MSSQL);
            return oClone;
        }

        /// <summary>
        /// Open connection to database
        /// </summary>
        /// <returns> true when success</returns>
        public bool Open()
        {
            var wasOpen = false;
            return Open(ref wasOpen);
        }

        /// <summary>
        /// Open database
        /// </summary>
        /// <param name="wasOpen"> was this db or other open earlyer?</param>
        /// <returns> true if success</returns>
        public bool Open(ref bool wasOpen)
        {
            try
            {
                if (m_Conn.GetConnection().State != ConnectionState.Open)
                {
                    wasOpen = false;
                    m_Conn.GetConnection().Open();
                    m_Transaction = null;
                }
                else
                {
                    wasOpen = true;
                }

                return m_Conn.GetConnection().State == ConnectionState.Open;
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to open DB: {0}", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Check - are we in transaction?
        /// </summary>
        /// <returns> true when in transaction</returns>
        public bool InTransaction()
        {
            return m_Transaction != null;
        }

        /// <summary>
        /// Begin transaction
        /// </summary>
        /// <returns> true when success</returns>
        public bool BeginTransaction()
        {
            try
            {
                m_Transaction = m_Conn.GetConnection().BeginTransaction();

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Rollback transaction
        /// </summary>
        /// <returns> true when success</returns>
        public bool RollbackTransaction()
        {
            try
            {
                if (m_Transaction != null)
                {
                    try
                    {
                        m_Transaction.Rollback();
                    }
                    catch (Exception ex)
                    {
                        clsLogs.Log(
                            clsLogs.enmLogLevels.ell_Error
                            , true
                            , ex.Message);
                    }
                }

                m_Transaction = null;

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Commit transaction
        /// </summary>
        /// <returns> true when success</returns>
        public bool CommitTransaction()
        {
            try
            {
                if (m_Transaction != null)
                {
                    try
                    {
                        m_Transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        m_LastError = ex.Message;
                        clsLogs.Log(
                            clsLogs.enmLogLevels.ell_Error
                            , true
                            , ex.Message);
                        m_Transaction = null;
                        return false;
                    }
                }

                m_Transaction = null;

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Close connection to database
        /// </summary>
        public void Close()
        {
            try
            {
                if (m_Transaction != null)
                {
                    clsLogs.Log(
                        clsLogs.enmLogLevels.ell_WarningLevel1
                        , true
                        , "Transaction will be rollbacked");

                    RollbackTransaction();
                }
                m_Transaction = null;

                m_Conn.GetConnection().Close();
            }
            catch
            {
            }
        }
        #region private
        /// <summary>
        /// Protected method for querying and creation of DataSet
        /// </summary>
        /// <param name="strQuery"> Text of selection</param>
        /// <param name="strTableName"> Table name</param>
        /// <param name="lParams"> Parameters for SQL Server</param>
        /// <returns> Dataset object or NULL when failed</returns>
        private DataSet _GetDataSet(string strQuery, string strTableName, List<clsDWParameter> lParams = null)
        {
            DataSet oQueryData = null;

            try
            {
                // create dataset
                oQueryData = new DataSet();
                // create dawpter

                using (DbDataAdapter oAdapter = m_Conn.GetNewDataAdapter())
                {
                    // create command
                    using (DbCommand oAdapterCommand = m_Conn.GetNewCommand(strQuery))
                    {
                        oAdapterCommand.CommandType = System.Data.CommandType.Text;
                        oAdapterCommand.Transaction = m_Transaction;
                        oAdapterCommand.CommandTimeout = m_Conn.GetConnection().ConnectionTimeout;

                        oAdapter.SelectCommand = oAdapterCommand;

                        m_Conn.FillParams(oAdapterCommand, lParams);

                        if (CommandBeforeRun != null)
                            CommandBeforeRun(oAdapterCommand);

                        oAdapter.Fill(oQueryData, strTableName);

                        // extract all output params
                        m_Conn.UpdateDWParams(oAdapterCommand, lParams);

                        if (CommandAfterRun != null)
                            CommandAfterRun(oAdapterCommand);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to open Dataset: {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }

            return oQueryData;
        }
        /// <summary>
        /// Protected method for querying and creation of DataSet
        /// </summary>
        /// <param name="strQuery"> Text of selection</param>
        /// <param name="strTableName"> Table name</param>
        /// <param name="lParams"> Parameters for SQL Server</param>
        /// <returns> Dataset object or NULL when failed</returns>
        private DataSet _GetDataSet(string strQuery, string strTableName, CommandType commandType, List<clsDWParameter> lParams = null)
        {
            DataSet oQueryData = null;

            try
            {
                // create dataset
                oQueryData = new DataSet();
                // create dawpter

                using (DbDataAdapter oAdapter = m_Conn.GetNewDataAdapter())
                {
                    // create command
                    using (DbCommand oAdapterCommand = m_Conn.GetNewCommand(strQuery))
                    {
                        oAdapterCommand.CommandType = commandType;
                        oAdapterCommand.Transaction = m_Transaction;
                        oAdapterCommand.CommandTimeout = m_Conn.GetConnection().ConnectionTimeout;

                        oAdapter.SelectCommand = oAdapterCommand;

                        m_Conn.FillParams(oAdapterCommand, lParams);

                        if (CommandBeforeRun != null)
                            CommandBeforeRun(oAdapterCommand);

                        oAdapter.Fill(oQueryData, strTableName);

                        // extract all output params
                        m_Conn.UpdateDWParams(oAdapterCommand, lParams);

                        if (CommandAfterRun != null)
                            CommandAfterRun(oAdapterCommand);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to open Dataset: {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }

            return oQueryData;
        }

        /// <summary>
        /// Protected method for querying and getting of DataReader
        /// </summary>
        /// <param name="strQuery"> Text of selection</param>
        /// <param name="lParams"> Parameters for SQL Server</param>
        /// <returns> Datareader object</returns>
        private DbDataReader _GetDataReader(string strQuery, List<clsDWParameter> lParams = null)
        {
            DbDataReader oQueryReader = null;

            try
            {
                // create command
                using (DbCommand oQueryCommand = m_Conn.GetNewCommand(strQuery))
                {
                    oQueryCommand.CommandType = CommandType.Text;
                    oQueryCommand.CommandTimeout = m_Conn.GetConnection().ConnectionTimeout;
                    oQueryCommand.Transaction = m_Transaction;

                    m_Conn.FillParams(oQueryCommand, lParams);
                    if (CommandBeforeRun != null)
                        CommandBeforeRun(oQueryCommand);

                    // create datareader
                    oQueryReader = oQueryCommand.ExecuteReader();

                    // extract all output params
                    m_Conn.UpdateDWParams(oQueryCommand, lParams);

                    if (CommandAfterRun != null)
                        CommandAfterRun(oQueryCommand);
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;

                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to open datareader: {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }

            return oQueryReader;
        }
        /// <summary>
        /// Protected method for querying and getting of DataReader
        /// </summary>
        /// <param name="strQuery"> Text of selection</param>
        /// <param name="lParams"> Parameters for SQL Server</param>
        /// <returns> Datareader object</returns>
        private DbDataReader _GetDataReader(string strQuery, List<clsDWParameter> lParams = null, CommandType commandType = CommandType.Text)
        {
            DbDataReader oQueryReader = null;

            try
            {
                // create command
                using (DbCommand oQueryCommand = m_Conn.GetNewCommand(strQuery))
                {
                    oQueryCommand.CommandType = commandType;
                    oQueryCommand.CommandTimeout = m_Conn.GetConnection().ConnectionTimeout;
                    oQueryCommand.Transaction = m_Transaction;

                    m_Conn.FillParams(oQueryCommand, lParams);
                    if (CommandBeforeRun != null)
                        CommandBeforeRun(oQueryCommand);

                    // create datareader
                    oQueryReader = oQueryCommand.ExecuteReader();

                    // extract all output params
                    m_Conn.UpdateDWParams(oQueryCommand, lParams);

                    if (CommandAfterRun != null)
                        CommandAfterRun(oQueryCommand);
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;

                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to open datareader: {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }

            return oQueryReader;
        }

        /// <summary>
        /// Protected method for query (update)
        /// </summary>
        /// <param name="strQuery"> Selection text</param>
        /// <param name="lParams"> Paramsets for SQL Server</param>
        /// <param name="Type"> Command type</param>
        /// <returns> count of affacted rows or -1 if smth wrong </returns>
        private Int32 _Execute(string strQuery, List<clsDWParameter> lParams = null, CommandType Type = CommandType.Text)
        {
            try
            {
                // create command
                using (DbCommand oQueryCommand = m_Conn.GetNewCommand(strQuery))
                {
                    oQueryCommand.CommandType = Type;
                    oQueryCommand.CommandTimeout = m_Conn.GetConnection().ConnectionTimeout;
                    oQueryCommand.Transaction = m_Transaction;

                    m_Conn.FillParams(oQueryCommand, lParams);
                    if (CommandBeforeRun != null)
                        CommandBeforeRun(oQueryCommand);

                    // execute
                    var Result = oQueryCommand.ExecuteNonQuery();
                    if (Result < 1)
                        Result = 0;

                    // extract all output params
                    m_Conn.UpdateDWParams(oQueryCommand, lParams);

                    if (CommandAfterRun != null)
                        CommandAfterRun(oQueryCommand);

                    return Result;
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to execute : {0} \r\n{1}", strQuery, ex.Message);

                return -1;
            }
        }
        /// <summary>
        /// Protected method for scalar query
        /// </summary>
        /// <param name="strQuery"> Selection text</param>
        /// <param name="type"> Command type</param>
        /// <param name="lParams"> Paramsets for SQL Server</param>
        /// <returns> value or NULL if smth wrong </returns>
        private object _ExecuteScalar(string strQuery, CommandType type, List<clsDWParameter> lParams = null)
        {
            try
            {
                // create command
                using (DbCommand oQueryCommand = m_Conn.GetNewCommand(strQuery))
                {
                    oQueryCommand.CommandType = type;
                    oQueryCommand.Transaction = m_Transaction;

                    m_Conn.FillParams(oQueryCommand, lParams);
                    if (CommandBeforeRun != null)
                        CommandBeforeRun(oQueryCommand);

                    // execute
                    var Result = oQueryCommand.ExecuteScalar();

                    // extract all output params
                    m_Conn.UpdateDWParams(oQueryCommand, lParams);

                    if (CommandAfterRun != null)
                        CommandAfterRun(oQueryCommand);

                    return Result;
                }
            }
            catch (System.Exception ex)
            {
                m_LastError = ex.Message;
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to execute scalar : {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }
        }
        /// <summary>
        /// Protected method for query schema
        /// </summary>
        /// <param name="strQuery"> Query text</param>
        /// <param name="lParams"> List of querys' parameters</param>
        /// <returns>Schema table or NULL if failed</returns>
        private DataTable _GetSchema(string strQuery, List<clsDWParameter> lParams = null)
        {
            // schema
            DataTable schema = null;

            try
            {
                // create command
                using (DbCommand oQueryCommand = m_Conn.GetNewCommand(strQuery))
                {
                    oQueryCommand.CommandType = CommandType.Text;
                    oQueryCommand.Transaction = m_Transaction;

                    m_Conn.FillParams(oQueryCommand, lParams);
                    if (CommandBeforeRun != null)
                        CommandBeforeRun(oQueryCommand);

                    using (var datareader = oQueryCommand.ExecuteReader(System.Data.CommandBehavior.SchemaOnly))
                    {
                        schema = datareader.GetSchemaTable();
                    }

                    // extract all output params
                    m_Conn.UpdateDWParams(oQueryCommand, lParams);
                    if (CommandAfterRun != null)
                        CommandAfterRun(oQueryCommand);

                    return schema;
                }
            }
            catch (System.Exception ex)
            {

                m_LastError = ex.Message;

                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true,
                    "Error to get schema: {0} \r\n{1}", strQuery, ex.Message);

                return null;
            }
        }
        #endregion
        #region static functions helpful

        /// <summary>
        /// Convert object to bool
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to bool</returns>
        public static Boolean ConvertToBoolean(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return false;

                return System.Convert.ToBoolean(value);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Convert object to int
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to int</returns>
        public static Int32 ConvertToInt(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0;

                return System.Convert.ToInt32(value);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return 0;
        }
        /// <summary>
        /// Convert object to int64
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to int64</returns>
        public static Int64 ConvertToInt64(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0;

                return System.Convert.ToInt64(value);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return 0;
        }
        /// <summary>
        /// Convert object to double
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to double</returns>
        public static Double ConvertToDouble(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return 0.0;

                return System.Convert.ToDouble(value);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return 0.0;
        }
        /// <summary>
        /// Convert object to DateTime
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to DateTime</returns>
        public static DateTime ConvertToDateTime(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return MinDateTime();

                return (DateTime)value;
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return MinDateTime();
        }
        /// <summary>
        /// Convert object to Datetime and parse from format string
        /// </summary>
        /// <param name="value">object</param>
        /// <param name="format">format</param>
        /// <returns>datetime</returns>
        public static DateTime ConvertToDateTime(object value, string format)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return MinDateTime();

                return DateTime.ParseExact(value.ToString(), format,
                                                null);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return MinDateTime();
        }
        /// <summary>
        /// Return datetime in the past
        /// </summary>
        /// <returns>minidatetime</returns>
        public static DateTime MinDateTime()
        {
            return new DateTime(1900, 1, 1, 1, 1, 1);
        }
        /// <summary>
        /// Convert object to byte[]
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to byte[]</returns>
        public static byte[] ConvertToByteArray(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return null;

                return (byte[])value;
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Check phone number for correct chars
        /// </summary>
        /// <param name="strData">string which need to be checked</param>
        /// <returns>correct phone number?</returns>
        public static bool isPhoneNumber(string strData)
        {
            bool result = strData.Length > 0;

            for (int i = 0; i < strData.Length && result != false; i++)
            {
                switch (strData[i])
                {
                    case ' ':
                    case '-':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        break;
                    default:
                        result = false;
                        break;
                }
            }

            return result;
        }
        
        /// <summary>
        /// Convert object to string
        /// </summary>
        /// <param name="value">object</param>
        /// <returns>convert from object to string</returns>
        public static string ConvertToString(object value)
        {
            try
            {
                if (value == null || value == DBNull.Value)
                    return "";

                return value.ToString();
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }
            return "";
        }
        /// <summary>
        /// Load user parameter from database
        /// </summary>
        /// <param name="UserID">user id</param>
        /// <param name="strParameter">parameter name</param>
        /// <returns>parameter value</returns>
        public static string GetUserParameter(clsVelsaRix oConn, Int32 UserID, string strParameter)
        {
            // execute
            return LookUP(oConn, "UserParameters", "ParamName='" + (strParameter ?? "").Replace("'", "''") + "' AND USERID = " + UserID.ToString(), "ParamValue");
        }
        /// <summary>
        /// Save parameter's value in DB
        /// </summary>
        /// <param name="UserID">User id</param>
        /// <param name="strParameter">parameter name</param>
        /// <param name="strValue">parameter value</param>
        public static bool SetUserParameter(clsVelsaRix oConn, Int32 UserID, string strParameter, string strValue)
        {
            bool Result = false;

            var wasOpen = false;
            try
            {
                if (!oConn.Open(ref wasOpen))
                    return Result;

                string updateQuery = "UPDATE UserParameters SET ParamValue = @ParamValue WHERE UserID = @UserID " +
                     " AND ParamName=@ParamName";
                string insertQuery = "Insert into UserParameters (ParamValue,UserID,ParamName) " +
                     "Values(@ParamValue,@UserID,@ParamName)";

                // Access binds by position: the order is the one both statements use
                clsDWParameters oSQLParameters = new clsDWParameters();
                oSQLParameters.Add("@ParamValue", strValue, false, false, DbType.String);
                oSQLParameters.Add("@UserID", UserID, false, false, DbType.String);
                oSQLParameters.Add("@ParamName", strParameter, false, false, DbType.String);

                int iResult = oConn.Execute(updateQuery, oSQLParameters, CommandType.Text);
                if (iResult < 1)
                    iResult = oConn.Execute(insertQuery, oSQLParameters, CommandType.Text);

                Result = iResult > 0;
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            if (!wasOpen)
                oConn.Close();

            return Result;
        }
        /// <summary>
        /// Look-up in SQL Server
        /// </summary>
        /// <param name="strTable">table name</param>
        /// <param name="strExpression">expression for where</param>
        /// <param name="strAnswer">answer</param>
        /// <returns>string with result</returns>
        public static string LookUP(clsVelsaRix oConn, string strTable, string strExpression, string strAnswer)
        {
            var Result = "";

            var wasOpen = false;
            try
            {
                if (!oConn.Open(ref wasOpen))
                    return Result;

                // execute
                var oTest = oConn.ExecuteScalar(string.Format("SELECT {0} FROM {1} WHERE {2}", strAnswer, strTable, strExpression));

                Result = ConvertToString(oTest);
            }
            catch (Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error
                    , true
                    , ex.Message);
            }

            if (!wasOpen)
                oConn.Close();

            return Result;
        }
        /// <summary>
        /// Parse batch of MS SQL queries and split them to
        /// a string-list of single queries
        /// (! DANGER, CAN SPLIT WRONG  - if 'GO' in comments !)
        /// </summary>
        /// <param name="strBatch">batch</param>
        /// <returns>string list</returns>
        public static string[] ParseBatch(string strBatch)
        {
            try
            {
                return strBatch.Split(new string[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch
            {
            }

            return null;
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(
            bool disposing)
        {
            // Free objects if we aren't already disposed. 
            if (!disposed)
            {
                Close();
            }
            disposed = true;
        }
    }
}
