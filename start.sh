#!/bin/bash
# Builds the program and the controller's stand-in (stubs/Device), starts the stand-in on
# 127.0.0.1 and the program under Mono beside it, with discovery pointed at this machine.
set -e
cd "$(dirname "$0")"
dotnet build src/LorriLix.csproj -c Release -o build/app
dotnet build stubs/Device/Device.csproj -c Release -o build/device
grep -q 'add key="DiscoverAddress"' build/app/LorriLix.exe.config || sed -i 's|<appSettings>|<appSettings><add key="DiscoverAddress" value="127.0.0.1" />|' build/app/LorriLix.exe.config
mono build/device/Device.exe &
trap 'kill $!' EXIT
if [ -z "$DISPLAY" ]; then xvfb-run -a mono build/app/LorriLix.exe; else mono build/app/LorriLix.exe; fi
