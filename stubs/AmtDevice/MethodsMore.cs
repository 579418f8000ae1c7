// Part of the Intel AMT device stand-in: the further WS-Management class methods the stack's jobs
// call (user ACL, certificates and keys, setup, power schemes, event log, agent watchdogs, remote
// access, third-party storage). Each works on the instance store or on the ACL/storage tables of
// Store. Status values are the device's: 0 success, 0x10 not permitted, 0x24 invalid parameter,
// 0x809 invalid handle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Methods
    {
        const uint InvalidParameter = 0x24, InvalidHandle = 0x809, NotPermitted = 0x10;

        partial void AddMore()
        {
            table["AMT_AuthorizationService.GetAdminAclEntry"] = c => { c.Out("Username", store.Admin); return 0; };
            table["AMT_AuthorizationService.SetAdminAclEntryEx"] = SetAdminAclEntryEx;
            table["AMT_AuthorizationService.EnumerateUserAclEntries"] = EnumerateUserAclEntries;
            table["AMT_AuthorizationService.GetUserAclEntryEx"] = GetUserAclEntryEx;
            table["AMT_AuthorizationService.AddUserAclEntryEx"] = c => SaveUserAclEntry(c, null);
            table["AMT_AuthorizationService.UpdateUserAclEntryEx"] = c => SaveUserAclEntry(c, c.In("Handle"));
            table["AMT_AuthorizationService.RemoveUserAclEntry"] = RemoveUserAclEntry;
            table["AMT_PublicKeyManagementService.AddCertificate"] = c => AddCertificate(c, false);
            table["AMT_PublicKeyManagementService.AddTrustedRootCertificate"] = c => AddCertificate(c, true);
            table["AMT_PublicKeyManagementService.AddKey"] = AddKey;
            // This stub returns success without doing anything, because every setting here takes
            // effect as soon as it is stored. On an AMT device, some configuration changes wait
            // for this call before they apply.
            table["AMT_SetupAndConfigurationService.CommitChanges"] = c => 0;
            table["AMT_SetupAndConfigurationService.Unprovision"] = c => Unprovision(c, true);
            table["AMT_SetupAndConfigurationService.PartialUnprovision"] = c => Unprovision(c, false);
            table["AMT_SetupAndConfigurationService.ResetFlashWearOutProtection"] = c => 0;
            // The PID and PPS are only length-checked here (8 and 32 bytes) and then dropped. A
            // device keeps them as the pre-shared key used for TLS-PSK setup.
            table["AMT_SetupAndConfigurationService.SetTLSPSK"] = SetTLSPSK;
            table["AMT_SystemPowerScheme.SetPowerScheme"] = SetPowerScheme;
            table["AMT_EnvironmentDetectionSettingData.EnableVpnRouting"] = c => { XElement t = c.Target ?? store.First("AMT_EnvironmentDetectionSettingData"); Store.Set(t, "VpnRouting", c.In("Enable") == "true"); return 0; };
            table["CIM_RecordLog.ClearLog"] = ClearLog;
            table["AMT_AgentPresenceWatchdog.RegisterAgent"] = RegisterAgent;
            table["AMT_AgentPresenceWatchdog.AssertPresence"] = c => Heartbeat(c, "2");
            table["AMT_AgentPresenceWatchdog.AssertShutdown"] = c => Heartbeat(c, "1");
            table["AMT_RemoteAccessService.AddMpServer"] = AddMpServer;
            table["AMT_RemoteAccessService.AddRemoteAccessPolicyRule"] = AddRemoteAccessPolicyRule;
            table["AMT_RemoteAccessService.CloseRemoteAccessConnection"] = c => { Store.Set(store.First("AMT_UserInitiatedConnectionService"), "EnabledState", 32768); return 0; };
            AddStorage();
        }

        // ---- users ----

        uint SetAdminAclEntryEx(Call c)
        {
            string user = c.In("Username");
            byte[] digest = Bytes(c.In("DigestPassword"));
            if (string.IsNullOrEmpty(user) || digest == null || digest.Length != 16) return InvalidParameter;
            store.Users.Remove(store.Admin);
            store.Admin = user;
            store.Users[user] = Hex(digest);
            return 0;
        }

        uint EnumerateUserAclEntries(Call c)
        {
            int start;
            if (!int.TryParse(c.In("StartIndex") ?? "1", out start) || start < 1) return InvalidParameter;
            List<Store.AclEntry> page = store.Acl.Skip(start - 1).Take(50).ToList();
            c.Out("TotalCount", store.Acl.Count);
            c.Out("HandlesCount", page.Count);
            foreach (Store.AclEntry e in page) c.Out("Handles", e.Handle);
            return 0;
        }

        uint GetUserAclEntryEx(Call c)
        {
            Store.AclEntry e = store.Acl.FirstOrDefault(a => a.Handle.ToString() == c.In("Handle"));
            if (e == null) return InvalidHandle;
            if (e.Sid != null) c.Out("KerberosUserSid", Convert.ToBase64String(e.Sid));
            else { c.Out("DigestUsername", e.User); c.Out("DigestPassword", Convert.ToBase64String(e.Digest)); }
            c.Out("AccessPermission", e.Permission);
            foreach (uint r in e.Realms) c.Out("Realms", r);
            return 0;
        }

        // Add (handle null) or update an entry: a Digest user can sign in to the device from then on.
        uint SaveUserAclEntry(Call c, string handle)
        {
            Store.AclEntry e;
            if (handle == null) e = new Store.AclEntry();
            else if ((e = store.Acl.FirstOrDefault(a => a.Handle.ToString() == handle)) == null) return InvalidHandle;
            string user = c.In("DigestUsername");
            byte[] digest = Bytes(c.In("DigestPassword"));
            byte[] sid = Bytes(c.In("KerberosUserSid"));
            if (sid == null && (string.IsNullOrEmpty(user) || digest == null || digest.Length != 16)) return InvalidParameter;
            if (user != null && (user == store.Admin || store.Acl.Any(a => a != e && a.User == user))) return InvalidParameter;
            if (store.Acl.Count >= 7 && handle == null) return 0x17; // the table is full
            if (e.User != null) store.Users.Remove(e.User);
            e.User = sid == null ? user : null;
            e.Digest = sid == null ? digest : null;
            e.Sid = sid;
            e.Permission = uint.Parse(c.In("AccessPermission") ?? "2");
            e.Realms = c.InElements("Realms").Select(r => uint.Parse(r.Value.Trim())).ToList();
            if (e.User != null) store.Users[e.User] = Hex(e.Digest);
            if (handle == null) { e.Handle = store.NextHandle++; store.Acl.Add(e); }
            c.Out("Handle", e.Handle);
            return 0;
        }

        uint RemoveUserAclEntry(Call c)
        {
            Store.AclEntry e = store.Acl.FirstOrDefault(a => a.Handle.ToString() == c.In("Handle"));
            if (e == null) return InvalidHandle;
            store.Acl.Remove(e);
            if (e.User != null) store.Users.Remove(e.User);
            return 0;
        }

        // ---- certificates and keys ----

        uint AddCertificate(Call c, bool root)
        {
            byte[] blob = Bytes(c.In("CertificateBlob"));
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert;
            try { cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(blob); }
            catch (Exception) { return InvalidParameter; }
            string uri = Store.UriOf("AMT_PublicKeyCertificate");
            XNamespace ns = uri;
            if (store.All(uri).Any(i => Store.Get(i, "X509Certificate") == Convert.ToBase64String(blob))) return InvalidParameter;
            XElement inst = new XElement(ns + "AMT_PublicKeyCertificate",
                new XElement(ns + "ElementName", "Intel(r) AMT Certificate"),
                new XElement(ns + "InstanceID", "Intel(r) AMT Certificate: Handle: " + store.NextHandle++),
                new XElement(ns + "Issuer", cert.Issuer),
                new XElement(ns + "Subject", cert.Subject),
                new XElement(ns + "TrustedRootCertficate", root ? "true" : "false"),
                new XElement(ns + "X509Certificate", Convert.ToBase64String(blob)));
            store.Add(inst);
            c.OutReference("CreatedCertificate", inst);
            return 0;
        }

        uint AddKey(Call c)
        {
            byte[] blob = Bytes(c.In("KeyBlob"));
            if (blob == null || blob.Length == 0) return InvalidParameter;
            string uri = Store.UriOf("AMT_PublicPrivateKeyPair");
            XNamespace ns = uri;
            XElement inst = new XElement(ns + "AMT_PublicPrivateKeyPair",
                new XElement(ns + "ElementName", "Intel(r) AMT Key"),
                new XElement(ns + "InstanceID", "Intel(r) AMT Key: Handle: " + store.NextHandle++),
                new XElement(ns + "DERKey", Convert.ToBase64String(blob)));
            store.Add(inst);
            c.OutReference("CreatedKey", inst);
            return 0;
        }

        // ---- setup ----

        // Full unprovisioning brings the device back to "pre-provisioning" (0); a partial one keeps it.
        uint Unprovision(Call c, bool full)
        {
            XElement setup = store.First("AMT_SetupAndConfigurationService");
            if (setup == null) return NotPermitted;
            if (full)
            {
                Store.Set(setup, "ProvisioningState", 0);
                if (c.In("ProvisioningMode") != null) Store.Set(setup, "ProvisioningMode", c.In("ProvisioningMode"));
            }
            return 0;
        }

        uint SetTLSPSK(Call c)
        {
            byte[] pid = Bytes(c.In("PID")), pps = Bytes(c.In("PPS"));
            if (pid == null || pps == null || pid.Length != 8 || pps.Length != 32) return InvalidParameter;
            return 0;
        }

        // The scheme named by the selector becomes the current one (IsCurrent 1 on its
        // CIM_ElementSettingData, 2 on the other schemes').
        uint SetPowerScheme(Call c)
        {
            if (c.Target == null) return InvalidParameter;
            foreach (XElement esd in store.All(Store.UriOf("CIM_ElementSettingData")))
            {
                XElement setting = store.Resolve(esd.Elements().FirstOrDefault(e => e.Name.LocalName == "SettingData"));
                if (setting == null || setting.Name.LocalName != "AMT_SystemPowerScheme") continue;
                Store.Set(esd, "IsCurrent", setting == c.Target ? 1 : 2);
            }
            return 0;
        }

        // ---- event log ----

        uint ClearLog(Call c)
        {
            store.All(Store.UriOf("AMT_EventLogEntry")).Clear();
            return 0;
        }

        // ---- agent watchdogs (AMT_AgentPresenceWatchdog, chosen by the DeviceID selector) ----
        // CurrentState: 0 not started, 1 stopped, 2 running, 3 expired.

        uint RegisterAgent(Call c)
        {
            if (c.Target == null) return InvalidHandle;
            Store.Set(c.Target, "CurrentState", 2);
            Store.Set(c.Target, "SequenceNumber", 0);
            c.Out("SessionSequenceNumber", 0);
            c.Out("TimeoutInterval", Store.Get(c.Target, "TimeoutInterval") ?? "120");
            return 0;
        }

        // A heartbeat (state 2) or shutdown (state 1) needs the registered session's next sequence number.
        uint Heartbeat(Call c, string state)
        {
            if (c.Target == null) return InvalidHandle;
            if (Store.Get(c.Target, "CurrentState") == "0") return NotPermitted;
            uint last = uint.Parse(Store.Get(c.Target, "SequenceNumber") ?? "0"), seq;
            if (!uint.TryParse(c.In("SequenceNumber"), out seq) || seq <= last && !(seq == 0 && last == 0)) return InvalidParameter;
            Store.Set(c.Target, "SequenceNumber", seq);
            Store.Set(c.Target, "CurrentState", state);
            return 0;
        }

        // ---- remote access (MPS servers and policies) ----

        uint AddMpServer(Call c)
        {
            string access = c.In("AccessInfo"), port = c.In("Port"), auth = c.In("AuthMethod");
            if (string.IsNullOrEmpty(access) || port == null) return InvalidParameter;
            uint handle = store.NextHandle++;
            XNamespace sap = Store.UriOf("AMT_ManagementPresenceRemoteSAP");
            XElement server = new XElement(sap + "AMT_ManagementPresenceRemoteSAP",
                new XElement(sap + "AccessInfo", access),
                new XElement(sap + "CreationClassName", "AMT_ManagementPresenceRemoteSAP"),
                new XElement(sap + "ElementName", "Intel(r) AMT:Management Presence Server"),
                new XElement(sap + "InfoFormat", c.In("InfoFormat") ?? "3"),
                new XElement(sap + "Name", "Intel(r) AMT:Management Presence Server " + handle),
                new XElement(sap + "Port", port),
                new XElement(sap + "SystemCreationClassName", "CIM_ComputerSystem"),
                new XElement(sap + "SystemName", "Intel(r) AMT"));
            if (c.In("CN") != null) server.Add(new XElement(sap + "CN", c.In("CN")));
            XElement credential;
            if (auth == "2")
            {
                XNamespace up = Store.UriOf("AMT_MPSUsernamePassword");
                credential = new XElement(up + "AMT_MPSUsernamePassword",
                    new XElement(up + "InstanceID", "Intel(r) AMT:MPS Username Password " + handle),
                    new XElement(up + "RemoteID", c.In("Username") ?? ""),
                    new XElement(up + "Secret", c.In("Password") ?? ""));
                store.Add(credential);
            }
            else if ((credential = store.Resolve(c.InElement("Certificate"))) == null) return InvalidParameter;
            store.Add(server);
            XNamespace cc = Store.UriOf("AMT_RemoteAccessCredentialContext");
            store.Add(new XElement(cc + "AMT_RemoteAccessCredentialContext",
                Store.Reference(cc + "ElementInContext", c.Address, credential),
                Store.Reference(cc + "ElementProvidingContext", c.Address, server)));
            c.OutReference("MpServer", server);
            return 0;
        }

        uint AddRemoteAccessPolicyRule(Call c)
        {
            string trigger = c.In("Trigger");
            List<XElement> servers = c.InElements("MpServer").Select(store.Resolve).ToList();
            if (trigger == null || servers.Count == 0 || servers.Any(s => s == null)) return InvalidParameter;
            XNamespace ns = Store.UriOf("AMT_RemoteAccessPolicyRule");
            if (store.All(ns.NamespaceName).Any(r => Store.Get(r, "Trigger") == trigger)) return InvalidParameter;
            XElement rule = new XElement(ns + "AMT_RemoteAccessPolicyRule",
                new XElement(ns + "CreationClassName", "AMT_RemoteAccessPolicyRule"),
                new XElement(ns + "ExtendedData", c.In("ExtendedData") ?? ""),
                new XElement(ns + "PolicyRuleName", "Intel(r) AMT:Remote Access Policy " + trigger),
                new XElement(ns + "SystemCreationClassName", "CIM_ComputerSystem"),
                new XElement(ns + "SystemName", "Intel(r) AMT"),
                new XElement(ns + "Trigger", trigger),
                new XElement(ns + "TunnelLifeTime", c.In("TunnelLifeTime") ?? "0"));
            store.Add(rule);
            XNamespace ap = Store.UriOf("AMT_RemoteAccessPolicyAppliesToMPS");
            foreach (XElement s in servers)
                store.Add(new XElement(ap + "AMT_RemoteAccessPolicyAppliesToMPS",
                    Store.Reference(ap + "ManagedElement", c.Address, s),
                    Store.Reference(ap + "PolicySet", c.Address, rule),
                    new XElement(ap + "OrderOfAccess", 0),
                    new XElement(ap + "MpsType", 2)));
            c.OutReference("PolicyRule", rule);
            return 0;
        }

        static byte[] Bytes(string base64)
        {
            if (base64 == null) return null;
            try { return Convert.FromBase64String(base64); } catch (FormatException) { return null; }
        }

        static string Hex(byte[] b)
        {
            return string.Concat(b.Select(x => x.ToString("x2")));
        }
    }
}
