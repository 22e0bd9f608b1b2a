#!/bin/bash
# Starts the WelsaRix OpenAPI connector on this machine (loopback only):
#   1. the FXC replacement (stubs/FxcServer/start.sh: TDS on 127.0.0.1:14330, SOAP/REST on :5080),
#   2. builds the solution (dotnet build WelsaRix.slnx; skipped with --no-build),
#   3. the web application WelsaRix.OpenApi.Web/src under Debian's fastcgi-mono-server4
#      (MONO_IOMAP=all) behind a separate Debian nginx at http://127.0.0.1:8080/OAPI/.
# Usage: ./start.sh [--no-build]   start (again: a running instance is stopped first)
#        ./start.sh stop           stop
# Logs: /tmp/welsarix/log (build.log, fastcgi.log, nginx-*.log, web.log), the FXC replacement's
# /tmp/fxcserver.log; the fax job files go to /tmp/welsarix/fax. Ports: WELSARIX_PORT (8080),
# WELSARIX_FCGI_PORT (9081, fastcgi-mono-server4's loopback socket).
set -e

ROOT="$(cd "$(dirname "$0")" && pwd)"
WEBROOT="$ROOT/WelsaRix.OpenApi.Web/src"
FXC="$ROOT/stubs/FxcServer/start.sh"
BASE=/tmp/welsarix
LOG="$BASE/log"
RUN="$BASE/run"
PORT="${WELSARIX_PORT:-8080}"
FCGI_PORT="${WELSARIX_FCGI_PORT:-9081}"
URL="http://127.0.0.1:$PORT/OAPI/"

# true when something listens on 127.0.0.1:$1
port_open() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

# the HTTP status of GET $1 on the site (with a User-Agent: Login reads it)
http_status() {
    (exec 3<>"/dev/tcp/127.0.0.1/$PORT" && printf 'GET %s HTTP/1.0\r\nHost: 127.0.0.1\r\nUser-Agent: start.sh\r\n\r\n' "$1" >&3 &&
        read -r -t 60 _ code _ <&3 && echo "$code") 2>/dev/null
}

stop_site() {
    if [ -f "$RUN/nginx.pid" ]; then
        kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
        rm -f "$RUN/nginx.pid"
    fi
    if [ -f "$RUN/fastcgi.pid" ]; then
        kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
        rm -f "$RUN/fastcgi.pid"
    fi
    # wait until the ports are free
    for _ in $(seq 1 20); do
        port_open "$PORT" || port_open "$FCGI_PORT" || break
        sleep 0.5
    done
}

if [ "$1" = "stop" ]; then
    stop_site
    if [ -f "$FXC" ]; then bash "$FXC" stop; fi
    echo "Stopped."
    exit 0
fi

mkdir -p "$LOG" "$RUN" "$BASE/fax"
stop_site

# 1. FXC replacement
if [ -f "$FXC" ]; then
    bash "$FXC"
else
    echo "Note: $FXC not found; starting without the FXC replacement."
fi

# 2. build
if [ "$1" != "--no-build" ]; then
    echo "Building (log: $LOG/build.log) ..."
    if ! (cd "$ROOT" && dotnet build WelsaRix.slnx >"$LOG/build.log" 2>&1); then
        tail -n 20 "$LOG/build.log"
        echo "Build failed; see $LOG/build.log"
        exit 1
    fi
fi

# 3. the site: fastcgi-mono-server4, then nginx with the configuration made from the template
export MONO_IOMAP=all
setsid nohup fastcgi-mono-server4 --applications="/OAPI:$WEBROOT" \
    --socket="tcp:127.0.0.1:$FCGI_PORT" --printlog --loglevels=Standard \
    </dev/null >>"$LOG/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"

REWRITES="$RUN/rewrites.conf"
: >"$REWRITES"
(cd "$WEBROOT" && find . -path ./bin -prune -o -path ./obj -prune -o \
    \( -name '*.aspx' -o -name '*.asmx' \) -print | sed 's|^\./||') | while read -r page; do
    echo "            rewrite \"(?i)^/OAPI/$(echo "$page" | sed 's/\./\\./g')(/.*)?\$\" /OAPI/$page\$1 break;" >>"$REWRITES"
done
sed -e "s|@RUN@|$RUN|g" -e "s|@LOG@|$LOG|g" -e "s|@WEBROOT@|$WEBROOT|g" \
    -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
    -e "/@REWRITES@/{r $REWRITES" -e "d}" \
    "$ROOT/WelsaRix.OpenApi.Web/nginx.conf" >"$RUN/nginx.conf"
if ! nginx -c "$RUN/nginx.conf" -p "$RUN" 2>>"$LOG/nginx-error.log"; then
    tail -n 5 "$LOG/nginx-error.log"
    echo "nginx did not start; see $LOG/nginx-error.log"
    exit 1
fi

# wait for the login page (the first request compiles the pages)
echo "Waiting for ${URL}Login.aspx ..."
for _ in $(seq 1 120); do
    code=$(http_status /OAPI/Login.aspx || true)
    [ "$code" = "200" ] && break
    sleep 1
done
if [ "$code" != "200" ]; then
    echo "The site did not answer (HTTP $code); see $LOG/fastcgi.log and $LOG/nginx-error.log"
    exit 1
fi

echo "WelsaRix OpenAPI web application: $URL (Login.aspx)"
echo "Logs: $LOG (build.log, fastcgi.log, nginx-access.log, nginx-error.log, web.log);"
echo "      the FXC replacement's: /tmp/fxcserver.log; the SDK stand-in's: $WEBROOT/Log"
echo "Stop: $ROOT/start.sh stop"
