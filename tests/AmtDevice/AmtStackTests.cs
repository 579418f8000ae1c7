using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IxsaTor;
using Xunit;

namespace Tests.AmtDevice
{
    /// <summary>The AMT stack's jobs (013 IxsaTor) run against the AMT device stand-in started in-process on a free port.</summary>
    public class AmtStackTests : IDisposable
    {
        const string User = "admin", Password = "P@ssw0rd";
        readonly global::AmtDevice.Device device;
        readonly int port;

        public AmtStackTests()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            device = new global::AmtDevice.Device(new Dictionary<string, string> {
                { "HttpPort", port.ToString() }, { "RedirectionPort", "0" }, { "RfbPort", "0" }, { "DtPort", "0" },
                { "User", User }, { "Password", Password } });
            device.Start();
        }

        public void Dispose()
        {
            device.Stop();
        }

        AmtSystem Connect(string password) { return Connect(User, password); }

        AmtSystem Connect(string user, string password)
        {
            AmtSystem system = new AmtSystem("127.0.0.1", port, user, password, false, false);
            system.AutoFetchCache = false;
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
            AmtSystem system = Connect("wrong");
            Assert.Equal(AmtSystemObjState.Disconnected, system.State);
        }

        [Fact]
        public void A2_PowerDownAndUpChangeTheHostState()
        {
            AmtSystem system = Connect(Password);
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
            AmtSecurityAdmin.AmtUserAcl user = new AmtSecurityAdmin.AmtUserAcl("tester", "T3ster!x", common.amt.Security.AccessPermissionType.AnyAccessPermission,
                new[] { AmtSecurityAdmin.AmtUserAclRealm.RemoteControlRealm });
            Assert.Equal(AmtCallStatus.SUCCESS, system.SecurityAdmin.AddUserAclEntry(user));
            system.Disconnect();
            Assert.Equal(AmtSystemObjState.Connected, Connect("tester", "T3ster!x").State);
        }
    }
}
