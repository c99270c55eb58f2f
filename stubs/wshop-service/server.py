#!/usr/bin/env python3
"""Stands in for the WeChat-mall (微商城) HTTP service that 011_PubWShopForm's WShopClient calls.

The real mall is an outside service; its address is the host's appSettings "wshop_url". This
stand-in answers the three JSON POSTs the delivery dialog makes, each reply {success, message, data}:
  POST express/company   {shopid}  -> the shop's couriers   [{Id, expressname}]
  POST delivery/staff    {shopid}  -> the delivery staff     [{id, staff_name, staff_tel, branchNos}]
  POST order/deliver     {orderno, delivery_type, ...} -> "订单已发货！" (the order is kept in memory)
Usage: python3 server.py [--port PORT]   (prints "READY <port>" once listening on 127.0.0.1)
"""
import argparse, json
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

COMPANIES = [{"Id": 1, "expressname": "顺丰速运"}, {"Id": 2, "expressname": "中通快递"}, {"Id": 3, "expressname": "圆通速递"}]
STAFF = [{"id": 11, "staff_name": "张三", "staff_tel": "13800000001", "branchNos": "0001,0002"},
         {"id": 12, "staff_name": "李四", "staff_tel": "13800000002", "branchNos": ""},
         {"id": 13, "staff_name": "王五", "staff_tel": "13800000003", "branchNos": "0003"}]
ORDERS = {}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        path = self.path.strip("/")
        if path.endswith("express/company"):
            res = {"success": True, "message": "", "data": COMPANIES}
        elif path.endswith("delivery/staff"):
            res = {"success": True, "message": "", "data": STAFF}
        elif path.endswith("order/deliver"):
            if not body.get("orderno"):
                res = {"success": False, "message": "订单编号为空"}
            else:
                ORDERS[body["orderno"]] = body
                res = {"success": True, "message": "订单已发货！"}
        else:
            self.send_error(404)
            return
        data = json.dumps(res, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *a):
        pass


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--port", type=int, default=18090)
    args = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("READY %d" % srv.server_address[1], flush=True)
    srv.serve_forever()


if __name__ == "__main__":
    main()
