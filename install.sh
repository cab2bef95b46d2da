#!/usr/bin/env bash
# One-time setup of what the build, the tests and the program need (Debian, x86_64 or arm64):
# a virtual display, software OpenGL, SDL2 and OpenAL (MonoGame's own native copies are x86_64
# only; on arm64 these are loaded), fonts and FreeImage for the content build, ffmpeg for sounds,
# and the local dotnet tools (dotnet-mgcb).
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" -eq 0 ] || SUDO="sudo"
$SUDO apt-get update
DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y --no-install-recommends \
  xvfb xauth x11-utils imagemagick xdotool \
  libgl1-mesa-dri libgl1 libegl1 libsdl2-2.0-0 libopenal1 \
  libfreetype-dev fonts-dejavu-core fontconfig libfreeimage-dev ffmpeg
# mgcb looks for these two names on PATH to build sounds.
$SUDO ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
$SUDO ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
echo "machine: $(uname -m)"
dotnet tool restore
