#!/usr/bin/env python3
"""Stand-in for the directory sign-in service (a sign-in service that can't be had here).

Listens on 127.0.0.1:5000 and takes the sign-in POST the login page sends. It checks username
and password against adusers.txt beside it (one "name:password" a line) and answers with a page
that sends the browser on to true_return_page with username=NAME and the sign-in key it was
given (jpoupuopuoppo), or to false_return_page.
"""
import html
import os
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

USERS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "adusers.txt")


def known(name, password):
    with open(USERS, encoding="utf-8") as f:
        return any(line.rstrip("\n") == f"{name}:{password}" for line in f if ":" in line)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        form = {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}
        name = form.get("username", "")
        if name and known(name, form.get("password", "")):
            target = form.get("true_return_page", "") + "?" + urllib.parse.urlencode(
                {"username": name, "jpoupuopuoppo": form.get("jpoupuopuoppo", "")})
        else:
            target = form.get("false_return_page", "")
        url = html.escape(target, quote=True)
        page = (f'<html><head><meta http-equiv="refresh" content="0;url={url}"></head>'
                f'<body><a id="continue" href="{url}">Continue</a></body></html>').encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(page)))
        self.end_headers()
        self.wfile.write(page)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", 5000), Handler).serve_forever()
