// Part of the Intel AMT device stand-in: the WS-Management class methods (Invoke) that the AMT
// stack's jobs call, each doing its work on the instance store. A method not listed here is
// answered with an ActionNotSupported fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Methods
    {
        // One call: the method's input element, the instance it was invoked on, and the outputs.
        public class Call
        {
            public XElement Input;
            public XElement Target;
            public string Uri;
            public string Address;
            public readonly List<XElement> Output = new List<XElement>();

            public string In(string name)
            {
                XElement e = InElement(name);
                return e == null ? null : e.Value.Trim();
            }
            public XElement InElement(string name)
            {
                return Input == null ? null : Input.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            }
            public IEnumerable<XElement> InElements(string name)
            {
                return Input == null ? Enumerable.Empty<XElement>() : Input.Elements().Where(e => e.Name.LocalName == name);
            }
            public void Out(string name, object value)
            {
                Output.Add(new XElement(XNamespace.Get(Uri) + name, value is bool ? ((bool)value ? "true" : "false") : value));
            }
            public void OutReference(string name, XElement instance)
            {
                Output.Add(Store.Reference(XNamespace.Get(Uri) + name, Address, instance));
            }
        }

        readonly Store store;
        readonly Dictionary<string, Func<Call, uint>> table = new Dictionary<string, Func<Call, uint>>();

        public Methods(Store store)
        {
            this.store = store;
            table["CIM_PowerManagementService.RequestPowerStateChange"] = RequestPowerStateChange;
            table["CIM_BootService.SetBootConfigRole"] = SetBootConfigRole;
            table["CIM_BootConfigSetting.ChangeBootOrder"] = ChangeBootOrder;
            table["CIM_KVMRedirectionSAP.RequestStateChange"] = RequestStateChange;
            table["AMT_RedirectionService.RequestStateChange"] = RequestStateChange;
            table["AMT_WebUIService.RequestStateChange"] = RequestStateChange;
            table["AMT_UserInitiatedConnectionService.RequestStateChange"] = RequestStateChange;
            AddMore();
            AddKvm();
        }

        partial void AddMore();

        // Runs a method; returns its <Method>_OUTPUT element, or null when the device has no such method.
        public XElement Invoke(string uri, string method, XElement input, XElement target, string address)
        {
            Func<Call, uint> f;
            if (!table.TryGetValue(Store.ClassOf(uri) + "." + method, out f)) return null;
            Call c = new Call { Input = input, Target = target, Uri = uri, Address = address };
            uint r = f(c);
            XElement output = new XElement(XNamespace.Get(uri) + (method + "_OUTPUT"), c.Output);
            output.Add(new XElement(XNamespace.Get(uri) + "ReturnValue", r));
            return output;
        }

        // CIM power states: 2 on, 3/4 sleep, 7 hibernate, 6/8/12/13 off, 5/9/15/16 power cycle,
        // 10/14 reset. The host is the CIM_ComputerSystem "ManagedSystem"; the state it ends in
        // is kept in CIM_AssociatedPowerManagementService.PowerState.
        uint RequestPowerStateChange(Call c)
        {
            XElement host = store.Resolve(c.InElement("ManagedElement"));
            if (host == null || Store.Get(host, "Name") != "ManagedSystem") return 5;
            ushort want;
            if (!ushort.TryParse(c.In("PowerState"), out want)) return 5;
            XElement caps = store.First("CIM_PowerManagementCapabilities");
            if (caps != null && !caps.Elements().Any(e => e.Name.LocalName == "PowerStatesSupported" && e.Value.Trim() == want.ToString())) return 1;
            XElement assoc = store.First("CIM_AssociatedPowerManagementService");
            string was = Store.Get(assoc, "PowerState");
            bool on = was == "2";
            ushort next;
            switch (want)
            {
                case 2: case 5: case 9: case 15: case 16: next = 2; break;
                case 3: case 4: case 7: if (!on) return 2; next = want; break;
                case 6: case 8: case 12: case 13: next = 8; break;
                case 10: case 14: if (!on) return 2; next = 2; break;
                default: return 1;
            }
            Store.Set(assoc, "PowerState", next);
            Store.Set(assoc, "RequestedPowerState", want);
            Console.WriteLine("Power state " + was + " -> " + next);
            return 0;
        }

        // Role 1 (IsNext) is the only role the device takes: the named boot configuration is used
        // at the next boot.
        uint SetBootConfigRole(Call c)
        {
            XElement config = store.Resolve(c.InElement("BootConfigSetting"));
            if (config == null || config.Name.NamespaceName != Store.UriOf("CIM_BootConfigSetting")) return 5;
            if (c.In("Role") != "1") return 1;
            foreach (XElement esd in store.All(Store.UriOf("CIM_ElementSettingData")))
                if (store.Resolve(esd.Elements().FirstOrDefault(e => e.Name.LocalName == "SettingData")) == config) Store.Set(esd, "IsNext", 1);
            return 0;
        }

        // The new boot order of the target configuration: one CIM_OrderedComponent per source, in
        // the order given (none clears it).
        uint ChangeBootOrder(Call c)
        {
            XElement config = c.Target ?? store.First("CIM_BootConfigSetting");
            List<XElement> sources = new List<XElement>();
            foreach (XElement p in c.InElements("Source").Concat(c.InElements("source")))
            {
                XElement s = store.Resolve(p);
                if (s == null || s.Name.NamespaceName != Store.UriOf("CIM_BootSourceSetting")) return 5;
                sources.Add(s);
            }
            string uri = Store.UriOf("CIM_OrderedComponent");
            XNamespace ns = uri;
            store.All(uri).Clear();
            for (int i = 0; i < sources.Count; i++)
            {
                store.Add(new XElement(ns + "CIM_OrderedComponent",
                    Store.Reference(ns + "GroupComponent", c.Address, config),
                    Store.Reference(ns + "PartComponent", c.Address, sources[i]),
                    new XElement(ns + "AssignedSequence", i + 1)));
            }
            return 0;
        }

        // RequestStateChange on a service or access point: the state asked for becomes its
        // EnabledState (2 enabled, 3 disabled, 32768+ the vendor's listener states). The KVM
        // access point and the KVM redirection service go together.
        uint RequestStateChange(Call c)
        {
            XElement target = c.Target ?? store.First(Store.ClassOf(c.Uri));
            ushort state;
            if (target == null || !ushort.TryParse(c.In("RequestedState"), out state)) return 5;
            Store.Set(target, "RequestedState", state);
            Store.Set(target, "EnabledState", state);
            if (Store.ClassOf(c.Uri) == "CIM_KVMRedirectionSAP")
            {
                XElement service = store.First("CIM_RedirectionService");
                if (service != null) Store.Set(service, "EnabledState", state);
            }
            return 0;
        }
    }
}
