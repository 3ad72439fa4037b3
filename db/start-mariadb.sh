#!/usr/bin/env bash
# Inicia o MariaDB em 127.0.0.1:3306 e cria os bancos e o usuário do example/App.config.
set -e
dir=/tmp/zenmenix-mariadb
sock=$dir/mysql.sock
if ! mariadb-admin -S $sock ping &>/dev/null; then
  [ -d $dir/mysql ] || mariadb-install-db --no-defaults --datadir=$dir --user=root >/dev/null
  mariadbd --no-defaults --datadir=$dir --socket=$sock --bind-address=127.0.0.1 --user=root &>$dir/log &
  for i in {1..30}; do mariadb-admin -S $sock ping &>/dev/null && break; sleep 1; done
fi
user="zenmenix@'127.0.0.1'"
mariadb -S $sock -e "CREATE USER IF NOT EXISTS $user IDENTIFIED BY 'zenmenix';
$(for banco in producao homologacao sigee; do echo "CREATE DATABASE IF NOT EXISTS $banco; GRANT ALL ON $banco.* TO $user;"; done)"
