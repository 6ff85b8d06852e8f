#!/bin/sh
# Builds the Access ODBC driver stand-in (libaccessodbc.so) and its odbcinst.ini into $1.
set -e
out="$1"; mkdir -p "$out"
drvdir="/usr/lib/$(gcc -print-multiarch)/odbc"
gcc -shared -fPIC -O2 -o "$out/libaccessodbc.so" "$(dirname "$0")/accessodbc.c" \
    -DSQLITE_ODBC_DRIVER="\"$drvdir/libsqlite3odbc.so\"" \
    -Wl,--no-as-needed -L"$drvdir" -l:libsqlite3odbc.so -Wl,-rpath,"$drvdir" -ldl
printf '[Microsoft Access Driver (*.mdb)]\nDescription=Access stand-in over SQLite\nDriver=%s\n' "$(cd "$out" && pwd)/libaccessodbc.so" > "$out/odbcinst.ini"
