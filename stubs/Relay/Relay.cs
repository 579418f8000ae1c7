// Stand-in for the product's relay on port 15999 (another program of the product, not in this repo).
// Written from its callers (008 CControlOrder, callfunction, FileReadWrite; 006 CControlOrder):
// - tagged control requests "<COMMAND>..<CLIENTIP>..<PORT>.." become the 512-byte sendMessage that
//   the agent reads on CLIENTIP:PORT; the agent's 132-byte reply gives the decimal status answered
//   (a text body after it, e.g. "gateway;mask;MAC", is added after a ';');
// - a 512-byte sendMessage (list fetches) is passed to the agent named in its ip (else guid) field
//   on 15994 and the agent's reply is passed back as it comes;
// - "<COMMAND>..<LEN>..<NAME>..<UPDATEID>.." (170 bytes) + body and "<LEN>..<NAME>.." (120 bytes) +
//   body are kept under <data>/stakeout and <data>/white; an empty LEN removes the kept file;
//   answered "True"/"False";
// - "SendiAMTMessage<type>|||:<text>" is kept per type in <data>/iamt.txt; answered "True"/"False".
// Start: mono Relay.exe [port=15999] [data folder=./relaydata]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Agent;

namespace Relay
{
    public class RelayServer
    {
        readonly string data;
        readonly TcpListener listener;

        public RelayServer(int port, string dataFolder)
        {
            data = dataFolder;
            Directory.CreateDirectory(Path.Combine(data, "stakeout"));
            Directory.CreateDirectory(Path.Combine(data, "white"));
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = listener.AcceptTcpClient(); } catch { return; }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        static string Tag(string s, string name)
        {
            int a = s.IndexOf("<" + name + ">");
            int b = s.IndexOf("<" + name + "-END>");
            return a < 0 || b < a ? null : s.Substring(a + name.Length + 2, b - a - name.Length - 2);
        }

