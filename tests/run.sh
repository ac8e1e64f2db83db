#!/usr/bin/env bash
# Builds everything and runs all tests.
# Needs a display: run it under xvfb-run (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet test tests/CSharpAPI.Tests -nologo
