#!/usr/bin/env python3
"""Stand-in for the library's outside servers, on 127.0.0.1 (reached through http_proxy):
- the sign-in server (POST .../auth/uweb/login): a plain stand-in that signs in any
  non-empty user name and encrypted password with a new random sid;
- the usage-statistics server (POST .../stats/drive-work-shop/report): a small working
  replacement that appends each JSON report as a line to FOLDER/reports.jsonl;
- any web server (GET): serves the files of FOLDER by the URL's path.
Usage: python3 stubs/standin.py PORT FOLDER
"""
import json
import mimetypes
import os
import re
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

mimetypes.add_type("application/x-7z-compressed", ".7z")
FOLDER = "."


class Handler(BaseHTTPRequestHandler):
    def send_body(self, status, body, content_type):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def answer(self, err_code, err_msg, **extra):
        body = dict(errCode=err_code, errMsg=err_msg, **extra)
        self.send_body(200, json.dumps(body).encode("utf-8"), "application/json; charset=utf-8")

    def do_POST(self):
        path = urlsplit(self.path).path
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if path.endswith("/auth/uweb/login"):
            self.login(body)
        elif path.endswith("/stats/drive-work-shop/report"):
            self.report(body)
        else:
            self.send_error(404)

    def login(self, body):
        # HttpClient.DoPost writes the request in gb2312, of which ASCII is a part.
        request = json.loads(body.decode("gb2312"))
        user_name = request.get("userName")
        if not user_name or not request.get("userPwd"):
            self.answer("1", "user name and password are required")
            return
        if not re.fullmatch("([0-9A-F]{32})+", request["userPwd"]):
            self.answer("1", "the password must come AES-encrypted, in hex")
            return
        data = dict(sid=secrets.token_hex(16), userId=user_name, userName=user_name, name=user_name,
                    mobile="", platform="pc", app_version="0.9.0")
        self.answer("0", "ok", data=data)

    def report(self, body):
        try:
            report = json.loads(body.decode("utf-8"))
        except ValueError as error:
            self.answer("1", "the report is not JSON: %s" % error)
            return
        with open(os.path.join(FOLDER, "reports.jsonl"), "a", encoding="utf-8") as reports:
            reports.write(json.dumps(report, ensure_ascii=False) + "\n")
        self.answer("0", "ok")

    def do_GET(self):
        file_path = os.path.join(FOLDER, unquote(urlsplit(self.path).path).lstrip("/"))
        if not os.path.isfile(file_path):
            self.send_error(404)
            return
        content_type = mimetypes.guess_type(file_path)[0] or "application/octet-stream"
        with open(file_path, "rb") as served:
            body = served.read()
        try:
            self.send_body(200, body, content_type)
        except (BrokenPipeError, ConnectionResetError):
            pass  # the client read the headers only


if __name__ == "__main__":
    FOLDER = sys.argv[2]
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
