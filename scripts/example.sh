#!/usr/bin/env bash
# Builds everything (its output goes to stderr), then runs the example inside the 32-bit root:
#   bash scripts/example.sh IDENTIFIERS FILTER VERSION [DEVICE-NAME LOCAL-NAME]...
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/build.sh >&2
chroot /opt/libts-root32 /usr/bin/env -C /project/example/bin/Release/net48 mono libts.Example.exe "$@"
