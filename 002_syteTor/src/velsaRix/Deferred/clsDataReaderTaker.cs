/*
 * Runs one query that returns a DbDataReader, as an IDRRunner for clsDefferedResult. That class
 * puts its connection in arguments[0], and the reader is then read back through Result.
 */
using System;
using System.Data;
using System.Data.Common;

namespace syteTor.velsaRix.Deferred
{
    public class clsDataReaderTaker:IDRRunner
    {
        DbDataReader result { get; set; }

        private readonly object locker = new object();

        public clsDataReaderTaker()
        {
            
        }

        /// <summary>
        /// Expects connection, query, optional clsDWParameters and optional CommandType, in that
        /// order. With fewer than two items Result stays null, and the command type defaults to
        /// Text.
        /// </summary>
        public void Run(params object[] arguments)
        {
            // Cleared first so that a short or failed call never leaves the previous reader in
            // Result.
            result = null;
            try
            {
                if (arguments.Length < 2)
                {
                    return;
                }
                string strQuery;
                clsDWParameters dwParams = null;
                CommandType cmdType = CommandType.Text;

                clsVelsaRix conn = arguments[0] as clsVelsaRix;

                strQuery = arguments[1] as string;

                if (arguments.Length > 2)
                {
                    dwParams = arguments[2] as clsDWParameters;
                }
                if (arguments.Length > 3)
                {
                    cmdType = (CommandType)arguments[3];
                }
                result = conn.GetDataReader(strQuery, "a", cmdType, dwParams);
            }
            catch (Exception er)
            {
                // Failures are only logged, so the caller sees them as a null Result.
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, er.Message);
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
