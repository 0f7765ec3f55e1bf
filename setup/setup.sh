#!/usr/bin/env bash
# Creates the databases the programs open (eForms, Cold, licence, certificate API, PowerBI, DocSearch) on the local
# MariaDB, a user for them, and loads the schema files: setup/schema/<database>*.sql goes into <database>.
set -eu
cd "$(dirname "$0")"
DB_USER=${DB_USER:-backend}
DB_PASSWORD=${DB_PASSWORD:-backend}
for db in eforms cold licence certificado powerbi docsearch; do
  mysql -uroot -e "CREATE DATABASE IF NOT EXISTS $db CHARACTER SET utf8mb4"
done
mysql -uroot -e "CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL ON *.* TO '$DB_USER'@'localhost'; GRANT ALL ON *.* TO '$DB_USER'@'127.0.0.1'; FLUSH PRIVILEGES;"
for f in schema/*.sql; do
  [ -e "$f" ] || continue
  db=$(basename "$f" .sql); db=${db%%_*}
  mysql -uroot "$db" < "$f"
done
