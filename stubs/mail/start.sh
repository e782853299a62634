#!/usr/bin/env bash
# Starts the mail server stand-in in the background (run as root): makes a self-signed
# certificate for localhost, has the system and Mono trust it, and saves messages to FOLDER.
# Prints the stand-in's process id once it listens.
#     stubs/mail/start.sh FOLDER
set -euo pipefail
folder="$1"
here="$(cd "$(dirname "$0")" && pwd)"
state="$(mktemp -d)"
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=localhost" -addext "subjectAltName=DNS:localhost" \
    -keyout "$state/key.pem" -out "$state/certificate.pem" >/dev/null 2>&1
cp "$state/certificate.pem" /usr/local/share/ca-certificates/teldavik-mail-stand-in.crt
update-ca-certificates >/dev/null 2>&1
cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1
/usr/bin/python3 "$here/mail-stand-in.py" "$folder" "$state/certificate.pem" "$state/key.pem" >&2 &
for _ in $(seq 50); do
    if (exec 3<>/dev/tcp/127.0.0.1/587) 2>/dev/null; then echo $!; exit 0; fi
    sleep 0.1
done
echo "mail stand-in did not start" >&2
exit 1
