#!/usr/bin/env bash
# Starts the program as the HIS does: the stand-in services (if not running) and examples/HisHost, which calls public
# methods of one SolbeRix.InsuBusiness in order, each with the text of a JSON file, and prints each reply.
#   scripts/start.sh [Method file.json ...]        (default: Init examples/init.json)
set -eu
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
[ $# -gt 0 ] || set -- Init examples/init.json
dotnet build examples/HisHost -c Release -nologo -v q
out=examples/HisHost/bin/Release/net48
[ -f $out/card.json ] || cp examples/card.json $out/card.json
if ! curl -s -o /dev/null http://127.0.0.1:18086/; then
  dotnet build stubs/Services -c Release -o out/services -nologo -v q
  nohup dotnet out/services/Services.dll 18086 > out/services.log 2>&1 &
  for i in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:18086/ && break; sleep 0.2; done
fi
run=(); [ -n "${DISPLAY:-}" ] || run=(xvfb-run -a)
"${run[@]}" mono $out/HisHost.exe "$@"
