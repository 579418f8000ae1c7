#!/usr/bin/env bash
# Builds every part and runs the tests under Mono (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all LANG=en_US.UTF-8
dotnet build DMS.sln -nologo -v q
xvfb-run -a dotnet test tests/Tests.csproj --no-build -nologo
