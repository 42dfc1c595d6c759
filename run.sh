#!/usr/bin/env bash
# Builds and starts the program with the stand-ins (under Xvfb when no display is set).
set -euo pipefail
cd "$(dirname "$0")"
. stubs/odbc-text/setup.sh
export MONO_IOMAP=all
export HIDEVAL_UNPLUGGED="${HIDEVAL_UNPLUGGED:-/tmp/hideval.unplugged}"
dotnet build src -nologo -v q
cd src/bin/Debug/net48
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono HIDEval.exe
fi
exec mono HIDEval.exe
