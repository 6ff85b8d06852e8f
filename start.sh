#!/usr/bin/env bash
# Starts the program under Mono with the stand-ins (see README).
set -e
source "$(dirname "$0")/env.sh"
cd "$ROOT"
EXE=001_DoctorSupportCenter/bin/Release/net48/DoctorSupportCenter.exe
[ -f "$EXE" ] || dotnet build DoctorSupportCenter.slnx -c Release -nologo -v q

# Stand-in for the medical system's installation: a sample doctor folder, registered as workplace 0000
SAMPLE="$ROOT/build/doctorwn"
mkdir -p "$SAMPLE"
[ -f "$SAMPLE/doctorwn.mdb" ] || sqlite3 "$SAMPLE/doctorwn.mdb" < stubs/doctorwn.sql
csharp -e 'var k = @"HKEY_LOCAL_MACHINE\SOFTWARE\Doctor Michshuv Refui\DoctorWn";
Microsoft.Win32.Registry.SetValue(k, "NumInstanses", 1);
Microsoft.Win32.Registry.SetValue(k + @"\WorkPlaces\0000", "Folder", "'"$SAMPLE"'");'

# Stand-in for the support centre, at the address the program's config names
URL=$(grep -o 'http://[^"]*' "$EXE.config")
mono stubs/SupportCenter/bin/Release/net48/SupportCenter.exe "$URL" &
trap "kill $! 2>/dev/null" EXIT

if [ -n "$DISPLAY" ]; then mono "$EXE"; else xvfb-run -a mono "$EXE"; fi
