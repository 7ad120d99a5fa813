#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono (inside Xvfb when there is no display).
# Last line: "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build ManagementConsole.sln -nologo -v:q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
mkdir -p build/DebugLogs
# The registry and every temporary file of the run in one folder of its own, removed at the end: runs side by side
# do not meet (the import wizard unpacks into a fixed folder under the temporary folder).
tmp=$(mktemp -d); trap 'rm -rf "$tmp"' EXIT
export TMPDIR="$tmp" MONO_REGISTRY_PATH="$tmp/registry"
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
run=(mono "$runner" build/Tests.dll -noappdomain -parallel none "$@")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}")
out=$("${run[@]}" 2>&1); rc=$?
echo "$out"
line=$(echo "$out" | grep -E 'Total: [0-9]+' | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$line" ]; then echo "0 passed, 1 failed"; exit 1; fi
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
