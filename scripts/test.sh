#!/usr/bin/env bash
# Builds everything, then runs the tests inside the 32-bit root with xunit's console runner, in
# the default app domain.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/build.sh
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
rm -rf tests/bin/runner
cp -r "$packages/xunit.runner.console/2.9.3/tools/net452" tests/bin/runner
chroot /opt/libts-root32 sh -c 'cd /project/tests/bin/Release/net48 && mono ../../runner/xunit.console.x86.exe libts.Tests.dll -appdomains denied -parallel none'
