#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs the tests (under Xvfb when no
# display is set).
set -euo pipefail
cd "$(dirname "$0")"
. stubs/odbc-text/setup.sh
export MONO_IOMAP=all
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests "$@"
fi
exec dotnet test tests "$@"
