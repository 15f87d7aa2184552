#!/usr/bin/env bash
# Builds AppComm, starts stubs/CommServices on https://127.0.0.1:${PORT:-5443} in the background and
# the host (the phone) in the foreground, trusting the server's certificate; stops the server when
# the host ends. Arguments go to the host (e.g. --data FOLDER); commands come from the terminal or
# a pipe.
set -e
cd "$(dirname "$0")/../.."
dotnet build AppComm.sln -v q -nologo > /dev/null
mkdir -p .certs
: > .certs/commservices.log
dotnet stubs/CommServices/bin/Debug/net10.0/CommServices.dll --urls "https://127.0.0.1:${PORT:-5443}" --cert .certs/commservices.pem > .certs/commservices.log 2>&1 &
server=$!
trap 'kill $server' EXIT
until grep -qs listening .certs/commservices.log; do
    kill -0 $server 2> /dev/null || { cat .certs/commservices.log; exit 1; }
    sleep 0.2
done
SSL_CERT_FILE="$PWD/.certs/commservices.pem" dotnet stubs/AppCommHost/bin/Debug/net10.0/AppCommHost.dll "$@"
