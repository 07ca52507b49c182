#!/usr/bin/env python3
"""Stand-in for the maker's sign-in services: the authorization, users and log SOAP 1.1 services
that the shell (At.Application.Core AuthServiceManager, UserService, LogServiceManager) calls. It is not the real
server: it answers the operations the shell calls, over HTTPS on 127.0.0.1, in the shapes of the
proxy types in At.Application.Core, keeping users, sessions and received logs in memory (logs also in a folder).
The licence-key check (CheckIsLicenseUsed, and Register, which needs a licence) always refuses.

  python3 authservices.py --port 8443 --cert certs/server.crt --key certs/server.key \
      --app <application guid>:<name>:<profile>[=<file>][,<profile>...] --user <login>:<password>:<role>[:<email>]

Roles: 1 administrator, 2 supervisor, 3 user. A profile's file holds its permission profile document (the
application's own XML), sent at sign-in to the users who have that profile; the --user users have the first.
Prints "PORT <n>" when listening (--port 0 picks a free port). Passwords that the real server would mail
(remind, reset, generated) are printed instead.
"""
import argparse
import base64
import datetime
import hashlib
import os
import secrets
import ssl
import sys
import threading
import uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

NS = "http://service.example/Webservices"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
XSI = "http://www.w3.org/2001/XMLSchema-instance"
ROLE_NAMES = {1: "Administrator", 2: "Supervisor", 3: "User"}
LOG_SETTINGS = ('<?xml version="1.0" encoding="utf-8"?><LogServiceServerSettings>'
                '<SuspendDays xsi:nil="true" xmlns:xsi="%s" /><SendLogs>true</SendLogs>'
                '</LogServiceServerSettings>' % XSI)


class Fault(Exception):
    pass


def crc(text):
    """Md5Converter's checksum: every UTF-8 byte b becomes (b + 10) % 7, then MD5."""
    return hashlib.md5(bytes((b + 10) % 7 for b in text.encode("utf-8"))).digest()


def now():
    return datetime.datetime.now().replace(microsecond=0).isoformat()


def x(name, value):
    """One element of a reply; None is xsi:nil, a list or tuple is nested elements."""
    if value is None:
        return '<%s xsi:nil="true" />' % name
    if isinstance(value, bool):
        value = "true" if value else "false"
    elif isinstance(value, (list, tuple)):
        return "<%s>%s</%s>" % (name, "".join(value), name)
    return "<%s>%s</%s>" % (name, escape(str(value)), name)


def errors(*keys, member=None):
    return [x("ErrorMessage", [x("Member", member or key), x("Message", key)]) for key in keys]


class State:
    def __init__(self, apps, log_dir):
        self.lock = threading.Lock()
        self.apps = apps            # guid -> {"name", "profiles": [(id, name)], "documents": {id: xml}, "hours"}
        self.users = {}             # id -> user dict
        self.sessions = {}          # session id (text) -> (user id, app guid)
        self.log_dir = log_dir
        self.received_logs = []

    def add_user(self, **fields):
        uid = max(self.users, default=0) + 1
        user = dict(Id=uid, UserName="", Password="", FirstName="", LastName="", Email="", Phone="",
                    InstitutionName="", Street="", BuildingNumber="", PremisesNumber="", PostCode="",
                    City="", Comment="", IsActive=True, Role=3, CreatorId=None, InsertDate=now(),
                    LastLoginDate=None, LastActivityDate=None, Permissions={})
        user.update(fields)
        self.users[uid] = user
        return user

    def by_name(self, name):
        return next((u for u in self.users.values() if u["UserName"].lower() == (name or "").lower()), None)

    def kill_sessions(self, uid, app=None):
        for sid in [s for s, (u, a) in self.sessions.items() if u == uid and app in (None, a)]:
            del self.sessions[sid]


def text(parent, name, ns=NS):
    el = parent.find("{%s}%s" % (ns, name)) if parent is not None else None
    if el is None or el.get("{%s}nil" % XSI) == "true":
        return None
    return el.text or ""


