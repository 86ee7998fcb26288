#!/usr/bin/env python3
# Stand-in for the release server: serves the files under stubs/releases/ to proxy-form
# requests (the request line holds the whole URL), by the part of the path after /releases/.
import os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "releases")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path.partition("/releases/")[2].split("?")[0]
        path = os.path.join(ROOT, *name.split("/"))
        if not name or ".." in name.split("/") or not os.path.isfile(path):
            self.send_error(404)
            return
        data = open(path, "rb").read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
