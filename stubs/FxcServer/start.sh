#!/usr/bin/env bash
# Replacement for the WelsaRix FXC server and its SQL Server database: starts it on this machine.
#   start.sh        start PostgreSQL if needed, (re)create database fxc (role fxc/fxc) from fxc.sql,
#                   build if needed, start the program in the background (TDS 127.0.0.1:14330,
#                   HTTP 127.0.0.1:5080), wait until both ports answer. Running it again restarts.
#   start.sh stop   stop the program.
# Run as root (CI) or as a user who may run `runuser -u postgres`. Env: FXC_TDS_PORT, FXC_HTTP_PORT,
# FXC_PG_PORT (5432), FXC_LOG (/tmp/fxcserver.log).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
tds=${FXC_TDS_PORT:-14330} http=${FXC_HTTP_PORT:-5080} pgport=${FXC_PG_PORT:-5432}
log=${FXC_LOG:-/tmp/fxcserver.log} pidfile=/tmp/fxcserver.pid
dll="$here/bin/Release/net10.0/FxcServer.dll"

stop() {
  if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
    kill "$(cat "$pidfile")"
    for _ in $(seq 50); do kill -0 "$(cat "$pidfile")" 2>/dev/null || break; sleep 0.1; done
    echo "fxc: stopped"
  fi
  rm -f "$pidfile"
}
[ "${1:-}" = stop ] && { stop; exit 0; }
stop

# PostgreSQL: create a cluster if apt made none, start it if down.
if [ -z "$(pg_lsclusters -h 2>/dev/null)" ]; then
  pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main -p "$pgport"
fi
read -r ver name _ < <(pg_lsclusters -h | awk -v p="$pgport" '$3 == p' | head -1) || true
[ -n "${ver:-}" ] || { echo "fxc: no PostgreSQL cluster on port $pgport" >&2; exit 1; }
pg_lsclusters -h | awk -v p="$pgport" '$3 == p && $4 == "online"' | grep -q . || pg_ctlcluster "$ver" "$name" start
psql_pg() { (cd /tmp && runuser -u postgres -- psql -X -q -p "$pgport" -v ON_ERROR_STOP=1 "$@"); }
for _ in $(seq 30); do psql_pg -c 'SELECT 1' >/dev/null 2>&1 && break; sleep 0.5; done

# Database fxc owned by role fxc, loaded over TCP as fxc.
psql_pg <<'SQL'
SET client_min_messages = warning;
SELECT 'CREATE ROLE fxc LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'fxc') \gexec
ALTER ROLE fxc LOGIN PASSWORD 'fxc';
DROP DATABASE IF EXISTS fxc WITH (FORCE);
CREATE DATABASE fxc OWNER fxc;
SQL
PGPASSWORD=fxc psql -X -q -h 127.0.0.1 -p "$pgport" -U fxc -d fxc -v ON_ERROR_STOP=1 -f "$here/fxc.sql"

# Build when the program is missing or older than a source.
if [ ! -f "$dll" ] || [ -n "$(find "$here" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$dll")" ]; then
  dotnet build "$here/FxcServer.csproj" -c Release -nologo -v q
fi

cd "$here"
FXC_DB="Host=127.0.0.1;Port=$pgport;Database=fxc;Username=fxc;Password=fxc" \
  nohup dotnet "$dll" --tds-port "$tds" --http-port "$http" >"$log" 2>&1 </dev/null &
echo $! >"$pidfile"
for _ in $(seq 60); do
  kill -0 "$(cat "$pidfile")" 2>/dev/null || break
  if (exec 3<>"/dev/tcp/127.0.0.1/$tds") 2>/dev/null && (exec 3<>"/dev/tcp/127.0.0.1/$http") 2>/dev/null; then
    echo "fxc: running (pid $(cat "$pidfile")): TDS 127.0.0.1:$tds, HTTP http://127.0.0.1:$http/, log $log"
    exit 0
  fi
  sleep 0.5
done
echo "fxc: did not start; log $log:" >&2
tail -20 "$log" >&2
exit 1
