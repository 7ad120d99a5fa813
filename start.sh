#!/usr/bin/env bash
# Starts the management console (under xvfb-run when there is no display).
# Builds first when the build folder is missing.
set -eu
cd "$(dirname "$0")"
[ -f build/ManagementConsole.exe ] || dotnet build ManagementConsole.sln -nologo -v:q
mkdir -p build/DebugLogs
export MONO_REGISTRY_PATH="${MONO_REGISTRY_PATH:-$PWD/build/registry}"
# The product's data folder, as its installer records it (read by the report exporter for the reports' stylesheet).
cfg="$MONO_REGISTRY_PATH/LocalMachine/config"
[ -f "$cfg/values.xml" ] || { mkdir -p "$cfg"; printf '<values>\n<value name="DataDir"\ntype="string">%s</value>\n</values>\n' "$PWD/build/Data" > "$cfg/values.xml"; }
# What the report center's installer records: .NET 1.1 and the report center with its folder, where the Analyze
# and report pack pages look for them. The report pack itself is installed from the report pack page.
lm="$MONO_REGISTRY_PATH/LocalMachine"; rc="$lm/software/landetro/endpointsecurity/reportcenter"
mkdir -p "$lm/software/microsoft/net framework setup/ndp/v1.1.4322" "$rc"
[ -f "$rc/values.xml" ] || printf '<values>\n<value name="path"\ntype="string">%s/</value>\n</values>\n' "$PWD/build" > "$rc/values.xml"
# How many past deployments the deployment operations page loads, as the installer sets it in the engine's settings.
eng=build/Data/engine.xml; [ -f "$eng" ] || printf '<engine />\n' > "$eng"
grep -q NumberOfDeploymentsToLoad "$eng" || sed -i -E 's#<engine ?/>#<engine></engine>#; s#</engine>#<key name="MSPatchDeployment|NumberOfDeploymentsToLoad" value="30" /></engine>#' "$eng"
run=(mono build/ManagementConsole.exe "$@")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}")
exec "${run[@]}"
