/*
 * Database type codes visible to COM clients. The explicit numbers are the values that clients
 * pass.
 */
using System.Runtime.InteropServices;

namespace syteTor.velsaRix
{
    [ComVisible(true)]
    public enum enmDWCTypeDB
    {
        edwctdb_none = 0,
        edwctdb_MSSQL = 1,
        edwctdb_Access =2,
        edwctdb_LinkedAccess = 3
    }
}
