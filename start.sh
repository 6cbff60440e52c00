#!/usr/bin/env bash
# Installs what is missing, builds, and serves WebPiloto at http://127.0.0.1:8080/ :
# PostgreSQL + stubs/sqlserver.py (SQL Server replacement), stubs/correo_smtp.py (mail stand-in),
# fastcgi-mono-server4 behind nginx. "./start.sh stop" stops what an earlier start left running.
set -e
cd "$(dirname "$0")"
RAIZ=$PWD RUN=$PWD/.run
export XDG_CONFIG_HOME=$RUN/config

for f in "$RUN"/*.pid; do [ -f "$f" ] && { kill "$(cat "$f")" 2>/dev/null || true; }; rm -f "$f"; done
[ "$1" = stop ] && exit 0
mkdir -p "$RUN/correos"

falta=
for c in xbuild fastcgi-mono-server4 cert-sync nginx pg_ctlcluster openssl curl; do command -v $c >/dev/null || falta=1; done
if [ -n "$falta" ] || ! /usr/bin/python3 -c 'import psycopg2, aiosmtpd' 2>/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light postgresql python3-psycopg2 python3-aiosmtpd openssl curl
fi
xbuild /nologo /v:quiet src/WebPiloto.csproj

# Base de datos: PostgreSQL con la base empresa (schema de src/App_Data/empresa.sql)
pg_lsclusters -h | grep -q . || pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main
pg_lsclusters -h | while read -r version cluster rest; do pg_ctlcluster "$version" "$cluster" start >/dev/null 2>&1 || true; done
if ! runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'empresa'" | grep -q 1; then
  runuser -u postgres -- psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'empresa'" | grep -q 1 ||
    runuser -u postgres -- psql -qc "CREATE ROLE empresa LOGIN PASSWORD 'empresa'"
  runuser -u postgres -- createdb -O empresa empresa
  PGPASSWORD=empresa psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U empresa empresa -f src/App_Data/empresa.sql
fi

# Correo: smtp.gmail.com apunta a esta maquina, con un certificado que Mono acepta
grep -q ' smtp.gmail.com' /etc/hosts || echo '127.0.0.1 smtp.gmail.com' >> /etc/hosts
if [ ! -f "$RUN/smtp.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=smtp.gmail.com \
    -addext subjectAltName=DNS:smtp.gmail.com -keyout "$RUN/smtp.key" -out "$RUN/smtp.pem" 2>/dev/null
  cert-sync --user "$RUN/smtp.pem" >/dev/null
fi

esperar() { for i in $(seq 1 "$3"); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 1; done; echo "$2 did not start" >&2; exit 1; }
/usr/bin/python3 stubs/sqlserver.py > "$RUN/sqlserver.log" 2>&1 & echo $! > "$RUN/sqlserver.pid"
/usr/bin/python3 stubs/correo_smtp.py "$RUN/correos" "$RUN/smtp.pem" "$RUN/smtp.key" > "$RUN/smtp.log" 2>&1 & echo $! > "$RUN/smtp.pid"
esperar 1433 sqlserver.py 20; esperar 587 correo_smtp.py 20

fastcgi-mono-server4 /applications=/:"$RAIZ/src" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 & echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $RAIZ/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN"
for i in $(seq 1 120); do
  [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Home/Index)" = 200 ] && { echo "WebPiloto: http://127.0.0.1:8080/"; exit 0; }
  sleep 1
done
echo "the site did not answer; see $RUN/fastcgi.log" >&2; exit 1
