#!/usr/bin/env python3
"""SQL Server replacement (stub): not SQL Server. Speaks TDS 7.4 on 127.0.0.1:1433 to Mono's
System.Data.SqlClient and hands each statement on to PostgreSQL (the login's user, password and
database), translating only the T-SQL that LINQ to SQL sends for WebPiloto: [names], TOP (n),
COUNT(*) as int, SCOPE_IDENTITY() and statements separated by blank lines."""
import datetime
import decimal
import os
import re
import socketserver
import struct

import psycopg2
import psycopg2.extensions

PUERTO = int(os.environ.get('TDS_PORT', '1433'))
PG_HOST = os.environ.get('PGHOST', '127.0.0.1')
COLACION = b'\x09\x04\xd0\x00\x34'
DIA_1900 = datetime.datetime(1900, 1, 1)


def b_varchar(texto):
    return bytes([len(texto)]) + texto.encode('utf-16-le')


def b_varbyte(datos):
    return bytes([len(datos)]) + datos


def token(tipo, cuerpo):
    return bytes([tipo]) + struct.pack('<H', len(cuerpo)) + cuerpo


def envchange(tipo, nuevo, viejo):
    return token(0xE3, bytes([tipo]) + nuevo + viejo)


def done(tipo, estado, comando=0, filas=0):
    return struct.pack('<BHHQ', tipo, estado, comando, filas)


def error(mensaje, numero=50000):
    mensaje = mensaje[:2000]
    return token(0xAA, struct.pack('<IBBH', numero, 1, 16, len(mensaje)) + mensaje.encode('utf-16-le')
                 + b_varchar('') + b_varchar('') + struct.pack('<I', 1))


def traducir(sentencia):
    """T-SQL de LINQ to SQL -> PostgreSQL, con @pN como parametros de psycopg2."""
    s = re.sub(r'\[([^\]]*)\]', r'"\1"', sentencia.replace('%', '%%'))
    s = s.replace('COUNT(*)', 'CAST(COUNT(*) AS int)')
    s = s.replace('CONVERT(Int,SCOPE_IDENTITY())', 'CAST(lastval() AS int)')
    top = re.match(r'\s*SELECT TOP \((\d+)\) ', s)
    if top:
        s = 'SELECT ' + s[top.end():] + ' LIMIT ' + top.group(1)
    return re.sub(r'@(p\d+)', r'%(\1)s', s)


def leer_valor(d, p):
    """Un valor de parametro RPC (TYPE_INFO y dato) desde la posicion p; devuelve (valor, p)."""
    tipo = d[p]
    p += 1
    if tipo in (0x26, 0x6F):  # INTN, DATETIMN
        n = d[p + 1]
        crudo, p = d[p + 2:p + 2 + n], p + 2 + n
        if not n:
            return None, p
        if tipo == 0x26:
            return int.from_bytes(crudo, 'little', signed=True), p
        dias, ticks = struct.unpack('<iI', crudo)
        return DIA_1900 + datetime.timedelta(days=dias, seconds=ticks / 300), p
    if tipo in (0x6C, 0x6A):  # NUMERICN, DECIMALN
        escala, n = d[p + 2], d[p + 3]
        crudo, p = d[p + 4:p + 4 + n], p + 4 + n
        if not n:
            return None, p
        valor = decimal.Decimal(int.from_bytes(crudo[1:], 'little')).scaleb(-escala)
        return (valor if crudo[0] else -valor), p
    if tipo == 0x28:  # DATEN
        n = d[p]
        crudo, p = d[p + 1:p + 1 + n], p + 1 + n
        return (datetime.date.fromordinal(int.from_bytes(crudo, 'little') + 1) if n else None), p
    if tipo == 0x22:  # IMAGE: largo maximo y dato de 4 bytes
        n = struct.unpack_from('<I', d, p + 4)[0]
        if n == 0xFFFFFFFF:
            return None, p + 8
        return d[p + 8:p + 8 + n], p + 8 + n
    if tipo in (0xE7, 0xA7):  # NVARCHAR, BIGVARCHAR (con colacion)
        n = struct.unpack_from('<H', d, p + 7)[0]  # tras el largo maximo y la colacion
        if n == 0xFFFF:
            return None, p + 9
        crudo, p = d[p + 9:p + 9 + n], p + 9 + n
        return crudo.decode('utf-16-le' if tipo == 0xE7 else 'cp1252'), p
    raise ValueError('tipo TDS no soportado: 0x%02X' % tipo)


