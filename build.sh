#!/usr/bin/env bash
# Build and test: installs what is missing, builds the stand-ins and the solution, runs the tests.
set -e
source "$(dirname "$0")/env.sh"
cd "$ROOT"
dotnet build DoctorSupportCenter.slnx -c Release -nologo -v q
# the tests keep the program's registry settings apart from the machine's
rm -rf build/test-registry
MONO_REGISTRY_PATH="$ROOT/build/test-registry" xvfb-run -a dotnet test tests/DoctorSupportCenter.Tests -c Release --no-build -nologo -v q --logger "console;verbosity=normal"
