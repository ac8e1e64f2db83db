#!/usr/bin/env bash
# Starts the stand-in API Service on localhost:8443 (the port and key of stubs/client.config), then
# the program with the stand-in directory file; pick stubs/client.config with Initialize API.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/ApiService -v q -nologo
dotnet build src/CSharpAPI -v q -nologo
dotnet stubs/ApiService/bin/Debug/net10.0/ApiService.dll 8443 00112233445566778899aabbccddeeff \
    stubs/directory.txt "CN=Sales,DC=corp,DC=example" &
service=$!
trap 'kill $service' EXIT
GALTEMEX_DIRECTORY="$PWD/stubs/directory.txt" mono src/CSharpAPI/bin/Debug/net48/CSharpAPI.exe
