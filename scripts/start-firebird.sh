#!/usr/bin/env bash
# Starts the Firebird 3 server (Debian firebird3.0-server) without systemd, as user firebird,
# with the SYSDBA password masterkey. Run as root; safe to run again.
set -e
PIDFILE=/run/firebird3.0/firebird.pid
mkdir -p /run/firebird3.0 /var/log/firebird
chown firebird:firebird /run/firebird3.0 /var/log/firebird
if [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
    echo "Firebird is running"
    exit 0
fi
# The password is set through the embedded engine, before the server holds the security database.
echo "create or alter user SYSDBA password 'masterkey';" \
    | runuser -u firebird -- isql-fb -q -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
start-stop-daemon --start --background --chuid firebird --exec /usr/sbin/fbguard \
    -- -daemon -forever -pidfile "$PIDFILE"
for i in $(seq 1 50); do
    if (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null; then
        echo "Firebird is running"
        exit 0
    fi
    sleep 0.2
done
echo "Firebird did not start" >&2
exit 1
