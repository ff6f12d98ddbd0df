#!/usr/bin/env bash
# Builds everything, makes a fresh test database from db/schema.sql and runs the tests under Xvfb.
# Ends with the line "N passed, N failed"; exits non-zero on any failure (a run over 20 minutes is stopped).
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/tests/Reporting.Tests/Reporting.Tests.csproj" -v q -nologo
db=${REPORTING_TEST_DB_FILE:-/tmp/reporting-tests.fdb}
rm -f "$db"
export REPORTING_DB=$(bash "$root/db/setup.sh" "$db")
export REPORTING_USER=ADMIN MONO_IOMAP=all
# The direct-print test prints to a CUPS PDF printer named PDF (files land in ~/PDF).
lpstat -r 2>/dev/null | grep -q "scheduler is running" || /usr/sbin/cupsd
for i in $(seq 50); do lpstat -r | grep -q "scheduler is running" && break; sleep 0.2; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
out=$(mktemp)
timeout 1200 xvfb-run -a mono "$runner" "$root/tests/Reporting.Tests/bin/Debug/net48/Reporting.Tests.dll" -noshadow -parallel none 2>&1 | tee "$out" || true
read -r total errors failed skipped <<< "$(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$out" | tail -1 | grep -oE '[0-9]+' | tr '\n' ' ')"
total=${total:-0} errors=${errors:-1} failed=${failed:-0} skipped=${skipped:-0}
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$total" -gt 0 ] && [ $((failed + errors)) -eq 0 ]
