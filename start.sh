#!/usr/bin/env bash
# Starts the management console (under xvfb-run when there is no display).
# Builds first when the build folder is missing.
set -eu
cd "$(dirname "$0")"
[ -f build/ManagementConsole.exe ] || dotnet build ManagementConsole.sln -nologo -v:q
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$PWD/build/registry}"
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a -s "-screen 0 1280x1024x24" mono build/ManagementConsole.exe "$@"
else exec mono build/ManagementConsole.exe "$@"; fi
