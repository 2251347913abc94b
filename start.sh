#!/usr/bin/env bash
# Starts the add-in in the host's stand-in and runs the commands named: bash start.sh ImportLandXMLCommand ...
# The host's prompts (picks, task dialogs) are answered from standard input, one line an answer.
set -e
cd "$(dirname "$0")"
host=stubs/RevitHost/bin/Debug/net48/RevitHost.exe
make -s -C stubs/native
dotnet build SITES.sln -nologo -v q >&2
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:98
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
    xvfb_pid=$!
    trap 'kill $xvfb_pid 2>/dev/null' EXIT
    sleep 1
fi
export MONO_IOMAP=all
mono "$host" "$(pwd)/src/bin/Debug/net48/SITES.addin" "$@"
