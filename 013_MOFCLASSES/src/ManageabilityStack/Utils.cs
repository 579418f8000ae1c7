using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ManageabilityStack
{
    public class Utils
    {
        /// <summary>
        /// Cuts a device string at its first NUL and trims it; null gives "".
        /// </summary>
        public static string FilterStr(string str)
        {
            if (str == null) return "";
            int i = str.IndexOf('\0');
            if (i >= 0) str = str.Substring(0, i);
            return str.Trim();
        }

        /// <summary>
        /// FilterStr for display texts: also folds runs of blanks into one.
        /// </summary>
        public static string FilterStrEx(string str)
        {
            str = FilterStr(str);
            while (str.IndexOf("  ") >= 0) str = str.Replace("  ", " ");
            return str;
        }

        public static bool IsMono()
        {
            return Type.GetType("Mono.Runtime") != null;
        }

        /// <summary>
        /// Inserts node among parent's children in the order of their texts.
        /// </summary>
        public static void AddTreeNodeSorted(TreeNode parent, TreeNode node)
        {
            int i = 0;
            while (i < parent.Nodes.Count && string.Compare(parent.Nodes[i].Text, node.Text, true) <= 0) i++;
            parent.Nodes.Insert(i, node);
        }

        /// <summary>
        /// The tags of the given type found under node, at any depth.
        /// </summary>
        public static ArrayList GetNodeTagsofType(TreeNode node, Type type)
        {
            ArrayList tags = new ArrayList();
            foreach (TreeNode n in node.Nodes)
            {
                if (n.Tag != null && n.Tag.GetType() == type) tags.Add(n.Tag);
                tags.AddRange(GetNodeTagsofType(n, type));
            }
            return tags;
        }

        public static string Serialize(object obj, Type type)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(type).Serialize(writer, obj);
            return writer.ToString();
        }

        /// <summary>
        /// The object the XML holds, or null when it is not XML of the given type.
        /// </summary>
        public static object Unserialize(string xml, Type type)
        {
            if (xml == null) return null;
            try { return new XmlSerializer(type).Deserialize(new StringReader(xml)); }
            catch (InvalidOperationException) { return null; }
        }

        public static void SerializeToClipboard(object obj, Type type)
        {
            Clipboard.SetDataObject(Serialize(obj, type), true);
        }

        public static object UnSerializeFromClipboard(Type type)
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data == null) return null;
            return Unserialize((string)data.GetData(typeof(string)), type);
        }

        public static byte[] SerializeBinary(object obj)
        {
            MemoryStream ms = new MemoryStream();
            new BinaryFormatter().Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// The object the bytes hold, or null when they cannot be read back.
        /// </summary>
        public static object UnserializeBinary(byte[] data)
        {
            try { return new BinaryFormatter().Deserialize(new MemoryStream(data)); }
            catch (Exception) { return null; }
        }

        public static void ErrorMessageBox(IWin32Window owner, string call, AmtCallStatus status)
        {
            MessageBox.Show(owner, string.Format("Call {0} failed: {1}.", call, status), "Intel AMT", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Keeps only digits and dots in the box, leaving the caret where it was.
        /// </summary>
        public static void FilterIpAddress(TextBox box)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in box.Text) if (char.IsDigit(c) || c == '.') sb.Append(c);
            if (sb.ToString() == box.Text) return;
            int caret = Math.Max(0, box.SelectionStart - (box.Text.Length - sb.Length));
            box.Text = sb.ToString();
            box.SelectionStart = Math.Min(caret, box.Text.Length);
        }

        /// <summary>
        /// The fully qualified name of this computer.
        /// </summary>
        public static string GetLocalConnectFQDN()
        {
            try { return Dns.GetHostEntry(Dns.GetHostName()).HostName; }
            catch (System.Net.Sockets.SocketException) { return Dns.GetHostName(); }
        }

        public static string BytesToHex(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        private static Hashtable PciNames = new Hashtable();

        /// <summary>
        /// Reads a PCI id list ("vvvv  Vendor" lines, each followed by tab-indented
        /// "dddd  Device" lines) so that hardware modules show vendor and device names.
        /// </summary>
        public static void LoadPciDeviceList(FileInfo file)
        {
            string vendor = null;
            foreach (string line in File.ReadAllLines(file.FullName))
            {
                if (line.Length < 6 || line.StartsWith("#")) continue;
                if (line[0] != '\t') { vendor = line.Substring(0, 4).ToLowerInvariant(); PciNames[vendor] = line.Substring(4).Trim(); }
                else if (vendor != null && line[1] != '\t') PciNames[vendor + ":" + line.Substring(1, 4).ToLowerInvariant()] = line.Substring(5).Trim();
            }
        }

        /// <summary>
        /// "Vendor Device" from the loaded list, or null when the vendor is not in it.
        /// </summary>
        public static string GetPciDeviceName(ushort vendorId, ushort deviceId)
        {
            string v = vendorId.ToString("x4"), vendor = (string)PciNames[v];
            if (vendor == null) return null;
            string device = (string)PciNames[v + ":" + deviceId.ToString("x4")];
            return device == null ? vendor : vendor + " " + device;
        }
    }

    /// <summary>
    /// An entry of a drop-down list: the text shown, the handle it stands for and the object
    /// it was made from.
    /// </summary>
    public class DropDownItem
    {
        public object Tag;
        public int Handle;
        private string text;

        public DropDownItem(string text, int handle, object tag)
        {
            this.text = text;
            Handle = handle;
            Tag = tag;
        }

        public override string ToString() { return text; }
    }

    /// <summary>
    /// Certificate helpers: the client certificates offered for TLS, certificate names and chains.
    /// </summary>
    public class CertificateOperations
    {
        private const string ClientAuthOid = "1.3.6.1.5.5.7.3.2";
        // Key usage OIDs of the console and the local agent certificates.
        private const string ConsoleOid = "2.16.840.1.113741.1.2.1";
        private const string AgentOid = "2.16.840.1.113741.1.2.2";

        public static ICollection GetValidConsoleCertificates() { return GetValidCertificates(ConsoleOid); }
        public static ICollection GetValidAgentCertificates() { return GetValidCertificates(AgentOid); }

        /// <summary>
        /// The current user's certificates that have a private key, are in their validity period
        /// and allow client authentication together with the given usage.
        /// </summary>
        private static ICollection GetValidCertificates(string oid)
        {
            ArrayList list = new ArrayList();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try { store.Open(OpenFlags.ReadOnly); }
            catch (Exception) { return list; }
            foreach (X509Certificate2 cert in store.Certificates)
            {
                if (!cert.HasPrivateKey || cert.NotBefore > DateTime.Now || cert.NotAfter < DateTime.Now) continue;
                bool client = false, usage = false;
                foreach (X509Extension ext in cert.Extensions)
                {
                    X509EnhancedKeyUsageExtension eku = ext as X509EnhancedKeyUsageExtension;
                    if (eku == null) continue;
                    foreach (System.Security.Cryptography.Oid o in eku.EnhancedKeyUsages)
                    {
                        if (o.Value == ClientAuthOid) client = true;
                        if (o.Value == oid) usage = true;
                    }
                }
                if (client && usage) list.Add(cert);
            }
            store.Close();
            return list;
        }

        public static string[] GetCertificateCommonNames(X509Certificate2 cert)
        {
            ArrayList names = new ArrayList();
            foreach (string part in cert.Subject.Split(','))
            {
                string p = part.Trim();
                if (p.StartsWith("CN=")) names.Add(p.Substring(3));
            }
            return (string[])names.ToArray(typeof(string));
        }

        public static string GetCertificateLongString(X509Certificate2 cert)
        {
            if (cert == null) return "";
            return string.Format("{0}, issued by {1}, valid {2:d} to {3:d}", cert.GetNameInfo(X509NameType.SimpleName, false), cert.GetNameInfo(X509NameType.SimpleName, true), cert.NotBefore, cert.NotAfter);
        }

        /// <summary>
        /// Writes the current user's trusted root certificates to a PEM file; false when the
        /// file cannot be written.
        /// </summary>
        public static bool AllTrustedRootsToPemFile(string path)
        {
            StringBuilder pem = new StringBuilder();
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    pem.Append("# ").Append(cert.Subject).Append("\r\n-----BEGIN CERTIFICATE-----\r\n");
                    pem.Append(Convert.ToBase64String(cert.RawData, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n-----END CERTIFICATE-----\r\n");
                }
                store.Close();
                File.WriteAllText(path, pem.ToString());
                return true;
            }
            catch (Exception) { return false; }
        }

        public static bool IsKeyExportable(X509Certificate2 cert)
        {
            try { cert.Export(X509ContentType.Pkcs12); return true; }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// The chain as a PKCS #7 SignedData blob (the device's chain encoding 11).
        /// </summary>
        public static byte[] CertificateChainToBytes(X509Certificate2[] chain)
        {
            return new X509Certificate2Collection(chain).Export(X509ContentType.Pkcs7);
        }
    }
}
