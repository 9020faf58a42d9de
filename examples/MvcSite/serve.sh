#!/usr/bin/env bash
# Serves this example web app on http://127.0.0.1:8080/ : fastcgi-mono-server4 runs the ASP.NET
# app on 127.0.0.1:9000, and nginx passes the requests to it. Stop it with Ctrl+C.
set -euo pipefail
cd "$(dirname "$0")"
# MONO_IOMAP lets the reports' Windows-style paths (Reports\Products.rdlc) resolve.
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$PWD" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -c "$PWD/nginx.conf"
