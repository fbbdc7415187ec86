#!/usr/bin/env bash
# Builds the business DLL and its tests, starts the stand-in services (stubs/Services) on 127.0.0.1:18086,
# runs the xunit tests under Mono (Xvfb when there is no display) and stops the services again.
set -eu
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build stubs/Services -c Release -o out/services -nologo -v q
dotnet build tests/InsuBusiness.Tests -c Release -nologo -v q
dotnet out/services/Services.dll 18086 > out/services.log 2>&1 &
pid=$!
trap 'kill $pid 2>/dev/null; wait $pid 2>/dev/null || true' EXIT
for i in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:18086/ && break; sleep 0.2; done
kill -0 $pid 2>/dev/null || { echo "the stand-in services did not start (see out/services.log)"; exit 1; }
run=(); [ -n "${DISPLAY:-}" ] || run=(xvfb-run -a)
"${run[@]}" mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/InsuBusiness.Tests/bin/Release/net48/InsuBusiness.Tests.dll -noshadow -parallel none "$@"
