#!/usr/bin/env bash
# Starts the local Firebird server if it is not running and, when the database file is missing,
# creates it from db/schema.sql. Prints the connection string for REPORTING_DB.
# Usage: bash db/setup.sh [database file]   (default /var/lib/firebird/3.0/data/reporting.fdb)
set -e
here=$(cd "$(dirname "$0")" && pwd)
file=${1:-/var/lib/firebird/3.0/data/reporting.fdb}
pgrep -x fbguard >/dev/null || su -s /bin/sh firebird -c "/usr/sbin/fbguard -daemon -forever"
for i in $(seq 1 30); do (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 1; done
. <(grep -E '^ISC_(USER|PASSWORD)=' /etc/firebird/3.0/SYSDBA.password)
if [ ! -f "$file" ]; then
  { echo "CREATE DATABASE '127.0.0.1:$file' USER '$ISC_USER' PASSWORD '$ISC_PASSWORD' DEFAULT CHARACTER SET UTF8;"
    cat "$here/schema.sql"; echo "COMMIT;"; } | isql-fb -q -ch UTF8 >&2
fi
echo "DataSource=127.0.0.1;Port=3050;Database=$file;User=$ISC_USER;Password=$ISC_PASSWORD;Charset=UTF8"
