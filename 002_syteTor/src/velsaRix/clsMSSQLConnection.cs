using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace syteTor.velsaRix
{
    /// <summary>
    /// Implementation of Specific connection class for MSSQL
    /// </summary>
    class clsMSSQLConnection : IDBConnection
    {
        /// <summary>
        /// Internal DB connection class container
        /// </summary>
        private SqlConnection m_Connection = null;

        /// <summary>
        /// Initialization of connection
        /// </summary>
        /// <param name="strConnectionData"> Connection string for database init</param>
        /// <returns> True when success, false when not</returns>
        public bool Init(string strConnectionData)
        {
            try
            {
                // create connection
                strConnectionData += ";MultipleActiveResultSets=true";
                
                m_Connection = new SqlConnection(strConnectionData);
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
        /// Generate new empty dataadapter (for MS SQL) -> SqlDataAdapter
        /// </summary>
        /// <returns> new data adapter class instance, or null if failed</returns>
        public DbDataAdapter GetNewDataAdapter()
        {
            SqlDataAdapter oResult = null;

            try
            {
                oResult = new SqlDataAdapter();
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);

                return oResult;
            }

            return oResult;
        }
        /// <summary>
        /// Generate new commander (just tipical for db provider) (for MS-SQL query)
        /// </summary>
        /// <param name="strQuery"> Text of querya</param>
        /// <returns> New commander or null if failed</returns>
        public DbCommand GetNewCommand(string strQuery)
        {
            SqlCommand oResult = null;

            try
            {
                oResult = new SqlCommand(strQuery, m_Connection);
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);

                return oResult;
            }

            return oResult;
        }
        /// <summary>
        /// Generate new dataadapter (tipical for db provider) (for MS-SQL query)
        /// </summary>
        /// <param name="strQuery"> Text of query</param>
        /// <returns> New dataadapter or null if failed</returns>
        public DbDataAdapter GetNewAdapter(string strQuery)
        {
            SqlDataAdapter oResult = null;

            try
            {
                oResult = new SqlDataAdapter(strQuery, m_Connection);
            }
            catch (System.Exception ex)
            {
                clsLogs.Log(
                    clsLogs.enmLogLevels.ell_Error, true, ex.Message);

                return oResult;
            }

            return oResult;
        }
        /// <summary>
        /// Update belmeza params from SqlCommand parameters
        /// /// </summary>
        /// <param name="cmd">sql comamnd</param>
        /// <param name="lParams">parameters list</param>
        /// 
        public void UpdateDWParams(DbCommand cmd, List<clsDWParameter> lParams)
        {
            try
            {
                foreach (SqlParameter oCmdParameter in cmd.Parameters)
                {
                    switch (oCmdParameter.Direction)
                    {
                        case ParameterDirection.Output:
                        case ParameterDirection.InputOutput:
                            {
                                var oFindedParam =
                                    lParams.Find(pr => pr.m_Name == oCmdParameter.ParameterName);
                                if (oFindedParam != null)
                                    oFindedParam.m_Value = oCmdParameter.Value;
                            }
                            break;
                        default:
                            break;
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
        /// Fill Command parameters accordingly to params list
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
                        var index = -1;

                        if (item.m_Value == null)
                        {
                            item.m_Value = DBNull.Value;
                            index = cmd.Parameters.Add(new SqlParameter(item.m_Name, item.m_Value));
                        }
                        else
                        {
                            // switch over type of query
                            if (!item.m_isMemo)
                            {
                                // only simple strings or other common types
                                if (item.m_Value.GetType().ToString() == typeof(DateTime).ToString())
                                {
                                    index = cmd.Parameters.Add(new SqlParameter(item.m_Name, SqlDbType.DateTime));
                                    if (item.m_Value != DBNull.Value)
                                    {
                                        if (((DateTime)item.m_Value) == DateTime.MinValue)
                                            item.m_Value = DateTime.Parse("1753-01-01 12:00:00");

                                        if (((DateTime)item.m_Value) == DateTime.MaxValue)
                                            item.m_Value = DateTime.Parse("9999-12-31 23:59:59");

                                        item.m_Value = ((DateTime)item.m_Value).AddMilliseconds(-((DateTime)item.m_Value).Millisecond);
                                    }

                                    cmd.Parameters[item.m_Name].Value = ((DateTime)item.m_Value).AddMilliseconds(-((DateTime)item.m_Value).Millisecond);
                                }
                                else
                                {
                                    if (item.m_Value.GetType().ToString() == typeof(DataTable).ToString())
                                    {
                                        var sqlParameter = new SqlParameter(item.m_Name, SqlDbType.Structured);

                                        sqlParameter.TypeName = item.DBTypeName;

                                        index = cmd.Parameters.Add(sqlParameter);

                                        cmd.Parameters[item.m_Name].Value = item.m_Value;
                                    }
                                    else
                                    {
                                        index = cmd.Parameters.Add(new SqlParameter(item.m_Name, item.m_Value));
                                    }
                                }
                            }
                            else
                            {
                                // binary data query
                                switch (item.m_Value.GetType().ToString())
                                {
                                    case "System.Byte[]":
                                        index = cmd.Parameters.Add(new SqlParameter(item.m_Name, SqlDbType.Binary));
                                        cmd.Parameters[item.m_Name].Value = item.m_Value;
                                        break;
                                    default:
                                        index = cmd.Parameters.Add(new SqlParameter(item.m_Name, SqlDbType.Text));
                                        // try to get Memo "as is", without any convertions :)
                                        cmd.Parameters[item.m_Name].Value = item.m_Value;
                                        break;
                                }
                            }
                        }
                        if (item.m_isOutput && index > -1)
                        {
                            cmd.Parameters[index].Direction = ParameterDirection.Output;
                            cmd.Parameters[index].DbType = item.m_DBType;
                        }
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
