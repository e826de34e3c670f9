#!/usr/bin/env bash
# Inicia PostgreSQL en esta máquina (lo instala desde los paquetes de Debian si falta), crea el rol
# y la base de datos emoodcheck si no existen y carga eMoodCheck.sql en la base de datos nueva.
set -euo pipefail
cd "$(dirname "$0")"

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start
until pg_isready -q -h localhost; do sleep 1; done

consulta() { su postgres -c "psql -tAc \"$1\""; }
[ "$(consulta "SELECT 1 FROM pg_roles WHERE rolname = 'emoodcheck'")" = 1 ] ||
    consulta "CREATE ROLE emoodcheck LOGIN PASSWORD 'emoodcheck'"
if [ "$(consulta "SELECT 1 FROM pg_database WHERE datname = 'emoodcheck'")" != 1 ]; then
    consulta "CREATE DATABASE emoodcheck OWNER emoodcheck"
    PGPASSWORD=emoodcheck psql -q -h localhost -U emoodcheck -d emoodcheck -v ON_ERROR_STOP=1 -f eMoodCheck.sql
fi
