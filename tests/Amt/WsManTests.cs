/*
 * Tests WsManDirectClient against a loopback HTTP server on a background thread that asks for HTTP
 * Digest authentication. Serve reads each request's header block with ReadHead and its body by
 * Content-Length, and checks the header with Authorized. A request without a valid response hash
 * gets a 401 challenge. An accepted request has its body recorded in a shared StringBuilder and
 * gets back a fixed SOAP envelope. Each test listens on port 0, hands the chosen port to the
 * client, asserts on the result and on the recorded request text, and stops the listener in
 * finally; the next AcceptTcpClient then throws and its catch ends the thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ManageabilityStack;
using MOF_CLASSES;
using Xunit;

namespace Tests.Amt
{
    /// <summary>WS-Man calls of the AMT stack (013) against a loopback /wsman listener that asks for HTTP Digest.</summary>
    public class WsManTests
    {
        /// <summary>
        /// The fixed credentials and challenge are used both in the 401 header and in Authorized.
        /// Authorized hashes the constant Nonce, not one echoed by the client.
        /// </summary>
        const string User = "admin", Password = "P@ssw0rd", Realm = "Digest:0123", Nonce = "4f2a9c";

        /// <summary>Answers each POST to /wsman: 401 with a Digest challenge until the Authorization
        /// header carries the right response hash, then the given envelope body. Returns the request bodies.</summary>
        static int Serve(TcpListener listener, string replyBody, StringBuilder received)
        {
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                    using (c)
                    {
                        NetworkStream s = c.GetStream();
                        while (true)
                        {
                            string head = ReadHead(s);
                            if (head == null) break;
                            // The body length is taken only from Content-Length, so a chunked body
                            // is not read.
                            int len = int.Parse(Regex.Match(head, @"Content-Length: *(\d+)", RegexOptions.IgnoreCase).Groups[1].Value);
                            byte[] body = new byte[len];
                            for (int r = 0; r < len; ) r += s.Read(body, r, len - r);
                            string reply;
                            if (Authorized(head))
                            {
                                lock (received) received.Append(Encoding.UTF8.GetString(body));
                                // replyBody is placed inside a SOAP 1.2 Envelope with an empty
                                // Header. The empty replyBody of the Put test gives an empty Body.
                                string env = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><a:Envelope xmlns:a=\"http://www.w3.org/2003/05/soap-envelope\"><a:Header/><a:Body>" + replyBody + "</a:Body></a:Envelope>";
                                // Content-Length counts UTF-8 bytes rather than characters, so
                                // non-ASCII text in replyBody still matches the length.
                                reply = "HTTP/1.1 200 OK\r\nContent-Type: application/soap+xml;charset=UTF-8\r\nContent-Length: " + Encoding.UTF8.GetByteCount(env) + "\r\n\r\n" + env;
                            }
                            else reply = "HTTP/1.1 401 Unauthorized\r\nWWW-Authenticate: Digest realm=\"" + Realm + "\", nonce=\"" + Nonce + "\", qop=\"auth\"\r\nContent-Length: 0\r\n\r\n";
                            byte[] b = Encoding.UTF8.GetBytes(reply);
                            s.Write(b, 0, b.Length);
                        }
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Reads one byte at a time up to and including the blank line that ends the header block.
        /// It returns null if the stream ends first, which ends that connection's loop. Each byte
        /// becomes one char, so only ASCII headers read correctly.
        /// </summary>
        static string ReadHead(NetworkStream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0) { sb.Append((char)b); if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") return sb.ToString(); }
            return null;
        }

        static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLowerInvariant();
        }

        static bool Authorized(string head)
        {
            Match auth = Regex.Match(head, @"Authorization: *Digest (.*)\r\n", RegexOptions.IgnoreCase);
            if (!auth.Success) return false;
            // Takes the first value after name=, quoted or not, and stops at a quote or a comma.
            Func<string, string> f = n => Regex.Match(auth.Groups[1].Value, n + "=\"?([^\",]*)\"?").Groups[1].Value;
            // Worked example: HA1 = MD5("admin:Digest:0123:P@ssw0rd") and HA2 = MD5("POST:" +
            // uri). The response must equal MD5(HA1 + ":4f2a9c:" + nc + ":" + cnonce + ":" + qop +
            // ":" + HA2), all as lowercase hex.
            string ha1 = Md5(User + ":" + Realm + ":" + Password), ha2 = Md5("POST:" + f("uri"));
            return f("username") == User && f("response") == Md5(ha1 + ":" + Nonce + ":" + f("nc") + ":" + f("cnonce") + ":" + f("qop") + ":" + ha2);
        }

        [Fact]
        public void GetThroughDigestReturnsTheInstance()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StringBuilder received = new StringBuilder();
            int port = Serve(listener, "<g:AMT_GeneralSettings xmlns:g=\"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_GeneralSettings\"><g:HostName>pc-17</g:HostName><g:InstanceID>Intel(r) AMT: General Settings</g:InstanceID></g:AMT_GeneralSettings>", received);
            try
            {
                WsManDirectClient client = new WsManDirectClient("127.0.0.1", User, Password, false, (ushort)port, null);
                // The reply holds only HostName and InstanceID. The test checks the parsed
                // HostName and that the recorded request was a WS-Transfer Get on the
                // AMT_GeneralSettings resource URI.
                AMT_GeneralSettingsType settings = (AMT_GeneralSettingsType)client.Get(typeof(AMT_GeneralSettingsType), null);
                Assert.Equal("pc-17", settings.HostName);
                Assert.Contains("<wsa:Action>http://schemas.xmlsoap.org/ws/2004/09/transfer/Get</wsa:Action>", received.ToString());
                Assert.Contains("<wsman:ResourceURI>http://intel.com/wbem/wscim/1/amt-schema/1/AMT_GeneralSettings</wsman:ResourceURI>", received.ToString());
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void PutSendsTheWholeInstanceInTheBody()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StringBuilder received = new StringBuilder();
            // The reply body is empty, yet Put is still expected to return true.
            int port = Serve(listener, "", received);
            try
            {
                WsManDirectClient client = new WsManDirectClient("127.0.0.1", User, Password, false, (ushort)port, null);
                AMT_GeneralSettingsType settings = new AMT_GeneralSettingsType();
                settings.HostName = "pc-18";
                settings.HostNameSpecified = true;
                Assert.True(client.Put(settings));
                // (?s) lets .* span line breaks. The pattern requires the unprefixed
                // AMT_GeneralSettings element to sit directly inside s:Body and to contain the
                // HostName that was set.
                Assert.Matches("(?s)<s:Body><AMT_GeneralSettings [^>]*>.*<HostName>pc-18</HostName>.*</AMT_GeneralSettings></s:Body>", received.ToString());
            }
            finally { listener.Stop(); }
        }
    }
}
