#!/bin/bash
# Starts the add-in the way Revit would, with the host stand-in stubs/RevitHost: installs what the machine lacks,
# builds when the host or the add-in is missing, starts the MLS and FTP servers, and runs the host on a document
# with an optional ribbon button name or manifest command, on $DISPLAY or else under Xvfb.
# usage: bash stubs/start.sh <document file> [button name or command class]
set -euo pipefail
if [ $# -lt 1 ] || [ $# -gt 2 ]; then
    echo "usage: bash stubs/start.sh <document file> [button name or command class]" >&2
    exit 2
fi
doc=$(realpath "$1")
shift
cd "$(dirname "$0")/.."
bash stubs/install.sh
host=stubs/RevitHost/bin/Debug/net48/RevitHost.exe
manifest=src/bin/Debug/net48/RevitArchive.addin
if [ ! -f "$host" ] || [ ! -f "$manifest" ]; then
    dotnet build RevitArchive.sln
fi
bash stubs/start-servers.sh
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$host" "$manifest" "$doc" "$@"
else
    exec xvfb-run -a mono "$host" "$manifest" "$doc" "$@"
fi
