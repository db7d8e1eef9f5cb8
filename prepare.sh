#!/bin/bash
# Run as root: installs what the build, the tests and the examples need from Debian's packages, starts
# MariaDB, and creates the databases norvidor (the example's) and norvidor_test with their user and schema.
set -e
cd "$(dirname "$0")"

if ! command -v mono > /dev/null || ! command -v xvfb-run > /dev/null || ! command -v mariadbd > /dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel xvfb xauth mariadb-server
fi

service mariadb start

for db in norvidor norvidor_test; do
    mysql -e "create database if not exists $db; create user if not exists norvidor@localhost identified by 'norvidor'; grant all on $db.* to norvidor@localhost;"
    mysql $db < NorviDor.CYNETOR.Forms/schema.sql
done
