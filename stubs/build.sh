#!/usr/bin/env bash
# Builds the native stand-ins of stubs/ into build/ (run after the solution is built).
set -euo pipefail
cd "$(dirname "$0")/.."
mkdir -p build/Plugins
gcc -shared -fPIC -O2 -o build/libwinapi.so stubs/winapi/winapi.c -ldl
cp build/libwinapi.so build/Plugins/libwinapi.so
if [ -f stubs/filmengine/filmengine.c ]; then
  gcc -shared -fPIC -O2 -o build/Plugins/FilmPackEngine.so stubs/filmengine/filmengine.c -ljpeg -ltiff -lm
fi
if [ -f stubs/activationservices/activationservices.c ]; then
  gcc -shared -fPIC -O2 -o build/libActivationServices.so stubs/activationservices/activationservices.c
fi
