#!/usr/bin/env bash
# Installs, where missing, and starts MariaDB and Redis from Debian's packages on this machine's
# loopback, then creates the databases and the user that the tests and the example connect with.
set -euo pipefail

if ! command -v mariadbd >/dev/null 2>&1 || ! command -v redis-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server redis-server
fi

# Debian's packages listen on 127.0.0.1 only (bind-address and bind in their default configs).
service mariadb start
service redis-server start

for i in $(seq 1 30); do
    mysqladmin ping >/dev/null 2>&1 && redis-cli ping >/dev/null 2>&1 && break
    sleep 1
done

mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS sysato_test;
CREATE DATABASE IF NOT EXISTS sysato_example;
CREATE USER IF NOT EXISTS 'sysato'@'localhost' IDENTIFIED BY 'sysato';
CREATE USER IF NOT EXISTS 'sysato'@'127.0.0.1' IDENTIFIED BY 'sysato';
GRANT ALL ON sysato_test.* TO 'sysato'@'localhost', 'sysato'@'127.0.0.1';
GRANT ALL ON sysato_example.* TO 'sysato'@'localhost', 'sysato'@'127.0.0.1';
SQL
