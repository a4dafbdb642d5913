#!/usr/bin/env bash
# ./build.sh        builds the add-in, the stand-ins and the tests
# ./build.sh test   builds, then runs the tests under Mono (inside xvfb-run for WinForms)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/EvmeVik.Tests/EvmeVik.Tests.csproj -nologo -v q -clp:NoSummary
if [ "${1:-}" = "test" ]; then
  cd tests/EvmeVik.Tests/bin/Debug/net48
  MONO_IOMAP=all xvfb-run -a mono xunit.console.exe EvmeVik.Tests.dll -noappdomain -parallel none
fi
