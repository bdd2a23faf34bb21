#!/usr/bin/env bash
# Installs what is missing on a Debian machine, starts MariaDB, builds the native stand-ins,
# builds everything and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"

need=()
for pkg in mono-complete xvfb xauth mariadb-server gcc; do
  dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# MariaDB on 127.0.0.1 with case-insensitive table names, and the test database and user.
cat > /etc/mysql/mariadb.conf.d/99-program.cnf <<'CNF'
[mysqld]
bind-address = 127.0.0.1
lower_case_table_names = 1
log_bin_trust_function_creators = 1
CNF
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for _ in $(seq 1 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS program;
CREATE USER IF NOT EXISTS 'program'@'127.0.0.1' IDENTIFIED BY 'program';
CREATE USER IF NOT EXISTS 'program'@'localhost' IDENTIFIED BY 'program';
GRANT ALL ON *.* TO 'program'@'127.0.0.1';
GRANT ALL ON *.* TO 'program'@'localhost';
SQL

# Native stand-ins (stubs/native): the kernel32 shim and the ANPR vendor libraries, in the layout
# that 007's loader probes; the tests and the example copy them beside their assemblies.
mkdir -p stubs/native/bin/x64
gcc -shared -fPIC -O2 -o stubs/native/bin/libkernel32.so stubs/native/kernel32.c -ldl
for lib in NorbeVoApi NorbeVoApiLxr; do
  gcc -shared -fPIC -O2 -o "stubs/native/bin/x64/$lib.dll" stubs/native/norbevoapi.c
done

export MONO_IOMAP=all
export PATH="$PWD/stubs/sc:$PATH"
dotnet build Program.sln
xvfb-run -a dotnet test Program.sln --no-build "$@"
