#!/usr/bin/env bash
# Builds the native stand-ins of stubs/ into build/ (run after the solution is built).
# Each library is written to a new file and moved into place, so a running program keeps
# the copy it has loaded.
set -euo pipefail
cd "$(dirname "$0")/.."
mkdir -p build/Plugins
lib() { out=$1; shift; gcc -shared -fPIC -O2 -o "$out.new" "$@" && mv -f "$out.new" "$out"; }
lib build/libwinapi.so stubs/winapi/winapi.c -ldl
lib build/Plugins/libwinapi.so stubs/winapi/winapi.c -ldl
lib build/Plugins/FilmPackEngine.so stubs/filmengine/filmengine.c -ljpeg -ltiff -lm
lib build/libActivationServices.so stubs/activationservices/activationservices.c
