// Part of the Intel AMT device stand-in: the SOAP methods the stack calls, answered from the
// device's state (the same instances WS-Management shows): core version and Digest realm,
// audit log status, network interfaces (AMT_EthernetPortSettings: 0 wired, 1 wireless),
// wireless settings and profiles, redirection state, network time, endpoint access control and
// the local agent watchdog (SoapWox.cs: wake-on-event; SoapStorage.cs: storage sessions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        // Wireless profiles as the SOAP calls carry them (<Profile> elements), by name.
        readonly Dictionary<string, XElement> profiles = new Dictionary<string, XElement>();
        bool eacEnabled;
        uint? postureSigner;

        partial void AddServices()
        {
            Action<Call> coreVersion = c => { c.Out("StatusCode", 0); c.Out("Version", Store.Get(store.First("CIM_SoftwareIdentity"), "VersionString")); };
            table["SecurityAdministrationService.GetCoreVersion"] = coreVersion;
            table["GeneralInfoService.GetCoreVersion"] = coreVersion;
            table["SecurityAdministrationService.GetDigestRealm"] = c => { c.Out("StatusCode", 0); c.Out("DigestRealm", store.Realm); };
            table["AuditLogService.GetAuditLogStatus"] = c =>
            {
                int n = store.All(Store.UriOf("AMT_AuditLog")).Count;
                c.Out("StatusCode", 0); c.Out("TotalCnt", n); c.Out("RecordsCnt", n); c.Out("PercentageFree", 100 - n * 100 / 1000);
            };
            table["NetworkAdministrationService.EnumerateInterfaces"] = c =>
            {
                c.Out("StatusCode", 0);
                for (int i = 0; i < Ports().Count; i++) c.Out("InterfaceHandles", i);
            };
            table["NetworkAdministrationService.GetInterfaceSettings"] = GetInterfaceSettings;
            table["RedirectionService.GetSolIderState"] = c =>
            {
                string state = Store.Get(store.First("AMT_RedirectionService"), "EnabledState");
                c.Out("StatusCode", 0);
                c.Out("SolEnabled", state == "2" || state == "32770" || state == "32771");
                c.Out("IderEnabled", state == "2" || state == "32769" || state == "32771");
            };
            table["NetworkTimeService.GetLowAccuracyTimeSynch"] = c => { c.Out("StatusCode", 0); c.Out("Time", (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds); };
            table["EndpointAccessControlAdminService.GetEACStatus"] = c => { c.Out("StatusCode", 0); c.Out("EacEnabled", eacEnabled); };
            table["EndpointAccessControlAdminService.EnableEAC"] = c => { eacEnabled = c.In("EacEnabled") == "true"; c.Out("StatusCode", 0); };
            table["EndpointAccessControlAdminService.GetPostureSigner"] = c => { c.Out("StatusCode", 0); if (postureSigner != null) c.Out("CertHandle", postureSigner.Value); };
            table["EndpointAccessControlAdminService.SetPostureSigner"] = c => { string h = c.In("CertHandle"); postureSigner = h == null ? (uint?)null : uint.Parse(h); c.Out("StatusCode", 0); };
            table["EndpointAccessControlAdminService.UpdatePostureState"] = c => c.Out("StatusCode", eacEnabled ? 0 : 0x10);
            table["AgentWatchdogLocalService.AgentWatchdogRegister"] = c => Watchdog(c, "RegisterAgent");
            table["AgentWatchdogLocalService.AgentWatchdogHeartbeat"] = c => Watchdog(c, "AssertPresence");
            table["AgentWatchdogLocalService.AgentWatchdogShutdown"] = c => Watchdog(c, "AssertShutdown");
            // Wireless (status element "Status").
            table["WirelessConfigurationService.GetWirelessSettings"] = c =>
            {
                XElement w = Ports().Skip(1).FirstOrDefault();
                c.Out("Status", 0);
                // RadioOn here only says whether a second Ethernet port instance exists, and
                // ActiveProfile is just the first stored profile name, not the profile actually in
                // use as a real device reports it.
                c.Output.Add(new XElement(c.Ns + "WirelessSettings", new XElement(c.Ns + "RadioOn", w != null ? "true" : "false"),
                    new XElement(c.Ns + "ActiveProfile", Profiles().Keys.FirstOrDefault() ?? "")));
            };
            table["WirelessConfigurationService.GetWirelessCapabilities"] = c =>
            {
                c.Out("Status", 0);
                c.Output.Add(new XElement(c.Ns + "WirelessCapabilities", new[] { "802.11a", "802.11b", "802.11g" }.Select(f => new XElement(c.Ns + "SupportedFeatures", f))));
            };
            table["WirelessConfigurationService.EnumerateWirelessProfiles"] = c => { c.Out("Status", 0); foreach (string n in Profiles().Keys) c.Out("ProfilesNames", n); };
            table["WirelessConfigurationService.GetWirelessProfile"] = c =>
            {
                XElement p;
                if (!Profiles().TryGetValue(c.In("ProfileName") ?? "", out p)) { c.Out("Status", 0x809); return; }
                c.Out("Status", 0);
                c.Output.Add(new XElement(p));
            };
            table["WirelessConfigurationService.AddWirelessProfile"] = c => c.Out("Status", SaveProfile(c.InElement("Profile"), false));
            table["WirelessConfigurationService.UpdateWirelessProfile"] = c => c.Out("Status", SaveProfile(c.InElement("Profile"), true));
            table["WirelessConfigurationService.RemoveWirelessProfile"] = c => c.Out("Status", Profiles().Remove(c.In("ProfileName") ?? "") ? 0 : 0x809);
            AddWox();
            AddStorage();
        }

        List<XElement> Ports()
        {
            return store.All(Store.UriOf("AMT_EthernetPortSettings"));
        }

        void GetInterfaceSettings(Call c)
        {
            int handle;
            XElement port = int.TryParse(c.In("InterfaceHandle"), out handle) && handle >= 0 && handle < Ports().Count ? Ports()[handle] : null;
            if (port == null) { c.Out("StatusCode", 0x809); return; }
            XNamespace ns = c.Ns;
            c.Out("StatusCode", 0);
            c.Output.Add(new XElement(ns + "InterfaceDescriptor",
                new XElement(ns + "HardwareAddressDescription", handle == 0 ? "Wired" : "Wireless"),
                new XElement(ns + "MACAddress", Store.Get(port, "MACAddress")),
                new XElement(ns + "InterfaceMode", Store.Get(port, "SharedMAC") == "true" ? "SHARED_MAC_ADDRESS" : "SEPARATE_MAC_ADDRESS"),
                new XElement(ns + "LinkPolicy", Store.Get(port, "LinkPolicy") ?? "1"),
                new XElement(ns + "DhcpEnabled", Store.Get(port, "DHCPEnabled") ?? "true"),
                new XElement(ns + "IPv4Parameters",
                    new XElement(ns + "LocalAddress", Address(Store.Get(port, "IPAddress"))),
                    new XElement(ns + "SubnetMask", Address(Store.Get(port, "SubnetMask"))),
                    new XElement(ns + "DefaultGatewayAddress", Address(Store.Get(port, "DefaultGateway"))),
                    new XElement(ns + "PrimaryDnsAddress", Address(Store.Get(port, "PrimaryDNS"))),
                    new XElement(ns + "SecondaryDnsAddress", Address(Store.Get(port, "SecondaryDNS"))))));
        }

        // An IPv4 address as the SOAP number (most significant byte first).
        static uint Address(string dotted)
        {
            IPAddress a;
            if (dotted == null || !IPAddress.TryParse(dotted, out a)) return 0;
            byte[] b = a.GetAddressBytes();
            return (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]);
        }

        // The profiles start as the device's CIM_WiFiEndpointSettings (name, priority, SSID).
        Dictionary<string, XElement> Profiles()
        {
            if (profiles.Count == 0 && !profilesLoaded)
            {
                XNamespace ns = "http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01";
                foreach (XElement w in store.All(Store.UriOf("CIM_WiFiEndpointSettings")))
                    profiles[Store.Get(w, "ElementName")] = new XElement(ns + "Profile",
                        new XElement(ns + "ProfileName", Store.Get(w, "ElementName")),
                        new XElement(ns + "Priority", Store.Get(w, "Priority") ?? "1"),
                        new XElement(ns + "SSID", Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(Store.Get(w, "SSID") ?? ""))));
            }
            profilesLoaded = true;
            return profiles;
        }
        bool profilesLoaded;

        uint SaveProfile(XElement p, bool update)
        {
            string name = p == null ? null : p.Elements().Where(e => e.Name.LocalName == "ProfileName").Select(e => e.Value.Trim()).FirstOrDefault();
            if (string.IsNullOrEmpty(name) || name.Length > 32) return 0x24;
            if (update != Profiles().ContainsKey(name)) return update ? 0x809u : 0x24u;
            if (!update && Profiles().Count >= 16) return 0x17;
            Profiles()[name] = new XElement(p);
            return 0;
        }

        // The local watchdog calls are the WS-Man watchdog methods on the agent's AMT_AgentPresenceWatchdog.
        void Watchdog(Call c, string method)
        {
            string uri = Store.UriOf("AMT_AgentPresenceWatchdog");
            XElement target = store.Find(uri, new List<XElement> { new XElement(Store.Wsman + "Selector", new XAttribute("Name", "DeviceID"), c.In("AgentID") ?? "") });
            XNamespace ns = uri;
            XElement input = new XElement(ns + (method + "_INPUT"));
            if (c.In("SessionSequenceNumber") != null) input.Add(new XElement(ns + "SequenceNumber", c.In("SessionSequenceNumber")));
            XElement output = target == null ? null : methods.Invoke(uri, method, input, target, "");
            c.Out("StatusCode", output == null ? 0x809 : uint.Parse(Store.Get(output, "ReturnValue")));
            if (output != null && method == "RegisterAgent")
            {
                c.Out("SessionSequenceNumber", Store.Get(output, "SessionSequenceNumber"));
                c.Out("AgentHeartbeatTime", Store.Get(output, "TimeoutInterval"));
            }
        }
    }
}
