// Part of the Intel AMT device stand-in: KVM beyond port 5900. A KVM session over the redirection
// port (16994: StartRedirectionSession "KVMR", then the user's sign-in, then RFB without VNC
// authentication) is allowed while the KVM access point is enabled and the redirection listener is
// on. While any KVM session runs, an IPS_KvmSessionUsingPort instance names the ethernet port it
// uses (setting KvmPort: 0 the wired, 1 the wireless AMT_EthernetPortSettings). And
// AMT_EthernetPortSettings.SetLinkPreference: 1 ME, 2 Host; the link control follows it.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public static class KvmSession
    {
        public static int PortIndex;

        public static bool Enabled(Store store)
        {
            lock (store.Sync)
            {
                XElement sap = store.First("CIM_KVMRedirectionSAP");
                XElement r = store.First("AMT_RedirectionService");
                string state = sap == null ? null : Store.Get(sap, "EnabledState");
                return r != null && Store.Get(r, "ListenerEnabled") == "true" && (state == "2" || state == "6");
            }
        }

        public static XElement Begin(Store store)
        {
            lock (store.Sync)
            {
                List<XElement> ports = store.All(Store.UriOf("AMT_EthernetPortSettings"));
                XElement sap = store.First("CIM_KVMRedirectionSAP");
                if (ports.Count == 0 || sap == null) return null;
                XElement port = ports[PortIndex < ports.Count ? PortIndex : 0];
                XNamespace ns = Store.UriOf("IPS_KvmSessionUsingPort");
                const string anonymous = "http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous";
                XElement inst = new XElement(ns + "IPS_KvmSessionUsingPort",
                    Store.Reference(ns + "Antecedent", anonymous, port),
                    Store.Reference(ns + "Dependent", anonymous, sap));
                store.Add(inst);
                return inst;
            }
        }

        public static void End(Store store, XElement instance)
        {
            if (instance != null) lock (store.Sync) store.Remove(instance);
        }
    }

    public partial class Methods
    {
        void AddKvm()
        {
            table["AMT_EthernetPortSettings.SetLinkPreference"] = c =>
            {
                XElement port = c.Target;
                string preference = c.In("LinkPreference");
                if (port == null || (preference != "1" && preference != "2")) return 5;
                Store.Set(port, "LinkPreference", preference);
                Store.Set(port, "LinkControl", preference);
                return 0;
            };
        }
    }
}
