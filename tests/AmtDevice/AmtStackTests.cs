using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ManageabilityStack;
using Xunit;

namespace Tests.AmtDevice
{
    /// <summary>The AMT stack's jobs (013 ManageabilityStack) run against the AMT device stand-in started in-process on a free port.</summary>
    public class AmtStackTests : IDisposable
    {
        /// <summary>
        /// These are the credentials the device is started with. The one-argument Connect pairs
        /// User with any password, so a wrong one can be tried.
        /// </summary>
        const string User = "admin", Password = "P@ssw0rd";
        readonly global::AmtDevice.Device device;
        readonly int port;

        public AmtStackTests()
        {
            // Binding port 0 lets the OS choose a free port. The number is read from the endpoint,
            // and the listener is stopped to release the port so the device can bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // Only the HTTP port is the reserved one; the other three ports are passed to the
            // device as "0".
            device = new global::AmtDevice.Device(new Dictionary<string, string> {
                { "HttpPort", port.ToString() }, { "RedirectionPort", "0" }, { "RfbPort", "0" }, { "DtPort", "0" },
                { "User", User }, { "Password", Password } });
            device.Start();
        }

        public void Dispose()
        {
            device.Stop();
        }

        AmtSystem Connect(string password) { return Connect(User, password, false); }

        /// <summary>
        /// The handler is attached before Connect so no state change is missed. It fires on the
        /// first state other than Connecting, so both a successful sign-in and a refusal end the
        /// wait. The 60000 ms wait fails the test only if neither happens. The system comes back in
        /// whatever state it reached, and callers assert on State.
        /// </summary>
        AmtSystem Connect(string user, string password, bool local)
        {
            AmtSystem system = new AmtSystem("127.0.0.1", port, user, password, false, false);
            // Cache fetching is turned off, so later reads in a test go through the explicit calls
            // that test makes.
            system.AutoFetchCache = false;
            system.LocalConnection = local;
            ManualResetEvent done = new ManualResetEvent(false);
            system.OnStateChanged += s => { if (s.State != AmtSystemObjState.Connecting) done.Set(); };
            system.Connect();
            Assert.True(done.WaitOne(60000));
            return system;
        }

        [Fact]
        public void A1_ConnectsWithDigestAndReadsTheVersion()
        {
            AmtSystem system = Connect(Password);
            Assert.Equal(AmtSystemObjState.Connected, system.State);
            Assert.Equal(6u, system.AmtRev);
            Assert.Equal(6.2f, system.CoreVersion, 3);
            Assert.NotNull(system.WsMan);
            Assert.NotNull(system.Remote);
            system.Disconnect();
        }

        [Fact]
        public void A1_WrongPasswordIsRefused()
        {
            // Connect still returns here, because the refusal moves the state out of Connecting.
            // The expected end state is Disconnected, not an exception.
            AmtSystem system = Connect("wrong");
            Assert.Equal(AmtSystemObjState.Disconnected, system.State);
        }

        [Fact]
        public void A2_PowerDownAndUpChangeTheHostState()
        {
            AmtSystem system = Connect(Password);
            // Each power command is bracketed by GetSystemPowerState reads, so its effect is
            // checked through the device's state and not only through its returned status.
            Assert.Equal(AmtRemoteControl.AmtPowerStates.S0_POWERED, system.Remote.GetSystemPowerState());
            Assert.Equal(AmtCallStatus.SUCCESS, system.Remote.SendRemoteControl(0x12, 0, 0, 0, 0, 0));
            Assert.Equal(AmtRemoteControl.AmtPowerStates.S5_SOFT_OFF, system.Remote.GetSystemPowerState());
            // A reset needs a running host: the device's status comes back as the call status.
            Assert.NotEqual(AmtCallStatus.SUCCESS, system.Remote.SendRemoteControl(0x10, 0, 0, 0, 0, 0));
            Assert.Equal(AmtCallStatus.SUCCESS, system.Remote.SendRemoteControl(0x11, 0, 1, 0, 0, 0));
            Assert.Equal(AmtRemoteControl.AmtPowerStates.S0_POWERED, system.Remote.GetSystemPowerState());
            system.Disconnect();
        }

