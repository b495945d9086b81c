#!/usr/bin/env bash
# Builds the site and the tests, starts the whole stack on a freshly loaded database
# (scripts/start.sh --fresh), runs the end-to-end tests against it over HTTP, and stops it.
set -euo pipefail
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
mkdir -p "$root/.run"

dotnet build "$root/tests/LorsaFen.App.Tests/LorsaFen.App.Tests.csproj" -nologo -v q

bash "$root/scripts/start.sh" --fresh > "$root/.run/start.log" 2>&1 &
stack=$!
trap 'kill $stack 2>/dev/null; wait $stack 2>/dev/null || true' EXIT

for _ in $(seq 1 180); do
  grep -q "is running at" "$root/.run/start.log" && break
  kill -0 $stack 2>/dev/null || break
  sleep 1
done
if ! grep -q "is running at" "$root/.run/start.log"; then
  cat "$root/.run/start.log" "$root/.run/fastcgi.log" 2>/dev/null || true
  echo "the site did not start"; exit 1
fi

dotnet test "$root/tests/LorsaFen.App.Tests/LorsaFen.App.Tests.csproj" --no-build -nologo
