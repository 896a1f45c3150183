#!/usr/bin/env bash
# Makes sure the local PostgreSQL runs and holds the extranet database (role, database, schema).
set -euo pipefail
here="$(cd "$(dirname "$0")/.." && pwd)"

read -r version cluster <<<"$(pg_lsclusters -h | head -n 1 | awk '{print $1, $2}')"
pg_ctlcluster "$version" "$cluster" status >/dev/null 2>&1 || pg_ctlcluster "$version" "$cluster" start

as_postgres() { (cd / && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"); }
[ "$(as_postgres -c "select 1 from pg_roles where rolname = 'melreza'")" = 1 ] \
    || as_postgres -c "create role melreza login password 'melreza'"
[ "$(as_postgres -c "select 1 from pg_database where datname = 'melreza'")" = 1 ] \
    || as_postgres -c "create database melreza owner melreza"
PGPASSWORD=melreza PGOPTIONS="--client-min-messages=warning" psql -v ON_ERROR_STOP=1 -q -h localhost -U melreza -d melreza -f "$here/src/App_Data/Schema.sql"
