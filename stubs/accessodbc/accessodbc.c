/*
 * STAND-IN for the Microsoft Access ODBC driver (not a real Access engine).
 * The .mdb files here are SQLite databases. This shim is registered as
 * "Microsoft Access Driver (*.mdb)"; it is linked against Debian's SQLite ODBC driver, so every
 * ODBC call goes there, and it only rewrites Dbq=<path> into Database=<path> with '/' separators
 * and adds NoCreat=1, so that a missing .mdb fails to open as with Access instead of being created.
 */
#include <dlfcn.h>
#include <string.h>
#include <strings.h>
#include <sql.h>
#include <sqlext.h>

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC hdbc, SQLHWND hwnd, SQLCHAR *in, SQLSMALLINT inLen,
                                   SQLCHAR *out, SQLSMALLINT outMax, SQLSMALLINT *outLen, SQLUSMALLINT completion)
{
    static SQLRETURN (SQL_API *real)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);
    char conn[4096], *p;
    size_t len = (inLen == SQL_NTS) ? strlen((char *)in) : (size_t)inLen;
    if (!real)
        real = dlsym(dlopen(SQLITE_ODBC_DRIVER, RTLD_NOW), "SQLDriverConnect");
    if (len > sizeof(conn) - 16)
        len = sizeof(conn) - 16;
    memcpy(conn, in, len);
    conn[len] = 0;
    for (p = conn; *p; p++) {
        if ((p == conn || p[-1] == ';') && strncasecmp(p, "Dbq=", 4) == 0) {
            memmove(p + 9, p + 4, strlen(p + 4) + 1);
            memcpy(p, "Database=", 9);
            for (p += 9; *p && *p != ';'; p++)
                if (*p == '\\')
                    *p = '/';
            break;
        }
    }
    strcat(conn, ";NoCreat=1");
    return real(hdbc, hwnd, (SQLCHAR *)conn, SQL_NTS, out, outMax, outLen, completion);
}
