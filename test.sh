#!/usr/bin/env bash
# Installs what is missing, builds the Windows API stand-in and the solution, and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v Xvfb >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb
fi
mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/libkernel32.so stubs/winapi.c -ldl -lrt
ln -sf libkernel32.so stubs/bin/libuser32.so
ln -sf libkernel32.so stubs/bin/libshell32.so
export MONO_IOMAP=all LD_LIBRARY_PATH="$PWD/stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :97 -screen 0 1280x1024x24 &
  trap "kill $!" EXIT
  export DISPLAY=:97
fi
dotnet build Security.sln
dotnet test Security.sln --no-build
