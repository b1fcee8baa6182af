#!/usr/bin/env python3
"""Stand-in Battle.net chat server for Reticle: plain, on 127.0.0.1:6112, holding accounts and
channels in memory. It speaks the line protocol of the BNSharp stand-in (stubs/BNSharp): UTF-8,
one message a line, fields split by tabs. Each line typed on its standard input is broadcast
to every user in chat.

Options: --capacity N (users a channel holds, default 40), --restricted NAME[,NAME...] (channels
no one may join, default none), --host, --port.
"""
import argparse
import asyncio
import itertools
import sys
import threading
import time

# The version byte each product must send; files/config.xml ships the same (as hex).
VERBYTES = {"STAR": 0xD3, "SEXP": 0xD3, "W2BN": 0x4F, "D2DV": 0x0E, "D2XP": 0x0E, "WAR3": 0x1C, "W3XP": 0x1C}
PRODUCT_NAMES = {"STAR": "Starcraft", "SEXP": "Starcraft: Brood War", "W2BN": "Warcraft II: Battle.net Edition",
                 "D2DV": "Diablo II", "D2XP": "Diablo II: Lord of Destruction",
                 "WAR3": "Warcraft III: Reign of Chaos", "W3XP": "Warcraft III: The Frozen Throne"}
NAME_SYMBOLS = set("-_[].()`")
OPERATOR = 2


def stamp(t):
    return time.strftime("%Y-%m-%d %H:%M:%S", time.localtime(t)) if t else ""


def statstring(product):
    code = product[::-1]
    if product in ("WAR3", "W3XP"):
        return code + " 1R3W 1"  # icon (tier 1, random race, reversed) and level
    if product in ("D2DV", "D2XP"):
        return code  # an open character: the product alone
    return code + " 0 0 0 0 0 0 0 0 " + code  # rating, rank, wins, ... as Battle.net lays them out


class User:
    def __init__(self, server, writer):
        self.server = server
        self.writer = writer
        self.product = None
        self.keys = []
        self.owner = ""
        self.account = None
        self.name = None
        self.channel = None
        self.flags = 0
        self.ping = 0
        self.ping_sent = 0.0
        self.logon_time = 0.0

    def send(self, *fields):
        line = "\t".join(str(f).replace("\t", " ").replace("\n", " ") for f in fields) + "\n"
        try:
            self.writer.write(line.encode("utf-8"))
        except Exception:
            pass

    def user_line(self, kind, who):
        self.send("USER", kind, who.name, who.flags, who.ping, statstring(who.product))


