#!/usr/bin/env bash
# One script for the project: ./run.sh test | kddprint | update | example TEMPLATE KEY=VALUE...
# Installs what is missing from Debian's packages, starts Xvfb, CUPS with the PDF printer and the
# web service stand-in when they are not running, builds, then does what was asked.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"

install_missing() {
    local missing=()
    for p in mono-devel libgdiplus xvfb cups printer-driver-cups-pdf gcc curl; do
        dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
    fi
}

start_display() {
    if [ -z "${DISPLAY:-}" ]; then
        export DISPLAY=:99
        if ! pgrep -x Xvfb >/dev/null; then
            Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
            sleep 2
        fi
    fi
}

start_printer() {
    pgrep -x cupsd >/dev/null || { cupsd; sleep 2; }
    if ! lpstat -p PDF >/dev/null 2>&1; then
        lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null \
            || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
    fi
    lpadmin -d PDF
}

start_service() {
    export KDD_DATA="$root/stubs/data"
    mkdir -p bin "$KDD_DATA"
    gcc -shared -fPIC -o bin/libkernel32.so stubs/kernel32.c
    if ! curl -s -o /dev/null http://localhost:8080/kdd.asmx; then
        mcs -nologo -out:bin/KddServer.exe -r:System.Xml.Linq -r:System.Xml stubs/KddServer.cs
        nohup mono bin/KddServer.exe "$KDD_DATA" >/tmp/KddServer.log 2>&1 &
        for i in $(seq 50); do curl -s -o /dev/null http://localhost:8080/kdd.asmx && break; sleep 0.2; done
    fi
}

setup() {
    install_missing
    start_display
    start_printer
    start_service
    dotnet build KDDPrint.sln -nologo -v q
}

cmd=${1:-}
[ $# -gt 0 ] && shift
case "$cmd" in
    test)
        setup
        LD_PRELOAD="$root/bin/libkernel32.so" dotnet test tests/Tests.csproj -nologo
        ;;
    kddprint)
        setup
        cd bin && LD_PRELOAD="$root/bin/libkernel32.so" exec mono Qualevex.KDDPrint.exe
        ;;
    update)
        setup
        cd bin && exec mono Update.exe
        ;;
    example)
        setup
        exec mono bin/Qualevex.DllPrint.Example.exe "$@"
        ;;
    *)
        echo "usage: $0 test | kddprint | update | example TEMPLATE KEY=VALUE..." >&2
        exit 2
        ;;
esac
