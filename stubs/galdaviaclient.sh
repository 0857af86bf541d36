#!/usr/bin/env bash
# Stand-in for the installed GaldaviaClient: lays out an install folder holding utilsdll.dll (a copy of the Windows
# API stand-in, so that LoadLibraryEx loads it; its encrypted-string decoder is not written) and writes the folder's
# path as INSTALLDIR under HKEY_LOCAL_MACHINE\SOFTWARE\Garleto\GaldaviaClient in Mono's registry at
# $MONO_REGISTRY_PATH. Usage: MONO_REGISTRY_PATH=DIR stubs/galdaviaclient.sh INSTALLDIR
set -euo pipefail
install=$(realpath -m "$1")
key="${MONO_REGISTRY_PATH:?must name the registry folder}/LocalMachine/software/garleto/galdaviaclient"
mkdir -p "$install" "$key"
cp "$(dirname "$0")/bin/libkernel32.so" "$install/utilsdll.dll"
printf '<values><value name="INSTALLDIR" type="string">%s</value></values>\n' "$install" > "$key/values.xml"
