#!/usr/bin/env python3
"""Stand-in for the LandeZa activation web service (the SOAP service that
DLLInterlokTester's WebActivationServices.LandeZaWebService proxy calls).

It always refuses: it is a licence server that keeps no activation numbers,
no FilmPack keys, no customer accounts and no demo slots, so it activates
nothing, sends no response code, grants no demo extension, takes back no
licence and creates or finds no account. Each refusal is a normal SOAP 1.1
document/literal response of the web method's own shape (namespace
"opticsPro/WebServices", <Method>Response/<Method>Result), so the proxy
deserializes it like any answer. Lookups about an activation number answer
what the server knows of it, which is nothing: Invalid (-1).

Requests must carry the proxy's AuthHeader (User, Password) in the SOAP
header; a request without it, with an unknown SOAPAction or with a body
that is not the action's element gets a SOAP fault, as an ASMX service does.

Listens on 127.0.0.1 only. Start:
    python3 stubs/activationserver/server.py --port 8731
It prints its address and pid, and stops on SIGTERM (kill <pid>) or SIGINT.
Each call is logged to stderr.
"""
import argparse
import os
import signal
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

NS = "opticsPro/WebServices"
SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"

# Values of the client's enums (DLLInterlokTester/src/Enums.cs) that the refusals use.
AN_INVALID = -1              # ActivationNumberStatus.Invalid: an activation number this server does not know
DEAUTH_DOES_NOT_EXIST = 1    # DeauthReturnValue.DoesNotExist: no activation to take back
DEMO_DENIED_NO_SLOT = 5      # DemoExtensionReturnValue.DeniedNoSlotLeft: no demo slot to give
ACCOUNT_NOT_FOUND = 1        # AccountVerification.NoAccountFound
DB_INVALID_ACTIVATION_CODE = 1  # DBOperationStatusCode.InvalidActivationCode: no record may hang on an unknown number
ACTIVATION_REFUSED = "ERROR"  # the response code the client reads as a refused authorization


# method name -> (parameter names, function of the parameters giving the result XML)
def _int(v):
    return str(int(v))


def _str(v):
    return escape(v)


def _demo_extension(p):
    return ("<ResponseValue>%d</ResponseValue><ResponseCode></ResponseCode>"
            % DEMO_DENIED_NO_SLOT)


METHODS = {
    "GetActivationCodeFromFilmPackKey": (["strFilmPackKey"], lambda p: _str("")),
    "GetCouldBeFilmPackKey": (["strActivationNumber"], lambda p: _str("false")),
    "GetSupportTypeByActivationNumber": (["strActivationNumber"], lambda p: _int(AN_INVALID)),
    "GetSoftwareVariationByActivationNumber": (["strActivationNumber"], lambda p: _int(AN_INVALID)),
    "GetActivationStatusForActivationNumber": (["strActivationNumber"], lambda p: _int(AN_INVALID)),
    "KillDemo": (["challengeCode", "productCode"], lambda p: _str("")),
    "PerformInterlokActivation": (["strActivationNumber", "strMachineID", "strChallengeCode"],
                                  lambda p: _str(ACTIVATION_REFUSED)),
    "CreateCustomerRecord": (["fields", "strActivationNumber"], lambda p: _int(DB_INVALID_ACTIVATION_CODE)),
    "UpdateCustomerRecord": (["strEmail", "strPassword", "strActivationNumber", "version", "prodType", "os"],
                             lambda p: _int(ACCOUNT_NOT_FOUND)),
    "ReturnLicense": (["activationCode", "machineID"], lambda p: _int(DEAUTH_DOES_NOT_EXIST)),
    "RequestDemoExtension": (["challengeCode", "machineID", "productCode", "productVersion"], _demo_extension),
}

SECRET_PARAMS = {"strPassword"}


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?>'
            '<soap:Envelope xmlns:soap="%s" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"'
            ' xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>%s</soap:Body></soap:Envelope>'
            % (SOAP_NS, body))


def fault(code, text):
    return envelope("<soap:Fault><faultcode>soap:%s</faultcode><faultstring>%s</faultstring></soap:Fault>"
                    % (code, escape(text)))


class SoapError(Exception):
    def __init__(self, code, text):
        Exception.__init__(self, text)
        self.code = code
        self.text = text


def handle_call(action, data):
    """Returns the response envelope for one SOAP request, or raises SoapError."""
    action = action.strip().strip('"')
    prefix = NS + "/"
    name = action[len(prefix):] if action.startswith(prefix) else None
    if name not in METHODS:
        raise SoapError("Client", "Server did not recognize the value of HTTP Header SOAPAction: %s." % action)
    try:
        root = ET.fromstring(data)
    except ET.ParseError as e:
        raise SoapError("Client", "Server was unable to read request. %s" % e)
    if root.tag != "{%s}Envelope" % SOAP_NS:
        raise SoapError("VersionMismatch", "Possible SOAP version mismatch.")
    header = root.find("{%s}Header" % SOAP_NS)
    auth = header.find("{%s}AuthHeader" % NS) if header is not None else None
    if auth is None or auth.find("{%s}User" % NS) is None or auth.find("{%s}Password" % NS) is None:
        raise SoapError("Client", "Missing AuthHeader (User, Password).")
    body = root.find("{%s}Body" % SOAP_NS)
    call = body[0] if body is not None and len(body) > 0 else None
    if call is None or call.tag != "{%s}%s" % (NS, name):
        raise SoapError("Client", "The request body is not the element {%s}%s." % (NS, name))
    names, result = METHODS[name]
    params = {}
    for pname in names:
        el = call.find("{%s}%s" % (NS, pname))
        if el is None:
            params[pname] = None
        elif len(el) > 0:
            params[pname] = [c.text or "" for c in el]
        else:
            params[pname] = el.text or ""
    shown = dict((k, "***" if k in SECRET_PARAMS else v) for k, v in params.items())
    sys.stderr.write("activationserver: %s %s (user %s)\n"
                     % (name, shown, auth.findtext("{%s}User" % NS)))
    return envelope('<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse>'
                    % (name, NS, name, result(params), name, name))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        data = self.rfile.read(length)
        status = 200
        try:
            text = handle_call(self.headers.get("SOAPAction", ""), data)
        except SoapError as e:
            status = 500
            text = fault(e.code, e.text)
            sys.stderr.write("activationserver: fault %s\n" % e.text)
        out = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(out)))
        self.end_headers()
        self.wfile.write(out)

    def log_message(self, fmt, *args):
        pass


def main():
    ap = argparse.ArgumentParser(description="Activation web service stand-in that always refuses.")
    ap.add_argument("--port", type=int, default=8731)
    args = ap.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True

    def stop(signum, frame):
        raise KeyboardInterrupt

    signal.signal(signal.SIGTERM, stop)
    # The pid is this interpreter's own: a launcher (such as a pyenv shim) may stand between the
    # caller and this process, and stopping the launcher leaves the server running.
    print("activationserver: listening on http://127.0.0.1:%d/WS2/Service.asmx (pid %d)"
          % (args.port, os.getpid()), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()
    return 0


if __name__ == "__main__":
    sys.exit(main())
