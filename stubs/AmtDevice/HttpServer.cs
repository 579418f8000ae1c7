// Part of the Intel AMT device stand-in: the HTTP port (16992). Every request must carry HTTP
// Digest credentials of a device account (RFC 2617, MD5, qop "auth" or none); /wsman goes to the
// WS-Management endpoint, /<Name>Service to the SOAP services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AmtDevice
{
    /// <summary>
    /// Serves the device's HTTP port with Digest checked in code, since the listener itself accepts
    /// anonymous requests. Loop queues each request on the thread pool; Serve reads the body, adds
    /// a Server header carrying the store's CIM_SoftwareIdentity VersionString, then calls
    /// Authenticate. A failed check gets a 401 with a fresh nonce added to the shared set, and
    /// Authenticate later accepts only nonces from that set. Authenticated /wsman requests go to
    /// WsMan. Any other path goes to Soap, without its leading slash and with the user name, and a
    /// null reply yields a 404 page.
    /// </summary>
    public class HttpServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly Store store;
        readonly WsMan wsman;
        readonly Soap soap;
        readonly HashSet<string> nonces = new HashSet<string>();
        string address;
        Thread thread;

        public HttpServer(Store store, WsMan wsman, Soap soap)
        {
            this.store = store;
            this.wsman = wsman;
            this.soap = soap;
        }

        public void Start(string host, int port)
        {
            address = "http://" + host + ":" + port;
            listener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
            listener.Prefixes.Add(address + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "http" };
            thread.Start();
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(o => Serve((HttpListenerContext)o), ctx);
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                // The header a discovery looks for: "Intel(R) Active Management Technology <version>".
                ctx.Response.AddHeader("Server", "Intel(R) Active Management Technology " + Store.Get(store.First("CIM_SoftwareIdentity"), "VersionString"));
                string user = Authenticate(ctx.Request);
                if (Environment.GetEnvironmentVariable("AMTDEVICE_TRACE") != null) Console.WriteLine("HTTP " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " from " + ctx.Request.RemoteEndPoint + (user == null ? " 401" : " " + user));
                if (user == null)
                {
                    string nonce = Guid.NewGuid().ToString("N");
                    lock (nonces) nonces.Add(nonce);
                    ctx.Response.StatusCode = 401;
                    ctx.Response.AddHeader("WWW-Authenticate", "Digest realm=\"" + store.Realm + "\", nonce=\"" + nonce + "\", stale=\"false\", qop=\"auth\"");
                    Send(ctx.Response, "text/html", "<html><body>401 Unauthorized</body></html>");
                    return;
                }
                string path = ctx.Request.Url.AbsolutePath;
                int status;
                if (path == "/wsman")
                {
                    string reply = wsman.Handle(body, address, out status);
                    ctx.Response.StatusCode = status;
                    Send(ctx.Response, "application/soap+xml;charset=UTF-8", reply);
                }
                else
                {
                    string reply = soap.Handle(path.TrimStart('/'), body, user, out status);
                    ctx.Response.StatusCode = status;
                    if (reply == null) Send(ctx.Response, "text/html", "<html><body>404 Not Found</body></html>");
                    else Send(ctx.Response, "text/xml; charset=utf-8", reply);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("HTTP: " + e);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        static void Send(HttpListenerResponse response, string type, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            response.ContentType = type;
            response.SendChunked = true;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        // Returns the account name when the Digest answer fits a nonce this device gave out.
        string Authenticate(HttpListenerRequest request)
        {
            string h = request.Headers["Authorization"];
            if (h == null || !h.StartsWith("Digest ", StringComparison.OrdinalIgnoreCase)) return null;
            Dictionary<string, string> p = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(h.Substring(7), "(\\w+)\\s*=\\s*(?:\"([^\"]*)\"|([^,\\s]+))"))
                p[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            string user, nonce, uri, response, ha1;
            if (!p.TryGetValue("username", out user) || !p.TryGetValue("nonce", out nonce) || !p.TryGetValue("uri", out uri) || !p.TryGetValue("response", out response)) return null;
            lock (nonces) if (!nonces.Contains(nonce)) return null;
            lock (store.Sync) if (!store.Users.TryGetValue(user, out ha1)) return null;
            string realm;
            if (p.TryGetValue("realm", out realm) && realm != store.Realm) return null;
            string ha2 = Store.Md5Hex(request.HttpMethod + ":" + uri);
            string qop, nc, cnonce;
            string expect = p.TryGetValue("qop", out qop) && p.TryGetValue("nc", out nc) && p.TryGetValue("cnonce", out cnonce)
                ? Store.Md5Hex(ha1 + ":" + nonce + ":" + nc + ":" + cnonce + ":" + qop + ":" + ha2)
                : Store.Md5Hex(ha1 + ":" + nonce + ":" + ha2);
            return string.Equals(expect, response, StringComparison.OrdinalIgnoreCase) ? user : null;
        }
    }
}
