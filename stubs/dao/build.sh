#!/bin/sh
# Builds the DAO engine stand-in libole32.so into $1.
set -e
mkdir -p "$1"
gcc -shared -fPIC -O2 -o "$1/libole32.so" "$(dirname "$0")/dao.c" -lsqlite3
