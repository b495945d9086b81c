#!/usr/bin/env bash
# Installs what a new machine lacks (PostgreSQL and the .NET SDK are already there).
set -euo pipefail
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx libmono-system-web-mvc3.0-cil curl