def field(header_element, name):
    """A field of a SOAP header. Mono's WCF client writes message headers with the DataContract
    serializer (fields in the namespace of the CLR type) even where the contract says XmlSerializer,
    so header fields are read by their local name in any namespace."""
    return text(header_element, name, "*")


def mailed(user, password):
    print("MAIL to %s <%s>: password %s" % (user["UserName"], user["Email"], password), flush=True)


def new_password():
    return secrets.token_urlsafe(8)


class Services:
    """One method per operation; each gets the SOAP header and the operation element."""

    def __init__(self, state):
        self.s = state

    # ---- authorization service ----
    def LoginByUserName(self, header, op):
        h = header.find("{%s}SecuredWebServiceHeader" % NS) if header is not None else None
        if h is None:
            raise Fault("No SecuredWebServiceHeader")
        name, password, app = field(h, "UserName") or "", field(h, "Password") or "", field(h, "AppIdentifier")
        clear = text(op, "clearSessions") == "true"

        def failed(*items):
            return [x("HasErrors", True), x("Errors", list(items)), x("Identity", None)]

        if base64.b64decode(field(h, "Crc") or "") != crc(name + password):
            return failed(*errors("Err_InvalidCrc"))
        user = self.s.by_name(name)
        if user is None or user["Password"] != password:
            return failed(*errors("Err_InvalidUserNameOrPassword"))
        if not user["IsActive"]:
            return failed(*errors("Err_UserNotActive"))
        hours, profile = self.access(user, app)
        if hours is None:
            return failed(*errors("Err_NoPermission"))
        role = x("Role", [x("Id", user["Role"]), x("Name", ROLE_NAMES.get(user["Role"]))])
        if any(u == user["Id"] and a == app for u, a in self.s.sessions.values()):
            if not clear:
                return failed(*errors("Err_UserSessionAlreadyExists")) + [x("SystemCredentials", [role])]
            self.s.kill_sessions(user["Id"], app)
        sid = str(uuid.uuid4())
        self.s.sessions[sid] = (user["Id"], app)
        user["LastLoginDate"] = user["LastActivityDate"] = now()
        document = self.s.apps[app]["documents"].get(profile)
        return [x("HasErrors", False), x("Identity", sid),
                x("UserData", [x("UserId", user["Id"]), x("FirstName", user["FirstName"]), x("LastName", user["LastName"])]),
                x("SystemCredentials", [role, x("CurrentApplicationCredentials", [x("SessionLenghtHours", hours)]
                                                + ([x("PermissionProfile", [document])] if document else []))])]

    def access(self, user, app):
        """Session hours and profile id of the user in the application; hours None: no access."""
        if app not in self.s.apps:
            return None, None
        profile, hours = user["Permissions"].get(app, (None, 0))
        if user["Role"] in (1, 2):
            return self.s.apps[app]["hours"], profile
        return (hours or self.s.apps[app]["hours"], profile) if profile is not None else (None, None)

    def Logout(self, header, op):
        sid, err = self.session(header)
        if err:
            return [x("HasErrors", True), x("Errors", errors(err)), x("UserNotLogged", True), x("Identity", 0), x("Result", False)]
        del self.s.sessions[sid]
        return [x("HasErrors", False), x("UserNotLogged", False), x("Identity", 0), x("Result", True)]

    def CheckIsLicenseUsed(self, header, op):
        # The licence-key check always refuses: no key is valid here.
        return [x("HasErrors", True), x("Errors", errors("Err_InvalidLicenseKey", member="licenseKey")),
                x("UserNotLogged", False), x("Identity", 0)]

    def Register(self, header, op):
        # A supervisor is registered only with a valid licence key, and none is.
        return self.CheckIsLicenseUsed(header, op)

    # ---- users service ----
    def session(self, header):
        h = header.find("{%s}SoapSessionCredentials" % NS) if header is not None else None
        sid = (field(h, "SessionId") or "") if h is not None else ""
        if h is None or base64.b64decode(field(h, "Crc") or "") != crc(sid):
            return sid, "Err_InvalidCrc"
        if sid not in self.s.sessions:
            return sid, "Err_InvalidSession"
        return sid, None

    def current(self, header):
        """The logged-in caller, or a reply: UserNotLogged with no errors, as the client expects."""
        sid, err = self.session(header)
        if err == "Err_InvalidSession":
            return None, [x("HasErrors", True), x("UserNotLogged", True), x("Identity", 0)]
        if err:
            return None, [x("HasErrors", True), x("Errors", errors(err)), x("UserNotLogged", False), x("Identity", 0)]
        user = self.s.users[self.s.sessions[sid][0]]
        user["LastActivityDate"] = now()
        return user, None

    def managed(self, header, uid):
        """The caller (a supervisor or administrator) and the user uid that the caller created."""
        me, reply = self.current(header)
        if reply:
            return None, None, reply
        user = self.s.users.get(int(uid or 0))
        if me["Role"] not in (1, 2):
            return me, None, self.result("Err_NoPermission")
        if user is None or (me["Role"] == 2 and user["CreatorId"] != me["Id"]):
            return me, None, self.result("Err_UserNotFound")
        return me, user, None

    @staticmethod
    def result(error=None, identity=0):
        if error:
            return [x("HasErrors", True), x("Errors", errors(error)), x("UserNotLogged", False), x("Identity", 0)]
        return [x("HasErrors", False), x("UserNotLogged", False), x("Identity", identity)]

    def visible(self, me):
        return [u for u in self.s.users.values() if me["Role"] == 1 or u["CreatorId"] == me["Id"]]

    def GetCreatorEmployeeView(self, header, op):
        me, reply = self.current(header)
        if reply:
            return reply
        return self.result() + [x("Employees", [self.employee(u) for u in self.visible(me)])]

    def employee(self, u):
        creator = self.s.users.get(u["CreatorId"]) or {}
        fields = [x(k, u[k]) for k in ("Id", "UserName", "FirstName", "LastName", "Email", "Phone", "InstitutionName",
                                       "Street", "BuildingNumber", "PremisesNumber", "PostCode", "City", "Comment", "IsActive")]
        fields += [x("IsSuperVisor", u["Role"] == 2), x("IsAdmin", u["Role"] == 1), x("IsUser", u["Role"] == 3),
                   x("CreatorId", u["CreatorId"]), x("CreatorFirstName", creator.get("FirstName")),
                   x("CreatorLastName", creator.get("LastName")), x("InsertDate", u["InsertDate"]),
                   x("LastLoginDate", u["LastLoginDate"]), x("LastActivityDate", u["LastActivityDate"])]
        return x("EmployeeLightView", fields)

    def GetUsersPermissionsNames(self, header, op):
        me, reply = self.current(header)
        if reply:
            return reply
        items = []
        for u in self.visible(me):
            for app, (profile, hours) in u["Permissions"].items():
                name = dict(self.s.apps.get(app, {}).get("profiles", [])).get(profile)
                items.append(x("UserPermission", [x("UserId", u["Id"]), x("ApplicationId", app), x("PermissionProfileId", profile),
                                                  x("PermissionProfileName", name), x("SessionLenght", hours)]))
        return self.result() + [x("UsersPermissions", items)]

    def GetApplicationCredentialsConfigurations(self, header, op):
        me, reply = self.current(header)
        if reply:
            return reply
        items = [x("ApplicationCredentialsConfiguration", [
            x("AppIdentifier", guid), x("AppName", app["name"]), x("MaxSessionLenghtHours", app["hours"]),
            x("PermissionsProfileConfigurations", [x("PermissionsProfile", [x("Id", i), x("Name", n)]) for i, n in app["profiles"]])])
            for guid, app in self.s.apps.items()]
        return self.result() + [x("ApplicationCredentialsConfigurations", items)]

    FIELDS = ("FirstName", "LastName", "Email", "Phone", "InstitutionName", "Street", "BuildingNumber",
              "PremisesNumber", "PostCode", "City", "Comment")

    def permissions(self, op):
        result = {}
        for p in op.findall("{%s}permissionsProfiles/{%s}PermissionsProfileUpdate" % (NS, NS)):
            profile = text(p, "PermissionsProfileId")
            result[text(p, "ApplicationIdentifier")] = (int(profile) if profile else None, int(text(p, "SessionLenght") or 0))
        return result

    def AddEmployee(self, header, op):
        me, reply = self.current(header)
        if reply:
            return reply
        if me["Role"] not in (1, 2):
            return self.result("Err_NoPermission")
        e = op.find("{%s}employee" % NS)
        if not text(e, "UserName") or self.s.by_name(text(e, "UserName")):
            return self.result("Err_UserNameExists")
        role = e.find("{%s}SystemRole" % NS)
        user = self.s.add_user(UserName=text(e, "UserName"), Role=int(text(role, "Id") or 3), CreatorId=me["Id"],
                               IsActive=text(e, "IsActive") != "false", Permissions=self.permissions(op),
                               **{k: text(e, k) or "" for k in self.FIELDS})
        user["Password"] = new_password() if text(op, "generatePassword") == "true" else text(e, "Password") or ""
        mailed(user, user["Password"])
        return self.result(identity=user["Id"])

    def EditEmployee(self, header, op):
        e = op.find("{%s}employee" % NS)
        me, user, reply = self.managed(header, text(e, "UserId"))
        if reply:
            return reply
        other = self.s.by_name(text(e, "UserName"))
        if not text(e, "UserName") or (other is not None and other is not user):
            return self.result("Err_UserNameExists")
        user["UserName"] = text(e, "UserName")
        user.update({k: text(e, k) or "" for k in self.FIELDS})
        user["Permissions"] = self.permissions(op)
        return self.result(identity=user["Id"])

    def UserActiveChange(self, header, op):
        me, user, reply = self.managed(header, text(op, "userId"))
        if reply:
            return reply
        user["IsActive"] = text(op, "isActive") == "true"
        if not user["IsActive"]:
            self.s.kill_sessions(user["Id"])
        return self.result(identity=user["Id"])

    def KillUserSession(self, header, op):
        me, user, reply = self.managed(header, text(op, "userId"))
        if reply:
            return reply
        self.s.kill_sessions(user["Id"])
        return self.result(identity=user["Id"])

    def UserPasswordReset(self, header, op):
        me, user, reply = self.managed(header, text(op, "userId"))
        if reply:
            return reply
        user["Password"] = new_password()
        mailed(user, user["Password"])
        return self.result(identity=user["Id"])

    def UserPasswordChange(self, header, op):
        me, reply = self.current(header)
        if reply:
            return reply
        if text(op, "oldPassword") != me["Password"]:
            return self.result("Err_InvalidOldPassword")
        if not text(op, "newPassword"):
            return self.result("Err_InvalidUserNameOrPassword")
        me["Password"] = text(op, "newPassword")
        self.s.kill_sessions(me["Id"])
        return self.result(identity=me["Id"])

    def PasswordRemind(self, header, op):
        user = self.s.by_name(text(op, "userName"))
        if user is None or (user["Email"] or "").lower() != (text(op, "email") or "").lower():
            return self.result("Err_UserNotFound")
        user["Password"] = new_password()
        mailed(user, user["Password"])
        return self.result(identity=user["Id"])

    # ---- log service (DataContract: members in alphabetical order) ----
    def GetSettings(self, header, op):
        return [x("HasErrors", False), x("SettingsContent", LOG_SETTINGS)]

    def AddExternalLogs(self, header, op):
        return self.store(op, "%s_%s.zip" % (text(op, "appIdentifier"), uuid.uuid4()))

    def AddExternalLogsPackage(self, header, op):
        name = os.path.basename(text(op, "logFileName") or "part")
        return self.store(op, os.path.join(text(op, "packageIdentifier") or "package", name))

    def store(self, op, name):
        content = base64.b64decode(text(op, "content") or "")
        if not content or text(op, "appIdentifier") not in self.s.apps:
            return [x("HasErrors", False), x("Result", False)]
        self.s.received_logs.append((name, content))
        if self.s.log_dir:
            path = os.path.join(self.s.log_dir, name)
            os.makedirs(os.path.dirname(path), exist_ok=True)
            with open(path, "wb") as f:
                f.write(content)
        return [x("HasErrors", False), x("Result", True)]


