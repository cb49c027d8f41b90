#!/usr/bin/env bash
# Builds everything from nothing: the 32-bit root, the library, its tests and the example, and
# the native stand-in (by the root's gcc) beside each copy of the library.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/root.sh
ROOT=/opt/libts-root32
dotnet build tests/libts.Tests.csproj -c Release -nologo -v q
dotnet build example/libts.Example.csproj -c Release -nologo -v q
# The checkout is seen inside the root at /project.
mkdir -p "$ROOT/project"
if mountpoint -q "$ROOT/project"; then umount "$ROOT/project"; fi
mount --bind "$PWD" "$ROOT/project"
chroot "$ROOT" gcc -shared -fPIC -O2 -Wall -fno-builtin -D_FILE_OFFSET_BITS=64 -D_TIME_BITS=64 \
	-o /project/src/bin/Release/net48/libtsnative.so /project/stubs/libtsnative.c -lpthread
cp src/bin/Release/net48/libtsnative.so tests/bin/Release/net48/
cp src/bin/Release/net48/libtsnative.so example/bin/Release/net48/
