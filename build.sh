#!/bin/sh
# Builds the connector, its helper, the stand-ins and the tests into out/ (the stand-in host's program folder).
set -e
cd "$(dirname "$0")"
dotnet build TaltaZa.slnx -nologo -v q
make -s -C stubs OUT="$PWD/out"
