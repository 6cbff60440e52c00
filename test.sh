#!/usr/bin/env bash
# Tests: starts the site with start.sh, loads src/App_Data/empresa.sql afresh into the database
# empresa (its data is lost), empties the mail folder, and runs tests/ against http://127.0.0.1:8080/.
set -e
cd "$(dirname "$0")"
/usr/bin/python3 -c 'import pytest' 2>/dev/null || { apt-get update; DEBIAN_FRONTEND=noninteractive apt-get install -y python3-pytest; }
./start.sh
PGPASSWORD=empresa PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U empresa empresa -c 'DROP SCHEMA dbo CASCADE' -f src/App_Data/empresa.sql
rm -f .run/correos/*
/usr/bin/python3 -m pytest -q -p no:cacheprovider tests
