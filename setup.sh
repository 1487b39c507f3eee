#!/usr/bin/env bash
# Installs and starts what the program and its tests need on a fresh Debian machine:
# Mono, Xvfb (display :99), the Firebird 3 server on 127.0.0.1:3050 with the program's
# user and database, and CUPS with the cups-pdf printer "PDF" as the default printer.
set -e
here=$(cd "$(dirname "$0")" && pwd)
export DEBIAN_FRONTEND=noninteractive
need=""
for p in gcc mono-devel xvfb firebird3.0-server firebird3.0-utils cups printer-driver-cups-pdf poppler-utils; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update
  apt-get install -y $need
fi

# Test-machine mend for Mono's text on printed pages (stubs/textfix/textfix.c), loaded with LD_PRELOAD
mkdir -p "$here/stubs/textfix/bin"
gcc -shared -fPIC -O2 -o "$here/stubs/textfix/bin/libtextfix.so" "$here/stubs/textfix/textfix.c" -ldl

# Screen
if ! pgrep -x Xvfb >/dev/null; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  sleep 1
fi

# Firebird
if ! pgrep -x fbguard >/dev/null && ! pgrep -x firebird >/dev/null; then
  /usr/sbin/fbguard -daemon -forever
fi
for i in $(seq 1 30); do
  (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null && break
  sleep 1
done
. /etc/firebird/3.0/SYSDBA.password
# The program's user (see Dentist/App.config); it may create databases for the tests.
rm -f /tmp/fbsetup.fdb
cat > /tmp/dentist_user.sql <<SQL
create database 'localhost:/tmp/fbsetup.fdb' user 'SYSDBA' password '$ISC_PASSWORD';
create or alter user DENTIST password 'dentist';
commit;
grant create database to user DENTIST;
commit;
drop database;
SQL
isql-fb -q -i /tmp/dentist_user.sql
# The program's database, created at version 101; the program brings it up to date at its start.
db=/var/lib/firebird/3.0/data/dentist.fdb
schema="$here/Dentist/db/dentist101.sql"
if [ ! -f "$db" ] && [ -f "$schema" ]; then
  { echo "create database 'localhost:$db' user 'DENTIST' password 'dentist' default character set UTF8;"; cat "$schema"; } > /tmp/dentist_db.sql
  isql-fb -q -i /tmp/dentist_db.sql
fi

# Printer: cups-pdf writes each printed job as a PDF file into $HOME/PDF
if ! pgrep -x cupsd >/dev/null; then
  /usr/sbin/cupsd
  sleep 1
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
  lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
fi
lpadmin -d PDF
echo "setup done"
