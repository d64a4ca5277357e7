#!/usr/bin/env bash
# The restaurant system's commands (see README.md):
#   bash restoran.sh test     installs what is missing, builds everything, starts the service and runs the tests
#   bash restoran.sh service  starts PostgreSQL with the database, the SQL Server stand-in and the web service
#   bash restoran.sh client   starts the waiters' program
set -e
cd "$(dirname "$0")"
export PGPASSWORD=restoran
psql_restoran() { psql -h 127.0.0.1 -U restoran -v ON_ERROR_STOP=1 -q "$@" restoran; }
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

install() {
    local missing=""
    for p in mono-complete mono-fastcgi-server4 nginx-light postgresql xvfb; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
    fi
}

build() {
    for p in WSRestoran/WSRestoran.csproj ZenlaNor/ZenlaNor.csproj tests/Tests.csproj; do
        dotnet build -nologo -v q "$p"
    done
    dotnet build -nologo -v q -o stubs/SqlServer/bin/out stubs/SqlServer/SqlServer.csproj
}

database() {
    pg_ctlcluster 15 main start 2>/dev/null || true
    until listening 5432; do sleep 1; done
    if [ "$1" = new ]; then
        pkill -f "SqlServer.dll|fastcgi-mono-server4" && sleep 1 || true
        su postgres -c "dropdb --if-exists --force restoran"
    fi
    if ! su postgres -c "psql -tAc \"select 1 from pg_database where datname = 'restoran'\"" | grep -q 1; then
        su postgres -c "psql -q -c \"do \\\$\\\$ begin create role restoran login password 'restoran'; exception when duplicate_object then null; end \\\$\\\$\" -c 'create database restoran owner restoran'"
        psql_restoran -f WSRestoran/restoran.sql
    fi
}

service() {
    [ -f stubs/SqlServer/bin/out/SqlServer.dll ] || build
    database "$1"
    if ! listening 1433; then
        nohup dotnet stubs/SqlServer/bin/out/SqlServer.dll > /tmp/wsrestoran-sqlserver.log 2>&1 &
    fi
    if ! listening 9000; then
        nohup fastcgi-mono-server4 /applications=/:"$PWD/WSRestoran" /socket=tcp:127.0.0.1:9000 > /tmp/wsrestoran-fastcgi.log 2>&1 &
    fi
    listening 8080 || nginx -p "$PWD/WSRestoran" -c nginx.conf
    for i in $(seq 60); do
        curl -sf -o /dev/null "http://localhost:8080/Service1.asmx?wsdl" && listening 1433 && { echo "service at http://localhost:8080/Service1.asmx"; return; }
        sleep 1
    done
    echo "the service did not start" >&2; exit 1
}

case "$1" in
    test)
        install
        build
        service new
        runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)
        xvfb-run -a mono "$runner/xunit.console.exe" tests/bin/Tests.dll -parallel none | tee /tmp/wsrestoran-tests.log
        # The closing line: N passed, N failed.
        sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\),.*/\1 \2 \3/p' /tmp/wsrestoran-tests.log |
            { read -r total errors failed; echo "$((total - errors - failed)) passed, $((errors + failed)) failed"; [ "$total" -gt 0 ] && [ $((errors + failed)) -eq 0 ]; }
        ;;
    service) service ;;
    client) mono ZenlaNor/bin/ZenlaNor.exe ;;
    *) sed -n '2,5p' "$0"; exit 2 ;;
esac
