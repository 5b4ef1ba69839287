#!/usr/bin/env bash
# The start: starts Firebird, creates the database when it is missing, installs config/ into the
# Mono registry, builds, and runs the example host on standard input. Run as root.
set -e
cd "$(dirname "$0")/.."
DB=/var/lib/firebird/3.0/data/posapi.fdb
bash scripts/start-firebird.sh >&2
[ -f "$DB" ] || bash scripts/create-db.sh "$DB" >&2
mkdir -p "$HOME/.mono/registry/CurrentUser/software/posapi"
cp config/values.xml "$HOME/.mono/registry/CurrentUser/software/posapi/values.xml"
dotnet build POSAPI.sln -v q -nologo >&2
export MONO_EVENTLOG_TYPE="local:/var/log/posapi"
export SECUREDONGLE_SERIAL="${SECUREDONGLE_SERIAL-2795}"
exec mono example/bin/Debug/net48/ExampleHost.exe
