#!/bin/bash
# Starts the program with a stand-in sensor (sensor.py, in place of a real one) of the type given,
# on a new virtual serial port /dev/ttyUSB<n>: one end of a socat pseudo-terminal pair is linked
# there, the stand-in answers on the other. Types reached through a USB adapter are also listed
# by the FTDI stand-in (FTDI_STUB_DEVICES). Stops the stand-in and socat when the program ends.
# Needs root for the link in /dev, socat, python3 and mono.
#
# Usage: start.sh TYPE [/dev/ttyUSB<n>] [slave=N]
#   TYPE is the name of a data file in devices/ (PyroMini, PyroCube, ExTemp, ExTemp_LCT485, ...).
#   The port defaults to the first /dev/ttyUSB<n> not in use; slave=N overrides the data file.

here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
out="$root/src/PelbeDex/bin/Debug/net48"
type=${1// /}
data="$here/devices/$type.dev"
if [ ! -f "$data" ]; then
    echo "usage: $0 TYPE [/dev/ttyUSB<n>] [slave=N]" >&2
    echo "types: $(cd "$here/devices" && ls *.dev | sed 's/\.dev$//' | tr '\n' ' ')" >&2
    exit 2
fi
shift
port=
sensor_args=()
for arg in "$@"; do
    case "$arg" in
        /dev/*) port=$arg ;;
        *) sensor_args+=("$arg") ;;
    esac
done
if [ -z "$port" ]; then
    n=0
    while [ -e "/dev/ttyUSB$n" ]; do n=$((n + 1)); done
    port=/dev/ttyUSB$n
fi

if [ ! -f "$out/PelbeDex.exe" ] || [ ! -f "$out/libptyshim.so" ]; then
    dotnet build "$root/src/PelbeDex/PelbeDex.csproj" || exit 1
fi

dir=$(mktemp -d)
pids=()
cleanup() {
    kill "${pids[@]}" 2>/dev/null
    wait 2>/dev/null
    rm -rf "$dir"
}
trap cleanup EXIT
trap 'exit 130' INT TERM HUP

socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$dir/line" &
pids+=($!)
for i in $(seq 50); do
    [ -e "$port" ] && [ -e "$dir/line" ] && break
    sleep 0.1
done
python3 "$here/sensor.py" "$data" "$dir/line" "${sensor_args[@]}" &
pids+=($!)

usb=$(python3 "$here/sensor.py" "$data" usb)
if [ -n "$usb" ]; then
    export FTDI_STUB_DEVICES="FTS${port##*[!0-9]}|$usb|$port"
fi

MONO_IOMAP=all LD_PRELOAD="$out/libptyshim.so" mono "$out/PelbeDex.exe" &
pids+=($!)
wait "${pids[2]}"
