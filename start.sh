#!/bin/bash
# Starts CodePlus with its stand-ins on this machine: the SQL Server stand-in, the CodePlus.Net
# stand-in and tinyproxy, all on 127.0.0.1 (see README.md). Ports and the stand-in's version
# can be changed: SQL_PORT, NET_PORT, PROXY_PORT, NET_VERSION.
cd "$(dirname "$0")"
SQL_PORT=${SQL_PORT:-14330}
NET_PORT=${NET_PORT:-8088}
PROXY_PORT=${PROXY_PORT:-8888}
NET_VERSION=${NET_VERSION:-9.9.9.9}
DATA=${STANDIN_DATA:-/tmp/codeplus-standins}

[ -f bin/CodePlus.exe ] || xbuild /nologo /v:minimal CodePlus.sln || exit 1
# Windows paths (Application.StartupPath + "\\Data\\...") land in the program's folder
export MONO_IOMAP=all
# the Internet Settings key that Windows always has and AppConfig.ReadSystemProxy opens
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/internet settings"
mkdir -p "$DATA/net"
if [ -z "$DISPLAY" ]; then
	Xvfb :99 -screen 0 1280x900x24 >/dev/null 2>&1 &
	export DISPLAY=:99
	echo "no DISPLAY: Xvfb started on :99"
fi
trap 'kill $(jobs -p) 2>/dev/null' EXIT

mono stubs/SqlServer/bin/SqlServer.exe "$SQL_PORT" sa 'CodePlus#1' stubs/SqlServer/seed.sql &
mono stubs/CodePlusNet/bin/CodePlusNet.exe "$NET_PORT" "$NET_VERSION" "$DATA/net" stubs/CodePlusNet/CodeCatalog.xml &
printf 'Port %s\nListen 127.0.0.1\nAllow 127.0.0.1\nTimeout 30\n' "$PROXY_PORT" > "$DATA/tinyproxy.conf"
tinyproxy -d -c "$DATA/tinyproxy.conf" >/dev/null 2>&1 &
sleep 1
mono bin/CodePlus.exe
