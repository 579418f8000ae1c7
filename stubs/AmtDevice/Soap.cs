// Part of the Intel AMT device stand-in: the SOAP services on the HTTP port (/<Name>Service,
// document/literal, wrapped). A call is answered with <Method>Response in the request's
// namespace, its parts taken from the device's state. A service or method that the device does
// not offer gets HTTP 404, as on a device without it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        public class Call
        {
            public XElement Input;
            public string User;
            public XNamespace Ns;
            public readonly List<XElement> Output = new List<XElement>();

            public string In(string name)
            {
                XElement e = Input.Elements().FirstOrDefault(x => x.Name.LocalName == name);
                return e == null ? null : e.Value.Trim();
            }
            public XElement InElement(string name)
            {
                return Input.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            }
            public void Out(string name, object value)
            {
                Output.Add(new XElement(Ns + name, value is bool ? ((bool)value ? "true" : "false") : value));
            }
        }

        readonly Store store;
        readonly Methods methods;
        readonly Dictionary<string, Action<Call>> table = new Dictionary<string, Action<Call>>();

        public Soap(Store store, Methods methods)
        {
            this.store = store;
            this.methods = methods;
            AddServices();
            AddCommanderServices();
            AddSecurityServices();
        }

        partial void AddServices();
        partial void AddCommanderServices();
        partial void AddSecurityServices();

        public string Handle(string service, string body, string user, out int status)
        {
            status = 404;
            XElement env, input;
            try
            {
                env = XDocument.Parse(body).Root;
                input = env.Element(env.Name.Namespace + "Body").Elements().First();
            }
            catch (Exception) { return null; }
            // Some requests are named <Method>Request; the reply is <Method>Response either way.
            string method = input.Name.LocalName.EndsWith("Request") ? input.Name.LocalName.Substring(0, input.Name.LocalName.Length - 7) : input.Name.LocalName;
            Action<Call> f;
            if (!table.TryGetValue(service + "." + method, out f)) return null;
            Call c = new Call { Input = input, User = user, Ns = input.Name.Namespace };
            lock (store.Sync) f(c);
            Console.WriteLine("SOAP " + service + "." + method);
            status = 200;
            XNamespace s = env.Name.Namespace;
            XElement reply = new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", s.NamespaceName),
                new XElement(s + "Body", new XElement(c.Ns + (method + "Response"), new XAttribute("xmlns", c.Ns.NamespaceName), c.Output)));
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + reply.ToString(SaveOptions.DisableFormatting);
        }
    }
}
