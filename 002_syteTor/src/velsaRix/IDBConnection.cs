/*
 * Internal contract for a database provider wrapper. It creates the connection, commands and data
 * adapters for a query, and moves clsDWParameter lists into a command and updates them from it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace syteTor.velsaRix
{
    interface IDBConnection
    {
        bool Init(String strConnectionData);
        DbConnection GetConnection();
        void FillParams(DbCommand cmd, List<clsDWParameter> lParams);
        void UpdateDWParams(DbCommand cmd, List<clsDWParameter> lParams);
        DbDataAdapter GetNewDataAdapter();
        DbCommand GetNewCommand(String strQuery);
        DbDataAdapter GetNewAdapter(String strQuery);
    }
}
