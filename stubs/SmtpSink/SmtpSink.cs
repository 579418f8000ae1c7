// Stand-in for a mail server: an SMTP sink on 127.0.0.1 that takes every message (any AUTH
// PLAIN/LOGIN credentials are accepted and recorded) and writes it, as received after DATA, to
// <dir>/<n>.eml with the envelope in the first lines. Run: mono SmtpSink.exe [port=25] [dir=mail].
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpSink
{
    public class Sink
    {
        private readonly TcpListener listener;
        private readonly string dir;
        private int count;

        public Sink(int port, string dir)
        {
            this.dir = dir;
            Directory.CreateDirectory(dir);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }   // stopped
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream s = client.GetStream();
                StreamReader r = new StreamReader(s, Encoding.GetEncoding(28591));
                StreamWriter w = new StreamWriter(s, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                StringBuilder envelope = new StringBuilder();
                w.WriteLine("220 127.0.0.1 SMTP sink");
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    // Commands are told apart by their first four letters only. Any command not
                    // matched below, such as HELO, RSET, NOOP or an unknown one, gets 250 here,
                    // where a real SMTP server answers an unrecognized command with 500.
                    string cmd = line.Length < 4 ? line.ToUpper() : line.Substring(0, 4).ToUpper();
                    if (cmd == "EHLO") { w.WriteLine("250-127.0.0.1"); w.WriteLine("250 AUTH PLAIN LOGIN"); }
                    else if (cmd == "AUTH")
                    {
                        string[] a = line.Split(' ');
                        if (a[1].ToUpper() == "LOGIN")
                        {
                            w.WriteLine("334 VXNlcm5hbWU6");
                            envelope.AppendLine("X-Auth-User: " + Encoding.UTF8.GetString(Convert.FromBase64String(r.ReadLine())));
                            w.WriteLine("334 UGFzc3dvcmQ6");
                            r.ReadLine();
                        }
                        else
                        {
                            if (a.Length < 3) { w.WriteLine("334 "); a = new[] { a[0], a[1], r.ReadLine() }; }
                            envelope.AppendLine("X-Auth-User: " + Encoding.UTF8.GetString(Convert.FromBase64String(a[2])).Split('\0')[1]);
                        }
                        w.WriteLine("235 OK");
                    }
                    else if (cmd == "MAIL" || cmd == "RCPT") { envelope.AppendLine("X-Envelope: " + line); w.WriteLine("250 OK"); }
                    else if (cmd == "DATA")
                    {
                        // DATA is accepted even when no MAIL or RCPT came before it. A real server
                        // answers such an out-of-order DATA with 503.
                        w.WriteLine("354 End with <CRLF>.<CRLF>");
                        StringBuilder body = new StringBuilder(envelope.ToString());
                        while ((line = r.ReadLine()) != null && line != ".")
                            body.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        string file = Path.Combine(dir, Interlocked.Increment(ref count) + ".eml");
                        File.WriteAllText(file + ".tmp", body.ToString(), Encoding.GetEncoding(28591));
                        File.Move(file + ".tmp", file);
                        envelope.Clear();
                        w.WriteLine("250 OK stored");
                    }
                    else if (cmd == "QUIT") { w.WriteLine("221 Bye"); break; }
                    else w.WriteLine("250 OK");
                }
            }
        }

        public static void Main(string[] args)
        {
            new Sink(args.Length > 0 ? int.Parse(args[0]) : 25, args.Length > 1 ? args[1] : "mail");
            Console.WriteLine("SMTP sink listening on 127.0.0.1");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
