#!/usr/bin/env bash
# Creates a Firebird database from src/schema.sql at the given path, in a folder owned by
# firebird. Usage: scripts/create-db.sh /path/to/database.fdb
set -e
DB="$1"
[ -n "$DB" ] || { echo "usage: $0 DATABASE_PATH" >&2; exit 2; }
SCHEMA="$(cd "$(dirname "$0")/.." && pwd)/src/schema.sql"
if [ ! -d "$(dirname "$DB")" ]; then
    mkdir -p "$(dirname "$DB")"
    chown firebird:firebird "$(dirname "$DB")"
fi
echo "create database 'localhost:$DB' default character set UTF8;" \
    | isql-fb -q -user SYSDBA -password masterkey
isql-fb -q -user SYSDBA -password masterkey -i "$SCHEMA" "localhost:$DB"
