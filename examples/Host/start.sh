#!/usr/bin/env bash
# Builds the example host, makes sure Firebird runs and the database exists, and starts the host
# (under Xvfb when there is no display).
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
dotnet build "$root/examples/Host/Host.csproj" -v q -nologo
export REPORTING_DB=${REPORTING_DB:-$(bash "$root/db/setup.sh")}
export REPORTING_USER=${REPORTING_USER:-ADMIN}
export MONO_IOMAP=all
exe="$root/examples/Host/bin/Debug/net48/Host.exe"
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
