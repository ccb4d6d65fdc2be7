#!/usr/bin/env bash
# Builds the solution, then runs one part inside a private network namespace (see README.md):
#   bash run.sh test                             all tests, under xvfb-run
#   bash run.sh example [timeout] [privilege]    the NetworkScan example
#   bash run.sh host                             the plug-in on the host stand-in
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! [ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil xvfb xauth >/dev/null
fi
dotnet build NetworkScan.slnx -nologo -v q
bin=bin/Debug/net48

case "${1:-}" in
    test)
        runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
        # the auto-hit buttons the tests save go to a folder of their own
        run="env XDG_CONFIG_HOME=$(mktemp -d) mono $runner tests/$bin/Tests.dll -parallel none"; modules="" ;;
    example) run="mono NetworkScanExample/$bin/NetworkScanExample.exe ${2:-200} ${3:-0}" ;;
    host) run="mono stubs/MalHost/$bin/MalHost.exe" ;;
    *) echo "usage: bash run.sh test | example [timeout] [privilege] | host" >&2; exit 2 ;;
esac
modules="${modules-127.0.0.2,00AA00000002,SN0002 127.0.0.3,00AA00000003,SN0003}"
[ "$1" = test ] && unset DISPLAY

out=$(mktemp)
# In the namespace 127.0.0.1 is the only local address: the scan's broadcasts never leave it.
RUN="$run" MODULES="$modules" STANDIN="mono stubs/DeviceStandIn/$bin/DeviceStandIn.exe" unshare -n bash -c '
    ip link set lo up
    if [ -n "$MODULES" ]; then $STANDIN $MODULES & standin=$!; sleep 1; fi
    if [ -n "${DISPLAY:-}" ]; then $RUN; else xvfb-run -a -s "-screen 0 1024x768x24" $RUN; fi && rc=0 || rc=$?
    [ -z "${standin:-}" ] || kill $standin
    exit $rc' 2>&1 | tee "$out" && rc=0 || rc=$?
# the runner's summary as a plain closing line
awk '/Total: .*Failed:/ { gsub(",", ""); printf "tests: %d passed, %d failed, %d skipped\n", $3 - $5 - $7 - $9, $5 + $7, $9 }' "$out"
exit $rc
