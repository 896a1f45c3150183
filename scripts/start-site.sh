#!/usr/bin/env bash
# Serves the extranet with fastcgi-mono-server4 behind nginx on 127.0.0.1, in the foreground;
# both stop when this script ends. The site is a folder of links to the entries of the web root
# and of stubs/ (the stand-ins of outside services, such as the store's sign-in).
# Usage: scripts/start-site.sh [web root, default src/]
# Settings: MELREZA_PORT (site, default 8080), MELREZA_FASTCGI_PORT (default 9000).
set -euo pipefail
here="$(cd "$(dirname "$0")/.." && pwd)"
webroot="$(cd "${1:-$here/src}" && pwd)"
port="${MELREZA_PORT:-8080}"
fastcgi_port="${MELREZA_FASTCGI_PORT:-9000}"

dotnet build -nologo -v quiet "$here/src/Melreza.WebStore.Extranet.Web.csproj" >&2
"$here/scripts/prepare-db.sh"

run="$(mktemp -d)"
mkdir "$run/www"
ln -s "$webroot"/* "$here"/stubs/* "$run/www/"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$port;
        root $run/www;
        location / {
            fastcgi_pass 127.0.0.1:$fastcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$run/www"/ /socket=tcp:127.0.0.1:"$fastcgi_port" &
fastcgi_pid=$!
nginx -c "$run/nginx.conf" &
nginx_pid=$!
trap 'kill "$fastcgi_pid" "$nginx_pid" 2>/dev/null || true; wait || true; rm -rf "$run"' EXIT INT TERM
echo "Melreza WebStore Extranet on http://127.0.0.1:$port/"
wait -n "$fastcgi_pid" "$nginx_pid"
