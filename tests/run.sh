#!/usr/bin/env bash
# Builds everything and runs all tests, with the stand-in API Service started on localhost:8444.
# Needs a display: run it under xvfb-run (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/ApiService -v q -nologo
dotnet stubs/ApiService/bin/Debug/net10.0/ApiService.dll 8444 00112233445566778899aabbccddeeff \
    stubs/directory.txt "CN=Sales,DC=corp,DC=example" &
service=$!
trap 'kill $service' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/8444) 2>/dev/null && break; sleep 0.2; done
dotnet test tests/CSharpAPI.Tests -nologo
