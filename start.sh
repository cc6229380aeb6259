#!/usr/bin/env bash
# Builds if needed, starts the SQL Server stand-in and the check-result receiver when they are not
# running, and runs PTLSystems.exe under Mono. Standard input stays at the terminal: type device
# lines for the gateway stand-in there (see README).
set -u
cd "$(dirname "$0")"
. ./services.sh
install_missing mono-complete xvfb xauth fonts-wqy-microhei sqlite3
start_sqlserver "$ROOT/data/ptl.db" && start_checkserver || exit 1
dotnet build -v q src/PTLSystems.csproj >/dev/null || exit 1
cd src/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then
    mono PTLSystems.exe
else
    xvfb-run -a mono PTLSystems.exe
fi
