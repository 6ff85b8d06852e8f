/*
 * Runs queries in the background and reports only the newest one. PushData cancels the last
 * command seen on a private connection, puts that connection in front of the arguments and starts
 * a BackgroundWorker. Run calls the runner on the worker. When it finishes, completed raises
 * ReturnResult with the runner, but only if no newer request was pushed in the meantime. The
 * connection's CommandBeforeRun event feeds AttachLastCommand, which tracks the command to cancel.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;

namespace syteTor.velsaRix.Deferred
{
    public delegate void OnReturnResult(Object result);

    public interface IDRRunner
    {
        void Run(params object[] arguments);
        object Result
        {
            get;
        }
    }
    public class clsDefferedResult<T> where T:IDRRunner
    {
        /// <summary>
        /// Id of the newest request. PushData writes it and completed reads it. It starts at
        /// Int32.MinValue, so the first request gets MinValue + 1.
        /// </summary>
        volatile Int32 counter = 0;

        class clsDRParam
        {
            public Int32 _idrequest { get; set; }
            public IDRRunner _runner { get; set; }
            public Object[] _arguments { get; set; }
        }
        /// <summary>
        /// Handlers receive the runner itself, not its value, and read runner.Result.
        /// </summary>
        public event OnReturnResult ReturnResult;
        DbCommand LastCommand { get; set; }
        clsVelsaRix conn = new clsVelsaRix();
        private readonly object locker = new object();
        /// <summary>
        /// Builds a separate MSSQL connection from the caller's direct connection string and hooks
        /// its CommandBeforeRun so that each command it runs is recorded.
        /// </summary>
        public clsDefferedResult(clsVelsaRix conn)
        {
            this.conn = new clsVelsaRix();
            this.conn.Init(conn.GetDirectConnectionString(), "", "", enmDWCTypeDB.edwctdb_MSSQL);
            this.conn.CommandBeforeRun += AttachLastCommand;

            LastCommand = null;
            counter = Int32.MinValue;
        }
        public void AttachLastCommand(DbCommand cmd)
        {
            try
            {
                // The lock pairs with StopLastCommand, because the hook can fire on a worker
                // thread while the caller cancels.
                lock(locker)
                {
                    LastCommand = cmd;
                }
                
            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, er.Message);
            }
        }
        public void StopLastCommand()
        {
            try
            {
                lock (locker)
                {
                    if (LastCommand != null)
                    {
                        LastCommand.Cancel();
                    }
                }

            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_WarningLevel1, true, er.Message);
            }
        }
        void TryToCancelPrevCommand(IDRRunner runner)
        {
            try
            {
                StopLastCommand();
            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, er.Message);
            }
        }

        public void PushData(IDRRunner runner, params Object[] arguments)
        {
            try
            {
                // Cancels first so a superseded query stops instead of running to a result that
                // would be ignored anyway.
                TryToCancelPrevCommand(runner);
                // For example, (query, params) becomes (conn, query, params), which is the layout
                // the runners index from.
                Object[] argum = new Object[arguments.Length + 1];
                argum[0] = conn;
                for (Int32 i = 0; i < arguments.Count(); i++)
                {
                    argum[i + 1] = arguments[i];
                }
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += Run;
                backgroundWorker.RunWorkerCompleted += completed;
                // ++counter makes this the newest request. Older workers still finish, but their
                // completion is ignored.
                clsDRParam param = new clsDRParam() { _idrequest = ++counter, _arguments = argum, _runner = runner };
                backgroundWorker.RunWorkerAsync(param);

            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, er.Message);
            }
        }
        void completed(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Run stores its own DoWorkEventArgs as e.Result, and that is how the request's
                // parameters get back here.
                clsDRParam param = (e.Result as DoWorkEventArgs).Argument as clsDRParam;
                if (param == null)
                {
                    return;
                }
                // For example, after pushes 5 and 6, counter is 6 when request 5 finishes, so only
                // request 6 raises ReturnResult.
                if (ReturnResult != null && param._idrequest == counter)
                {
                    ReturnResult(param._runner);
                }
            }
            catch(Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, er.Message);
            }
        }
        private void Run(object sender, DoWorkEventArgs e)
        {
            try
            {
                clsDRParam param = e.Argument as clsDRParam;
                if (param == null)
                {
                    return;
                }
                // Runs on the worker thread, and the runner keeps its own output for Result.
                param._runner.Run(param._arguments);
                e.Result = e;
            }
            catch (Exception er)
            {
                clsLogs.Log(clsLogs.enmLogLevels.ell_Error, true, er.Message);
            }
        }
        public void Close()
        {
            if (conn != null)
            {
                conn.Close();
            }
        }
    }
}
