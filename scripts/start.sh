#!/usr/bin/env bash
# Starts the site: PostgreSQL (creating the database and loading src/App_Data/schema.sql the first
# time, or anew with --fresh), the sign-in stand-in, fastcgi-mono-server4 for src/ and nginx on
# http://127.0.0.1:8080/. Runs in the foreground; Ctrl+C stops what it started.
set -euo pipefail
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
run="$root/.run"
mkdir -p "$run"

dotnet build "$root/src/LorsaFen.App.csproj" -nologo -v q
dotnet build "$root/stubs/SignInService/SignInService.csproj" -nologo -v q

# PostgreSQL: the first cluster of the machine, a role and the database for the site.
read -r pgversion pgcluster < <(pg_lsclusters -h | head -1 | awk '{print $1, $2}')
pg_ctlcluster "$pgversion" "$pgcluster" start 2>/dev/null || true
pgsql() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
if [ -z "$(pgsql -c "select 1 from pg_roles where rolname = 'lorsafen'")" ]; then
  pgsql -c "create role lorsafen login password 'lorsafen'"
fi
if [ "${1:-}" = "--fresh" ]; then
  pgsql -c "drop database if exists lorsafen with (force)"
fi
if [ -z "$(pgsql -c "select 1 from pg_database where datname = 'lorsafen'")" ]; then
  pgsql -c "create database lorsafen owner lorsafen"
  PGPASSWORD=lorsafen psql -h 127.0.0.1 -U lorsafen -d lorsafen -v ON_ERROR_STOP=1 -q -f "$root/src/App_Data/schema.sql"
fi
# SessionFactory caches its mappings here; start from the built ones.
rm -f "$root/src/bin\\configuration.serialized"

pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT
trap 'exit 0' INT TERM

dotnet "$root/stubs/SignInService/bin/Debug/net10.0/SignInService.dll" > "$run/signin.log" 2>&1 &
pids+=($!)
# Mono reads "/path" as an absolute file URI unless told to parse it as .NET on Windows does.
(cd "$root/src" && MONO_URI_DOTNETRELATIVEORABSOLUTE=true exec fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000) > "$run/fastcgi.log" 2>&1 &
pids+=($!)
mkdir -p "$run/nginx"
sed -e "s|@RUN@|$run/nginx|g" -e "s|@ROOT@|$root/src|g" "$root/scripts/nginx.conf" > "$run/nginx/nginx.conf"
nginx -c "$run/nginx/nginx.conf" -p "$run/nginx" &
pids+=($!)

# The first request compiles the markup; wait for the homepage.
for _ in $(seq 1 120); do
  if curl -sf -o /dev/null http://127.0.0.1:8080/; then
    echo "LorsaFen.App is running at http://127.0.0.1:8080/ (Ctrl+C stops it)"
    break
  fi
  sleep 1
done
wait
