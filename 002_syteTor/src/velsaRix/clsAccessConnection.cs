using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace syteTor.velsaRix
{
    /// <summary>
    /// Implementation of Specific connection class for MS Access (ODBC)
    /// </summary>
    class clsAccessConnection : IDBConnection
    {
        /// <summary>
        /// Internal DB connection class container
        /// </summary>
        private OdbcConnection m_Connection = null;

        /// <summary>
        /// Initialization of connection
        /// </summary>
        /// <param name="strConnectionData"> Path to mdb file</param>
        /// <returns> True when success, false when not</returns>
        public bool Init(string strConnectionData)
        {
            try
            {
                // create connection
                m_Connection = new OdbcConnection(string.Format("Driver={{Microsoft Access Driver (*.mdb)}};Dbq={0};Pwd={1}", strConnectionData, clsConnHelpfulFuncs.GetDWPassword()));
                return true;
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Get access to connection container
        /// </summary>
        /// <returns> Returns reference to connection container or null if something wrong</returns>
        public DbConnection GetConnection()
        {
            return m_Connection;
        }
        /// <summary>
        /// Generate new empty dataadapter (for MS Access) -> OdbcDataAdapter
        /// </summary>
        /// <returns> new data adapter class instance, or null if failed</returns>
        public DbDataAdapter GetNewDataAdapter()
        {
            OdbcDataAdapter oResult = null;

            try
            {
                oResult = new OdbcDataAdapter();
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }

            return oResult;
        }
        /// <summary>
        /// Generate new commander (just tipical for db provider) (for MS Access query)
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <returns> New commander or null if failed</returns>
        public DbCommand GetNewCommand(string strQuery)
        {
            OdbcCommand oResult = null;

            try
            {
                oResult = new OdbcCommand(strQuery, m_Connection);
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }

            return oResult;
        }
        /// <summary>
        /// Generate new dataadapter (tipical for db provider) (for MS Access query)
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <returns> New dataadapter or null if failed</returns>
        public DbDataAdapter GetNewAdapter(string strQuery)
        {
            OdbcDataAdapter oResult = null;

            try
            {
                oResult = new OdbcDataAdapter(strQuery, m_Connection);
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }

            return oResult;
        }
        /// <summary>
        /// Update belmeza params from OdbcCommand parameters
        /// </summary>
        /// <param name="cmd">odbc comamnd</param>
        /// <param name="lParams">parameters list</param>
        public void UpdateDWParams(DbCommand cmd, List<clsDWParameter> lParams)
        {
            try
            {
                foreach (OdbcParameter oCmdParameter in cmd.Parameters)
                {
                    if (oCmdParameter.Direction == ParameterDirection.Output || oCmdParameter.Direction == ParameterDirection.InputOutput)
                    {
                        var oFindedParam = lParams.Find(pr => pr.m_Name == oCmdParameter.ParameterName);
                        if (oFindedParam != null)
                            oFindedParam.m_Value = oCmdParameter.Value;
                    }
                }
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);
            }
        }
        /// <summary>
        /// Fill Command parameters accordingly to params list (ODBC binds them by position)
        /// </summary>
        /// <param name="cmd"> Operator</param>
        /// <param name="lParams"> Parameter list</param>
        public void FillParams(DbCommand cmd, List<clsDWParameter> lParams)
        {
            try
            {
                if (lParams != null)
                {
                    foreach (clsDWParameter item in lParams)
                    {
                        OdbcParameter oParam;

                        if (item.m_Value == null)
                        {
                            item.m_Value = DBNull.Value;
                            oParam = new OdbcParameter(item.m_Name, item.m_Value);
                        }
                        else if (item.m_Value is DateTime)
                        {
                            // Access has no milliseconds
                            oParam = new OdbcParameter(item.m_Name, OdbcType.DateTime);
                            oParam.Value = ((DateTime)item.m_Value).AddMilliseconds(-((DateTime)item.m_Value).Millisecond);
                        }
                        else if (item.m_isMemo)
                        {
                            // binary data or memo "as is"
                            oParam = new OdbcParameter(item.m_Name, item.m_Value is byte[] ? OdbcType.VarBinary : OdbcType.NText);
                            oParam.Value = item.m_Value;
                        }
                        else
                        {
                            oParam = new OdbcParameter(item.m_Name, item.m_Value);
                        }

                        if (item.m_isOutput)
                        {
                            oParam.Direction = ParameterDirection.Output;
                            oParam.DbType = item.m_DBType;
                        }
                        cmd.Parameters.Add(oParam);
                    }
                }
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);
                throw;
            }
        }
    }
}
