# Shared by test.sh and start.sh: installs what is missing from Debian and starts the stand-ins.
# Source it from the project root.
ROOT=$(pwd)
STARTED_PIDS=""
MARIADB_STARTED=""
mkdir -p "$ROOT/data"

install_missing() {
    local missing=()
    local pkg
    for pkg in "$@"; do
        dpkg -s "$pkg" >/dev/null 2>&1 || missing+=("$pkg")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

port_open() {
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

wait_port() {
    local i
    for i in $(seq 1 60); do
        port_open "$1" && return 0
        sleep 1
    done
    echo "nothing answers on port $1" >&2
    return 1
}

# start_stub NAME PORT ARGS...: builds stubs/NAME and runs it with ARGS unless PORT answers.
start_stub() {
    local name=$1 port=$2
    shift 2
    port_open "$port" && return 0
    dotnet build -v q -c Release "stubs/$name/$name.csproj" >/dev/null || return 1
    dotnet "stubs/$name/bin/Release/net10.0/$name.dll" "$@" >"$ROOT/data/${name,,}.log" 2>&1 &
    STARTED_PIDS="$STARTED_PIDS $!"
    wait_port "$port"
}

# start_sqlserver DBFILE: the SQL Server stand-in on 127.0.0.1:1433 (SqlLocConnection).
start_sqlserver() {
    start_stub SqlServer 1433 1433 "$1" src/Sql/PTL.sql
}

# start_checkserver: the check-result receiver at HttpUrl, 127.0.0.1:8088.
start_checkserver() {
    start_stub CheckServer 8088 http://127.0.0.1:8088/lightcheck/ "$ROOT/data/lightcheck.jsonl"
}

# start_mariadb: MariaDB with the databases and user that MySqlLocConnection and MySqlMidConnection name.
start_mariadb() {
    install_missing mariadb-server
    if ! port_open 3306; then
        service mariadb start >/dev/null || return 1
        MARIADB_STARTED=1
    fi
    wait_port 3306 || return 1
    mysql -uroot -e "CREATE DATABASE IF NOT EXISTS ptl; CREATE DATABASE IF NOT EXISTS ptlmid; CREATE USER IF NOT EXISTS 'ptl'@'localhost' IDENTIFIED BY 'ptl'; CREATE USER IF NOT EXISTS 'ptl'@'127.0.0.1' IDENTIFIED BY 'ptl'; GRANT ALL ON ptl.* TO 'ptl'@'localhost'; GRANT ALL ON ptl.* TO 'ptl'@'127.0.0.1'; GRANT ALL ON ptlmid.* TO 'ptl'@'localhost'; GRANT ALL ON ptlmid.* TO 'ptl'@'127.0.0.1'; FLUSH PRIVILEGES;"
}

stop_started() {
    [ -n "$STARTED_PIDS" ] && kill $STARTED_PIDS 2>/dev/null
    [ -n "$MARIADB_STARTED" ] && service mariadb stop >/dev/null
    return 0
}
