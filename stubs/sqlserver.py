# Stand-in for SQL Server, for tests and tries here: speaks just enough TDS for the SqlClient package
# (pre-login, login, sp_executesql calls) and hands each statement on to SQLite.
# python3 stubs/sqlserver.py PORT DATABASE_FILE [SQL_FILE...]; DATABASE_FILE is attached as dbo.
import os, socketserver, sqlite3, struct, sys

path = sys.argv[2]


def connect():
    db = sqlite3.connect(':memory:', isolation_level=None)
    db.execute('ATTACH ? AS dbo', (path,))
    return db


def parameters(data):
    pos = struct.unpack_from('<I', data)[0] + 6
    while pos < len(data):
        name = data[pos + 1:pos + 1 + 2 * data[pos]].decode('utf-16-le')
        pos += 2 + 2 * data[pos]
        long = struct.unpack_from('<H', data, pos + 1)[0] == 0xFFFF
        pos += 8
        if long:
            pos += 8
            value = b''
            while size := struct.unpack_from('<I', data, pos)[0]:
                value += data[pos + 4:pos + 4 + size]
                pos += 4 + size
            pos += 4
        else:
            size = struct.unpack_from('<H', data, pos)[0]
            value = data[pos + 2:pos + 2 + size]
            pos += 2 + size
        yield name, value.decode('utf-16-le')


class Handler(socketserver.StreamRequestHandler):
    def send(self, data):
        self.wfile.write(struct.pack('>BBHHBB', 4, 1, len(data) + 8, 0, 1, 0) + data)

    def handle(self):
        db = connect()
        data = b''
        while header := self.rfile.read(8):
            kind, status, length = struct.unpack('>BBH4x', header)
            data += self.rfile.read(length - 8)
            if not status & 1:
                continue
            if kind == 0x12:  # pre-login: VERSION, ENCRYPTION 2 (not supported)
                self.send(b'\0\0\x0b\0\x06\x01\0\x11\0\x01\xff\x10\0\0\0\0\0\x02')
            elif kind == 0x10:  # login: ENVCHANGE collation, LOGINACK (TDS 7.4), DONE
                self.send(b'\xe3\x08\0\x07\x05\x09\x04\xd0\x00\x34\0'
                          b'\xad\x0c\0\x01\x74\0\0\x04\x01S\0\x10\0\0\0\xfd' + bytes(12))
            elif kind == 3:  # sp_executesql: DONEPROC with the row count
                (_, sql), _, *values = parameters(data)
                rows = db.execute(sql, {name[1:]: value for name, value in values}).rowcount
                self.send(b'\xfe\x10\0\0\0' + struct.pack('<Q', rows))
            data = b''


if not os.path.exists(path):
    for file in sys.argv[3:]:
        connect().executescript(open(file).read())
socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
