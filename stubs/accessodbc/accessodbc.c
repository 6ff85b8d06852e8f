/*
 * STAND-IN for the Microsoft Access ODBC driver (not a real Access engine).
 * The .mdb files here are SQLite databases. This shim is registered as
 * "Microsoft Access Driver (*.mdb)"; it is linked against Debian's SQLite ODBC driver, so every
 * ODBC call goes there, and it only rewrites Dbq=<path> into Database=<path> with '/' separators
 * and adds NoCreat=1, so that a missing .mdb fails to open as with Access instead of being created.
 * Access also takes a name it does not know, such as @UserID, as a parameter bound by position;
 * SQLPrepare and SQLExecDirect turn such names (outside quotes) into the driver's '?' markers.
 */
#include <dlfcn.h>
#include <stdlib.h>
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

#define IDENT(c) ((c) == '_' || ((c) >= '0' && (c) <= '9') || ((c) >= 'A' && (c) <= 'Z') || ((c) >= 'a' && (c) <= 'z'))

/* Calls the driver's function of that name with each @name outside quotes turned into '?' */
static SQLRETURN with_markers(const char *name, void **real, SQLHSTMT stmt, SQLCHAR *sql, SQLINTEGER len)
{
    size_t i, j = 0, n = (len == SQL_NTS) ? strlen((const char *)sql) : (size_t)len;
    int quoted = 0;
    SQLCHAR *out = malloc(n + 1);
    SQLRETURN rc;
    for (i = 0; i < n; i++) {
        if (sql[i] == '\'')
            quoted = !quoted;
        if (!quoted && sql[i] == '@' && i + 1 < n && IDENT(sql[i + 1])) {
            out[j++] = '?';
            while (i + 1 < n && IDENT(sql[i + 1]))
                i++;
        } else
            out[j++] = sql[i];
    }
    out[j] = 0;
    if (!*real)
        *real = dlsym(dlopen(SQLITE_ODBC_DRIVER, RTLD_NOW), name);
    rc = ((SQLRETURN (SQL_API *)(SQLHSTMT, SQLCHAR *, SQLINTEGER))*real)(stmt, out, SQL_NTS);
    free(out);
    return rc;
}

SQLRETURN SQL_API SQLPrepare(SQLHSTMT stmt, SQLCHAR *sql, SQLINTEGER len)
{
    static void *real;
    return with_markers("SQLPrepare", &real, stmt, sql, len);
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT stmt, SQLCHAR *sql, SQLINTEGER len)
{
    static void *real;
    return with_markers("SQLExecDirect", &real, stmt, sql, len);
}
