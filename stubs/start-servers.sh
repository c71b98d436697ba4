#!/bin/bash
# Starts what the add-in talks to, each only when it is not running yet: the MLS web service stand-in
# (stubs/MLSService), the FTP archive server (Debian's pyftpdlib) and CUPS with the "Adobe PDF" queue
# (stubs/cups/printers.conf); waits until each answers and says where it listens and keeps its files.
# Data folder: ${RA_DATA:-$HOME/.local/share/revitarchive} (mls/ the service's store, ftp/ the FTP root, logs/).
# usage: bash stubs/start-servers.sh          start
#        bash stubs/start-servers.sh stop     stop the MLS service and the FTP server started here (CUPS stays)
set -euo pipefail
export RA_DATA="$(realpath -m "${RA_DATA:-$HOME/.local/share/revitarchive}")"
cd "$(dirname "$0")/.."
mkdir -p "$RA_DATA/mls" "$RA_DATA/ftp" "$RA_DATA/logs"
logs="$RA_DATA/logs"
mls_port=8733
ftp_port=2121
mls_exe=stubs/MLSService/bin/Debug/net48/MLSService.exe

port_open() {
    (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

# wait_for <what> <seconds> <command...>: polls the command until it succeeds
wait_for() {
    local what=$1 seconds=$2
    shift 2
    for _ in $(seq $((seconds * 4))); do
        if "$@"; then
            return 0
        fi
        sleep 0.25
    done
    echo "$what did not answer within $seconds s" >&2
    return 1
}

# pid_alive <pid file>: the process named in the file is running
pid_alive() {
    [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null
}

if [ "${1:-}" = stop ]; then
    for name in mls ftp; do
        if pid_alive "$logs/$name.pid"; then
            kill "$(cat "$logs/$name.pid")"
            echo "stopped $name (pid $(cat "$logs/$name.pid"))"
        fi
        rm -f "$logs/$name.pid"
    done
    exit 0
fi

# MLS web service stand-in
if port_open $mls_port; then
    if pid_alive "$logs/mls.pid"; then
        echo "MLS service already running (pid $(cat "$logs/mls.pid"))"
    else
        echo "warning: port $mls_port is served by a process not started for $RA_DATA; its store may be elsewhere" >&2
    fi
else
    # built when missing or older than its sources (the contract files are shared with the add-in)
    if [ ! -f "$mls_exe" ] || [ -n "$(find stubs/MLSService src/WCF.CAD.Common src/WCF.FileTransfer.Ftp/FtpServerInfo.cs \
            -newer "$mls_exe" -type f -not -path '*/bin/*' -not -path '*/obj/*' | head -1)" ]; then
        dotnet build stubs/MLSService/MLSService.csproj
        touch "$mls_exe"
    fi
    nohup mono "$mls_exe" >> "$logs/mls.log" 2>&1 < /dev/null &
    echo $! > "$logs/mls.pid"
    wait_for "MLS service" 60 port_open $mls_port || { tail -20 "$logs/mls.log" >&2; exit 1; }
fi
echo "MLS service: http://127.0.0.1:$mls_port/MLSService, store $RA_DATA/mls, log $logs/mls.log"

# FTP archive server
if port_open $ftp_port; then
    if pid_alive "$logs/ftp.pid"; then
        echo "FTP server already running (pid $(cat "$logs/ftp.pid"))"
    else
        echo "warning: port $ftp_port is served by a process not started for $RA_DATA; its root may be elsewhere" >&2
    fi
else
    nohup /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p $ftp_port -w -d "$RA_DATA/ftp" -u archive -P archive123 \
        >> "$logs/ftp.log" 2>&1 < /dev/null &
    echo $! > "$logs/ftp.pid"
    wait_for "FTP server" 30 port_open $ftp_port || { tail -20 "$logs/ftp.log" >&2; exit 1; }
fi
echo "FTP server: ftp://archive:archive123@127.0.0.1:$ftp_port, root $RA_DATA/ftp, log $logs/ftp.log"

# CUPS with the "Adobe PDF" queue; a queue name with a space is refused by lpadmin, so the queue is written
# into printers.conf while cupsd is stopped
if ! lpstat -p "Adobe PDF" > /dev/null 2>&1; then
    if ! grep -q "^<Printer Adobe PDF>" /etc/cups/printers.conf 2>/dev/null; then
        cupsd_pids=$(pidof cupsd || true)
        if [ -n "$cupsd_pids" ]; then
            kill $cupsd_pids
            wait_for "cupsd stop" 20 bash -c "! pidof cupsd > /dev/null"
        fi
        cat stubs/cups/printers.conf >> /etc/cups/printers.conf
        chmod 600 /etc/cups/printers.conf
    fi
    if ! pidof cupsd > /dev/null; then
        mkdir -p /run/cups
        cupsd
    fi
    wait_for "CUPS queue \"Adobe PDF\"" 30 bash -c 'lpstat -p "Adobe PDF" > /dev/null 2>&1'
fi
echo "CUPS: printer \"Adobe PDF\" (device file:///dev/null) on localhost:631, queue in /etc/cups/printers.conf"
