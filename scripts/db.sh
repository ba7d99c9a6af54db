#!/usr/bin/env bash
# Starts the local PostgreSQL 15 cluster and creates the login role and database the settings name.
set -e
if ! command -v pg_ctlcluster >/dev/null || [ ! -d /usr/lib/postgresql/15 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql-15 >/dev/null
fi
pg_lsclusters -h | grep -q '^15 *main' || pg_createcluster 15 main >/dev/null
pg_lsclusters -h | grep -q '^15 *main .*online' || pg_ctlcluster 15 main start
for i in $(seq 1 30); do su postgres -c "psql -qtAc 'select 1'" >/dev/null 2>&1 && break; sleep 1; done
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname='recruitment'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"CREATE ROLE recruitment LOGIN CREATEDB PASSWORD 'recruitment'\""
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname='recruitment'\"" | grep -q 1 ||
  su postgres -c "psql -qc 'CREATE DATABASE recruitment OWNER recruitment'"
