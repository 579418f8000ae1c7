// Part of the Intel AMT device stand-in: the disk-encryption (DT) emulator port (10000) that
// AmtDanbury uses. One command per connection, binary and little-endian:
//   request  = header (Version 2, SessionId 16, Command 4 = category << 24 | operation, Length 4) + body
//   response = the same header fields, Status 4 (0 success, 1 failure), then the command's data;
//              Length counts the data bytes.
// The engine's state: owner (admin credential), the open session, users, remote users, drives,
// policies and the admin's security questions. Commands other than the state queries,
// OpenSession and (before an owner exists) AssignOwner need the open session's id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace AmtDevice
{
    /// <summary>
    /// Serves the emulated disk-encryption engine over TCP, with all state held in memory. Loop
    /// hands each accepted connection to its own background thread, which reads the 26-byte header,
    /// takes the body length from header bytes 22–25, answers once and closes. Execute runs under
    /// one lock, so parallel commands apply in turn. It checks header bytes 2–17 against the open
    /// session unless the command is exempt, then Run dispatches on category * 100 + operation, the
    /// operation being the command's low 16 bits (category 2, operation 4 gives 204). The reply
    /// repeats header bytes 0–21, then data length, status and Run's data, so failures still return
    /// data.
    /// </summary>
    public class Dt
    {
        const int HeaderSize = 26, Credential = 68, Name = 64;
        readonly object sync = new object();
        TcpListener listener;
        byte[] admin;                       // the owner's credential (null: no owner yet)
        byte[] session;                     // the open session's id
        readonly Dictionary<byte, string> users = new Dictionary<byte, string>();
        readonly Dictionary<byte, string> remoteUsers = new Dictionary<byte, string>();
        readonly Dictionary<byte, string> drives = new Dictionary<byte, string> { { 1, "ST3250310AS" }, { 2, "WDC WD1600AAJS-60" } };
        readonly Dictionary<byte, string> driveState = new Dictionary<byte, string>();
        readonly Dictionary<ushort, int> policies = new Dictionary<ushort, int>();
        string[] questions = { "", "", "" };
        bool remoteManagement;

        public void Start(string host, int port)
        {
            listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "dt" }.Start();
        }

        public void Stop()
        {
            try { listener.Stop(); } catch (Exception) { }
        }

        void Loop()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() =>
                {
                    try
                    {
                        NetworkStream s = c.GetStream();
                        BinaryReader r = new BinaryReader(s);
                        byte[] header = r.ReadBytes(HeaderSize);
                        if (header.Length < HeaderSize) return;
                        byte[] body = r.ReadBytes((int)BitConverter.ToUInt32(header, 22));
                        byte[] reply;
                        lock (sync) reply = Execute(header, body);
                        s.Write(reply, 0, reply.Length);
                    }
                    catch (Exception) { }
                    finally { c.Close(); }
                }) { IsBackground = true }.Start();
            }
        }

        byte[] Execute(byte[] header, byte[] body)
        {
            uint command = BitConverter.ToUInt32(header, 18);
            int category = (int)(command >> 24), operation = (int)(command & 0xFFFF);
            byte[] sid = header.Skip(2).Take(16).ToArray();
            MemoryStream data = new MemoryStream();
            bool ok;
            bool stateQuery = category == 2 || (category == 1 && operation == 1) || (category == 3 && operation == 1 && admin == null);
            if (!stateQuery && (session == null || !sid.SequenceEqual(session))) ok = false;
            else ok = Run(category, operation, body, data);
            Console.WriteLine("DT " + category + "." + operation + (ok ? " ok" : " failed"));
            byte[] d = data.ToArray();
            MemoryStream m = new MemoryStream();
            m.Write(header, 0, 22);
            m.Write(BitConverter.GetBytes((uint)d.Length), 0, 4);
            m.Write(BitConverter.GetBytes(ok ? 0u : 1u), 0, 4);
            m.Write(d, 0, d.Length);
            return m.ToArray();
        }

        // Runs one command; the reply's data is written to o (all of it, also on failure).
        bool Run(int category, int op, byte[] b, MemoryStream o)
        {
            switch (category * 100 + op)
            {
                case 202: o.WriteByte((byte)(admin == null ? 0 : 1)); return true;                       // GetConfigOperationalContext
                case 203: Put(o, BitConverter.GetBytes(0)); return true;                                   // GetPlatformError
                case 204: { byte[] rnd = new byte[32]; new Random().NextBytes(rnd); Put(o, rnd); return true; }          // GenerateRandomNumber
                case 205: using (SHA256 sha = SHA256.Create()) { byte[] h = new byte[64]; Array.Copy(sha.ComputeHash(b.Skip(1).Take(64).ToArray()), h, 32); Put(o, h); } return true;
                case 206: return true;                                                                      // PollStatus
                case 101:                                                                                   // OpenSession
                    if (admin != null && !b.Take(Credential).SequenceEqual(admin)) { Put(o, new byte[16]); return false; }
                    session = Guid.NewGuid().ToByteArray();
                    Put(o, session);
                    return true;
                case 102: session = null; return true;                                                     // CloseSession
                case 103: { int v; policies.TryGetValue(BitConverter.ToUInt16(b, 0), out v); o.WriteByte(1); Put(o, BitConverter.GetBytes(0u)); Put(o, BitConverter.GetBytes(v)); return true; }
                case 104: policies[BitConverter.ToUInt16(b, 0)] = BitConverter.ToInt32(b, 2); return true;  // SetPolicy
                case 106: foreach (byte k in drives.Keys) driveState[k] = "disabled"; return true;          // DisableEncryption
                case 107: return admin != null;                                                             // ResetRCK
                case 108:                                                                                   // SetPolicyList
                    for (int i = 0; i < BitConverter.ToUInt16(b, 0) && i < 32; i++) policies[BitConverter.ToUInt16(b, 2 + 15 * i)] = BitConverter.ToInt32(b, 4 + 15 * i);
                    return true;
                case 109:                                                                                   // GetPolicyList
                    foreach (KeyValuePair<ushort, int> p in policies.Take(32)) { Put(o, BitConverter.GetBytes(p.Key)); Put(o, BitConverter.GetBytes(p.Value)); o.WriteByte(1); Put(o, new byte[8]); }
                    Put(o, new byte[15 * (32 - Math.Min(32, policies.Count))]);
                    return true;
                case 301:                                                                                   // AssignOwner
                    if (admin != null) return false;
                    admin = b.Take(Credential).ToArray();
                    users[1] = Text(b, 3 * Credential, Name);
                    return true;
                case 302: { byte h = (byte)(users.Count == 0 ? 1 : users.Keys.Max() + 1); users[h] = Text(b, Credential, Name); o.WriteByte(h); return true; }
                case 304: return users.Remove(b[2]);                                                        // DeleteUserCredential
                case 305: Put(o, Handles(users.Keys)); return true;                                         // GetUserList
                case 306: { string n; bool f = users.TryGetValue(b[0], out n); Put(o, Fixed(n, Name)); return f; }
                case 307: questions = new[] { Text(b, 0, Name), Text(b, Name, Name), Text(b, 2 * Name, Name) }; return true;
                case 309: foreach (string q in questions) Put(o, Fixed(q, Name)); return admin != null;
                case 401: Put(o, Handles(drives.Keys)); return true;                                        // GetDeviceList
                case 402: { string n; bool f = drives.TryGetValue(b[0], out n); Put(o, Fixed(n, 40)); return f; }
                case 403: return SetDrive(b[4], "encrypted");                                              // EnableDeviceForEncryption
                case 404: return SetDrive(b[0], "disabled");
                case 405: return SetDrive(b[0], "excluded");
                case 406: return driveState.Values.Contains("encrypted");                                   // StartConversion
                case 407: Put(o, BitConverter.GetBytes(0)); Put(o, new byte[1024]); return drives.ContainsKey(b[0]);
                case 408: return SetDrive(b[0], "imported");
                case 409: return SetDrive(b[0], "migrating");
                case 501: remoteManagement = true; return true;                                             // ActivateRemoteManagement
                case 506: remoteManagement = false; return true;
                case 502: { byte h = (byte)(remoteUsers.Count == 0 ? 1 : remoteUsers.Keys.Max() + 1); remoteUsers[h] = Text(b, 0, Name); o.WriteByte(h); return remoteManagement; }
                case 503: return remoteUsers.Remove(b[0]);
                case 504: Put(o, Handles(remoteUsers.Keys)); return true;
                case 505: { string n; bool f = remoteUsers.TryGetValue(b[0], out n); Put(o, Fixed(n, Name)); return f; }
            }
            return false;
        }

        bool SetDrive(byte handle, string state)
        {
            if (!drives.ContainsKey(handle)) return false;
            driveState[handle] = state;
            return true;
        }

        static byte[] Handles(IEnumerable<byte> handles)
        {
            byte[] list = new byte[32];
            int i = 0;
            foreach (byte h in handles.Take(32)) list[i++] = h;
            return list;
        }

        static string Text(byte[] b, int offset, int size)
        {
            if (b.Length < offset + size) return "";
            return Encoding.ASCII.GetString(b, offset, size).TrimEnd('\0');
        }

        static byte[] Fixed(string s, int size)
        {
            byte[] r = new byte[size];
            if (s != null) Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, size - 1), r, 0);
            return r;
        }

        static void Put(MemoryStream o, byte[] b) { o.Write(b, 0, b.Length); }
    }
}
