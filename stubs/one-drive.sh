#!/bin/bash
# Stand-in for a PC's set of drives, which GGWP walks one by one. Under Mono on Linux the one
# drive is "/", the whole disk with /proc in it; this starts the built GGWP.exe in a private
# root where FOLDER is the only drive. Run as root: stubs/one-drive.sh FOLDER
set -e
[ -d "$1" ] || { echo "usage: $0 FOLDER" >&2; exit 2; }
exe=$(cd "$(dirname "$0")/.." && pwd)/001_GGWP/bin/Debug/net48/GGWP.exe
folder=$(cd "$1" && pwd)
# A private mount namespace, so that nothing mounted below is seen outside.
[ -n "$ONE_DRIVE_INSIDE" ] || ONE_DRIVE_INSIDE=1 exec unshare -m --propagation private "$0" "$@"

root=$(mktemp -d)
# Mono counts neither tmpfs nor proc as a drive, so the bind mount at /data is the only one.
mount -t tmpfs tmpfs "$root"
for path in /usr/bin/mono /usr/lib/libmono-native.so* /usr/lib/mono /etc/mono /usr/lib/locale \
    $(ldd /usr/bin/mono /usr/lib/libmono-native.so | grep -v ':$' | grep -o '/[^ ]*' | sort -u); do
  mkdir -p "$root$(dirname "$path")"
  cp -rL "$path" "$root$(dirname "$path")/"
done
mkdir -p "$root/proc" "$root/data" "$root/tmp"
mount -t proc proc "$root/proc"
mount --bind "$folder" "$root/data"
cp "$exe" "$root/GGWP.exe"
LANG=C.UTF-8 exec chroot "$root" /usr/bin/mono /GGWP.exe
