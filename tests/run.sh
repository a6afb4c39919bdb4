#!/bin/bash
# Builds with the README's command and runs the jobs from the built exe, started from stubs/.
cd "$(dirname "$0")/.." && dotnet build -o bin >/dev/null || exit 1
pass=0 fail=0
check() {
  if [ "$2" = "$3" ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1: got '$2', want '$3'"; fi
}
d=$(mktemp -d)/with\ space
mkdir "$d" && cp bin/ScheduleHost.exe "$d"
for s in SCHEDULED:3 MISSED:4; do
  printf 'param($WorkDir)\n"%s" > "$WorkDir/ran"\nexit %s\n' ${s%:*} ${s#*:} > "$d/${s%:*}_BACKUP.ps1"
done
run() { rm -f "$d/ran"; (cd stubs && mono "$d/ScheduleHost.exe" "$@"); echo "$? $(cat "$d/ran" 2>/dev/null)"; }
check "no argument" "$(run)" "3 SCHEDULED"
check "--catch-up" "$(run --catch-up)" "4 MISSED"
check "not exactly --catch-up" "$(run --Catch-Up --catch-up)" "3 SCHEDULED"
(cd "$d" && mono ScheduleHost.exe) & pid=$!
timeout 30 xdotool search --sync --name '^OK$' mousemove --window %1 5 5 click 1 >/dev/null && wait $pid
check "no PowerShell, message box" $? 1
echo "$pass passed, $fail failed"
[ $fail = 0 ]
