# Sourced by build.sh and start.sh: installs the Debian packages the project needs when missing,
# builds the native stand-ins into build/ and sets their environment.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PKGS="mono-complete xvfb xauth unixodbc unixodbc-dev libsqliteodbc sqlite3 libsqlite3-dev gcc"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
mkdir -p "$ROOT/build/sample"
"$ROOT/stubs/accessodbc/build.sh" "$ROOT/build/odbc"
"$ROOT/stubs/dao/build.sh" "$ROOT/build/dao"
[ -f "$ROOT/build/sample/doctorwn.mdb" ] || sqlite3 "$ROOT/build/sample/doctorwn.mdb" < "$ROOT/stubs/doctorwn.sql"
export ODBCSYSINI="$ROOT/build/odbc"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$ROOT/build/dao${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
