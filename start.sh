#!/usr/bin/env bash
# Starts the program with the stand-in directory file.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/CSharpAPI -v q -nologo
GALTEMEX_DIRECTORY="$PWD/stubs/directory.txt" mono src/CSharpAPI/bin/Debug/net48/CSharpAPI.exe
