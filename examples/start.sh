#!/usr/bin/env bash
# Starts the program: builds, starts the server stand-in on a free loopback port, runs the example
# (examples/Start) with NET_URL and PUSH_URL pointing at it, and stops the server.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build examples/Start -v q -nologo
dotnet build stubs/GameServer -v q -nologo
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" & server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null; do sleep 0.2; done
NET_URL=http://127.0.0.1:$port/api/game/ PUSH_URL=http://127.0.0.1:$port/server/public/push/data \
  dotnet examples/Start/bin/Debug/net10.0/Start.dll
