#!/bin/bash
# Serves the built web application (run `dotnet build` first) on 127.0.0.1:$PORT (default 8080):
# fastcgi-mono-server4 on 127.0.0.1:$PORT+1, behind nginx. Stays in the foreground until stopped.
port=${PORT:-8080}
fcgi=$((port + 1))
app="$(cd "$(dirname "$0")" && pwd)/src/jQXBdempWCF/WebApp"
tmp=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:$port;
    root $app;
    location / {
      include /etc/nginx/fastcgi.conf;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
(cd "$app" && exec fastcgi-mono-server4 --applications=/:. --socket=tcp:127.0.0.1:$fcgi) &
nginx -c "$tmp/nginx.conf" -e stderr &
wait -n