        static int ReadAtLeast(NetworkStream ns, byte[] buf, int have, int want)
        {
            while (have < want)
            {
                int n = ns.Read(buf, have, want - have);
                if (n <= 0) break;
                have += n;
            }
            return have;
        }

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    c.ReceiveTimeout = 30000;
                    NetworkStream ns = c.GetStream();
                    byte[] buf = new byte[1024];
                    int n = ReadAtLeast(ns, buf, ns.Read(buf, 0, buf.Length), 16);
                    string head = Encoding.Default.GetString(buf, 0, n);
                    string reply;
                    if (head.StartsWith("<LEN>") || (head.StartsWith("<COMMAND>") && head.Contains("<LEN>")))
                    {
                        int len = head.StartsWith("<LEN>") ? 120 : 170;
                        n = ReadAtLeast(ns, buf, n, len);
                        reply = Upload(ns, Encoding.Default.GetString(buf, 0, n), buf, Math.Max(0, n - len), len);
                    }
                    else if (head.StartsWith("<COMMAND>") || head.StartsWith("SendiAMTMessage"))
                    {
                        // the request is padded to a fixed length: take what comes until the line is quiet
                        while (n < buf.Length && c.Client.Poll(150000, SelectMode.SelectRead) && ns.DataAvailable)
                            n += ns.Read(buf, n, buf.Length - n);
                        string req = Encoding.Default.GetString(buf, 0, n).Trim();
                        reply = req.StartsWith("SendiAMTMessage") ? IAmt(req) : Control(req);
                    }
                    else
                    {
                        n = ReadAtLeast(ns, buf, n, 512);
                        Fetch(ns, buf);
                        return;
                    }
                    byte[] r = Encoding.Default.GetBytes(reply);
                    ns.Write(r, 0, r.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("relay: " + e.Message);
                }
            }
        }

        // A tagged command: one 512-byte request to the agent, its status (and text body) back.
        string Control(string req)
        {
            Command m;
            m.szCommand = Tag(req, "COMMAND");
            m.guid = Tag(req, "CLIENTGUID") ?? Tag(req, "EXENAME") ?? "";
            m.ip = Tag(req, "CLIENTIP2") ?? Tag(req, "SOFTWARENAME") ?? "";
            string host = Tag(req, "CLIENTIP");
            int port, timeout;
            if (!int.TryParse(Tag(req, "PORT"), out port)) port = 15994;
            if (!int.TryParse(Tag(req, "TIMEOUT"), out timeout) || timeout <= 0) timeout = 20;
            Console.WriteLine("relay: " + m.szCommand + " -> " + host + ":" + port);
            try
            {
                using (TcpClient agent = new TcpClient(host, port))
                {
                    agent.ReceiveTimeout = timeout * 1000;
                    NetworkStream ans = agent.GetStream();
                    byte[] b = AgentServer.ToBytes(m);
                    ans.Write(b, 0, b.Length);
                    byte[] rep = new byte[132 + 1024];
                    int got = ReadAtLeast(ans, rep, 0, 132);
                    if (got < 132)
                        return "0";
                    while (got < rep.Length && agent.Client.Poll(300000, SelectMode.SelectRead) && ans.DataAvailable)
                        got += ans.Read(rep, got, rep.Length - got);
                    string status = BitConverter.ToInt32(rep, 128).ToString();
                    return got > 132 ? status + ";" + Encoding.Default.GetString(rep, 132, got - 132).TrimEnd('\0') : status;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("relay: " + host + ": " + e.Message);
                return "0";
            }
        }

        // A 512-byte fetch request: passed to the agent, whose header and body go back unchanged.
        void Fetch(NetworkStream ns, byte[] req)
        {
            Command m = AgentServer.FromBytes<Command>(req);
            IPAddress a;
            string host = IPAddress.TryParse(m.ip ?? "", out a) ? m.ip : m.guid;
            Console.WriteLine("relay: fetch " + m.szCommand + " -> " + host + ":15994");
            byte[] b = new byte[16384];
            try
            {
                using (TcpClient agent = new TcpClient(host, 15994))
                {
                    agent.ReceiveTimeout = 20000;
                    NetworkStream ans = agent.GetStream();
                    ans.Write(req, 0, 512);
                    int n;
                    while ((n = ans.Read(b, 0, b.Length)) > 0)
                        ns.Write(b, 0, n);
                }
            }
            catch (Exception e)
            {
                // no agent: a header with status 0 tells the caller there is nothing to fetch
                Console.WriteLine("relay: " + host + ": " + e.Message);
                ns.Write(new byte[132], 0, 132);
            }
        }

        // A file sent to the relay (stakeout or white list), or its removal when LEN is empty.
        string Upload(NetworkStream ns, string header, byte[] buf, int extra, int hlen)
        {
            string name = Path.GetFileName((Tag(header, "NAME") ?? "").Trim());
            string dir = Path.Combine(data, header.StartsWith("<LEN>") ? "white" : "stakeout");
            string lenText = Tag(header, "LEN");
            if (name == "")
                return "False";
            string path = Path.Combine(dir, name);
            if (lenText == "")
            {
                bool had = File.Exists(path);
                File.Delete(path);
                return had ? "True" : "False";
            }
            long len = long.Parse(lenText);
            using (FileStream f = new FileStream(path, FileMode.Create))
            {
                f.Write(buf, hlen, extra);
                long have = extra;
                byte[] b = new byte[16384];
                while (have < len)
                {
                    int n = ns.Read(b, 0, (int)Math.Min(b.Length, len - have));
                    if (n <= 0) break;
                    f.Write(b, 0, n);
                    have += n;
                }
                return have == len ? "True" : "False";
            }
        }

        // "SendiAMTMessage<type>|||:<text>": the latest text of each type is kept.
        string IAmt(string req)
        {
            int bar = req.IndexOf("|||");
            if (bar < 0)
                return "False";
            string kind = req.Substring("SendiAMTMessage".Length, bar - "SendiAMTMessage".Length);
            lock (this)
                File.AppendAllText(Path.Combine(data, "iamt.txt"), kind + "\t" + req.Substring(bar + 3) + Environment.NewLine);
            return "True";
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 15999;
            RelayServer r = new RelayServer(port, args.Length > 1 ? args[1] : "relaydata");
            r.Start();
            Console.WriteLine("relay listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
