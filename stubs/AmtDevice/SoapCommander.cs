// Part of the Intel AMT device stand-in: the SOAP methods the console (Manageability Commander)
// calls beyond the stack's connect path: the audit log records, lock and clear (records are the
// AMT_AuditLog instances; the device adds one for each audited change), the circuit breaker
// filters and policies (created and removed) with the policy active on each interface (0 wired,
// 1 wireless), and the remote view of the agent watchdogs (the AMT_AgentPresenceWatchdog
// instances and their actions, added and deleted), and whether the redirection listener is on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        readonly List<KeyValuePair<uint, XElement>> cbFilters = new List<KeyValuePair<uint, XElement>>();
        readonly List<KeyValuePair<uint, XElement>> cbPolicies = new List<KeyValuePair<uint, XElement>>();
        readonly Dictionary<uint, uint> cbEnabled = new Dictionary<uint, uint>(); // hardware id -> policy handle
        readonly Dictionary<string, List<XElement>> wdActions = new Dictionary<string, List<XElement>>();
        uint auditLock;

        partial void AddCommanderServices()
        {
            table["AuditLogService.ReadRecords"] = ReadRecords;
            table["RedirectionService.GetRedirectionListenerState"] = c => { c.Out("StatusCode", 0); c.Out("Enabled", Store.Get(store.First("AMT_RedirectionService"), "ListenerEnabled") == "true"); };
            table["AuditLogService.SetAuditLock"] = c =>
            {
                // Flag 1 takes the lock (handle out), 0 releases the lock of the given handle.
                if (c.In("Flag") == "1") { auditLock = store.NextHandle++; c.Out("StatusCode", 0); c.Out("HandleOut", auditLock); }
                else { uint h = uint.Parse(c.In("Handle") ?? "0"); c.Out("StatusCode", h == auditLock ? 0 : 0x809); c.Out("HandleOut", 0); if (h == auditLock) auditLock = 0; }
            };
            table["AuditLogService.ClearLog"] = c =>
            {
                if (auditLock == 0) { c.Out("StatusCode", 0x10); return; }
                store.All(Store.UriOf("AMT_AuditLog")).Clear();
                Audit(c, 20, 2); // Security Audit Log: log cleared
                c.Out("StatusCode", 0);
            };
            table["CircuitBreakerService.CbQueryCapabilities"] = c =>
            {
                c.Out("StatusCode", 0);
                for (int i = 0; i < Ports().Count; i++)
                    c.Output.Add(new XElement(c.Ns + "Capabilities", new XElement(c.Ns + "HardwareID", i), new XElement(c.Ns + "MaxSupportedFilters", 32), new XElement(c.Ns + "MaxSupportedPolicies", 16)));
                c.Out("MatchedPolicies", cbPolicies.Count);
                c.Out("ActivePolicies", cbEnabled.Count);
            };
            table["CircuitBreakerService.CbFilterEnumerate"] = c =>
            {
                c.Out("StatusCode", 0);
                foreach (var f in cbFilters) c.Output.Add(new XElement(c.Ns + "Filters", Renamed(f.Value, c.Ns + "Filter"), new XElement(c.Ns + "FilterCreationHandle", f.Key)));
            };
            table["CircuitBreakerService.CbFilterCreate"] = c => Create(c, cbFilters, "Filter", "FilterName", 32);
            // A filter that a policy names, or a policy that is active, stays.
            table["CircuitBreakerService.CbFilterRemove"] = c => Remove(c, cbFilters, "FilterCreationHandle", h => cbPolicies.Any(p => p.Value.Elements().Any(e => e.Name.LocalName == "FilterCreationHandles" && e.Value.Trim() == h.ToString())));
            table["CircuitBreakerService.CbPolicyRemove"] = c => Remove(c, cbPolicies, "PolicyCreationHandle", h => cbEnabled.ContainsValue(h));
            table["CircuitBreakerService.CbPolicyEnumerate"] = c =>
            {
                c.Out("StatusCode", 0);
                foreach (var p in cbPolicies) c.Output.Add(new XElement(c.Ns + "Policies", Renamed(p.Value, c.Ns + "Policy"), new XElement(c.Ns + "PolicyCreationHandle", p.Key)));
            };
            table["CircuitBreakerService.CbPolicyCreate"] = c =>
            {
                // Every filter the policy names must exist.
                XElement p = c.InElement("Policy");
                if (p != null && p.Elements().Where(e => e.Name.LocalName == "FilterCreationHandles").Any(e => !cbFilters.Any(f => f.Key.ToString() == e.Value.Trim()))) { c.Out("StatusCode", 0x809); return; }
                Create(c, cbPolicies, "Policy", "PolicyName", 16);
            };
            table["CircuitBreakerService.CbPolicyEnable"] = c =>
            {
                var active = c.Input.Elements().Where(e => e.Name.LocalName == "ActivePolicies")
                    .Select(e => new { Hw = uint.Parse(Store.Get(e, "HardwareID")), Policy = uint.Parse(Store.Get(e, "PolicyCreationHandle")) }).ToList();
                if (active.Any(a => a.Hw >= Ports().Count || !cbPolicies.Any(p => p.Key == a.Policy))) { c.Out("StatusCode", 0x809); return; }
                cbEnabled.Clear();
                foreach (var a in active) cbEnabled[a.Hw] = a.Policy;
                Audit(c, 25, 2); // System defense: policy enabled
                c.Out("StatusCode", 0);
            };
            table["CircuitBreakerService.CbPolicyDisable"] = c => { cbEnabled.Clear(); Audit(c, 25, 3); c.Out("StatusCode", 0); };
            table["CircuitBreakerService.CbPolicyGetEnabled"] = c =>
            {
                c.Out("StatusCode", 0);
                foreach (var e in cbEnabled) c.Output.Add(new XElement(c.Ns + "HwPolicies", new XElement(c.Ns + "HardwareID", e.Key), new XElement(c.Ns + "PolicyCreationHandle", e.Value)));
            };
            table["AgentWatchdogRemoteService.AgentWatchdogEnumerate"] = c =>
            {
                c.Out("StatusCode", 0);
                foreach (XElement w in store.All(Store.UriOf("AMT_AgentPresenceWatchdog")))
                    c.Output.Add(new XElement(c.Ns + "Agents", new XElement(c.Ns + "AgentID", Store.Get(w, "DeviceID")), new XElement(c.Ns + "AgentDescription", Store.Get(w, "ElementName")),
                        new XElement(c.Ns + "TimeoutInterval", Store.Get(w, "TimeoutInterval")), new XElement(c.Ns + "RecoveryInterval", Store.Get(w, "RecoveryInterval") ?? "0")));
            };
            table["AgentWatchdogRemoteService.AgentWatchdogAdd"] = c =>
            {
                XElement a = c.InElement("Agent");
                string id = a == null ? null : Store.Get(a, "AgentID");
                if (string.IsNullOrEmpty(id) || Agent(id) != null) { c.Out("StatusCode", 0x24); return; }
                XNamespace ns = Store.UriOf("AMT_AgentPresenceWatchdog");
                store.Add(new XElement(ns + "AMT_AgentPresenceWatchdog", new XElement(ns + "CreationClassName", "AMT_AgentPresenceWatchdog"), new XElement(ns + "CurrentState", 0),
                    new XElement(ns + "DeviceID", id), new XElement(ns + "ElementName", Store.Get(a, "AgentDescription") ?? ""), new XElement(ns + "SequenceNumber", 0),
                    new XElement(ns + "SystemCreationClassName", "CIM_ComputerSystem"), new XElement(ns + "SystemName", "Intel(r) AMT"),
                    new XElement(ns + "TimeoutInterval", Store.Get(a, "TimeoutInterval") ?? "120"), new XElement(ns + "RecoveryInterval", Store.Get(a, "RecoveryInterval") ?? "0")));
                Audit(c, 26, 0); // Agent presence: agent added
                c.Out("StatusCode", 0);
            };
            table["AgentWatchdogRemoteService.AgentWatchdogDelete"] = c =>
            {
                string id = c.In("AgentID");
                XElement w = Agent(id);
                if (w == null) { c.Out("StatusCode", 0x809); return; }
                store.Remove(w);
                wdActions.Remove(id);
                Audit(c, 26, 1); // Agent presence: agent removed
                c.Out("StatusCode", 0);
            };
            table["AgentWatchdogRemoteService.AgentWatchdogGetActions"] = c =>
            {
                string id = c.In("AgentID");
                if (Agent(id) == null) { c.Out("StatusCode", 0x809); return; }
                c.Out("StatusCode", 0);
                List<XElement> list;
                if (wdActions.TryGetValue(id, out list)) foreach (XElement x in list) c.Output.Add(Renamed(x, c.Ns + "Actions"));
            };
            table["AgentWatchdogRemoteService.AgentWatchdogSetActions"] = c =>
            {
                string id = c.In("AgentID");
                if (Agent(id) == null) { c.Out("StatusCode", 0x809); return; }
                wdActions[id] = c.Input.Elements().Where(e => e.Name.LocalName == "Actions").Select(e => new XElement(e)).ToList();
                c.Out("StatusCode", 0);
            };
        }

        XElement Agent(string id)
        {
            return store.All(Store.UriOf("AMT_AgentPresenceWatchdog")).FirstOrDefault(w => Store.Get(w, "DeviceID") == id);
        }

        // A copy of e under another name, its children put into that name's namespace.
        static XElement Renamed(XElement e, XName name)
        {
            XElement r = new XElement(name, e.Attributes().Where(a => !a.IsNamespaceDeclaration), e.Nodes().Select(n => n is XElement ? (object)new XElement((XElement)n) : n));
            foreach (XElement d in r.Descendants()) d.Name = name.Namespace + d.Name.LocalName;
            return r;
        }

        // Keeps a new filter or policy under a new handle; names are unique, the count limited.
        void Create(Call c, List<KeyValuePair<uint, XElement>> list, string part, string nameField, int max)
        {
            XElement x = c.InElement(part);
            string name = x == null ? null : Store.Get(x, nameField);
            if (string.IsNullOrEmpty(name) || list.Any(p => Store.Get(p.Value, nameField) == name)) { c.Out("StatusCode", 0x24); return; }
            if (list.Count >= max) { c.Out("StatusCode", 0x17); return; }
            uint handle = store.NextHandle++;
            list.Add(new KeyValuePair<uint, XElement>(handle, new XElement(x)));
            Audit(c, 25, 0); // System defense: filter or policy created
            c.Out("StatusCode", 0);
            c.Out(part + "CreationHandle", handle);
        }

        // Drops a filter or policy by its handle.
        void Remove(Call c, List<KeyValuePair<uint, XElement>> list, string handleField, Func<uint, bool> inUse)
        {
            int i = list.FindIndex(p => p.Key.ToString() == c.In(handleField));
            if (i < 0) { c.Out("StatusCode", 0x809); return; }
            if (inUse(list[i].Key)) { c.Out("StatusCode", 0x10); return; }
            list.RemoveAt(i);
            Audit(c, 25, 1); // System defense: filter or policy removed
            c.Out("StatusCode", 0);
        }

        // Adds an audit record (an AMT_AuditLog instance) for the calling Digest user.
        void Audit(Call c, int app, int evt)
        {
            XNamespace ns = Store.UriOf("AMT_AuditLog");
            // Every record gets the loopback address and initiator type 0, whatever connection the
            // call came in on, whereas a real AMT device records the network address of the
            // caller.
            store.Add(new XElement(ns + "AMT_AuditLog", new XElement(ns + "TimeStamp", (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds),
                new XElement(ns + "AuditAppID", app), new XElement(ns + "EventID", evt), new XElement(ns + "InitiatorType", 0),
                new XElement(ns + "Username", c.User), new XElement(ns + "Address", "127.0.0.1")));
        }

        void ReadRecords(Call c)
        {
            List<XElement> all = store.All(Store.UriOf("AMT_AuditLog"));
            int start = Math.Max(1, int.Parse(c.In("StartIndex") ?? "1"));
            List<XElement> page = all.Skip(start - 1).Take(10).ToList();
            c.Out("StatusCode", 0);
            c.Out("TotalRecordCount", all.Count);
            c.Out("RecordsReturned", page.Count);
            foreach (XElement r in page)
                c.Output.Add(new XElement(c.Ns + "EventRecords", new[] { "TimeStamp", "AuditAppID", "EventID", "InitiatorType", "Username", "Address" }.Select(n => new XElement(c.Ns + n, Store.Get(r, n)))));
        }
    }
}