class Server:
    def __init__(self, capacity, restricted):
        self.capacity = capacity
        self.restricted = {r.lower() for r in restricted}
        self.accounts = {}
        self.users = []
        self.channels = {}
        self.tokens = itertools.count(1)

    async def handle(self, reader, writer):
        user = User(self, writer)
        self.users.append(user)
        user.ping_sent = time.monotonic()
        user.send("PING", next(self.tokens))
        try:
            while True:
                line = await reader.readline()
                if not line:
                    break
                fields = line.decode("utf-8", "replace").rstrip("\r\n").split("\t")
                if not self.dispatch(user, fields):
                    break
                await writer.drain()
        except (ConnectionError, asyncio.IncompleteReadError):
            pass
        finally:
            self.drop(user)
            try:
                writer.close()
            except Exception:
                pass

    def dispatch(self, user, f):
        cmd, args = f[0], f[1:] + [""] * 5
        if cmd == "PONG":
            user.ping = int((time.monotonic() - user.ping_sent) * 1000)
        elif cmd == "AUTH":
            reason = self.check_client(args[0], args[1], args[2], args[3])
            if reason:
                user.send("AUTHFAIL", reason)
                return False
            user.product, user.keys, user.owner = args[0], [k for k in (args[2], args[3]) if k], args[4]
            user.send("AUTHOK")
        elif user.product is None:
            return False
        elif cmd == "LOGON":
            account = self.accounts.get(args[0].lower())
            if account is None:
                user.send("LOGONFAIL", "Account does not exist")
            elif account["password"] != args[1]:
                user.send("LOGONFAIL", "Invalid password")
            else:
                user.account = account
                user.logon_time = time.time()
                account["lastlogon"] = user.logon_time
                user.send("LOGONOK")
        elif cmd == "CREATE":
            reason = self.check_name(args[0])
            if reason:
                user.send("CREATEFAIL", reason)
            else:
                self.accounts[args[0].lower()] = {"name": args[0], "password": args[1], "created": time.time(),
                                                  "lastlogon": 0, "lastlogoff": 0, "seconds": 0,
                                                  "sex": "", "location": "", "description": ""}
                user.send("CREATEOK")
        elif user.account is None:
            return False
        elif cmd == "ENTERCHAT":
            names = {u.name.lower() for u in self.users if u.name}
            base = user.account["name"]
            user.name = next(n for n in [base] + ["%s#%d" % (base, i) for i in range(2, 100)] if n.lower() not in names)
            user.send("ENTER", user.name)
        elif cmd == "CHAT" and user.name:
            self.chat(user, f[1] if len(f) > 1 else "")
        elif cmd == "PROFILE":
            account = self.accounts.get(args[0].split("#")[0].lower())
            if account is None:
                user.send("ERROR", "There is no account named %s." % args[0])
            else:
                seconds = account["seconds"] + sum(int(time.time() - u.logon_time) for u in self.users if u.account is account)
                user.send("PROFILE", args[0], account["sex"], account["location"], account["description"],
                          stamp(account["created"]), stamp(account["lastlogon"]), stamp(account["lastlogoff"]), seconds)
        return True

    def check_client(self, product, verbyte, key1, key2):
        if product not in VERBYTES:
            return "Unknown product %s" % product
        if not verbyte.isdigit() or int(verbyte) != VERBYTES[product]:
            return "Game version must be upgraded (version byte %s)" % verbyte
        if product in ("D2XP", "W3XP") and not key2:
            return "An expansion CD key is required"
        for other in self.users:
            for key in (key1, key2):
                if key and key in other.keys:
                    return "CD key in use by %s" % other.owner
        return None

    def check_name(self, name):
        if name.lower() in self.accounts:
            return "Account name already exists"
        if not 3 <= len(name) <= 15:
            return "Name must be 3 to 15 characters long"
        if not name[0].isalnum() or any(not (c.isalnum() or c in NAME_SYMBOLS) for c in name):
            return "Name contains characters that are not allowed"
        return None

    def chat(self, user, text):
        if not text.startswith("/"):
            if user.channel is None:
                user.send("ERROR", "You are not in a channel.")
                return
            for other in self.channels[user.channel.lower()]:
                other.send("TALK", "SENT" if other is user else "SPOKE", user.name, text)
            return
        command, _, rest = text[1:].partition(" ")
        command = command.lower()
        if command in ("join", "j"):
            self.join(user, rest.strip())
        elif command in ("whisper", "w", "msg", "m"):
            target_name, _, message = rest.partition(" ")
            target = next((u for u in self.users if u.name and u.name.lower() == target_name.lower()), None)
            if target is None:
                user.send("ERROR", "That user is not logged on.")
            else:
                user.send("TALK", "WHISPERTO", target.name, message)
                target.send("TALK", "WHISPERFROM", user.name, message)
        elif command in ("emote", "me"):
            if user.channel is not None:
                for other in self.channels[user.channel.lower()]:
                    other.send("TALK", "EMOTE", user.name, rest)
        elif command == "whoami":
            user.send("INFO", "You are %s, using %s in the channel %s." % (user.name, PRODUCT_NAMES[user.product], user.channel or "(none)"))
        else:
            user.send("ERROR", "That is not a valid command. Type /help or /? for more info.")

    def join(self, user, channel):
        if not channel:
            user.send("ERROR", "What channel do you want to join?")
            return
        key = channel.lower()
        if key in self.restricted:
            user.send("RESTRICTED", channel)
            return
        members = self.channels.setdefault(key, [])
        if user in members:
            return
        if len(members) >= self.capacity:
            user.send("FULL", channel)
            return
        self.leave(user)
        user.channel = channel if not members else members[0].channel
        user.flags = 0 if members else OPERATOR
        members.append(user)
        user.send("CHANNEL", user.channel)
        for member in members:
            user.user_line("SHOW", member)
            if member is not user:
                member.user_line("JOIN", user)

    def leave(self, user):
        if user.channel is None:
            return
        key = user.channel.lower()
        members = self.channels[key]
        members.remove(user)
        user.channel = None
        was_operator, user.flags = user.flags & OPERATOR, 0
        for member in members:
            member.user_line("LEAVE", user if not was_operator else _as_operator(user))
        if was_operator and members and not any(m.flags & OPERATOR for m in members):
            members[0].flags |= OPERATOR
            for member in members:
                member.user_line("FLAGS", members[0])
        if not members:
            del self.channels[key]

    def drop(self, user):
        if user in self.users:
            self.leave(user)
            self.users.remove(user)
            if user.account is not None:
                user.account["lastlogoff"] = time.time()
                user.account["seconds"] += int(time.time() - user.logon_time)

    def broadcast(self, text):
        for user in self.users:
            if user.name:
                user.send("BROADCAST", text)


def _as_operator(user):
    """The user as the others last saw it, so their client removes the operator's row."""
    shown = User(user.server, None)
    shown.name, shown.flags, shown.ping, shown.product = user.name, OPERATOR, user.ping, user.product
    return shown


async def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=6112)
    parser.add_argument("--capacity", type=int, default=40)
    parser.add_argument("--restricted", default="")
    options = parser.parse_args()
    server = Server(options.capacity, [r for r in options.restricted.split(",") if r])
    loop = asyncio.get_running_loop()

    def read_stdin():
        for line in sys.stdin:
            if line.strip():
                loop.call_soon_threadsafe(server.broadcast, line.strip())

    threading.Thread(target=read_stdin, daemon=True).start()
    listener = await asyncio.start_server(server.handle, options.host, options.port)
    print("Battle.net stand-in listening on %s:%d" % (options.host, options.port), flush=True)
    async with listener:
        await listener.serve_forever()


if __name__ == "__main__":
    asyncio.run(main())