        [Fact]
        public void A5_AddedDigestUserCanSignIn()
        {
            AmtSystem system = Connect(Password);
            // The new user is given the remote control realm, and the final sign-in checks that
            // the device accepted its name and password.
            AmtSecurityAdmin.AmtUserAcl user = new AmtSecurityAdmin.AmtUserAcl("tester", "T3ster!x", common.amt.Security.AccessPermissionType.AnyAccessPermission,
                new[] { AmtSecurityAdmin.AmtUserAclRealm.RemoteControlRealm });
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.AddUserAclEntry(user));
            // A second entry, built from bytes and not from a name and password, must also be
            // accepted before the new user signs in.
            AmtSecurityAdmin.AmtUserAcl kerberos = new AmtSecurityAdmin.AmtUserAcl(new byte[] { 1, 5, 0, 0, 0, 0, 0, 5, 21, 0, 0, 0 },
                common.amt.Security.AccessPermissionType.AnyAccessPermission, new[] { AmtSecurityAdmin.AmtUserAclRealm.RemoteControlRealm });
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.AddUserAclEntry(kerberos));
            system.Disconnect();
            // A fresh session is opened as the added user after the admin session is closed;
            // reaching Connected proves the entry took effect.
            Assert.Equal(AmtSystemObjState.Connected, Connect("tester", "T3ster!x", false).State);
        }

        [Fact]
        public void A3_HardwareInventory()
        {
            AmtSystem system = Connect(Password);
            Assert.Equal(new Guid("8a1c32e0-b6f5-11de-9f3a-0018f3b5d1a7"), system.PlatformId);
            Assert.Equal("SD-Q45M", system.Assets.GetBaseBoard().Product);
            Assert.Equal(2, system.Assets.GetMemoryModules().Length);
            Assert.Equal((ushort)2833, system.Assets.GetProcessors()[0].CurrentSpeed);
            Assert.Equal("Intel(R) Corporation", system.Assets.GetProcessors()[0].Manufacturer);
            system.Disconnect();
        }

        [Fact]
        public void A4_EventLogIsReadAndCleared()
        {
            AmtSystem system = Connect(Password);
            // The log starts with exactly two entries, and the same read must come back empty
            // after ClearLog.
            Assert.Equal(2, system.Events.GetEventLog(true).Length);
            Assert.Equal(AmtCallStatus.SUCCESS, system.Events.ClearLog());
            Assert.Empty(system.Events.GetEventLog(true));
            system.Disconnect();
        }

        [Fact]
        public void A6_StorageEnterpriseAllocationAndBlock()
        {
            AmtSystem system = Connect(Password);
            Assert.NotNull(system.Storage.AddEnterpriseEntry("Stand-in Corp"));
            Assert.Equal("Stand-in Corp", system.Storage.GetEnterpriseEntries()[0].Name);
            // The two requests are 4096 and 1 << 20 = 1,048,576 bytes. Their return values are not
            // checked; the outcome is asserted through GetStorageAllocations.
            system.Storage.AddStorageFpaclEntry("Vendor", "App", 4096);
            system.Storage.AddStorageFpaclEntry("Vendor", "Big", 1 << 20);
            // The device's storage is smaller than the second allocation: only the first is kept.
            Assert.Equal("App", Assert.Single(system.Storage.GetStorageAllocations()).SnrpEntryApplicationName);
            // A block of the registered application, allocated and listed through its storage session.
            AmtApplication application = Assert.Single(system.Storage.GetRegisteredApplications());
            AmtStorageBlock block;
            Assert.Equal(AmtStorageWrapper.AmtStorageStatus.SUCCESS, system.Storage.AllocateBlock(application, "settings", 1024, out block));
            Assert.Equal("settings", Assert.Single(system.Storage.GetStorageBlocks(application)).Name);
            system.Disconnect();
        }

        [Fact]
        public void A7_MpsServerIsAddedAndListed()
        {
            AmtSystem system = Connect(Password);
            AmtRemoteAccessAdmin.AmtRemoteAccessServer[] servers;
            // The server is added with port 4433, and the listing must hold exactly that one entry
            // with the same port.
            Assert.Equal(AmtCallStatus.SUCCESS, system.RemoteAccessAdmin.AddRemoteServer(new AmtRemoteAccessAdmin.AmtRemoteAccessServer(0, "mps.example", 4433, "mpsuser", "mpspass")));
            Assert.Equal(AmtCallStatus.SUCCESS, system.RemoteAccessAdmin.GetRemoteServers(out servers));
            Assert.Equal((ushort)4433, Assert.Single(servers).Port);
            system.Disconnect();
        }

        [Fact]
        public void A8_A13_AccessControlAndWirelessRadio()
        {
            AmtSystem system = Connect(Password);
            bool on;
            Assert.Equal(AmtCallStatus.SUCCESS, system.NetworkAccessControlAdmin.EnableEAC(true));
            system.NetworkAccessControlAdmin.ClearCache();
            Assert.Equal(AmtCallStatus.SUCCESS, system.NetworkAccessControlAdmin.GetEACStatus(out on));
            Assert.True(on);
            Assert.Equal(AmtCallStatus.SUCCESS, system.Wireless.IsRadioOn(out on));
            Assert.True(on);
            system.Disconnect();
        }

        [Fact]
        public void A9_LocalAgentHeartbeatsNeedRisingSequenceNumbers()
        {
            // The watchdog calls run on a local connection (the last argument of Connect).
            AmtSystem system = Connect(User, Password, true);
            Guid agent = new Guid("d5e2e0ec-6657-3545-80dd-69a1aa4549fa");
            uint sequence; ushort timeout;
            // A heartbeat from an agent that has not registered is refused with NOT_PERMITTED.
            Assert.Equal(AmtCallStatus.NOT_PERMITTED, system.WatchdogLocal.AgentWatchdogHeartbeat(agent, 1));
            Assert.Equal(AmtCallStatus.SUCCESS, system.WatchdogLocal.AgentWatchdogRegister(agent, out sequence, out timeout));
            // Registering returns the agent's current sequence number. For example, if it returns
            // 7, a heartbeat with 8 succeeds, and sending 8 again is refused because the number
            // did not rise.
            Assert.Equal(AmtCallStatus.SUCCESS, system.WatchdogLocal.AgentWatchdogHeartbeat(agent, sequence + 1));
            Assert.NotEqual(AmtCallStatus.SUCCESS, system.WatchdogLocal.AgentWatchdogHeartbeat(agent, sequence + 1));
            system.Disconnect();
        }

        [Fact]
        public void A10_WakeOnEventAgentsAndFilters()
        {
            AmtSystem system = Connect(User, Password, true);
            AmtWakeOnEvent wox = system.WakeOnEvent;
            uint agent, filter;
            // The stack is connected on port 5060, and the net agent is added on that same port
            // before a filter is attached to it.
            Assert.Equal(AmtWakeOnEvent.WoxCallStatus.STATUS_SUCCESS, wox.Connect(0, 5060));
            Assert.Equal(AmtWakeOnEvent.WoxCallStatus.STATUS_SUCCESS, wox.AddNetAgent(5060, 1, 0, out agent));
            Assert.Equal(AmtWakeOnEvent.WoxCallStatus.STATUS_SUCCESS, wox.SipAgentAddFilter(1, 1, new WOX_STRUCTS.SipResponseInfoType(), new WOX_STRUCTS.SipResponseInfoType(), "INVITE", out filter));
            Assert.Equal(AmtWakeOnEvent.WoxCallStatus.STATUS_SUCCESS, wox.NetAgentRemoveFilter(filter));
            // Removing the same filter id a second time must report STATUS_INVALID_FILTER_ID,
            // which shows that the first removal really dropped it.
            Assert.Equal(AmtWakeOnEvent.WoxCallStatus.STATUS_INVALID_FILTER_ID, wox.NetAgentRemoveFilter(filter));
            system.Disconnect();
        }
    }
}
