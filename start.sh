#!/usr/bin/env bash
# Builds the site and serves src/ on http://127.0.0.1:8080/: nginx in front of Mono's FastCGI ASP.NET server.
set -e
cd "$(dirname "$0")"
dotnet build src/Sex.csproj
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -e stderr -p "$PWD" -c nginx.conf
