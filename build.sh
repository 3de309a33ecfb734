#!/usr/bin/env bash
# Installs what a new machine lacks, builds PubVIP, its stand-ins and tests, and runs the tests under Mono and Xvfb.
#   ./build.sh          install + build + test
#   ./build.sh build    install + build only
set -e
cd "$(dirname "$0")"
need=""
for p in mono-complete xvfb xauth gcc libssl-dev fonts-wqy-microhei fonts-arphic-uming; do dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
# the forms ask for 宋体; without it Mono's labels get a font taller than their fixed height and draw nothing
alias=/etc/fonts/conf.d/65-pubvip-songti.conf
[ -f $alias ] || cat > $alias <<'XML'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig><alias binding="strong"><family>宋体</family><prefer><family>AR PL UMing CN</family></prefer></alias></fontconfig>
XML
# the native stand-ins (stubs/native); src/PubVIP.csproj copies them beside the assemblies, where Mono finds them by name
nat=stubs/native; mkdir -p $nat/bin
gcc -shared -fPIC -O2 -o $nat/bin/libkernel32.so $nat/kernel32.c
gcc -shared -fPIC -O2 -o $nat/bin/libdes.so $nat/des.c -lcrypto
gcc -shared -fPIC -O2 -o $nat/bin/libdcrf32.so $nat/dcrf32.c
dotnet build tests/PubVIP.Tests/PubVIP.Tests.csproj -v q -nologo
dotnet build examples/PosHost/PosHost.csproj -v q -nologo
[ "$1" = build ] && exit 0
out=tests/PubVIP.Tests/bin/Debug/net48
export MONO_IOMAP=all
set -o pipefail
# no shadow copy: Mono looks for native libraries beside the loaded assembly
xvfb-run -a mono "$out/xunit.console.exe" "$out/PubVIP.Tests.dll" -parallel none -noshadow | tee "$out/xunit.txt"
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out/xunit.txt" |
  while read t e f s; do echo "$((t - e - f - s)) passed, $((e + f)) failed, $s skipped"; done
