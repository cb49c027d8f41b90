#!/usr/bin/env bash
# Makes, once, the 32-bit Debian bookworm root that the library runs in (i386 on x86_64,
# armhf on aarch64), with Mono, its development assemblies and gcc; reuses it when complete.
set -euo pipefail
ROOT=/opt/libts-root32
case "$(uname -m)" in
	x86_64) arch=i386 ;;
	aarch64) arch=armhf ;;
	*) echo "no 32-bit root for $(uname -m)" >&2; exit 1 ;;
esac
if [ ! -f "$ROOT/.complete" ]; then
	command -v debootstrap >/dev/null || { apt-get update; apt-get install -y debootstrap; }
	# The mirror is the host's own: the first non-security URI of its apt sources.
	mirror=$(cat /etc/apt/sources.list.d/*.sources 2>/dev/null | awk '$1 == "URIs:" && $2 !~ /security/ { print $2; exit }')
	[ -n "$mirror" ] || mirror=$(cat /etc/apt/sources.list 2>/dev/null | awk '$1 == "deb" && $3 !~ /security/ { print $2; exit }')
	for mounted in "$ROOT/project" "$ROOT/proc"; do
		if mountpoint -q "$mounted"; then umount "$mounted"; fi
	done
	rm -rf --one-file-system "$ROOT"
	debootstrap --variant=minbase --arch="$arch" bookworm "$ROOT" "$mirror"
	cp /etc/resolv.conf "$ROOT/etc/resolv.conf"
	mount -t proc proc "$ROOT/proc"
	chroot "$ROOT" apt-get -o Acquire::Check-Valid-Until=false update
	chroot "$ROOT" env DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-runtime mono-devel gcc libc6-dev
	chroot "$ROOT" apt-get clean
	touch "$ROOT/.complete"
fi
mountpoint -q "$ROOT/proc" || mount -t proc proc "$ROOT/proc"
