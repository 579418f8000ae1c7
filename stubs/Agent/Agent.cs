// Stand-in for the desktop agent, the program of the product that runs on each managed PC and is
// not in this repository. Written from its callers in this repository:
//  - port 15994: a 512-byte command (szCommand 128, guid 128, ip 256 bytes, ANSI) in, a 132-byte
//    reply (szCommand 128 bytes + int status) out: the command echoed with status 1 (done); when
//    the folder holds replies/<command>, status is that file's length and its bytes follow. When
//    the command carries a guid, text that follows it on the same connection is kept too.
//  - port 15991: a 916-byte file header (file length, offset, exec mode, id, three times, an
//    attribute byte, file path 256, command line / destination 256) then the file body. The
//    reply (132 bytes) goes out after the header: "6438" for an "ip-mac" binding file, else the
//    path the file is written to; status 1 when it can be written, 0 when not. The body is then
//    read and kept.
// Everything received is kept in the agent's folder (commands.log, files.log, files/).
// It also uploads to the server's port 15996 the way an agent does: an inventory INI
// ("<len><EOF><name><EOF>" in 1024 bytes, then the body), an IP-MAC status message (512 bytes,
// 132-byte reply) and the heartbeat (128 bytes "<computerid>id<computerid-END>", echoed).
//
// Usage:
//   Agent.exe serve [address] [folder]              listen on address (127.0.0.1) ports 15994, 15991
//   Agent.exe ini <server> <file.ini> <name.ini>   upload an inventory INI
//   Agent.exe ipmac <server> <command> <guid> <ip>  send an IP-MAC message, print the reply
//   Agent.exe heartbeat <server> <computerid>      send the heartbeat, print the reply
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Agent
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Command
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string szCommand;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string guid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string ip;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Reply
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string szCommand;
        public int status;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FileHeader
    {
        public int fileLeng, fileoffset, exec, Id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string ctime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string mtime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string atime;
        public byte attribute;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string filePath;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string execpara;
    }

    public class AgentServer
    {
        readonly string folder;
        readonly TcpListener commands, files;
        readonly object logLock = new object();

        public AgentServer(string address, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            commands = new TcpListener(IPAddress.Parse(address), 15994);
            files = new TcpListener(IPAddress.Parse(address), 15991);
        }

        public void Start()
        {
            commands.Start();
            files.Start();
            new Thread(() => Accept(commands, OnCommand)) { IsBackground = true }.Start();
            new Thread(() => Accept(files, OnFile)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            commands.Stop();
            files.Stop();
        }

        void Accept(TcpListener listener, Action<TcpClient> handler)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    using (client)
                        try { client.ReceiveTimeout = 20000; handler(client); }
                        catch (Exception e) { Log("errors.log", e.Message); }
                });
            }
        }

        void OnCommand(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            byte[] data = ReadExactly(ns, Marshal.SizeOf(typeof(Command)));
            if (data == null) return;
            Command cmd = FromBytes<Command>(data);
            // a fetch (process list, log, white list, site page): the kept reply file, its length as status
            string kept = Path.Combine(Path.Combine(folder, "replies"), cmd.szCommand);
            byte[] body = File.Exists(kept) ? File.ReadAllBytes(kept) : null;
            Write(ns, new Reply { szCommand = cmd.szCommand, status = body == null ? 1 : body.Length });
            if (body != null) ns.Write(body, 0, body.Length);
            string extra = "";
            if (!string.IsNullOrEmpty(cmd.guid))
            {
                client.ReceiveTimeout = 500;
                byte[] buffer = new byte[4096];
                try { int n = ns.Read(buffer, 0, buffer.Length); extra = Encoding.Default.GetString(buffer, 0, n); } catch { }
            }
            Log("commands.log", cmd.szCommand + "|" + cmd.guid + "|" + cmd.ip + "|" + extra + "|" + Peer(client));
        }

        void OnFile(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            byte[] data = ReadExactly(ns, Marshal.SizeOf(typeof(FileHeader)));
            if (data == null) return;
            FileHeader head = FromBytes<FileHeader>(data);
            string name = Path.GetFileName((head.filePath ?? "").Replace('\\', '/'));
            string path = Path.Combine(Path.Combine(folder, "files"), name);
            bool ok = name != "" && head.fileLeng >= 0;
            Write(ns, new Reply { szCommand = head.execpara == "ip-mac" ? "6438" : path, status = ok ? 1 : 0 });
            if (!ok) return;
            byte[] body = ReadExactly(ns, head.fileLeng) ?? new byte[0];
            File.WriteAllBytes(path, body);
            Log("files.log", name + "|" + head.fileLeng + "|" + body.Length + "|" + head.exec + "|" + head.execpara + "|" + Peer(client));
        }

        static string Peer(TcpClient client)
        {
            return ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
        }

        void Log(string file, string line)
        {
            lock (logLock) File.AppendAllText(Path.Combine(folder, file), DateTime.Now.ToString("s") + "|" + line + "\n");
        }

        // ---- wire helpers, shared with the client commands ----

        public static byte[] ReadExactly(Stream s, int length)
        {
            byte[] data = new byte[length];
            int got = 0, n;
            while (got < length && (n = s.Read(data, got, length - got)) > 0) got += n;
            return got == length ? data : null;
        }

        public static byte[] ToBytes(object o)
        {
            byte[] bytes = new byte[Marshal.SizeOf(o)];
            GCHandle h = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(o, h.AddrOfPinnedObject(), false); } finally { h.Free(); }
            return bytes;
        }

        public static T FromBytes<T>(byte[] bytes)
        {
            GCHandle h = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { return (T)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(T)); } finally { h.Free(); }
        }

        static void Write(Stream s, object o)
        {
            byte[] b = ToBytes(o);
            s.Write(b, 0, b.Length);
        }
    }

    public static class Uploads
    {
        /// <summary>Sends an inventory INI to the server as name (which ends in _&lt;computer id&gt;.ini).</summary>
        public static void Ini(string server, string file, string name)
        {
            byte[] body = File.ReadAllBytes(file);
            byte[] head = new byte[1024];
            byte[] text = Encoding.Default.GetBytes(body.Length + "<EOF>" + name + "<EOF>");
            Array.Copy(text, head, text.Length);
            using (TcpClient c = new TcpClient(server, 15996))
            {
                NetworkStream ns = c.GetStream();
                ns.Write(head, 0, head.Length);
                Thread.Sleep(100);
                ns.Write(body, 0, body.Length);
                Thread.Sleep(500);
            }
        }

        /// <summary>Sends a 512-byte IP-MAC message and returns the reply.</summary>
        public static Reply IpMac(string server, string command, string guid, string ip)
        {
            using (TcpClient c = new TcpClient(server, 15996))
            {
                c.ReceiveTimeout = 20000;
                NetworkStream ns = c.GetStream();
                byte[] b = AgentServer.ToBytes(new Command { szCommand = command, guid = guid, ip = ip });
                ns.Write(b, 0, b.Length);
                byte[] r = AgentServer.ReadExactly(ns, Marshal.SizeOf(typeof(Reply)));
                return r == null ? new Reply() : AgentServer.FromBytes<Reply>(r);
            }
        }

        /// <summary>Sends the 128-byte heartbeat and returns the echo.</summary>
        public static string Heartbeat(string server, string computerId)
        {
            byte[] msg = new byte[128];
            byte[] text = Encoding.Default.GetBytes("<computerid>" + computerId + "<computerid-END>");
            Array.Copy(text, msg, text.Length);
            using (TcpClient c = new TcpClient(server, 15996))
            {
                c.ReceiveTimeout = 20000;
                NetworkStream ns = c.GetStream();
                ns.Write(msg, 0, msg.Length);
                byte[] r = AgentServer.ReadExactly(ns, 128);
                return r == null ? "" : Encoding.Default.GetString(r).TrimEnd('\0');
            }
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            string verb = args.Length > 0 ? args[0] : "serve";
            switch (verb)
            {
                case "serve":
                    AgentServer server = new AgentServer(args.Length > 1 ? args[1] : "127.0.0.1", args.Length > 2 ? args[2] : "agent-data");
                    server.Start();
                    Console.WriteLine("agent stand-in listening on 15994 and 15991");
                    Thread.Sleep(Timeout.Infinite);
                    return 0;
                case "ini":
                    Uploads.Ini(args[1], args[2], args[3]);
                    return 0;
                case "ipmac":
                    Reply r = Uploads.IpMac(args[1], args[2], args[3], args[4]);
                    Console.WriteLine(r.szCommand + " " + r.status);
                    return 0;
                case "heartbeat":
                    Console.WriteLine(Uploads.Heartbeat(args[1], args[2]));
                    return 0;
            }
            Console.Error.WriteLine("usage: Agent.exe serve [address] [folder] | ini <server> <file> <name> | ipmac <server> <command> <guid> <ip> | heartbeat <server> <id>");
            return 2;
        }
    }
}