PATHS = {
    "/Services/AT.AuthorizationService.asmx": ("LoginByUserName", "Logout", "CheckIsLicenseUsed", "Register"),
    "/Services/AT.UsersService.asmx": ("GetCreatorEmployeeView", "GetUsersPermissionsNames", "GetApplicationCredentialsConfigurations",
                                       "AddEmployee", "EditEmployee", "UserActiveChange", "KillUserSession",
                                       "UserPasswordReset", "UserPasswordChange", "PasswordRemind"),
    "/Services/AT.LogService.asmx": ("GetSettings", "AddExternalLogs", "AddExternalLogsPackage"),
}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    services = None

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            envelope = ET.fromstring(body)
            header = envelope.find("{%s}Header" % SOAP)
            op = next(iter(envelope.find("{%s}Body" % SOAP)))
            name = op.tag.split("}")[-1]
            if name not in PATHS.get(self.path.split("?")[0], ()):
                raise Fault("Unknown operation %s at %s" % (name, self.path))
            with self.services.s.lock:
                fields = getattr(self.services, name)(header, op)
            reply = ('<{0}Response xmlns="{1}" xmlns:xsi="{2}"><{0}Result>{3}</{0}Result></{0}Response>'
                     .format(name, NS, XSI, "".join(fields)))
            self.send(200, reply)
        except Exception as e:  # a SOAP fault, as an asmx service answers
            self.send(500, "<s:Fault><faultcode>s:Server</faultcode><faultstring>%s</faultstring></s:Fault>" % escape(str(e)))

    def send(self, status, content):
        data = ('<?xml version="1.0" encoding="utf-8"?><s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>'
                % (SOAP, content)).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        sys.stderr.write("%s\n" % (fmt % args))


