#!/usr/bin/env bash
# Builds both programs and the stand-in for user32.dll and Shcore.dll in stubs/.
cd "$(dirname "$0")" || exit 2
set -e
dotnet build winCaptureScreen
dotnet build WinDisplayInformation
for lib in user32 Shcore; do gcc -shared -fPIC -o stubs/lib$lib.so stubs/user32.c -lX11; done
