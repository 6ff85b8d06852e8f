/*
 * Runs one query into a DataSet as an IDRRunner. It uses its own MSSQL connection, built from the
 * given connection's direct connection string, so the caller's connection object is not used by
 * the query. Close closes that private connection.
 */
using System;
using System.Data;

namespace syteTor.velsaRix.Deferred
{
    public class clsDataSetTaker : IDRRunner
    {
        DataSet result { get; set; }
        clsVelsaRix conn = new clsVelsaRix();
        public clsDataSetTaker(clsVelsaRix conn)
        {
            this.conn = new clsVelsaRix();
            this.conn.Init(conn.GetDirectConnectionString(), "", "", enmDWCTypeDB.edwctdb_MSSQL);
        }
        public void Run(params object[] arguments)
        {
            result = null;
            try
            {
                if (arguments.Length < 2)
                {
                    return;
                }
                string strQuery;
                clsDWParameters dwParams = null;

                // arguments[0] is skipped, because this runner queries through its own conn. Fewer
                // than two items, or any exception, leaves Result null.
                strQuery = arguments[1] as string;
                if (arguments.Length > 2)
                {
                    dwParams = arguments[2] as clsDWParameters;
                }

                result = conn.GetDataSet(strQuery, "a", dwParams);
            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, er.Message);
            }
        }
        public void Close()
        {
            if (conn != null)
            {
                conn.Close();
            }
        }
        public object Result
        {
            get
            {
                return result;
            }
        }
    }
}
