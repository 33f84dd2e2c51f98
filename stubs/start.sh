#!/usr/bin/env bash
# Stand-in for starting StartComp on Windows 7: runs the built StartComp.exe under Mono through
# the Win7Host launcher, in the regedit.exe stand-in's folder and with the stand-in web server
# (downloads.example and the Bing SOAP service) reached through http_proxy. Builds nothing.
#
#   stubs/start.sh [arguments for StartComp]
#
# STARTCOMP_PROXY_PORT (default 8787) and STARTCOMP_VERSION_FILE (default
# stubs/WebServer/version.txt) configure the web server.

set -u

root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"

# Prints the most recently built of the given files that exist.
newest()
{
	local found
	found="$(ls -t "$@" 2>/dev/null | head -n 1)"
	[ -n "$found" ] && echo "$found"
}

program="$(newest "$root"/src/bin/Debug/net48/StartComp.exe "$root"/src/bin/Release/net48/StartComp.exe)"
if [ -z "$program" ]
then
	echo "start.sh: no built StartComp.exe; run: dotnet build $root/src/StartComp.csproj" >&2
	exit 1
fi

host="$(newest "$root"/stubs/Launcher/bin/*/net48/Win7Host.exe)"
if [ -z "$host" ]
then
	echo "start.sh: no built Win7Host.exe; run: dotnet build $root/stubs/Launcher/Launcher.csproj" >&2
	exit 1
fi

regedit="$(newest "$root"/stubs/Regedit/bin/*/net48/regedit.exe)"
if [ -z "$regedit" ]
then
	echo "start.sh: no built regedit.exe; exporting settings will fail" >&2
fi

export MONO_IOMAP=all

port="${STARTCOMP_PROXY_PORT:-8787}"
versionFile="${STARTCOMP_VERSION_FILE:-$root/stubs/WebServer/version.txt}"
serverPid=""

stopServer()
{
	if [ -n "$serverPid" ]
	then
		kill "$serverPid" 2>/dev/null
		wait "$serverPid" 2>/dev/null
		serverPid=""
	fi
}

trap stopServer EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

server="$(newest "$root"/stubs/WebServer/bin/*/net48/WebServer.exe)"
if [ -n "$server" ]
then
	mono "$server" "$port" "$versionFile" &
	serverPid=$!

	# Waits up to five seconds for the server to listen, so the first request finds it.
	for attempt in $(seq 50)
	do
		if (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null
		then
			break
		fi

		if ! kill -0 "$serverPid" 2>/dev/null
		then
			echo "start.sh: the web server ended at once" >&2
			serverPid=""
			break
		fi

		sleep 0.1
	done
else
	echo "start.sh: no built WebServer.exe; update check and search will find no server" >&2
fi

# Every request goes to the stand-in web server, none to the real network.
export http_proxy="http://127.0.0.1:$port"

# The settings' Export starts regedit.exe through the shell, which on Windows finds it in the
# Windows folder and under Mono in the current folder.
if [ -n "$regedit" ]
then
	cd "$(dirname "$regedit")"
fi

if [ -z "${DISPLAY:-}" ] && command -v xvfb-run > /dev/null
then
	xvfb-run -a mono "$host" "$program" "$@"
else
	mono "$host" "$program" "$@"
fi
status=$?

stopServer
exit $status
