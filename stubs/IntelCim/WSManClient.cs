// Stand-in for the outside WS-Management client (Intel.Manageability.WSManagement): Get, Put,
// Enumerate and Invoke on resource URIs, carried by 013's IxsaTor.WsManDirectClient (HTTP Digest
// to <host>:16992/wsman, 16993 with TLS, through the given HTTP proxy). A call the device does not
// answer throws.
using System;
using System.Collections.Generic;
using System.Net;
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
        private const string Declaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        private readonly IxsaTor.WsManDirectClient _client;
        private readonly string _target;

        public WSManClient(string host, ushort port, bool tls, string user, string password, string httpProxy)
        {
            _target = host + ":" + port;
            _client = new IxsaTor.WsManDirectClient(host, user, password, tls, port,
                string.IsNullOrEmpty(httpProxy) ? null : new WebProxy("http://" + httpProxy));
        }

        private static string Selectors(string selectorSet)
        {
            return string.IsNullOrEmpty(selectorSet) ? null : "<wsman:SelectorSet>" + selectorSet + "</wsman:SelectorSet>";
        }

        private Exception Failed(string what, string resourceUri)
        {
            return new Exception(what + " " + resourceUri.Substring(resourceUri.LastIndexOf('/') + 1) + " failed on " + _target);
        }

        public XElement Get(string resourceUri, string selectorSet)
        {
            string body = _client.Get(resourceUri, Selectors(selectorSet));
            if (string.IsNullOrEmpty(body)) throw Failed("Get", resourceUri);
            return XElement.Parse(body);
        }

        public List<XElement> Enumerate(string resourceUri)
        {
            List<XElement> list = new List<XElement>();
            foreach (string item in _client.Enumerate(resourceUri)) list.Add(XElement.Parse(item));
            return list;
        }

        public void Put(string resourceUri, XElement instance)
        {
            if (!_client.Put(resourceUri, Declaration + instance.ToString(SaveOptions.DisableFormatting)))
                throw Failed("Put", resourceUri);
        }

        public XElement Invoke(string resourceUri, string method, XElement input, string selectorSet)
        {
            string body = _client.Invoke(resourceUri, method, Declaration + input.ToString(SaveOptions.DisableFormatting), Selectors(selectorSet));
            if (string.IsNullOrEmpty(body)) throw Failed(method + " on", resourceUri);
            return XElement.Parse(body);
        }
    }
}
