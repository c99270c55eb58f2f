#!/bin/sh
# Starts the web site (021) on this machine: the SQL Server stand-in with db/ (port 14330, which the
# site's web.config names), fastcgi-mono-server4 with the site root, and nginx in front of it, all
# on 127.0.0.1. Build first: dotnet build 021_JalviNo/JalviNo.CalteNo.Web.csproj
# Ports: SITE_PORT (default 8080), FCGI_PORT (default 9000); DB_PORT (default 14330) with a SITE root (default the
# one above) whose web.config names that port. Stops everything on Ctrl-C or TERM.
set -e
REPO=$(cd "$(dirname "$0")/.." && pwd)
SITE=${SITE:-$REPO/021_JalviNo/src/JalviNo/CalteNo/Web}
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
DB_PORT=${DB_PORT:-14330}
RUN=$(mktemp -d /tmp/caltenosite.XXXXXX)
export MONO_IOMAP=all

if [ ! -f "$SITE/bin/JalviNo.CalteNo.Web.dll" ]; then
    echo "build the site first: dotnet build 021_JalviNo/JalviNo.CalteNo.Web.csproj" >&2
    exit 1
fi

PIDS=""
stop() {
    for p in $PIDS; do kill "$p" 2>/dev/null || true; done
    rm -rf "$RUN"
}
trap stop EXIT INT TERM

python3 "$REPO/stubs/sqlserver/server.py" --port $DB_PORT --db-root "$REPO/db" > "$RUN/sqlserver.log" 2>&1 &
DB_PID=$!
PIDS="$PIDS $DB_PID"
until grep -q READY "$RUN/sqlserver.log" 2>/dev/null; do
    kill -0 $DB_PID 2>/dev/null || { cat "$RUN/sqlserver.log" >&2; exit 1; }
    sleep 0.2
done

# its own temp folder: Mono's ASP.NET keeps compiled pages under $TMPDIR, which another server of the same site would share
mkdir -p "$RUN/tmp"
# the export folder, which the site makes itself with an IIS ACL that Mono cannot set
mkdir -p "$SITE/ExportFiles"
TMPDIR="$RUN/tmp" fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT /loglevels=Standard /logfile="$RUN/fastcgi.log" > "$RUN/fastcgi.out" 2>&1 &
PIDS="$PIDS $!"

# nginx's workers (user nobody) write large request bodies to its temp folder
mkdir -p "$RUN/nginx"
chmod 755 "$RUN"
chmod 777 "$RUN/nginx"
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/nginx;
    fastcgi_temp_path $RUN/nginx;
    proxy_temp_path $RUN/nginx;
    uwsgi_temp_path $RUN/nginx;
    scgi_temp_path $RUN/nginx;
    client_max_body_size 50m;
    client_body_buffer_size 1m;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $SITE;
        # the phone pages' links name the folder in lower case; static files are looked up case-sensitively
        rewrite ^/phoneweb2/(.*)$ /PhoneWeb2/\$1;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_read_timeout 300;
        }
    }
}
EOF
nginx -c "$RUN/nginx.conf" -p "$RUN" &
PIDS="$PIDS $!"

echo "site: http://127.0.0.1:$SITE_PORT/Login.aspx (operator 1001, password 1001); logs in $RUN"
wait
