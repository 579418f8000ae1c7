// Part of the Intel AMT device stand-in: the wake-on-event service (WoxService, SOAP). It keeps the
// connected applications and, per application, its network agents, filters, generators,
// credentials, documents and UPnP root devices, each under a handle it hands out. Status codes are
// the service's: 0 success, 8193 not connected, 8197 failure, 8200 bad interface (application)
// handle, 8201 bad agent handle, 8202 bad generator id, 8203 bad filter id, 8204 bad document id.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        // kind -> handle -> the owning application's handle (an application owns itself).
        readonly Dictionary<string, Dictionary<uint, uint>> wox = new Dictionary<string, Dictionary<uint, uint>>();
        readonly HashSet<uint> runningAgents = new HashSet<uint>();
        uint woxNext = 1;

        Dictionary<uint, uint> Wox(string kind)
        {
            Dictionary<uint, uint> t;
            if (!wox.TryGetValue(kind, out t)) wox[kind] = t = new Dictionary<uint, uint>();
            return t;
        }

        // The calling application, or null when its handle is unknown (8200 is answered).
        uint? App(Call c)
        {
            uint h;
            if (uint.TryParse(c.In("AppHandle"), out h) && Wox("app").ContainsKey(h)) return h;
            c.Out("StatusCode", 8200);
            return null;
        }

        Action<Call> WoxAdd(string kind, string idName)
        {
            return c =>
            {
                uint? app = App(c);
                if (app == null) return;
                if (kind == "agent" && Wox("agent").Values.Count(a => a == app) >= 4) { c.Out("StatusCode", 8198); return; }
                uint id = woxNext++;
                Wox(kind)[id] = app.Value;
                c.Out("StatusCode", 0);
                c.Out(idName, id);
            };
        }

        // Remove (or, with remove false, look up) one item of the application; outputs are then added.
        Action<Call> WoxItem(string kind, string idName, uint bad, bool remove, params string[] outputs)
        {
            return c =>
            {
                uint? app = App(c);
                if (app == null) return;
                uint id, owner;
                if (!uint.TryParse(c.In(idName), out id) || !Wox(kind).TryGetValue(id, out owner) || owner != app) { c.Out("StatusCode", bad); return; }
                if (kind == "generator" && remove && runningAgents.Any(a => Wox("agent")[a] == app)) { c.Out("StatusCode", bad); return; }
                if (remove) { Wox(kind).Remove(id); runningAgents.Remove(id); }
                c.Out("StatusCode", 0);
                // The outputs listed for a call are empty elements, with TransactionStatus and
                // TimePassed fixed at 0. They never reflect the item's real state, unlike the
                // service, which reports the generator, filter or transaction status.
                foreach (string o in outputs) c.Output.Add(new XElement(c.Ns + o, o == "TransactionStatus" || o == "TimePassed" ? "0" : null));
            };
        }

        void AddWox()
        {
            const string W = "WoxService.";
            // GetVersion answers with an empty Version element, whereas the real service reports
            // its version there.
            table[W + "GetVersion"] = c => { c.Out("StatusCode", 0); c.Output.Add(new XElement(c.Ns + "Version")); };
            table[W + "Connect"] = c =>
            {
                uint id = woxNext++;
                Wox("app")[id] = id;
                c.Out("StatusCode", 0);
                c.Out("AppHandle", id);
            };
            table[W + "Disconnect"] = c =>
            {
                uint? app = App(c);
                if (app == null) return;
                foreach (Dictionary<uint, uint> t in wox.Values)
                    foreach (uint k in t.Where(kv => kv.Value == app).Select(kv => kv.Key).ToList()) { t.Remove(k); runningAgents.Remove(k); }
                c.Out("StatusCode", 0);
            };
            // Both capability calls answer with an empty element (Capability, CapabilityBuffer),
            // where the real service fills in the device's capability data.
            table[W + "GetCapability"] = c => { if (App(c) == null) return; c.Out("StatusCode", 0); c.Output.Add(new XElement(c.Ns + "Capability")); };
            table[W + "GetNetAgentCapability"] = c => { if (App(c) == null) return; c.Out("StatusCode", 0); c.Output.Add(new XElement(c.Ns + "CapabilityBuffer")); };
            table[W + "AddNetAgent"] = WoxAdd("agent", "AgentHandle");
            table[W + "RemoveAgent"] = WoxItem("agent", "AgentHandle", 8201, true);
            table[W + "StartAgent"] = c => { uint h; bool ok = uint.TryParse(c.In("AgentHandle"), out h) && Wox("agent").ContainsKey(h); if (ok) runningAgents.Add(h); c.Out("StatusCode", ok ? 0 : 8201); };
            table[W + "StopAgent"] = c => { uint h; bool ok = uint.TryParse(c.In("AgentHandle"), out h) && runningAgents.Remove(h); c.Out("StatusCode", ok ? 0 : 8201); };
            table[W + "AgentGetStatus"] = c => { if (App(c) == null) return; c.Out("StatusCode", 0); c.Output.Add(new XElement(c.Ns + "AgentStatus")); };
            table[W + "AgentAddStunGenerator"] = WoxAdd("generator", "GeneratorId");
            table[W + "SipAgentAddRegisterGenerator"] = WoxAdd("generator", "GeneratorId");
            table[W + "NetAgentRemoveGenerator"] = WoxItem("generator", "GeneratorId", 8202, true);
            table[W + "NetAgentGetGeneratorStatus"] = WoxItem("generator", "GeneratorId", 8202, false, "GeneratorStatus");
            table[W + "NetAgentGetLastGeneratedPacket"] = WoxItem("generator", "GeneratorId", 8202, false, "Buffer", "TxPacketInfo", "TimePassed");
            table[W + "SipAgentAddFilter"] = WoxAdd("filter", "FilterId");
            table[W + "NetAgentRemoveFilter"] = WoxItem("filter", "FilterId", 8203, true);
            table[W + "NetAgentGetFilterStatus"] = WoxItem("filter", "FilterId", 8203, false, "FilterStatus");
            table[W + "SipStatefulFilterGetStatus"] = WoxItem("filter", "FilterId", 8203, false, "TransactionStatus");
            table[W + "SipStatefulFilterTerminateTransaction"] = WoxItem("filter", "FilterId", 8203, false);
            // No packet has been received by any filter: the buffer is empty.
            table[W + "NetAgentGetNextBufferedPacket"] = c =>
            {
                if (App(c) == null) return;
                c.Out("StatusCode", 0);
                foreach (string o in new[] { "Buffer", "RxPacketInfo" }) c.Output.Add(new XElement(c.Ns + o));
                foreach (string o in new[] { "FilterId", "TimePassed", "NumUnReadPacket" }) c.Out(o, 0);
            };
            table[W + "SipAgentAddCredential"] = WoxAdd("credential", "CredentialId");
            table[W + "SipAgentRemoveCredential"] = WoxItem("credential", "CredentialId", 8194, true);
            table[W + "SipAgentSetUnsupportedMethodResponse"] = c => { if (App(c) == null) return; c.Out("StatusCode", 0); };
            table[W + "AddDocument"] = WoxAdd("document", "DocumentId");
            table[W + "RemoveDocument"] = WoxItem("document", "DocumentId", 8204, true);
            table[W + "UpnpAddRootDevice"] = WoxAdd("device", "DeviceId");
            table[W + "UpnpRemoveRootDevice"] = WoxItem("device", "DeviceId", 8194, true);
        }
    }
}
