# Stand-in for the Aleph X-Server's find and present calls, for tests and tries here.
# python3 stubs/aleph.py PORT RECORDS_DIR serves RECORDS_DIR/<base>/<identifier>.xml (oai_marc).
import os, sys, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qsl

sets = []


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        q = dict(parse_qsl(urlparse(self.path).query))
        if q.get('op') == 'find':
            name = q.get('request', '').partition('WEL=')[2] + '.xml'
            path = os.path.join(sys.argv[2], q.get('base', ''), name)
            if os.path.isfile(path):
                sets.append(path)
                body = '<find><set_number>%06d</set_number><no_records>000000001</no_records></find>' % len(sets)
            else:
                body = '<find><error>empty set</error></find>'
        else:
            record = ET.tostring(ET.parse(sets[int(q['set_no']) - 1]).getroot(), 'unicode')
            body = '<present><record><metadata>%s</metadata></record></present>' % record
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body.encode())


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
