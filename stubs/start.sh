#!/usr/bin/env bash
# Starts the program here, under the current X display: builds it and the stand-ins, starts the
# music service stand-in in the background as the program's HTTP proxy (port MUSIC_PORT, 8321 by
# default), puts the shell opener stand-in first on PATH and runs the program with the Windows
# API stand-in found through LD_LIBRARY_PATH. The music server stops when the program exits.
set -e
cd "$(dirname "$0")/.."
port=${MUSIC_PORT:-8321}
make -s -C stubs/win32
dotnet build -v q -nologo src/GMusicBox.csproj
dotnet build -v q -nologo stubs/MusicServer/MusicServer.csproj
mono stubs/MusicServer/bin/Debug/net48/MusicServer.exe --port "$port" &
trap "kill $!" EXIT
# fonts.conf gives Mono's default font the metrics the forms were laid out for.
http_proxy=http://127.0.0.1:$port MONO_IOMAP=all FONTCONFIG_FILE=$PWD/stubs/desktop/fonts.conf \
LD_LIBRARY_PATH=$PWD/stubs/win32 PATH=$PWD/stubs/desktop:$PATH \
    mono src/bin/Debug/net48/GMusicBox.exe
