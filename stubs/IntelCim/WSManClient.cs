// Stand-in for the outside WS-Management client (Intel.Manageability.WSManagement): Get, Put,
// Enumerate/Pull and Invoke on resource URIs, as SOAP 1.2 envelopes posted to
// http(s)://<host>:<port>/wsman with HTTP Digest sign-in, through the given HTTP proxy. Each call is one
// HTTP/1.1 exchange per connection on a blocking socket: Mono 6.8's asynchronous socket I/O, which
// HttpWebRequest uses, now and then leaves a reply unread until the timeout. A fault or an HTTP error
// throws. Windows (Negotiate) sign-in is not spoken: without a user the device's 401 is the answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Intel.Manageability.WSManagement
{
    public interface IWSManClient
    {
        XElement Get(string resourceUri, string selectorSet);
        List<XElement> Enumerate(string resourceUri);
        void Put(string resourceUri, XElement instance);
        XElement Invoke(string resourceUri, string method, XElement input, string selectorSet);
    }

    public class WSManClient : IWSManClient
    {
        private const string Transfer = "http://schemas.xmlsoap.org/ws/2004/09/transfer/";
        private const string Enumeration = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Wsen = Enumeration;
        private readonly string _url;
        private readonly Uri _uri;
        private readonly string _user;
        private readonly string _password;
        private readonly Uri _proxy;

        public WSManClient(string host, ushort port, bool tls, string user, string password, string httpProxy)
        {
            _url = (tls ? "https://" : "http://") + host + ":" + port + "/wsman";
            _uri = new Uri(_url);
            _user = user;
            _password = password;
            _proxy = string.IsNullOrEmpty(httpProxy) ? null : new Uri("http://" + httpProxy);
        }

        /// <summary>Sends one request; returns the reply's Body element.</summary>
        private XElement Call(string action, string resourceUri, string selectorSet, string body)
        {
            string envelope = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsman=\"http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd\">"
                + "<s:Header><wsa:Action s:mustUnderstand=\"true\">" + action + "</wsa:Action><wsa:To s:mustUnderstand=\"true\">" + _url + "</wsa:To>"
                + "<wsman:ResourceURI s:mustUnderstand=\"true\">" + resourceUri + "</wsman:ResourceURI><wsa:MessageID>uuid:" + Guid.NewGuid() + "</wsa:MessageID>"
                + "<wsa:ReplyTo><wsa:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:Address></wsa:ReplyTo>"
                + (string.IsNullOrEmpty(selectorSet) ? "" : "<wsman:SelectorSet>" + selectorSet + "</wsman:SelectorSet>")
                + "</s:Header><s:Body>" + body + "</s:Body></s:Envelope>";
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            string what = action.Substring(action.LastIndexOf('/') + 1) + " " + resourceUri.Substring(resourceUri.LastIndexOf('/') + 1) + ": ";
            int status;
            string reply, challenge;
            try
            {
                Dictionary<string, string> headers;
                reply = Exchange(data, null, out status, out headers);
                if (status == 401 && !string.IsNullOrEmpty(_user) && headers.TryGetValue("www-authenticate", out challenge))
                    reply = Exchange(data, Digest(challenge), out status, out headers);
            }
            catch (Exception e)
            {
                throw new Exception(what + e.Message);
            }
            if (status >= 300)
            {
                string reason = "HTTP " + status;
                try { reason = XDocument.Parse(reply).Descendants(Soap + "Text").Select(t => t.Value).FirstOrDefault() ?? reason; }
                catch (Exception) { }
                throw new Exception(what + reason);
            }
            return XDocument.Parse(reply).Root.Element(Soap + "Body");
        }

        /// <summary>One POST on its own connection (through the proxy: the full URL, or CONNECT for TLS);
        /// returns the reply's text, its status and its headers (names in lower case).</summary>
        private string Exchange(byte[] data, string authorization, out int status, out Dictionary<string, string> headers)
        {
            Uri to = _proxy ?? _uri;
            using (TcpClient tcp = new TcpClient(to.Host, to.Port) { ReceiveTimeout = 30000, SendTimeout = 30000 })
            {
                Stream stream = tcp.GetStream();
                if (_proxy != null && _uri.Scheme == "https")
                {
                    Send(stream, "CONNECT " + _uri.Authority + " HTTP/1.1\r\nHost: " + _uri.Authority + "\r\n\r\n", new byte[0]);
                    if (ReadHead(stream, out headers) != 200) throw new WebException("The proxy refused " + _uri.Authority);
                }
                if (_uri.Scheme == "https")
                {
                    SslStream ssl = new SslStream(stream, false, ServicePointManager.ServerCertificateValidationCallback);
                    ssl.AuthenticateAsClient(_uri.Host);
                    stream = ssl;
                }
                Send(stream, "POST " + (_proxy != null && _uri.Scheme == "http" ? _url : _uri.AbsolutePath) + " HTTP/1.1\r\nHost: " + _uri.Authority
                    + "\r\nContent-Type: application/soap+xml;charset=UTF-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n"
                    + (authorization == null ? "" : "Authorization: " + authorization + "\r\n") + "\r\n", data);
                status = ReadHead(stream, out headers);
                MemoryStream body = new MemoryStream();
                string length;
                if (headers.TryGetValue("transfer-encoding", out length) && length.Contains("chunked"))
                    for (int size; (size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0; ReadLine(stream))
                        Copy(stream, body, size);
                else if (headers.TryGetValue("content-length", out length))
                    Copy(stream, body, int.Parse(length));
                else
                    stream.CopyTo(body);
                return Encoding.UTF8.GetString(body.ToArray());
            }
        }

        private static void Send(Stream stream, string head, byte[] data)
        {
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) != '\n'; line.Append((char)b))
                if (b < 0) throw new IOException("The connection was closed.");
            return line.ToString().TrimEnd('\r');
        }

        private static int ReadHead(Stream stream, out Dictionary<string, string> headers)
        {
            int status = int.Parse(ReadLine(stream).Split(' ')[1]);
            headers = new Dictionary<string, string>();
            for (string line; (line = ReadLine(stream)).Length > 0;)
                headers[line.Substring(0, line.IndexOf(':')).Trim().ToLowerInvariant()] = line.Substring(line.IndexOf(':') + 1).Trim();
            return status;
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            byte[] buffer = new byte[8192];
            for (int n; count > 0; count -= n)
            {
                if ((n = from.Read(buffer, 0, Math.Min(count, buffer.Length))) <= 0) throw new IOException("The connection was closed.");
                to.Write(buffer, 0, n);
            }
        }

        /// <summary>The Authorization header answering a Digest challenge (RFC 2617, qop auth when offered).</summary>
        private string Digest(string challenge)
        {
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(challenge, "(\\w+)\\s*=\\s*(?:\"([^\"]*)\"|([^,\\s]+))"))
                p[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            string realm, nonce, qop, opaque, cnonce = Guid.NewGuid().ToString("N");
            p.TryGetValue("realm", out realm);
            p.TryGetValue("nonce", out nonce);
            bool auth = p.TryGetValue("qop", out qop) && qop.Split(',').Any(q => q.Trim() == "auth");
            string ha1 = Md5(_user + ":" + realm + ":" + _password), ha2 = Md5("POST:" + _uri.AbsolutePath);
            string response = Md5(ha1 + ":" + nonce + (auth ? ":00000001:" + cnonce + ":auth:" : ":") + ha2);
            return "Digest username=\"" + _user + "\", realm=\"" + realm + "\", nonce=\"" + nonce + "\", uri=\"" + _uri.AbsolutePath + "\", response=\"" + response + "\""
                + (auth ? ", qop=auth, nc=00000001, cnonce=\"" + cnonce + "\"" : "") + (p.TryGetValue("opaque", out opaque) ? ", opaque=\"" + opaque + "\"" : "");
        }

        private static string Md5(string s)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }

        public XElement Get(string resourceUri, string selectorSet)
        {
            return Call(Transfer + "Get", resourceUri, selectorSet, "").Elements().First();
        }

        public List<XElement> Enumerate(string resourceUri)
        {
            List<XElement> list = new List<XElement>();
            XElement context = Call(Enumeration + "/Enumerate", resourceUri, null, "<wsen:Enumerate xmlns:wsen=\"" + Enumeration + "\"/>").Descendants(Wsen + "EnumerationContext").FirstOrDefault();
            while (context != null)
            {
                XElement pull = Call(Enumeration + "/Pull", resourceUri, null, "<wsen:Pull xmlns:wsen=\"" + Enumeration + "\"><wsen:EnumerationContext>" + context.Value + "</wsen:EnumerationContext><wsen:MaxElements>20</wsen:MaxElements></wsen:Pull>");
                XElement items = pull.Descendants(Wsen + "Items").FirstOrDefault();
                if (items != null) list.AddRange(items.Elements());
                context = pull.Descendants(Wsen + "EndOfSequence").Any() ? null : pull.Descendants(Wsen + "EnumerationContext").FirstOrDefault();
            }
            return list;
        }

        public void Put(string resourceUri, XElement instance)
        {
            Call(Transfer + "Put", resourceUri, null, instance.ToString(SaveOptions.DisableFormatting));
        }

        public XElement Invoke(string resourceUri, string method, XElement input, string selectorSet)
        {
            return Call(resourceUri + "/" + method, resourceUri, selectorSet, input.ToString(SaveOptions.DisableFormatting)).Elements().First();
        }
    }
}