def columna(c):
    """(TYPE_INFO, codificador de valores) para una columna del resultado de PostgreSQL."""
    if c.type_code in (21, 23):  # int2, int4
        return b'\x26\x04', lambda v: b'\x04' + struct.pack('<i', v)
    if c.type_code == 1700:  # numeric
        escala = c.scale if c.scale and c.scale > 0 else 0

        def decimal_tds(v):
            q = int(v.scaleb(escala).to_integral_value())
            return b'\x11' + bytes([q >= 0]) + abs(q).to_bytes(16, 'little')
        return b'\x6A\x11' + bytes([38, escala]), decimal_tds
    if c.type_code == 17:  # bytea -> IMAGE
        return (b'\x22' + struct.pack('<IBH', 0x7FFFFFFF, 1, 1) + 't'.encode('utf-16-le'),
                lambda v: b'\x10' + bytes(24) + struct.pack('<I', len(v)) + bytes(v))
    if c.type_code == 1114:  # timestamp -> DATETIMEN
        def fecha_hora(v):
            t = v - DIA_1900
            return b'\x08' + struct.pack('<iI', t.days, round((t.seconds + t.microseconds / 1e6) * 300))
        return b'\x6F\x08', fecha_hora
    if c.type_code == 1082:  # date -> DATEN
        return b'\x28', lambda v: b'\x03' + (v.toordinal() - 1).to_bytes(3, 'little')

    def nvarchar(v):  # texto y lo demas
        e = str(v).encode('utf-16-le')
        return struct.pack('<H', len(e)) + e
    return b'\xE7' + struct.pack('<H', 8000) + COLACION, nvarchar


def resultado(cursor):
    """COLMETADATA y una fila ROW por cada fila del cursor."""
    tipos = [columna(c) for c in cursor.description]
    salida = b'\x81' + struct.pack('<H', len(tipos))
    for c, (info, _) in zip(cursor.description, tipos):
        salida += struct.pack('<IH', 0, 0x0009) + info + b_varchar(c.name)
    nulo = {0x22: b'\x00', 0xE7: b'\xFF\xFF'}
    for fila in cursor:
        salida += b'\xD1' + b''.join(nulo.get(info[0], b'\x00') if v is None else cod(v)
                                     for v, (info, cod) in zip(fila, tipos))
    return salida


