#!/usr/bin/env bash
# Builds everything and runs all tests (after ./setup.sh), one test at a time on display :99.
set -e
cd "$(dirname "$0")"
dotnet build Dentist.slnx -c Release
nuget=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
export DISPLAY=${DISPLAY:-:99} MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/textfix/bin/libtextfix.so
mono "$nuget/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/Tests.dll -parallel none "$@"
