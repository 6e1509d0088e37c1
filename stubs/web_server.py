# Stands in for the studio's web servers (balance file server, log writer, form endpoint): python3 stubs/web_server.py PORT ROOT
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit

ROOT = os.path.abspath(sys.argv[2])


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body):
        self.send_response(code)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        path = os.path.normpath(os.path.join(ROOT, urlsplit(self.path).path.lstrip("/")))
        if os.path.isfile(path):
            with open(path, "rb") as f:
                self.answer(200, f.read())
        else:
            self.answer(404, b"")

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8", "replace")
        form = "&".join(k + "=" + v for k, v in parse_qsl(body, keep_blank_values=True))
        with open(os.path.join(ROOT, "posts.log"), "a", encoding="utf-8") as f:
            f.write(urlsplit(self.path).path + " " + form + "\n")
        self.answer(200, b"OK")

    def log_message(self, format, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
