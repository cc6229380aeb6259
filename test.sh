#!/usr/bin/env bash
# Builds everything and runs all tests on a fresh database, with the stand-ins started and stopped.
set -u
cd "$(dirname "$0")"
. ./services.sh
install_missing mono-complete xvfb xauth fonts-dejavu-core
if port_open 1433; then
    echo "a SQL Server stand-in already runs on port 1433: stop it (start.sh) before the tests" >&2
    exit 1
fi
rm -f data/test.db data/test.db-*
trap stop_started EXIT
start_sqlserver "$ROOT/data/test.db" && start_checkserver && start_mariadb || exit 1
xvfb-run -a dotnet test tests/PTLSystems.Tests/PTLSystems.Tests.csproj "$@"
