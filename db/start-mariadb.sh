#!/usr/bin/env bash
# Inicia o MariaDB em 127.0.0.1:3306 e cria os bancos e o usuário do example/App.config.
set -e
d=/tmp/zenmenix-mariadb
s=$d/mysql.sock
if ! mariadb-admin -S $s ping &>/dev/null; then
  [ -d $d/mysql ] || mariadb-install-db --no-defaults --datadir=$d --user=root >/dev/null
  mariadbd --no-defaults --datadir=$d --socket=$s --bind-address=127.0.0.1 --user=root &>$d/log &
  for i in {1..30}; do mariadb-admin -S $s ping &>/dev/null && break; sleep 1; done
fi
u="zenmenix@'127.0.0.1'"
mariadb -S $s -e "CREATE USER IF NOT EXISTS $u IDENTIFIED BY 'zenmenix';
$(for b in producao homologacao sigee; do echo "CREATE DATABASE IF NOT EXISTS $b; GRANT ALL ON $b.* TO $u;"; done)"
