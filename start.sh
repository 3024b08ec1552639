#!/usr/bin/env bash
# Starts the back end on this machine: the stand-in database server (with the NordeDex database
# made from 002_NordeDex/sql/ when it is new), NordeDex on Mono's FastCGI server, and nginx in
# front of it; prints the address and stops them all on Ctrl-C.
#   PORT (8080) the address's port, DB_PORT (2155; Web.config names it), FCGI_PORT (9000),
#   RUN_DIR (./data) the databases, logs and nginx files.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
db_port=${DB_PORT:-2155}
fcgi_port=${FCGI_PORT:-9000}
run=${RUN_DIR:-$root/data}
mkdir -p "$run"
run=$(cd "$run" && pwd)

dotnet build "$root/BackEnd.sln" -nologo -v quiet

pids=()
stop() { trap - INT TERM EXIT; kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop INT TERM EXIT

sql=$root/002_NordeDex/sql
dotnet "$root/stubs/SQLBaseServer/bin/Debug/net10.0/SQLBaseServer.dll" --port "$db_port" --data "$run/db" \
    --users "SYSADM/<standard-sql-password>,DEMO/demo" --create "NORDEDEX=$sql/schema.sql+$sql/data.sql" > "$run/sqlbase.log" 2>&1 &
pids+=($!)

export MONO_IOMAP=all
# It runs in bin/, where NordeDex finds the programs it starts (ToolsMobile.exe).
(cd "$root/002_NordeDex/bin" && exec fastcgi-mono-server4 --applications=/:"$root/002_NordeDex" --socket=tcp:127.0.0.1:"$fcgi_port") \
    > "$run/fastcgi.log" 2>&1 &
pids+=($!)

sed -e "s|@RUN@|$run|g" -e "s|@APP@|$root/002_NordeDex|g" -e "s|@PORT@|$port|g" -e "s|@FCGI@|$fcgi_port|g" \
    "$root/002_NordeDex/host/nginx.conf" > "$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run" > "$run/nginx.log" 2>&1 &
pids+=($!)

echo "NordeDex: http://127.0.0.1:$port/  (for example http://127.0.0.1:$port/Login.asmx?WSDL)"
wait
