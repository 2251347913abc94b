#!/usr/bin/env bash
# Builds the native stand-ins and the solution, then runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-devel)
[ -f /usr/lib/mono/4.5/System.Windows.Forms.dll ] || need+=(libmono-system-windows-forms4.0-cil)
ls /usr/lib/libgdiplus.so* /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
command -v Xvfb >/dev/null || need+=(xvfb)
command -v gcc >/dev/null || need+=(gcc)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

make -s -C stubs/native
dotnet build SITES.sln -nologo -v q

if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:97
    Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
    xvfb_pid=$!
    trap 'kill $xvfb_pid 2>/dev/null' EXIT
    sleep 1
fi
export MONO_IOMAP=all
dotnet test tests/SITES.Tests/SITES.Tests.csproj --no-build -nologo
