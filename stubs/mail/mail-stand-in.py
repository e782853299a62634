#!/usr/bin/python3
"""Stand-in for the Cloud Monitor's mail server on this machine (Debian's python3-aiosmtpd).

Listens on localhost, port 587 unless told otherwise, offers STARTTLS with the certificate given,
accepts any login once the connection is encrypted, and saves each message it gets as a file in
the folder given.

    mail-stand-in.py FOLDER CERTIFICATE KEY [PORT]
"""
import os
import ssl
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class SaveToFolder:
    def __init__(self, folder):
        self.folder = folder
        self.count = 0

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        name = os.path.join(self.folder, "%d-%03d.eml" % (time.time(), self.count))
        with open(name + ".part", "wb") as message:
            message.write(envelope.original_content or envelope.content)
        os.rename(name + ".part", name)
        print("mail-stand-in: saved %s from %s" % (name, envelope.mail_from), file=sys.stderr, flush=True)
        return "250 Message accepted for delivery"


def accept_any_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


def main():
    folder, certificate, key = sys.argv[1:4]
    port = int(sys.argv[4]) if len(sys.argv) > 4 else 587
    os.makedirs(folder, exist_ok=True)
    context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    context.load_cert_chain(certificate, key)
    # Mono's TLS client finishes its handshake with OpenSSL 3 only at security level 0.
    context.set_ciphers("DEFAULT:@SECLEVEL=0")
    controller = Controller(SaveToFolder(folder), hostname="localhost", port=port, tls_context=context,
                            require_starttls=True, authenticator=accept_any_login, auth_require_tls=True)
    controller.start()
    print("mail-stand-in: listening on localhost:%d, saving to %s" % (port, folder), file=sys.stderr, flush=True)
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        controller.stop()


if __name__ == "__main__":
    main()
