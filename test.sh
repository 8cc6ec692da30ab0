#!/bin/sh
# Builds everything, then runs the xunit tests under Mono from out/, the host's program folder.
set -e
cd "$(dirname "$0")"
./build.sh
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48"
cp "$runner"/*.exe "$runner"/*.dll "$runner"/*.config out/ 2>/dev/null || true
if [ -z "$DISPLAY" ]; then set -- xvfb-run -a; fi
set +e
"$@" mono out/xunit.console.exe out/TaltaZa.Tests.dll -noshadow | tee out/tests.log
status=$?
set -e
# The summary line that CI reads: "N passed, N failed".
awk '/Total: /{gsub(",","");for(i=1;i<=NF;i++){if($i=="Total:")t=$(i+1);if($i=="Failed:")f=$(i+1);if($i=="Errors:")e=$(i+1)}}END{print t-f-e " passed, " f+e " failed"}' out/tests.log
exit $status
