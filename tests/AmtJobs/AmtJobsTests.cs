/*
 * Runs the manageability stack's event, security, remote-access, local watchdog, disk-encryption,
 * serial-over-LAN and wireless calls against an AmtDevice.Device hosted in the test process. Each
 * test instance takes two free loopback ports from FreePort. The constructor starts a device on
 * those ports and Dispose stops it. Because xUnit builds a new instance per test, every test sees
 * a freshly started device. Most tests go through Connect, which blocks until the AmtSystem leaves
 * Connecting and then requires Connected. A11 and A13 talk to the device's ports directly, and A12
 * starts a second device on 127.1.0.94.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using common.amt.Security;
using common.amt.Wireless;
using DanburyTypes;
using IntelAmtControls;
using ManageabilityStack;
using Xunit;

namespace Tests.AmtJobs
{
    /// <summary>The AMT stack's jobs A4-A13 (013 ManageabilityStack, 012 terminal) that tests/AmtDevice leaves out, against the
    /// AMT device stand-in started in-process on free ports (the SOL test: on its own loopback address, because the
    /// redirection library always uses port 16994).</summary>
    public class AmtJobsTests : IDisposable
    {
        /// <summary>
        /// Start hands this pair to the device, and Connect and A13 log in with the same pair.
        /// </summary>
        const string User = "admin", Password = "P@ssw0rd";
        // A self-signed root certificate (CN=Example Root CA).
        const string RootCertificate = "MIICEDCCAXmgAwIBAgIUKWcnW6TiC1gbU6BGnoWh5lxa15cwDQYJKoZIhvcNAQELBQAwGjEYMBYGA1UEAwwPRXhhbXBsZSBSb290IENBMB4XDTI2MTIxNDAzMjYxM1oXDTQ2MTIwOTAzMjYxM1owGjEYMBYGA1UEAwwPRXhhbXBsZSBSb290IENBMIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC3fgPMUTC+xv0xnMv/iIqSaK6p8h/8JeRKk4HCrcAY09giL4S+zaPi4tfNZery6UJ/J7JVEdnfRg3TUIaniwq6aqN2Dx5CMUlFaZmZwXpymViMJjzjpGSZ2hzTbQZPFyl1ddU4x7YeKqpheh3cVUKdn7qpSm3lxgim4MkP26EnbwIDAQABo1MwUTAdBgNVHQ4EFgQU7vHXyyrrC57/FmAxao6uIqYs79kwHwYDVR0jBBgwFoAU7vHXyyrrC57/FmAxao6uIqYs79kwDwYDVR0TAQH/BAUwAwEB/zANBgkqhkiG9w0BAQsFAAOBgQAGz+iAZxVMzDQh8pXjbG+EQKrdat6B8VTp03UMX6qn8dbhvf+NJzzEviU63juAF6PN65xueSYTWNgGPr1I9TVV+9KOqbcl6gjtvVakEkU5e9YWlogZTwPeH3mLweI2PuyFEvjPWcTJ6Gh7C1kWlcLsObpPm+Jf/3KFEYfZHBrmYw==";
        /// <summary>
        /// Created by the constructor and stopped in Dispose;
        /// A5_InterfacesZeroTouchAndPowerPackageReadBackAfterAChange also edits its Store directly.
        /// </summary>
        readonly global::AmtDevice.Device device;
        /// <summary>
        /// Field initializers run before the constructor body, so both ports exist when Start is
        /// called; A12's second device reuses the same HTTP port number on another address.
        /// </summary>
        readonly int port = FreePort(), dtPort = FreePort();

        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused loopback port; its number is
        /// read and the listener released so the device can bind it.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        /// <summary>
        /// Every setting goes in as a string keyed by name; callers choose address and ports, while
        /// RfbPort is always "0" and the credentials are always User and Password.
        /// </summary>
        static global::AmtDevice.Device Start(string address, int http, int redirection, int dt)
        {
            global::AmtDevice.Device device = new global::AmtDevice.Device(new Dictionary<string, string> { { "Address", address },
                { "HttpPort", http.ToString() }, { "RedirectionPort", redirection.ToString() }, { "RfbPort", "0" }, { "DtPort", dt.ToString() },
                { "User", User }, { "Password", Password } });
            // Started before returning, so callers can connect straight away.
            device.Start();
            return device;
        }

        public AmtJobsTests()
        {
            // Redirection is given 0 here; only A12 needs a redirection port and starts its own
            // device for it.
            device = Start("127.0.0.1", port, 0, dtPort);
        }

        public void Dispose()
        {
            device.Stop();
        }

        AmtSystem Connect(bool local) { return Connect("127.0.0.1", local); }

        AmtSystem Connect(string address, bool local)
        {
            AmtSystem system = new AmtSystem(address, port, User, Password, false, false);
            // Both properties are set before Connect so they apply to this connection.
            system.AutoFetchCache = false;
            system.LocalConnection = local;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler is attached before Connect so a fast state change is not missed. Any
            // state other than Connecting releases the wait, including a failure, which the
            // Connected check below then catches.
            system.OnStateChanged += s => { if (s.State != AmtSystemObjState.Connecting) done.Set(); };
            system.Connect();
            // WaitOne returns false after 60 s without a state change, failing the test instead of
            // hanging.
            Assert.True(done.WaitOne(60000));
            Assert.Equal(AmtSystemObjState.Connected, system.State);
            return system;
        }

        [Fact]
        public void A4_EventFilterAndAlertSubscription()
        {
            AmtSystem system = Connect(false);
            EventFilterType filter = new EventFilterType();
            filter.AlertSubscriptionPolicyID = 7;
            filter.FilterAction = 0x81;
            filter.FilterConfiguration = 0x80;
            // The same filter is added twice and both calls must succeed, so the device keeps
            // duplicates rather than merging them.
            Assert.Equal(AmtCallStatus.SUCCESS, system.Events.AddEventFilter(filter));
            Assert.Equal(AmtCallStatus.SUCCESS, system.Events.AddEventFilter(filter));
            // Filtering on policy ID 7 ignores any filters the device already holds; both copies
            // must be listed.
            AmtEventFilter[] added = Array.FindAll(system.Events.GetEventFilters(), f => f.Filter.AlertSubscriptionPolicyID == 7);
            Assert.Equal(2, added.Length);
            // The test expects action 0x81 to be rendered with this text.
            Assert.Equal("Log event and alert", added[1].GetActionString());
            Assert.NotNull(system.Events.SubscribeForAlerts("10.1.2.3", 7));
            Assert.NotNull(system.Events.SubscribeForAlerts("10.1.2.4", 7));
            AmtAlertSubscription[] subscriptions = system.Events.GetAlertSubscriptions();
            Assert.Equal(2, subscriptions.Length);
            Assert.Equal(AmtCallStatus.SUCCESS, system.Events.CancelAlertSubscription(subscriptions[0]));
            Assert.Equal("10.1.2.4", Assert.Single(system.Events.GetAlertSubscriptions()).Address.ToString());
            system.Disconnect();
        }

        [Fact]
        public void A5_TlsTrustedRootAndKerberosSettings()
        {
            AmtSystem system = Connect(false);
            TlsAthenticationType local, remote;
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.SetTlsOptions(TlsAthenticationType.ServerAuth, TlsAthenticationType.MutualAuth));
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.GetTlsOptions(out local, out remote));
            // Both values are compared as one array, so a swap of local and remote also fails.
            Assert.Equal(new[] { TlsAthenticationType.ServerAuth, TlsAthenticationType.MutualAuth }, new[] { local, remote });
            AmtSecurityAdmin.AmtStoredCert[] certs;
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.CertStoreAddTrustedRootCertificate(new X509Certificate2(Convert.FromBase64String(RootCertificate))));
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.CertStoreGetTrustedCertificates(out certs));
            // Exactly one trusted certificate must come back, so the device starts with none in
            // its store.
            Assert.Equal("CN=Example Root CA", Assert.Single(certs).Certificate.Subject);
            KerberosOptionsType kerberos = new KerberosOptionsType();
            kerberos.KerberosRealmName = "EXAMPLE.LOCAL";
            kerberos.KerberosMasterKey = new byte[16];
            kerberos.KerberosSpn = new KerberosSpnType[] { new KerberosSpnType() };
            kerberos.KerberosSpn[0].SpnString = "HTTP/pc-17:16992";
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.SetKerberosOptions(kerberos));
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.GetKerberosOptions(out kerberos));
            Assert.Equal("EXAMPLE.LOCAL", kerberos.KerberosRealmName);
            Assert.Equal("HTTP/pc-17:16992", Assert.Single(kerberos.KerberosSpn).SpnString);
            // The realm must still read back after ClearCache, so the value is held by the device
            // and not only by the admin object.
            system.SecurityAdmin.ClearCache();
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.GetKerberosOptions(out kerberos));
            Assert.Equal("EXAMPLE.LOCAL", kerberos.KerberosRealmName);
            system.Disconnect();
        }

        [Fact]
        public void A5_InterfacesZeroTouchAndPowerPackageReadBackAfterAChange()
        {
            AmtSystem system = Connect(false);
            AmtSecurityAdmin admin = system.SecurityAdmin;
            AmtSecurityAdmin.EnabledInterfaces wanted = new AmtSecurityAdmin.EnabledInterfaces();
            wanted.IdeRedirection = wanted.WebUI = true;
            // SerialOverLAN is left at its default false, so the read-back below checks that unset
            // flags stay off.
            Assert.Equal(AmtCallStatus.SUCCESS, admin.SetEnabledInterfaces(wanted));
            AmtSecurityAdmin.EnabledInterfaces got = admin.GetEnabledInterfaces();
            Assert.Equal(new[] { true, false, true }, new[] { got.IdeRedirection, got.SerialOverLAN, got.WebUI });
            // Zero-touch mode starts on, so turning it off and reading false shows the change took
            // effect.
            Assert.True(admin.GetZeroTouchConfigurationMode());
            Assert.Equal(AmtCallStatus.SUCCESS, admin.SetZeroTouchConfigurationMode(false));
            Assert.False(admin.GetZeroTouchConfigurationMode());
            // Power packages, none of them marked current.
            global::AmtDevice.Store.Set(device.Store.First("CIM_ElementSettingData"), "IsCurrent", 2);
            Assert.Equal("", admin.GetPowerSavingOptionsStr());
            system.Disconnect();
        }

        /// <summary>
        /// Needs no Connect; the assertion is only on the constructor given a user name with a
        /// DOMAIN\ prefix.
        /// </summary>
        [Fact]
        public void A5_KerberosLoginStopsAtTheMonoLimit()
        {
            // Mono does not implement AuthenticationManager.CustomTargetNameDictionary (README).
            Assert.Throws<NotImplementedException>(() => new WsManDirectClient("127.0.0.1", "DOMAIN\\" + User, Password, false, (ushort)port, null));
        }

        [Fact]
        public void A7_PeriodicRemoteAccessPolicy()
        {
            AmtSystem system = Connect(false);
            AmtRemoteAccessAdmin admin = system.RemoteAccessAdmin;
            AmtRemoteAccessAdmin.AmtRemoteAccessServer[] servers;
            AmtRemoteAccessAdmin.AmtRemoteAccessPolicy[] policies;
            admin.AddRemoteServer(new AmtRemoteAccessAdmin.AmtRemoteAccessServer(0, "mps.example", 4433, "mpsuser", "mpspass"));
            // The results of adding and listing servers are not checked; servers[0].Handle is the
            // handle the device assigned, and the policy below refers to it.
            admin.GetRemoteServers(out servers);
            Assert.Equal(AmtCallStatus.SUCCESS, admin.AddRemoteAccessPolicy(new AmtRemoteAccessAdmin.AmtRemoteAccessPolicy(0, 300,
                AmtRemoteAccessAdmin.AmtRemoteAccessTrigger.PERIODIC, new uint[] { servers[0].Handle }, new byte[] { 0, 0, 0, 60 })));
            Assert.Equal(AmtCallStatus.SUCCESS, admin.GetRemoteAccessPolicies(out policies));
            Assert.Equal(AmtRemoteAccessAdmin.AmtRemoteAccessTrigger.PERIODIC, Assert.Single(policies).Trigger);
            // The timer bytes {0, 0, 0, 60} must read back as 60, that is, most significant byte
            // first.
            Assert.Equal(60u, policies[0].PeriodicTimer);
            Assert.Equal(servers[0].Handle, Assert.Single(policies[0].Servers));
            system.Disconnect();
        }

        [Fact]
        public void A9_TimerRegistersTheAgent()
        {
            // A local connection, unlike the other tests, since this test works with the local
            // watchdog.
            AmtSystem system = Connect(true);
            Guid agent = new Guid("d5e2e0ec-6657-3545-80dd-69a1aa4549fa");
            AmtCallStatus result = AmtCallStatus.NOP;
            ManualResetEvent beat = new ManualResetEvent(false);
            // Heartbeats for other agents are ignored; result is written on the event's thread and
            // read only after WaitOne, which orders the two.
            system.WatchdogLocal.WatchdogHeartbeat += (s, l, w, n, r) => { if (w.agentID == agent) { result = r; beat.Set(); } };
            system.WatchdogLocal.AddWatchdog(new AmtWatchdogLocal.AmtWatchdog("Test agent", agent));
            system.WatchdogLocal.Start();
            // Waits up to 10 s for the first heartbeat of this agent; result keeps NOP only if the
            // handler never ran, and then this assert fails first.
            Assert.True(beat.WaitOne(10000));
            system.WatchdogLocal.Stop();
            Assert.Equal(AmtCallStatus.SUCCESS, result);
            Assert.True(system.WatchdogLocal.GetWatchdog(agent).Registered);
            system.Disconnect();
        }

        static DHCI_Credential Credential(string secret)
        {
            DHCI_Credential c = new DHCI_Credential();
            c.Type = (ushort)DHCI_CredentialType.DHCI_CredentialType_Password;
            c.Data = new byte[64];
            c.Length = (ushort)Encoding.ASCII.GetBytes(secret, 0, secret.Length, c.Data, 0);
            return c;
        }

        [Fact]
        public void A11_DiskEncryptionOverTheEmulatorPort()
        {
            // Talks to the device's DtPort directly, with no AmtSystem connection.
            AmtDanbury dt = new AmtDanbury("127.0.0.1", dtPort);
            AmtDanbury.DanburyDrive[] drives;
            DHCI_ConfigurationContext context;
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.GetConfigOperationalContext(out context));
            // State 0 is read before AssignOwner, the state of a device that has no owner yet.
            Assert.Equal(0, context.OperationalState);
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.AssignOwner("owner", Credential("Own3r!"), Credential("Rec0very!"), Credential("M1grate!")));
            // A wrong password must fail and leave no session, so the right password below opens a
            // new one.
            Assert.NotEqual(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.OpenSession(Credential("wrong")));
            Assert.False(dt.IsLoggedIn());
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.OpenSession(Credential("Own3r!")));
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.GetDeviceList(out drives));
            Assert.Equal(new[] { "ST3250310AS", "WDC WD1600AAJS-60" }, Array.ConvertAll(drives, d => d.Info.ModelNumber));
            // Conversion must be refused while no drive is enabled and accepted once drive 0 is
            // enabled, so the order of these two calls is the point of the test.
            Assert.NotEqual(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.StartConversion());
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.EnableDeviceForEncryption(drives[0].Handle, DHCI_KeyStrength.DHCI_KeyStrength_128bit, true, new byte[32]));
            Assert.Equal(DHCI_CommandStatus.DHCI_STATUS_SUCCESS, dt.StartConversion());
        }

        static byte[] Colors(TerminalControl terminal, string field)
        {
            return (byte[])typeof(TerminalControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(terminal);
        }

        static bool WaitFor(TerminalControl terminal, string text)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                lock (terminal) if (new string(terminal.screen).Contains(text)) return true;
            return false;
        }

        [Fact]
        public void A12_SerialOverLanIntoTheTerminal()
        {
            // Same HTTP port number as the constructor's device but on its own loopback address,
            // with redirection on 16994 and no DT port.
            global::AmtDevice.Device sol = Start("127.1.0.94", port, 16994, 0);
            AmtSystem system = Connect("127.1.0.94", false);
            TerminalControl terminal = new TerminalControl();
            SerialHighDriver driver = new SerialHighDriver(system.RedirectorWrapper);
            // Both handlers lock the terminal, matching WaitFor, because the driver raises them on
            // its own thread.
            driver.ProcessCharEvent += (s, c) => { lock (terminal) terminal.WriteChar((char)c); };
            driver.ProcessEscapeEvent += (s, code, args) => { lock (terminal) terminal.ProcessEscapeCode(code, args); };
            Assert.Equal(AmtRedirectorWrapper.IMRResult.IMR_RES_OK, driver.Start());
            Assert.True(WaitFor(terminal, "host>"));
            // Banner: bright white (15) on blue (4) in row 0; the prompt green (2) in row 2.
            int banner = new string(terminal.screen).IndexOf("Stand-in");
            // With 80 columns, banner / 80 is the row; an index of 35, say, gives row 0.
            Assert.Equal(0, banner / 80);
            Assert.Equal(15, Colors(terminal, "screenFColor")[banner]);
            Assert.Equal(4, Colors(terminal, "screenBColor")[banner]);
            // Index 2 * 80 is column 0 of row 2, where the prompt starts.
            Assert.Equal(2, Colors(terminal, "screenFColor")[2 * 80]);
            driver.Write("foo\r");
            Assert.True(WaitFor(terminal, "foo: command not found"));
            Assert.Equal(1, Colors(terminal, "screenFColor")[new string(terminal.screen).IndexOf("foo: command")]);
            // Cleanup runs from the inside out: driver first, then the connection, then the second
            // device.
            driver.Dispose();
            system.Disconnect();
            sol.Stop();
        }

        [Fact]
        public void A13_WirelessProfiles()
        {
            // Calls the wireless service directly on the constructor device's HTTP port, with
            // plain network credentials and no AmtSystem.
            WirelessConfigurationService service = new WirelessConfigurationService("127.0.0.1:" + port);
            service.Credentials = new NetworkCredential(User, Password);
            ProfileType profile = new ProfileType();
            profile.ProfileName = "lab";
            profile.SSID = Encoding.ASCII.GetBytes("LabNet");
            string[] names;
            // A status of 0 counts as success for every call of this service.
            Assert.Equal(0u, service.AddWirelessProfile(profile));
            Assert.Equal(0u, service.EnumerateWirelessProfiles(out names));
            Assert.Contains("lab", names);
            Assert.Equal(0u, service.GetWirelessProfile("lab", out profile));
            Assert.Equal("LabNet", Encoding.ASCII.GetString(profile.SSID));
            Assert.Equal(0u, service.RemoveWirelessProfile("lab"));
            // After removal, the raw status must equal AmtCallStatus.INVALID_HANDLE once cast.
            Assert.Equal(AmtCallStatus.INVALID_HANDLE, (AmtCallStatus)service.GetWirelessProfile("lab", out profile));
        }
    }
}
