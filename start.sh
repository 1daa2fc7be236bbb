#!/usr/bin/env bash
# Starts the publisher's service stand-in in the background and the stand-in device in front;
# the device reads its commands from standard input. Stops the service when the device ends.
set -euo pipefail
cd "$(dirname "$0")"
port="${PORTAL_PORT:-5080}"
for project in stubs/PortalServer stubs/Device; do
	out=$(dotnet build -v q -nologo "$project" 2>&1) || { echo "$out" >&2; exit 1; }
done
dotnet run --no-build --project stubs/PortalServer -- "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
# The device starts only once the service answers on its port.
for try in $(seq 1 300); do
	(exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
	kill -0 $server 2>/dev/null && [ "$try" -lt 300 ] || { echo "start.sh: the service stand-in does not listen on port $port" >&2; exit 1; }
	sleep 0.1
done
export PORTAL_URL="${PORTAL_URL:-http://127.0.0.1:$port/}"
export EXTERNAL_STORAGE="${EXTERNAL_STORAGE:-$PWD/sdcard}"
dotnet run --no-build --project stubs/Device