def document(path):
    """A profile file's document as a reply carries it: its root element, out of the reply's namespace."""
    root = ET.parse(path).getroot()
    root.set("xmlns", "")
    return ET.tostring(root, encoding="unicode")


def main():
    p = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    p.add_argument("--port", type=int, default=0)
    p.add_argument("--cert", required=True)
    p.add_argument("--key", required=True)
    p.add_argument("--app", action="append", default=[], help="guid:name:profile[=file][,profile...][:hours, default 24]")
    p.add_argument("--user", action="append", default=[], help="login:password:role[:email]")
    p.add_argument("--log-dir", help="folder that keeps the logs received")
    a = p.parse_args()
    apps = {}
    for item in a.app:
        parts = item.split(":")
        profiles = list(enumerate([spec.split("=", 1) for spec in parts[2].split(",")], 1)) if len(parts) > 2 else []
        apps[parts[0].lower()] = {"name": parts[1], "profiles": [(i, spec[0]) for i, spec in profiles],
                                  "documents": {i: document(spec[1]) for i, spec in profiles if len(spec) > 1},
                                  "hours": int(parts[3]) if len(parts) > 3 else 24}
    state = State(apps, a.log_dir)
    for item in a.user:
        login, password, role, *email = item.split(":")
        state.add_user(UserName=login, Password=password, Role=int(role), FirstName=login, Email=email[0] if email else "",
                       Permissions={g: (1, app["hours"]) for g, app in apps.items()})
    Handler.services = Services(state)
    server = ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(a.cert, a.key)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("PORT %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
