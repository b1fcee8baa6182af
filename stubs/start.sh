#!/usr/bin/env bash
# Starts Reticle here: builds it with the stand-in renderer (stubs/mono-webkit) into out/, starts the
# stand-in Battle.net server (stubs/bnet-server, 127.0.0.1:6112) and the stand-in web site for the
# news and version check (stubs/site, 127.0.0.1:6180) in the background, then the program.
set -e
cd "$(dirname "$0")/.."
dotnet build src/Reticle.csproj -o out
dotnet build stubs/mono-webkit/mono-webkit.csproj -o out
python3 stubs/bnet-server/server.py > out/bnet-server.log 2>&1 &
python3 -m http.server 6180 --bind 127.0.0.1 --directory stubs/site > out/site.log 2>&1 &
cd out
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit
if [ -n "${DISPLAY:-}" ]; then
    mono Reticle.exe > reticle.log 2>&1 &
else
    xvfb-run -a mono Reticle.exe > reticle.log 2>&1 &
fi
