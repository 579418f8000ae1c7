// Part of the Intel AMT device stand-in: the device's state. Every CIM/AMT/IPS class is a list of
// instances (XML elements in the class's resource-URI namespace), seeded from Seed.xml and then
// read and changed by the WS-Management and SOAP requests. Users (Digest accounts) are kept beside it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace AmtDevice
{
    public class Store
    {
        public const string CimSchema = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/";
        public const string AmtSchema = "http://intel.com/wbem/wscim/1/amt-schema/1/";
        public const string IpsSchema = "http://intel.com/wbem/wscim/1/ips-schema/1/";
        public static readonly XNamespace Wsa = "http://schemas.xmlsoap.org/ws/2004/08/addressing";
        public static readonly XNamespace Wsman = "http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd";
        // The properties that name an instance (used for selectors when a request or a reply needs them).
        public static readonly string[] KeyNames = { "InstanceID", "CreationClassName", "Name", "SystemCreationClassName", "SystemName", "DeviceID", "Tag", "PolicyRuleName" };

        readonly Dictionary<string, List<XElement>> classes = new Dictionary<string, List<XElement>>();
        public readonly object Sync = new object();
        public string Realm;
        public string Admin;
        public uint NextHandle = 1;

        // The user ACL (AMT_AuthorizationService): Digest users (name and HA1 digest) or Kerberos SIDs.
        public class AclEntry { public uint Handle; public string User; public byte[] Digest; public byte[] Sid; public uint Permission; public List<uint> Realms; }
        public readonly List<AclEntry> Acl = new List<AclEntry>();

        // Third-party data storage: registered applications (Session while one has a storage
        // session open), their blocks, enterprise (EACL) and allocation (FPACL) entries.
        public class StorageApp { public uint Handle; public Guid Uuid; public string Vendor, Application, Enterprise; public bool Session; }
        public class StorageBlock { public uint Handle, App, Size; public string Name; }
        public class FpaclEntry { public uint Handle; public string AttrType, Application, Vendor; public bool Partner; public uint Size; }
        public readonly List<StorageApp> Apps = new List<StorageApp>();
        public readonly List<StorageBlock> Blocks = new List<StorageBlock>();
        public readonly Dictionary<uint, string> Eacl = new Dictionary<uint, string>();
        public readonly List<FpaclEntry> Fpacl = new List<FpaclEntry>();
        // Digest accounts: user name -> HA1 (MD5 of "user:realm:password", lower-case hex).
        public readonly Dictionary<string, string> Users = new Dictionary<string, string>();

        public static string UriOf(string className)
        {
            if (className.StartsWith("CIM_")) return CimSchema + className;
            if (className.StartsWith("IPS_")) return IpsSchema + className;
            return AmtSchema + className;
        }

        public static string ClassOf(string uri)
        {
            return uri.Substring(uri.LastIndexOf('/') + 1);
        }

        // Seed.xml: <Seed> holds one element per instance, named after its class; unqualified
        // properties are put into the class's namespace. A property written <P ref="Class" Key="v"/>
        // is a reference to the instance of Class with those keys.
        public void Load(string file)
        {
            XDocument doc = XDocument.Load(file);
            foreach (XElement e in doc.Root.Elements())
            {
                if (e.Name.LocalName == "UserAcl" || e.Name.LocalName == "StorageApplication") continue;
                XNamespace ns = UriOf(e.Name.LocalName);
                XElement inst = new XElement(e);
                foreach (XElement r in inst.Descendants().Where(d => d.Attribute("ref") != null).ToList())
                {
                    XElement target = new XElement(XNamespace.Get(UriOf((string)r.Attribute("ref"))) + (string)r.Attribute("ref"), r.Attributes().Where(a => a.Name != "ref").Select(a => new XElement(a.Name.LocalName, a.Value)));
                    r.ReplaceWith(Reference(r.Name, "http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous", target));
                }
                Add(Qualify(inst, ns));
            }
            // The Digest realm is the one the device reports in AMT_GeneralSettings. <UserAcl
            // Username= Password= AccessPermission= Realms="n n"/> seeds a Digest user of the ACL.
            Realm = Get(First("AMT_GeneralSettings"), "DigestRealm");
            foreach (XElement u in doc.Root.Elements("UserAcl"))
            {
                string user = (string)u.Attribute("Username");
                AclEntry a = new AclEntry { Handle = NextHandle++, User = user, Permission = (uint)u.Attribute("AccessPermission"),
                    Realms = ((string)u.Attribute("Realms")).Split(' ').Select(uint.Parse).ToList() };
                a.Digest = Enumerable.Range(0, 16).Select(i => Convert.ToByte(Md5Hex(user + ":" + Realm + ":" + (string)u.Attribute("Password")).Substring(2 * i, 2), 16)).ToArray();
                Acl.Add(a);
                Users[user] = Md5Hex(user + ":" + Realm + ":" + (string)u.Attribute("Password"));
            }
            // <StorageApplication Enterprise= Vendor= Application= Uuid=/> seeds a registered storage application.
            foreach (XElement a in doc.Root.Elements("StorageApplication"))
                Apps.Add(new StorageApp { Handle = NextHandle++, Uuid = new Guid((string)a.Attribute("Uuid")), Enterprise = (string)a.Attribute("Enterprise"),
                    Vendor = (string)a.Attribute("Vendor"), Application = (string)a.Attribute("Application") });
        }

        static XElement Qualify(XElement e, XNamespace ns)
        {
            foreach (XElement d in e.DescendantsAndSelf())
                if (d.Name.Namespace == XNamespace.None) d.Name = ns + d.Name.LocalName;
            return e;
        }

        public static string Md5Hex(string s)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }

        public void SetAdmin(string user, string password)
        {
            lock (Sync) { Admin = user; Users[user] = Md5Hex(user + ":" + Realm + ":" + password); }
        }

        public List<XElement> All(string uri)
        {
            lock (Sync)
            {
                List<XElement> list;
                if (!classes.TryGetValue(uri, out list)) classes[uri] = list = new List<XElement>();
                return list;
            }
        }

        public List<XElement> All(string uri, IList<XElement> selectors)
        {
            lock (Sync) return All(uri).Where(i => Matches(i, selectors)).ToList();
        }

        public XElement Find(string uri, IList<XElement> selectors)
        {
            lock (Sync) return All(uri).FirstOrDefault(i => Matches(i, selectors));
        }

        public XElement First(string className)
        {
            lock (Sync) return All(UriOf(className)).FirstOrDefault();
        }

        public void Add(XElement instance)
        {
            lock (Sync) All(instance.Name.NamespaceName).Add(instance);
        }

        public bool Remove(XElement instance)
        {
            lock (Sync) return All(instance.Name.NamespaceName).Remove(instance);
        }

        // A selector matches when the instance has the named property with the same value; an
        // empty selector value (an unset key on the client's side) matches any value.
        public static bool Matches(XElement instance, IList<XElement> selectors)
        {
            if (selectors == null) return true;
            foreach (XElement s in selectors)
            {
                string name = (string)s.Attribute("Name");
                string want = KeyText(s);
                if (want.Length == 0) continue;
                XElement p = instance.Elements().FirstOrDefault(c => c.Name.LocalName == name);
                if (p == null || KeyText(p) != want) return false;
            }
            return true;
        }

        // The comparable text of a selector or property: a reference is compared by the resource
        // URI and selectors it names (not by its address), a plain value by its text.
        public static string KeyText(XElement e)
        {
            XElement rp = e.Descendants(Wsa + "ReferenceParameters").FirstOrDefault();
            if (rp == null) return e.Value.Trim();
            string uri = rp.Elements(Wsman + "ResourceURI").Select(u => u.Value.Trim()).FirstOrDefault() ?? "";
            IEnumerable<string> sels = rp.Descendants(Wsman + "Selector").Select(s => (string)s.Attribute("Name") + "=" + KeyText(s)).OrderBy(x => x);
            return uri + "|" + string.Join(";", sels);
        }

        public static string Get(XElement instance, string property)
        {
            XElement p = instance.Elements().FirstOrDefault(c => c.Name.LocalName == property);
            return p == null ? null : p.Value.Trim();
        }

        public static void Set(XElement instance, string property, object value)
        {
            XElement p = instance.Elements().FirstOrDefault(c => c.Name.LocalName == property);
            string text = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value);
            if (p != null) p.Value = text;
            else instance.Add(new XElement(instance.Name.Namespace + property, text));
        }

        // The selectors that name an instance (its key properties).
        public static List<XElement> Selectors(XElement instance)
        {
            List<XElement> list = new List<XElement>();
            foreach (string k in KeyNames)
            {
                string v = Get(instance, k);
                if (v != null) list.Add(new XElement(Wsman + "Selector", new XAttribute("Name", k), v));
            }
            return list;
        }

        // An endpoint reference to an instance, as the device hands it out (element name given).
        public static XElement Reference(XName name, string address, XElement instance)
        {
            // The wsman prefix is the one clients look the ResourceURI up by.
            return new XElement(name, new XAttribute(XNamespace.Xmlns + "b", Wsa.NamespaceName), new XAttribute(XNamespace.Xmlns + "wsman", Wsman.NamespaceName),
                new XElement(Wsa + "Address", address),
                new XElement(Wsa + "ReferenceParameters",
                    new XElement(Wsman + "ResourceURI", instance.Name.NamespaceName),
                    new XElement(Wsman + "SelectorSet", Selectors(instance))));
        }

        // The instance an endpoint reference (a property or parameter holding one) points at, or null.
        public XElement Resolve(XElement reference)
        {
            if (reference == null) return null;
            XElement rp = reference.Descendants(Wsa + "ReferenceParameters").FirstOrDefault();
            if (rp == null) return null;
            XElement uri = rp.Element(Wsman + "ResourceURI");
            if (uri == null) return null;
            List<XElement> sels = rp.Descendants(Wsman + "Selector").ToList();
            return Find(uri.Value.Trim(), sels);
        }
    }
}
