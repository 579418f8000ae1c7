// Stand-in for the outside typed WS-Management class library (Intel.Manageability.Cim): endpoint
// references, the XML names, and the base of the typed classes. An instance is kept as the XML the
// device sent; properties read and write its elements, Put sends it back whole.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Intel.Manageability.Cim.Xml;
using Intel.Manageability.WSManagement;

namespace Intel.Manageability.Cim.Xml
{
    public static class CimXml
    {
        public static readonly XNamespace Wsa = "http://schemas.xmlsoap.org/ws/2004/08/addressing";
        public static readonly XNamespace Wsman = "http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd";
        public const string Anonymous = "http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous";
        // The CIM key properties that name an instance.
        public static readonly string[] KeyNames = { "InstanceID", "CreationClassName", "Name", "SystemCreationClassName", "SystemName", "DeviceID" };

        public static string ResourceUri(string className)
        {
            if (className.StartsWith("CIM_")) return "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/" + className;
            if (className.StartsWith("IPS_")) return "http://intel.com/wbem/wscim/1/ips-schema/1/" + className;
            return "http://intel.com/wbem/wscim/1/amt-schema/1/" + className;
        }
    }
}

namespace Intel.Manageability.Cim
{
    /// <summary>An endpoint reference: address, resource URI and selectors.</summary>
    public class CimReference
    {
        private XElement _epr;

        public CimReference()
        {
            _epr = new XElement(CimXml.Wsa + "EndpointReference", new XElement(CimXml.Wsa + "Address", CimXml.Anonymous));
        }

        public CimReference(XElement epr)
        {
            _epr = epr;
        }

        public string ResourceUri
        {
            get
            {
                XElement u = _epr.Descendants(CimXml.Wsman + "ResourceURI").FirstOrDefault();
                return u == null ? null : u.Value.Trim();
            }
        }

        /// <summary>The selectors as the inner XML of a wsman:SelectorSet header.</summary>
        public string SelectorSet
        {
            get
            {
                return string.Concat(_epr.Descendants(CimXml.Wsman + "Selector").Select(s =>
                    "<wsman:Selector Name=\"" + (string)s.Attribute("Name") + "\">" + System.Security.SecurityElement.Escape(s.Value.Trim()) + "</wsman:Selector>"));
            }
        }

        /// <summary>The reference as a method parameter or property of the given name.</summary>
        public XElement ToElement(XName name)
        {
            return new XElement(name, _epr.Elements());
        }

        public static CimReference Of(XElement instance)
        {
            XNamespace ns = instance.Name.Namespace;
            // Every element of the instance named in KeyNames becomes a selector, whatever the
            // class, while the CIM schema marks keys class by class, so a non-key property with
            // one of these names is sent as a selector too.
            return new CimReference(new XElement(CimXml.Wsa + "EndpointReference",
                new XElement(CimXml.Wsa + "Address", CimXml.Anonymous),
                new XElement(CimXml.Wsa + "ReferenceParameters",
                    new XElement(CimXml.Wsman + "ResourceURI", ns.NamespaceName),
                    new XElement(CimXml.Wsman + "SelectorSet",
                        CimXml.KeyNames.Select(k => instance.Element(ns + k)).Where(e => e != null)
                            .Select(e => new XElement(CimXml.Wsman + "Selector", new XAttribute("Name", e.Name.LocalName), e.Value.Trim()))))));
        }
    }
}

namespace Intel.Manageability.Cim.Typed
{
    public abstract class CimBase
    {
        protected readonly IWSManClient _client;
        protected readonly XNamespace _ns;
        private XElement _instance;

        protected CimBase(IWSManClient client, string className)
        {
            _client = client;
            _ns = CimXml.ResourceUri(className);
            _instance = new XElement(_ns + className);
        }

        internal void Load(XElement instance)
        {
            _instance = instance;
        }

        protected static Collection<T> Enumerate<T>(IWSManClient client, Func<IWSManClient, T> create) where T : CimBase
        {
            Collection<T> list = new Collection<T>();
            T probe = create(client);
            foreach (XElement e in client.Enumerate(probe._ns.NamespaceName))
            {
                T item = create(client);
                item.Load(e);
                list.Add(item);
            }
            return list;
        }

        public CimReference Reference
        {
            get { return CimReference.Of(_instance); }
        }

        /// <summary>Reads the instance this object names (by its keys once read), or the class's first one.</summary>
        public void Get()
        {
            _instance = _client.Get(_ns.NamespaceName, _instance.HasElements ? Reference.SelectorSet : null);
        }

        public void Get(CimReference reference)
        {
            _instance = _client.Get(reference.ResourceUri ?? _ns.NamespaceName, reference.SelectorSet);
        }

        public void Put()
        {
            _client.Put(_ns.NamespaceName, _instance);
        }

        protected string this[string name]
        {
            get
            {
                XElement e = _instance.Element(_ns + name);
                return e == null ? null : e.Value.Trim();
            }
            set
            {
                XElement e = _instance.Element(_ns + name);
                if (value == null) { if (e != null) e.Remove(); }
                else if (e != null) e.Value = value;
                else _instance.Add(new XElement(_ns + name, value));
            }
        }

        /// <summary>
        /// Only the exact text "true" reads as true; XML Schema also allows "1" for a true boolean,
        /// which reads as false here.
        /// </summary>
        protected bool GetBool(string name) { return this[name] == "true"; }
        protected void SetBool(string name, bool value) { this[name] = value ? "true" : "false"; }
        protected ulong GetNumber(string name) { ulong v; ulong.TryParse(this[name], out v); return v; }

        protected CimReference GetReference(string name)
        {
            XElement e = _instance.Element(_ns + name);
            return e == null ? null : new CimReference(e);
        }

        /// <summary>Invokes a method on this instance; the arguments are name/value pairs (a CimReference,
        /// a CimReference[] or a plain value; null leaves it out). Returns ReturnValue and the output element.</summary>
        protected uint Invoke(string method, out XElement output, params object[] args)
        {
            XElement input = new XElement(_ns + (method + "_INPUT"));
            for (int i = 0; i < args.Length; i += 2)
            {
                XName name = _ns + (string)args[i];
                object v = args[i + 1];
                if (v is CimReference) input.Add(((CimReference)v).ToElement(name));
                else if (v is CimReference[]) foreach (CimReference r in (CimReference[])v) input.Add(r.ToElement(name));
                else if (v != null) input.Add(new XElement(name, v is bool ? ((bool)v ? "true" : "false") : v.ToString()));
            }
            output = _client.Invoke(_ns.NamespaceName, method, input, _instance.HasElements ? Reference.SelectorSet : null);
            XElement rv = output.Elements().FirstOrDefault(e => e.Name.LocalName == "ReturnValue");
            uint ret;
            if (rv == null || !uint.TryParse(rv.Value.Trim(), out ret)) throw new Exception(method + ": no ReturnValue");
            return ret;
        }

        protected CimReference OutReference(XElement output, string name)
        {
            XElement e = output.Elements().FirstOrDefault(x => x.Name.LocalName == name);
            return e == null ? null : new CimReference(e);
        }
    }
}
