#!/usr/bin/env bash
# Builds every part and runs the tests under Mono (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all LANG=en_US.UTF-8
dotnet build DMS.sln -nologo -v q
bash stubs/SqlServer/sqlserver.sh start   # PostgreSQL and the SQL Server stand-in on 127.0.0.1:1433
trap 'bash stubs/SqlServer/sqlserver.sh stop' EXIT
timeout 2400 xvfb-run -a dotnet test tests/Tests.csproj --no-build -nologo   # a hung dialog must not stall CI
