#!/usr/bin/env bash
# Installs what is missing, builds the Windows API stand-in and the solution, and runs the tests under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v Xvfb >/dev/null || ! command -v openbox >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-complete xvfb openbox
fi
mkdir -p stubs/bin
gcc -shared -fPIC -O2 -o stubs/bin/libkernel32.so stubs/winapi.c -ldl -lrt
ln -sf libkernel32.so stubs/bin/libuser32.so
ln -sf libkernel32.so stubs/bin/libshell32.so
export MONO_REGISTRY_PATH="$PWD/stubs/bin/registry"
stubs/galdaviaclient.sh stubs/bin/install
export MONO_IOMAP=all LD_LIBRARY_PATH="$PWD/stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -z "${DISPLAY:-}" ]; then
  # A window manager too: minimizing and activating a window take one.
  Xvfb :97 -screen 0 1280x1024x24 &
  xvfb=$!
  export DISPLAY=:97
  for i in $(seq 50); do [ -e /tmp/.X11-unix/X97 ] && break; sleep 0.1; done
  openbox &
  trap "kill $! $xvfb" EXIT
fi
dotnet build Security.sln
dotnet test Security.sln --no-build
