#!/usr/bin/env bash
# Stand-in for Microsoft SQL Server (stubs/SqlServer): starts PostgreSQL and the TDS stand-in on
# 127.0.0.1:${SQLSERVER_PORT:-1433}, or stops what it started.
#   bash stubs/SqlServer/sqlserver.sh start    (installs postgresql with apt-get if missing)
#   bash stubs/SqlServer/sqlserver.sh stop
# The PostgreSQL role sa (password sa) is the SQL login that the seeded settings name.
# stop ends only what start ended up starting when called from the same shell (run-tests.sh).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="${SQLSERVER_PORT:-1433}"
run="${TMPDIR:-/tmp}/sqlserver-standin.$port"
mine="$run.$PPID"
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

case "${1:-start}" in
start)
  if ! command -v pg_ctlcluster >/dev/null; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq && apt-get install -y -qq postgresql >/dev/null
  fi
  ver="$(ls /usr/lib/postgresql | sort -n | tail -1)"
  [ -d "/etc/postgresql/$ver/main" ] || pg_createcluster "$ver" main >/dev/null
  if ! up 5432; then pg_ctlcluster "$ver" main start; touch "$mine.pg"; fi
  for _ in $(seq 30); do up 5432 && break; sleep 1; done
  (cd / && su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='sa'\"" | grep -q 1) ||
    (cd / && su postgres -c "psql -qc \"create role sa login superuser password 'sa'\"")
  up "$port" && { echo "port $port already answers; stand-in not started"; exit 0; }
  exe="$here/bin/Debug/SqlServerStandIn.dll"
  [ -f "$exe" ] || dotnet build "$here/SqlServer.csproj" -nologo -v q
  nohup dotnet "$exe" --port "$port" >"$run.log" 2>&1 &
  echo $! >"$mine.pid"
  for _ in $(seq 60); do up "$port" && { echo "SQL Server stand-in on 127.0.0.1:$port (log $run.log)"; exit 0; }; sleep 1; done
  cat "$run.log"; exit 1 ;;
stop)
  if [ -f "$mine.pid" ]; then kill "$(cat "$mine.pid")" 2>/dev/null || true; rm -f "$mine.pid"; fi
  if [ -f "$mine.pg" ]; then ver="$(ls /usr/lib/postgresql | sort -n | tail -1)"; pg_ctlcluster "$ver" main stop || true; rm -f "$mine.pg"; fi ;;
esac
