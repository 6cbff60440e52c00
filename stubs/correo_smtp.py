#!/usr/bin/env python3
"""Mail server stand-in (stub): not Gmail. Listens on 127.0.0.1:587, offers STARTTLS with the
certificate it is given (made for smtp.gmail.com by start.sh), accepts any login after STARTTLS and
writes each message it receives as a .eml file into the folder it is given.
Usage: correo_smtp.py FOLDER CERT.pem KEY.pem"""
import os
import ssl
import sys
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

carpeta, certificado, clave = sys.argv[1:4]


class Buzon:
    async def handle_DATA(self, server, session, envelope):
        nombre = os.path.join(carpeta, '%d.eml' % time.time_ns())
        with open(nombre + '.tmp', 'wb') as f:
            f.write(envelope.original_content)
        os.rename(nombre + '.tmp', nombre)
        return '250 OK'


contexto = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
contexto.load_cert_chain(certificado, clave)
contexto.set_ciphers('DEFAULT:@SECLEVEL=0')  # el cliente TLS de Mono lo necesita
Controller(Buzon(), hostname='127.0.0.1', port=587, tls_context=contexto, require_starttls=True,
           auth_require_tls=True, authenticator=lambda *datos: AuthResult(success=True)).start()
threading.Event().wait()
