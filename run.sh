#!/usr/bin/env bash
# Builds the game and the stand-in portal server, starts the server on a loopback port, runs the game
# with PORTAL_URL pointing at it (commands on standard input), and stops the server when the game ends.
# Where PORTAL_URL is already set, the game uses it and no server is started.
cd "$(dirname "$0")"
dotnet build -nologo -v q stubs/PortalServer >&2 && dotnet build -nologo -v q Game.csproj >&2 || exit 1
if [ -z "$PORTAL_URL" ]; then
  port=${PORTAL_PORT:-8090}
  dotnet stubs/PortalServer/bin/Debug/net10.0/PortalServer.dll "$port" >/dev/null &
  server=$!
  trap 'kill $server' EXIT
  for i in $(seq 50); do (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
  export PORTAL_URL=http://127.0.0.1:$port
fi
dotnet bin/Debug/net10.0/Game.dll
