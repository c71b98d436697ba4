#!/bin/bash
# Installs the Debian packages the add-in's stand-ins and tests need (Mono, Xvfb, a CJK font, the FTP server,
# CUPS); quick when they are all there. Shared by .ci/run and the start command.
set -euo pipefail
packages="mono-complete xvfb xauth fonts-wqy-microhei python3-pyftpdlib cups"
missing=""
for p in $packages; do
    if ! dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed"; then
        missing="$missing $p"
    fi
done
if [ -z "$missing" ]; then
    exit 0
fi
sudo=""
if [ "$(id -u)" != 0 ]; then
    sudo=sudo
fi
echo "installing:$missing"
$sudo apt-get update
DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends $missing
