// Stand-in for the outside WS-Management client (Intel.Manageability.WSManagement): Get, Put,
// Enumerate/Pull and Invoke on resource URIs, as SOAP 1.2 envelopes posted to
// http(s)://<host>:<port>/wsman with HTTP Digest sign-in (Negotiate when no user is given), through
// the given HTTP proxy. Each call reads and closes its reply; a fault or an HTTP error throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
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
        private readonly ICredentials _credentials;
        private readonly IWebProxy _proxy;

        public WSManClient(string host, ushort port, bool tls, string user, string password, string httpProxy)
        {
            _url = (tls ? "https://" : "http://") + host + ":" + port + "/wsman";
            CredentialCache credentials = new CredentialCache();
            if (string.IsNullOrEmpty(user))
                credentials.Add(new Uri(_url), "Negotiate", CredentialCache.DefaultNetworkCredentials);
            else
                credentials.Add(new Uri(_url), "Digest", new NetworkCredential(user, password));
            _credentials = credentials;
            _proxy = string.IsNullOrEmpty(httpProxy) ? null : new WebProxy("http://" + httpProxy);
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
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "POST";
            request.ContentType = "application/soap+xml;charset=UTF-8";
            request.Credentials = _credentials;
            request.Proxy = _proxy;
            request.KeepAlive = false;
            request.Timeout = 30000;
            request.ContentLength = data.Length;
            using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            string reply;
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    reply = r.ReadToEnd();
            }
            catch (WebException e)
            {
                string reason = e.Message;
                if (e.Response != null)
                {
                    using (StreamReader r = new StreamReader(e.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        string fault = r.ReadToEnd();
                        try { reason = XDocument.Parse(fault).Descendants(Soap + "Text").Select(t => t.Value).FirstOrDefault() ?? reason; }
                        catch (Exception) { }
                    }
                    e.Response.Close();
                }
                throw new Exception(action.Substring(action.LastIndexOf('/') + 1) + " " + resourceUri.Substring(resourceUri.LastIndexOf('/') + 1) + ": " + reason);
            }
            return XDocument.Parse(reply).Root.Element(Soap + "Body");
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
