#!/usr/bin/env python3
"""POS API stand-in: stands in for the head office's till Web API (api/Pos and api/UpLoad), which is
not in the repo. The transfer program (020) reaches it through ApiService (010): a JSON POST to
{ServerUrl}/api/{controller}/{action}?{query}, answered with a JSON value.

    python3 stubs/pos-api/server.py --port PORT

listens on 127.0.0.1:PORT and prints "READY <port>". Pos/GetDBSystemValue answers the default the
caller passes (strSystemValue: the setting is not set at the head office), Pos/TestConnection and the
uploads answer true (taken), the queries answer empty. Each request is printed to stdout as
"<controller>/<action> <body length>".
"""
import argparse, json, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

REPLIES = {
    'pos/testconnection': True,
    'upload/uploadmaxdays': '0',
    'upload/uploadsaledata': True,
    'upload/uploadsaledata2': True,
    'upload/uploadposaccount': True,
    'upload/uploadposfuncoper': True,
    'upload/updatelotteryloss': True,
    'upload/upgradehistoryuploadsuccess': True,
    'upload/getbranchname': '',
    'upload/getsqlversion': '',
    'upload/getupdateversionnum': 0,
    'upload/getsubshopid': '',
    'upload/insertmailmsg': None,
    'upload/uploadcavresolve': None,
    'upload/uploadcavdata': None,
}

class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        url = urlparse(self.path)
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        parts = url.path.strip('/').split('/')
        key = '/'.join(parts[1:3]).lower() if len(parts) >= 3 and parts[0].lower() == 'api' else ''
        print('%s %d' % ('/'.join(parts[1:3]), len(body)), flush=True)
        if key == 'pos/getdbsystemvalue':
            reply = parse_qs(url.query, keep_blank_values=True).get('strSystemValue', [''])[0]
        elif key in REPLIES:
            reply = REPLIES[key]
        else:
            self.send_error(404)
            return
        data = json.dumps(reply).encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass

def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('--port', type=int, default=18020)
    args = ap.parse_args()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    print('READY %d' % server.server_address[1], flush=True)
    server.serve_forever()

if __name__ == '__main__':
    main()
