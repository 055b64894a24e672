#!/usr/bin/env bash
# Runs each built program as a user does, under Xvfb with the stand-in in stubs/.
cd "$(dirname "$0")/.." || exit 2
export LD_LIBRARY_PATH=stubs
bin=bin/Debug/net48
tmp=$(mktemp -d)
pass=0 fail=0
check() {
  if [ "$2" = "$3" ]; then pass=$((pass + 1)); echo "ok: $1"
  else fail=$((fail + 1)); echo "FAIL: $1"; echo "  expected: $3"; echo "  got:      $2"; fi
}

xvfb-run -a -s "-noreset -screen 0 320x240x24" sh -c \
  "xsetroot -solid '#3366cc' && mono winCaptureScreen/$bin/winCaptureScreen.exe -c10,20,70,50 $tmp/out.png"
check "capture saves the asked rectangle of the screen" \
  "$(identify -format '%wx%h %k %[pixel:p{0,0}]' "$tmp/out.png" 2>&1)" "70x50 1 srgba(51,102,204,1)"

# The scale comes from the user's setting (Xft.dpi), not from the screen's 96 DPI geometry.
check "displays are listed in screen order with their scale" \
  "$(xvfb-run -a -s "-noreset +xinerama -screen 0 800x600x24 -screen 1 1024x768x24 -dpi 96" sh -c \
    "echo 'Xft.dpi: 192' | xrdb -nocpp -merge && mono WinDisplayInformation/$bin/WinDisplayInformation.exe")" \
  '[{"displayName":"Display 1","origin":[0,0],"physicalResolution":[800,600],"primaryDisplay":true,"scaleFactor":2,"virtualResolution":[400,300]},{"displayName":"Display 2","origin":[0,0],"physicalResolution":[1024,768],"primaryDisplay":false,"scaleFactor":2,"virtualResolution":[512,384]}]'

rm -rf "$tmp"
echo "$pass passed, $fail failed"
[ "$fail" -eq 0 ]
