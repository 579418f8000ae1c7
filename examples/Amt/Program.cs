/*
 * Drives the AMT stack over two connections to one device. The first is a remote session that runs
 * the event, security, remote-access, network-access-control, disk-encryption and wireless jobs in
 * turn. The second is made with LocalConnection set and runs the watchdog-heartbeat and
 * wake-on-event jobs. The static host, port, user and password fields are set from the arguments
 * before either connection is made. A13 also reads them to build its own service proxy. Each job
 * prints the status or value that the stack returns, and nothing checks it, so a refused call does
 * not stop the jobs after it.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using common.amt.Security;
using common.amt.Wireless;
using DanburyTypes;
using ManageabilityStack;

namespace AmtExample
{
    /// <summary>
    /// Calls the AMT stack (013 ManageabilityStack) the way a management console does, for the jobs that the
    /// programs 010, 015 and 016 don't reach: A4 events, A5 security administration, A7 remote
    /// access, A8 network access control, A9 local agent heartbeats, A10 wake-on-event, A11 disk
    /// encryption and A13 wireless configuration.
    /// Usage: AmtExample.exe [host] [port] [user] [password]; the device (or its stand-in) answers
    /// on that port and the disk-encryption emulator port 10000.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Defaults used when an argument is missing. Arguments are positional, so a password can
        /// only be given after host, port and user.
        /// </summary>
        static string host = "127.0.0.1", user = "admin", password = "P@ssw0rd";
        static int port = 16992;

        static int Main(string[] args)
        {
            if (args.Length > 0) host = args[0];
            // int.Parse throws FormatException on a non-numeric port, before any connection is
            // tried.
            if (args.Length > 1) port = int.Parse(args[1]);
            if (args.Length > 2) user = args[2];
            if (args.Length > 3) password = args[3];
            AmtSystem system = Connect(user, false);
            // Exit code 1 is returned only when the remote session is not Connected once Connect
            // returns. The local connection's state is never checked.
            if (system.State != AmtSystemObjState.Connected) return 1;
            // All six remote jobs share this one session, so settings one job leaves on the device
            // are in force for the next.
            A4(system); A5(system); A7(system); A8(system); A11(system); A13(system);
            system.Disconnect();
            AmtSystem local = Connect(user, true);
            A9(local); A10(local);
            local.Disconnect();
            // A5: a Kerberos login (DOMAIN\user) runs up to the Mono limit: Mono does not implement
            // AuthenticationManager.CustomTargetNameDictionary (AmtSystem's connect thread stops there too).
            try { new WsManDirectClient(host, "DOMAIN\\" + user, password, false, (ushort)port, null); }
            catch (NotImplementedException e) { Print("A5", "Kerberos login", "not under Mono: " + e.Message); }
            // Returns 0 even when individual calls reported a failing status.
            return 0;
        }

        // A self-signed root certificate (CN=Example Root CA) for the certificate store.
        const string RootCertificate = "MIICEDCCAXmgAwIBAgIUKWcnW6TiC1gbU6BGnoWh5lxa15cwDQYJKoZIhvcNAQELBQAwGjEYMBYGA1UEAwwPRXhhbXBsZSBSb290IENBMB4XDTI2MTIxNDAzMjYxM1oXDTQ2MTIwOTAzMjYxM1owGjEYMBYGA1UEAwwPRXhhbXBsZSBSb290IENBMIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC3fgPMUTC+xv0xnMv/iIqSaK6p8h/8JeRKk4HCrcAY09giL4S+zaPi4tfNZery6UJ/J7JVEdnfRg3TUIaniwq6aqN2Dx5CMUlFaZmZwXpymViMJjzjpGSZ2hzTbQZPFyl1ddU4x7YeKqpheh3cVUKdn7qpSm3lxgim4MkP26EnbwIDAQABo1MwUTAdBgNVHQ4EFgQU7vHXyyrrC57/FmAxao6uIqYs79kwHwYDVR0jBBgwFoAU7vHXyyrrC57/FmAxao6uIqYs79kwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOBgQAGz+iAZxVMzDQh8pXjbG+EQKrdat6B8VTp03UMX6qn8dbhvf+NJzzEviU63juAF6PN65xueSYTWNgGPr1I9TVV+9KOqbcl6gjtvVakEkU5e9YWlogZTwPeH3mLweI2PuyFEvjPWcTJ6Gh7C1kWlcLsObpPm+Jf/3KFEYfZHBrmYw==";

        /// <summary>
        /// Every result line has the form "job what: result", for example "A4 add filter:
        /// &lt;status&gt;".
        /// </summary>
        static void Print(string job, string what, object result) { Console.WriteLine("{0} {1}: {2}", job, what, result); }

        /// <summary>
        /// Builds an AmtSystem, starts the connection and blocks until it leaves the Connecting
        /// state or 60 seconds pass. The system is returned in whatever state it reached, and the
        /// caller decides from State.
        /// </summary>
        static AmtSystem Connect(string username, bool local)
        {
            AmtSystem system = new AmtSystem(host, port, username, password, false, false);
            system.AutoFetchCache = false;
            system.LocalConnection = local;
            system.DanburyEmulatorSupport = true;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler is attached before Connect so that a fast state change is not missed.
            // Any state other than Connecting, success or failure, releases the wait.
            system.OnStateChanged += s => { if (s.State != AmtSystemObjState.Connecting) done.Set(); };
            system.Connect();
            // The result of WaitOne is ignored. After a timeout, the state printed below is simply
            // whatever the system reports at that moment.
            done.WaitOne(60000);
            Print("A1", "connect " + username + (local ? " (local)" : ""), system.State + ", core version " + system.CoreVersion);
            return system;
        }

        // A4: event log, sensors, PET filters and alert subscriptions.
        static void A4(AmtSystem system)
        {
            foreach (AmtEvent e in system.Events.GetEventLog(true)) Print("A4", "event", e.ToString());
            // One filter object is reused for both adds, and only EventSensorType changes between
            // them. Policy ID 7 is the same policy that SubscribeForAlerts passes below, which
            // ties the subscriptions to these filters.
            EventFilterType filter = new EventFilterType();
            filter.AlertSubscriptionPolicyID = 7;
            filter.FilterAction = 0x81;
            filter.FilterConfiguration = 0x80;
            filter.EventSensorType = 0x23;
            Print("A4", "add filter", system.Events.AddEventFilter(filter));
            filter.EventSensorType = 0x05;
            Print("A4", "add second filter", system.Events.AddEventFilter(filter));
            foreach (AmtEventFilter f in system.Events.GetEventFilters()) Print("A4", "filter " + f.GetFilterString(), f.GetActionString());
            // Printed true means SubscribeForAlerts returned an object rather than null.
            foreach (string receiver in new[] { "10.1.2.3", "10.1.2.4" }) Print("A4", "subscribe " + receiver, system.Events.SubscribeForAlerts(receiver, 7) != null);
            AmtAlertSubscription[] subscriptions = system.Events.GetAlertSubscriptions();
            foreach (AmtAlertSubscription a in subscriptions) Print("A4", "subscription", a.Address + " policy " + a.FilterPolicyID);
            // Only the first subscription is cancelled. If both subscriptions above succeeded and
            // none existed before, the count printed next is 1.
            if (subscriptions.Length > 0) Print("A4", "cancel " + subscriptions[0].Address, system.Events.CancelAlertSubscription(subscriptions[0]));
            Print("A4", "subscriptions", system.Events.GetAlertSubscriptions().Length);
        }

        // A5: users, provisioning, TLS, certificates and Kerberos settings.
        static void A5(AmtSystem system)
        {
            AmtSecurityAdmin admin = system.SecurityAdmin;
            AmtSecurityAdmin.AmtUserAcl[] users;
            Print("A5", "users", admin.GetUserAclEntries(out users));
            foreach (AmtSecurityAdmin.AmtUserAcl u in users) Print("A5", "user", u.Username);
            Print("A5", "provisioning mode", admin.GetProvisioningMode());
            TlsAthenticationType tlsLocal, tlsRemote;
            Print("A5", "TLS options", admin.GetTlsOptions(out tlsLocal, out tlsRemote) + " " + tlsLocal + "/" + tlsRemote);
            // Local/remote: both authenticated, then a mix the stack refuses, then back to none.
            foreach (TlsAthenticationType[] t in new[] { new[] { TlsAthenticationType.ServerAuth, TlsAthenticationType.MutualAuth },
                new[] { TlsAthenticationType.MutualAuth, TlsAthenticationType.ServerAuth }, new[] { TlsAthenticationType.NoAuth, TlsAthenticationType.ServerAuth },
                new[] { TlsAthenticationType.NoAuth, TlsAthenticationType.NoAuth } })
            {
                // Each pair is set and then read straight back, so the second line shows what the
                // device actually kept, including after a refused combination.
                Print("A5", "set TLS options " + t[0] + "/" + t[1], admin.SetTlsOptions(t[0], t[1]));
                Print("A5", "TLS options", admin.GetTlsOptions(out tlsLocal, out tlsRemote) + " " + tlsLocal + "/" + tlsRemote);
            }
            AmtSecurityAdmin.AmtStoredCert[] certs;
            // Convert.FromBase64String yields the DER bytes that X509Certificate2 parses. A
            // malformed string would throw FormatException before the stack is called.
            Print("A5", "add trusted root", admin.CertStoreAddTrustedRootCertificate(new X509Certificate2(Convert.FromBase64String(RootCertificate))));
            // The count covers every trusted certificate in the store, not only the one just
            // added.
            Print("A5", "trusted roots", admin.CertStoreGetTrustedCertificates(out certs) + " " + certs.Length);
            foreach (AmtSecurityAdmin.AmtStoredCert c in certs) Print("A5", "trusted root " + c.Handle, c.Certificate.Subject);
            KerberosOptionsType kerberos = new KerberosOptionsType();
            kerberos.KerberosRealmName = "EXAMPLE.LOCAL";
            kerberos.KerberosKeyVersion = 1;
            kerberos.KerberosMasterKey = new byte[16];
            kerberos.KerberosMaximumClockTolerance = 5;
            KerberosSpnType spn = new KerberosSpnType();
            // The SPN is built from the device host name and a fixed port of 16992, not from the
            // port field.
            spn.SpnString = "HTTP/" + system.HostName + ":16992";
            kerberos.KerberosSpn = new KerberosSpnType[] { spn };
            Print("A5", "set Kerberos options", admin.SetKerberosOptions(kerberos));
            // GetKerberosOptions replaces kerberos through its out parameter, and a null result is
            // printed as "(not set)". Of the returned SPNs, only the first is printed.
            Print("A5", "Kerberos options", admin.GetKerberosOptions(out kerberos) + " " + (kerberos == null ? "(not set)" : kerberos.KerberosRealmName + " " + kerberos.KerberosSpn[0].SpnString));
        }

        // A7: MPS servers and remote access policies.
        static void A7(AmtSystem system)
        {
            AmtRemoteAccessAdmin admin = system.RemoteAccessAdmin;
            AmtRemoteAccessAdmin.AmtRemoteAccessServer[] servers;
            AmtRemoteAccessAdmin.AmtRemoteAccessPolicy[] policies;
            Print("A7", "add MPS", admin.AddRemoteServer(new AmtRemoteAccessAdmin.AmtRemoteAccessServer(0, "mps.example", 4433, "mpsuser", "mpspass")));
            Print("A7", "servers", admin.GetRemoteServers(out servers) + " " + servers.Length);
            // The policy points at the first server that GetRemoteServers lists. That is the
            // server added just above only when no other server was already stored.
            Print("A7", "add policy", admin.AddRemoteAccessPolicy(new AmtRemoteAccessAdmin.AmtRemoteAccessPolicy(0, 300,
                AmtRemoteAccessAdmin.AmtRemoteAccessTrigger.PERIODIC, new uint[] { servers[0].Handle }, new byte[] { 0, 0, 0, 60 })));
            Print("A7", "policies", admin.GetRemoteAccessPolicies(out policies) + " " + policies.Length);
            foreach (AmtRemoteAccessAdmin.AmtRemoteAccessPolicy p in policies) Print("A7", "policy", p.Trigger + " every " + p.PeriodicTimer + " s");
        }

        // A8: endpoint access control and posture signer.
        static void A8(AmtSystem system)
        {
            AmtNetworkAccessControlAdmin nac = system.NetworkAccessControlAdmin;
            bool enabled; uint handle; bool specified;
            Print("A8", "enable", nac.EnableEAC(true));
            nac.ClearCache();
            Print("A8", "status", nac.GetEACStatus(out enabled) + " " + enabled);
            Print("A8", "set signer", nac.SetPostureSigner(1, true));
            // The handle is printed only when GetPosture reports that a signer is specified;
            // otherwise "none" is printed.
            Print("A8", "signer", nac.GetPosture(out handle, out specified) + " " + (specified ? handle.ToString() : "none"));
        }

        // A9: a local agent watchdog beating through the stack's own timer thread.
        static void A9(AmtSystem system)
        {
            AmtWatchdogLocal local = system.WatchdogLocal;
            // One fixed GUID links the registered watchdog, the filter in the heartbeat handler
            // and the heartbeats sent directly below.
            Guid agent = new Guid("d5e2e0ec-6657-3545-80dd-69a1aa4549fa");
            ManualResetEvent registered = new ManualResetEvent(false);
            uint sent = 0;
            // The handler runs on the stack's timer thread. Beats for other agents are only
            // printed. For this agent, each beat stores its sequence number in sent and releases
            // the wait, so sent holds the latest number seen before Stop.
            local.WatchdogHeartbeat += (s, l, w, n, r) => { Print("A9", "timer: " + w.name + " #" + n, r); if (w.agentID == agent) { sent = n; registered.Set(); } };
            local.AddWatchdog(new AmtWatchdogLocal.AmtWatchdog("Example agent", agent));
            local.Start();
            // If no beat for this agent arrives within 10 seconds, sent stays 0 and the direct
            // beats below start at 1.
            registered.WaitOne(10000);
            local.Stop();
            // The device's timeout is long (120 s): the next beats are sent here rather than waited for,
            // numbered on from the one the timer sent (the event's number).
            Print("A9", "heartbeat #" + (sent + 1), local.AgentWatchdogHeartbeat(agent, sent + 1));
            // Worked numbers: if the timer last sent #4, the direct beats carry 5, 5 again, then
            // 6, and the shutdown carries 7.
            Print("A9", "same number again", local.AgentWatchdogHeartbeat(agent, sent + 1));
            Print("A9", "heartbeat #" + (sent + 2), local.AgentWatchdogHeartbeat(agent, sent + 2));
            Print("A9", "shutdown", local.AgentWatchdogShutdown(agent, sent + 3));
        }

        // A10: wake-on-event agent with a SIP filter.
        static void A10(AmtSystem system)
        {
            AmtWakeOnEvent wox = system.WakeOnEvent;
            uint agent, filter;
            Print("A10", "connect", wox.Connect(0, 5060));
            // The same value, 5060, is given to Connect and to AddNetAgent.
            Print("A10", "add agent", wox.AddNetAgent(5060, 1, 0, out agent));
            Print("A10", "add SIP filter", wox.SipAgentAddFilter(1, 1, new WOX_STRUCTS.SipResponseInfoType(), new WOX_STRUCTS.SipResponseInfoType(), "INVITE", out filter));
            // The handle returned by SipAgentAddFilter is the one removed here.
            Print("A10", "remove filter", wox.NetAgentRemoveFilter(filter));
            Print("A10", "disconnect", wox.Disconnect());
        }

        /// <summary>
        /// Copies the secret's ASCII bytes into a fixed 64-byte buffer and records their count in
        /// Length. "Own3r!" gives Length 6, and the remaining 58 bytes stay zero. Non-ASCII
        /// characters become '?', and a secret longer than 64 characters makes GetBytes throw
        /// ArgumentException.
        /// </summary>
        static DHCI_Credential Credential(string secret)
        {
            DHCI_Credential c = new DHCI_Credential();
            c.Type = (ushort)DHCI_CredentialType.DHCI_CredentialType_Password;
            c.Data = new byte[64];
            c.Length = (ushort)Encoding.ASCII.GetBytes(secret, 0, secret.Length, c.Data, 0);
            return c;
        }

        // A11: disk-encryption administration over the emulator port.
        static void A11(AmtSystem system)
        {
            AmtDanbury dt = system.Danbury;
            // Danbury is null when the system exposes no disk-encryption engine, and the job ends
            // there.
            if (dt == null) { Print("A11", "engine", "none"); return; }
            DHCI_ConfigurationContext context;
            Print("A11", "state", dt.GetConfigOperationalContext(out context) + " " + context.OperationalState);
            Print("A11", "assign owner", dt.AssignOwner("owner", Credential("Own3r!"), Credential("Rec0very!"), Credential("M1grate!")));
            // The session is opened with the same secret that AssignOwner just set as the first
            // credential.
            Print("A11", "open session", dt.OpenSession(Credential("Own3r!")));
            AmtDanbury.DanburyDrive[] drives;
            Print("A11", "drives", dt.GetDeviceList(out drives));
            foreach (AmtDanbury.DanburyDrive d in drives) Print("A11", "drive " + d.Handle, d.Info.ModelNumber);
            // Only the first listed drive is enabled for encryption, and only when the device list
            // is non-empty.
            if (drives.Length > 0) Print("A11", "enable encryption", dt.EnableDeviceForEncryption(drives[0].Handle, DHCI_KeyStrength.DHCI_KeyStrength_128bit, true, new byte[32]));
            Print("A11", "start conversion", dt.StartConversion());
            AmtDanbury.DanburyUser[] users;
            // A null user list is printed as a count of 0.
            Print("A11", "users", dt.GetUserList(out users) + " " + (users == null ? 0 : users.Length));
            // Closing the session does not undo the owner assignment or the conversion started
            // above.
            Print("A11", "close session", dt.CloseSession());
        }

        // A13: wireless radio and profiles through the WirelessConfiguration service proxy.
        static void A13(AmtSystem system)
        {
            bool on;
            // Wireless is null when the device has no wireless interface object, and the job ends
            // there.
            if (system.Wireless == null) { Print("A13", "wireless", "none"); return; }
            Print("A13", "radio", system.Wireless.IsRadioOn(out on) + " " + on);
            // Profile calls go through a separate SOAP proxy at host:port that carries its own
            // credentials, not through the AmtSystem session. The proxy's numeric results are cast
            // to AmtCallStatus so that they print by name.
            WirelessConfigurationService service = new WirelessConfigurationService(host + ":" + port);
            service.Credentials = new NetworkCredential(user, password);
            ProfileType profile = new ProfileType();
            profile.ProfileName = "example";
            profile.Priority = 2;
            profile.SSID = Encoding.ASCII.GetBytes("ExampleNet");
            Print("A13", "add profile", (AmtCallStatus)service.AddWirelessProfile(profile));
            string[] names;
            Print("A13", "profiles", (AmtCallStatus)service.EnumerateWirelessProfiles(out names) + " " + string.Join(", ", names));
            // The profile is removed by the same name it was added under, so a fully successful
            // run leaves the profile list as it found it.
            Print("A13", "remove profile", (AmtCallStatus)service.RemoveWirelessProfile("example"));
        }
    }
}
