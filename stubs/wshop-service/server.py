#!/usr/bin/env python3
"""Stands in for the WeChat-mall (微商城) HTTP service that 011_PubWShopForm's WShopClient calls.

The real mall is an outside service; its address is the host's appSettings "wshop_url". This
stand-in answers the three JSON POSTs the delivery dialog makes, each reply {success, message, data},
from the data file given at start (a JSON object; data.json beside this file is an example):
  "companies": {shopid: [{Id, expressname}]}                        the shops' couriers
  "staff":     {shopid: [{id, staff_name, staff_tel, branchNos}]}   the shops' delivery staff
  "orders":    {orderno: {"shopid": ..., ...}}                      the mall's orders
  POST express/company   {shopid}  -> that shop's couriers
  POST delivery/staff    {shopid}  -> that shop's delivery staff
  POST order/deliver     {orderno, delivery_type, ...} -> "订单已发货！"; the request is recorded as the
                         order's "delivery" and the file written back; an order not in the file is refused.
Usage: python3 server.py --data FILE [--port PORT]   (prints "READY <port>" once listening on 127.0.0.1)
"""
import argparse, json, os, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

LOCK = threading.Lock()
DATA_FILE = None


def load():
    with open(DATA_FILE, encoding="utf-8") as f:
        return json.load(f)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        path = self.path.strip("/")
        shop = str(body.get("shopid") or "")
        with LOCK:
            data = load()
            if path.endswith("express/company"):
                res = {"success": True, "message": "", "data": data.get("companies", {}).get(shop, [])}
            elif path.endswith("delivery/staff"):
                res = {"success": True, "message": "", "data": data.get("staff", {}).get(shop, [])}
            elif path.endswith("order/deliver"):
                order = data.get("orders", {}).get(body.get("orderno") or "")
                if not body.get("orderno"):
                    res = {"success": False, "message": "订单编号为空"}
                elif order is None:
                    res = {"success": False, "message": "订单不存在：%s" % body["orderno"]}
                else:
                    order["delivery"] = body
                    tmp = DATA_FILE + ".tmp"
                    with open(tmp, "w", encoding="utf-8") as f:
                        json.dump(data, f, ensure_ascii=False, indent=2)
                    os.replace(tmp, DATA_FILE)
                    res = {"success": True, "message": "订单已发货！"}
            else:
                self.send_error(404)
                return
        out = json.dumps(res, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    def log_message(self, *a):
        pass


def main():
    global DATA_FILE
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=18090)
    ap.add_argument("--data", required=True, help="the mall's couriers, staff and orders (JSON); deliveries are written back")
    args = ap.parse_args()
    DATA_FILE = os.path.abspath(args.data)
    load()
    srv = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("READY %d" % srv.server_address[1], flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
