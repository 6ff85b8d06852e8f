#!/usr/bin/env bash
# Build and test: installs what is missing, builds the stand-ins and the solution, runs the tests.
set -e
source "$(dirname "$0")/env.sh"
cd "$ROOT"
dotnet build DoctorSupportCenter.slnx -c Release -nologo -v q
xvfb-run -a dotnet test tests/DoctorSupportCenter.Tests -c Release --no-build -nologo -v q --logger "console;verbosity=normal"