class Conexion(socketserver.BaseRequestHandler):
    def leer(self, n):
        datos = b''
        while len(datos) < n:
            trozo = self.request.recv(n - len(datos))
            if not trozo:
                raise EOFError
            datos += trozo
        return datos

    def recibir(self):
        tipo, estado, datos = None, 0, b''
        while True:
            t, st, largo = struct.unpack('>BBH', self.leer(4))
            self.leer(4)
            if tipo is None:
                tipo, estado = t, st
            datos += self.leer(largo - 8)
            if st & 0x01:
                return tipo, estado, datos

    def enviar(self, datos):
        for i in range(0, max(len(datos), 1), 7992):
            trozo = datos[i:i + 7992]
            fin = 1 if i + 7992 >= len(datos) else 0
            self.request.sendall(struct.pack('>BBHHBB', 0x04, fin, len(trozo) + 8, 0, 1, 0) + trozo)

    def handle(self):
        self.pg = None
        try:
            while True:
                tipo, estado, datos = self.recibir()
                if estado & 0x08 and self.pg:  # reset de una conexion del pool
                    self.terminar('ROLLBACK')
                respuesta = {0x12: self.prelogin, 0x10: self.login, 0x01: self.lote, 0x03: self.rpc,
                             0x0E: self.transaccion, 0x06: lambda d: done(0xFD, 0x20)}[tipo](datos)
                self.enviar(respuesta)
        except EOFError:
            pass
        finally:
            if self.pg:
                self.pg.close()

    def prelogin(self, datos):
        opciones = [(0x00, bytes([11, 0, 0, 0, 0, 0])), (0x01, b'\x02')]  # VERSION, ENCRYPTION: no soportada
        cabecera, cuerpo, inicio = b'', b'', 5 * len(opciones) + 1
        for t, valor in opciones:
            cabecera += struct.pack('>BHH', t, inicio + len(cuerpo), len(valor))
            cuerpo += valor
        return cabecera + b'\xFF' + cuerpo

    def login(self, d):
        def campo(n):
            inicio, largo = struct.unpack_from('<HH', d, 36 + 4 * n)
            return d[inicio:inicio + 2 * largo]
        # la clave del LOGIN7 viene con los nibbles intercambiados y XOR 0xA5
        clave = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in campo(2))
        base = campo(8).decode('utf-16-le')
        try:
            self.pg = psycopg2.connect(host=PG_HOST, dbname=base, user=campo(1).decode('utf-16-le'),
                                       password=clave.decode('utf-16-le'))
            self.pg.autocommit = True
        except psycopg2.Error as e:
            return error('Login failed: %s' % str(e).strip(), 18456) + done(0xFD, 0x02)
        ack = b'\x01' + bytes([0x74, 0, 0, 4]) + b_varchar('WebPiloto TDS') + bytes([11, 0, 0, 0])
        return (envchange(7, b_varbyte(COLACION), b'\x00') + envchange(1, b_varchar(base), b_varchar('master'))
                + token(0xAD, ack) + envchange(4, b_varchar('8000'), b_varchar('4096')) + done(0xFD, 0))

    def lote(self, d):
        return self.ejecutar(d[struct.unpack_from('<I', d)[0]:].decode('utf-16-le'), {}, False)

    def rpc(self, d):
        p = struct.unpack_from('<I', d)[0]
        largo_nombre = struct.unpack_from('<H', d, p)[0]
        p += (4 if largo_nombre == 0xFFFF else 2 + 2 * largo_nombre) + 2  # procedimiento y opciones
        parametros = []
        while p < len(d):
            n = d[p]
            nombre = d[p + 1:p + 1 + 2 * n].decode('utf-16-le')
            valor, p = leer_valor(d, p + 2 + 2 * n)
            parametros.append((nombre.lstrip('@'), valor))
        return self.ejecutar(parametros[0][1], dict(parametros[2:]), True)

    def ejecutar(self, texto, valores, en_rpc):
        """Cada sentencia separada por una linea en blanco: resultado y DONE(INPROC) con su cuenta."""
        salida = b''
        sentencias = [s for s in texto.split('\n\n') if s.strip()]
        for i, sentencia in enumerate(sentencias):
            cursor = self.pg.cursor()
            try:
                cursor.execute(traducir(sentencia), valores)
            except psycopg2.Error as e:
                return salida + error(str(e).strip()) + done(0xFE if en_rpc else 0xFD, 0x02)
            comando = {'INSERT': 0xC3, 'UPDATE': 0xC5, 'DELETE': 0xC4}.get(sentencia.split()[0].upper(), 0xC1)
            if cursor.description:
                salida += resultado(cursor)
            mas = 0x01 if en_rpc or i < len(sentencias) - 1 else 0
            salida += done(0xFF if en_rpc else 0xFD, 0x10 | mas, comando, max(cursor.rowcount, 0))
        return salida + (done(0xFE, 0) if en_rpc else b'' if sentencias else done(0xFD, 0))

    def terminar(self, orden):
        if self.pg.get_transaction_status() != psycopg2.extensions.TRANSACTION_STATUS_IDLE:
            self.pg.cursor().execute(orden)

    def transaccion(self, d):
        p = struct.unpack_from('<I', d)[0]
        pedido = struct.unpack_from('<H', d, p)[0]
        descriptor = b_varbyte(struct.pack('<Q', 1))
        if pedido == 5:  # BEGIN
            self.pg.cursor().execute('BEGIN')
            return envchange(8, descriptor, b'\x00') + done(0xFD, 0)
        self.terminar('COMMIT' if pedido == 7 else 'ROLLBACK')
        return envchange(9 if pedido == 7 else 10, b'\x00', descriptor) + done(0xFD, 0)


class Servidor(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    Servidor(('127.0.0.1', PUERTO), Conexion).serve_forever()
