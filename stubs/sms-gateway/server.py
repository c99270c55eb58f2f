#!/usr/bin/env python3
"""Stands in for the SMS gateway (吉信通's HTTP interface) that the site's SMS pages (ProCode/Sms SendOne, SendGroup)
and the message services (001, 023) call.

The real gateway is an outside service; its address is the system setting link_net_ref (短信设置, with mess_supplier
吉信通), e.g. http://127.0.0.1:18098/sms? . A send is a GET (SendOne) or a POST (SendGroup) whose query holds
id, pwd, to (one mobile or a comma-separated list) and content (GB2312, URL-encoded); the answer is the gateway's
code as 001's SendMessage reads it: 0 taken, -4 a parameter missing, -5 a mobile that is not 11 digits,
-11 content over 70 characters, -2 a user other than --user. Each message taken is appended to the --log file
as a JSON line {id, to, content}.
Usage: python3 server.py [--port PORT] [--user ID] [--log FILE]   (prints "READY <port>" once listening on 127.0.0.1)
"""
import argparse, json, re, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ARGS = None


def answer(query):
    q = urllib.parse.parse_qs(query, encoding="gb2312")
    user, to, content = q.get("id", [""])[0], q.get("to", [""])[0], q.get("content", [""])[0]
    if not user or not q.get("pwd") or not to or not content:
        return "-4"
    if ARGS.user and user != ARGS.user:
        return "-2"
    mobiles = [m for m in to.split(",") if m]
    if any(not re.fullmatch(r"\d{11}", m) for m in mobiles):
        return "-5"
    if len(content) > 70:
        return "-11"
    if ARGS.log:
        with open(ARGS.log, "a", encoding="utf-8") as f:
            f.write(json.dumps({"id": user, "to": mobiles, "content": content}, ensure_ascii=False) + "\n")
    return "0"


class Handler(BaseHTTPRequestHandler):
    def reply(self):
        code = answer(urllib.parse.urlparse(self.path).query).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(code)))
        self.end_headers()
        self.wfile.write(code)

    def do_GET(self):
        self.reply()

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length", 0)))
        self.reply()

    def log_message(self, *a):
        pass


def main():
    global ARGS
    p = argparse.ArgumentParser()
    p.add_argument("--port", type=int, default=18098)
    p.add_argument("--user", default="")
    p.add_argument("--log", default="")
    ARGS = p.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler)
    print("READY %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
