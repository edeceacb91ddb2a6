#!/usr/bin/env bash
# Starts the local PostgreSQL that stands in for the company databases' server, and creates the
# catalogue view and the sample company database when they are missing.
# Usage: stubs/db/start-db.sh [database] (default demo_company); the settings secret comes from
# SETTINGS_SECRET and the postgres password from PGPASSWORD. With FRESH=1 the company database is
# made afresh from the sample.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
database=${1:-demo_company}
export PGPASSWORD=${PGPASSWORD:-postgres}
secret=${SETTINGS_SECRET:-stand-in-secret}

if ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
cluster=$(pg_lsclusters -h | awk 'NR==1 {print $1" "$2}')
if ! pg_lsclusters -h | awk 'NR==1 {print $4}' | grep -q online; then
    pg_ctlcluster $cluster start
fi
for i in $(seq 1 30); do su postgres -c "psql -qtAc 'SELECT 1'" >/dev/null 2>&1 && break; sleep 1; done
su postgres -c "psql -qc \"ALTER USER postgres PASSWORD '$PGPASSWORD'\"" >/dev/null

psql_at() { psql -h 127.0.0.1 -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
PGOPTIONS="-c client_min_messages=warning" psql_at -d postgres -f "$here/catalog.sql"
if [ -n "${FRESH:-}" ]; then psql_at -d postgres -c "DROP DATABASE IF EXISTS \"$database\" WITH (FORCE)"; fi
if [ -z "$(psql_at -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$database'")" ]; then
    psql_at -d postgres -c "CREATE DATABASE \"$database\""
    psql_at -d "$database" -f "$here/schema.sql"
    PGOPTIONS="-c stub.secret=$secret" psql_at -d "$database" -f "$here/sample.sql"
fi
echo "PostgreSQL ready, company database $database"
