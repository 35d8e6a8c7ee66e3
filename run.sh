#!/usr/bin/env bash
# EllaBex on this machine: ./run.sh start | stop | test
#   start  builds the site and starts MariaDB (schema loaded once), the directory sign-in stand-in
#          on 127.0.0.1:5000, fastcgi-mono-server4 and nginx on http://127.0.0.1:10162/
#   stop   stops the site, nginx and the sign-in stand-in (MariaDB stays up)
#   test   reloads the schema, starts everything and runs the tests
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
state=/tmp/ellabex
mkdir -p "$state" src/App_Data

stop() {
  for p in nginx fastcgi adservice; do
    [ -f "$state/$p.pid" ] && kill "$(cat "$state/$p.pid")" 2>/dev/null || true
    rm -f "$state/$p.pid"
  done
  pkill -f "fastcgi-mono-server4.*$root/src" 2>/dev/null || true
  return 0
}

database() {
  mariadb -e "SELECT 1" >/dev/null 2>&1 || service mariadb start >/dev/null
  if [ "${1:-}" = reload ] || ! mariadb -e "USE CarServer" 2>/dev/null; then mariadb < db/schema.sql; fi
  [ "${1:-}" = reload ] && rm -f src/App_Data/aspnetdb.sqlite src/App_Data/ErrorLog.txt
  sqlite3 src/App_Data/aspnetdb.sqlite < db/aspnetdb.sql
}

start() {
  dotnet build EllaBex.slnx -nologo -v q
  database "${1:-}"
  stop
  python3 stubs/adservice.py >"$state/adservice.log" 2>&1 & echo $! >"$state/adservice.pid"
  (cd src && MONO_IOMAP=all exec fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9162 \
     >"$state/fastcgi.log" 2>&1) & echo $! >"$state/fastcgi.pid"
  cat >"$state/nginx.conf" <<EOF
pid $state/nginx.pid;
error_log $state/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $state; fastcgi_temp_path $state; proxy_temp_path $state;
  uwsgi_temp_path $state; scgi_temp_path $state;
  server {
    listen 127.0.0.1:10162;
    root $root/src;
    location / {
      index Default.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9162;
    }
  }
}
EOF
  nginx -c "$state/nginx.conf"
  for _ in $(seq 1 120); do
    curl -sf -o /dev/null http://127.0.0.1:10162/AccountLogin.aspx && { echo "EllaBex is up: http://127.0.0.1:10162/ (stop: ./run.sh stop)"; return 0; }
    sleep 1
  done
  echo "the site did not answer; see $state/fastcgi.log" >&2
  return 1
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  test) start reload; dotnet test tests/EllaBex.Tests/EllaBex.Tests.csproj -nologo ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
