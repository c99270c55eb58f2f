#!/usr/bin/env python3
"""Stands in for the face-recognition cloud service and its camera (003_FaceRecognition).

The real service is an outside HTTP JSON service fed by an in-store camera; its address is the
host's face_url / face_url2 setting. This stand-in answers the calls the add-on makes, under
both the plain and the "v1/" prefix:
  POST admins/sign_in                      -> sign-in data with an auth_token (any account)
  GET|POST company/events?...              -> the camera's latest "in" events (original_face, first_face)
  GET company/statistics/hours|ages|genders -> the day's visitor statistics
  POST company/customers                   -> the registered member (person_id, avatar)
  GET faces/<n>.png                        -> the captured face pictures (drawn here)
Usage: python3 server.py [--port PORT]   (prints "READY <port>" once listening on 127.0.0.1)
"""
import argparse, json, struct, zlib, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse

COLORS = [(200, 120, 90), (90, 150, 200), (120, 180, 100), (190, 160, 60), (160, 110, 180), (80, 170, 170)]


def face_png(n, size=96):
    """A plain picture: coloured background, a round face with two eyes."""
    bg = COLORS[n % len(COLORS)]
    rows = []
    c, r = size / 2, size * 0.36
    for y in range(size):
        row = bytearray([0])
        for x in range(size):
            px = bg
            if (x - c) ** 2 + (y - c) ** 2 <= r * r:
                px = (240, 210, 180)
                for ex in (c - r * 0.4, c + r * 0.4):
                    if (x - ex) ** 2 + (y - (c - r * 0.2)) ** 2 <= (r * 0.12) ** 2:
                        px = (40, 40, 40)
                if abs(y - (c + r * 0.45)) < 2 and abs(x - c) < r * 0.35:
                    px = (150, 60, 60)
            row += bytes(px)
        rows.append(bytes(row))
    def chunk(t, d):
        return struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", size, size, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(b"".join(rows))) + chunk(b"IEND", b""))


class Handler(BaseHTTPRequestHandler):
    def log_message(self, *args):
        pass

    def send(self, body, ctype="application/json", code=200):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def base(self):
        return "http://%s:%d/" % self.server.server_address[:2]

    def route(self):
        n = int(self.headers.get("Content-Length") or 0)
        if n:
            self.rfile.read(n)
        path = urlparse(self.path).path.strip("/")
        if path.startswith("v1/"):
            path = path[3:]
        now = time.strftime("%Y-%m-%dT%H:%M:%S")
        if path == "admins/sign_in":
            return self.send({"id": "1", "phone": "stand-in", "role": "admin", "auth_token": "stand-in-token"})
        if path.startswith("faces/") and path.endswith(".png"):
            return self.send(face_png(int(path[6:-4])), "image/png")
        if self.headers.get("authorization") != "Bearer stand-in-token":
            return self.send({"error": "unauthorized"}, code=401)
        if path == "company/events":
            events = []
            for i in range(4):
                face = {"url": self.base() + "faces/%d.png" % i}
                events.append({"id": 100 + i, "person_id": "P%03d" % (i + 1), "event_type": "in", "device_id": 1,
                               "original_face": face, "age": 25 + 7 * i, "capture_at": now,
                               "first_face": {"id": i, "age": 25 + 7 * i, "face_score": 0.9, "capture_face": face}})
            return self.send(events)
        if path == "company/statistics/hours":
            return self.send({"zero": 0, "two": 0, "four": 0, "six": 0, "eight": 3, "ten": 12, "twelve": 9,
                              "fourteen": 7, "sixteen": 11, "eighteen": 6, "twenty": 2, "twenty_two": 0})
        if path == "company/statistics/ages":
            return self.send([{"age_range": "0-20", "count": 6}, {"age_range": "20-40", "count": 31},
                              {"age_range": "40-60", "count": 10}, {"age_range": "60-", "count": 3}])
        if path == "company/statistics/genders":
            return self.send({"female": 27, "male": 20, "unknown": 2, "no_face": 1})
        if path == "company/customers":
            return self.send({"id": 1, "name": "member", "person_id": "P900", "avatar": {"url": self.base() + "faces/5.png"}})
        return self.send({"error": "not found"}, code=404)

    do_GET = route
    do_POST = route


if __name__ == "__main__":
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=18080)
    args = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("READY %d" % srv.server_address[1], flush=True)
    srv.serve_forever()
