#!/bin/bash
# Builds the program and starts it under Mono, with discovery pointed at this machine.
set -e
cd "$(dirname "$0")"
dotnet build src/LorriLix.csproj -c Release -o build/app
grep -q 'add key="DiscoverAddress"' build/app/LorriLix.exe.config || sed -i 's|<appSettings>|<appSettings><add key="DiscoverAddress" value="127.0.0.1" />|' build/app/LorriLix.exe.config
if [ -z "$DISPLAY" ]; then exec xvfb-run -a mono build/app/LorriLix.exe; else exec mono build/app/LorriLix.exe; fi
