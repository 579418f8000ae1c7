using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using AmtDevice;
using Intel.Manageability.KVM;
using Intel.Manageability.WSManagement;
using KVMControlApplication;
using Xunit;

namespace Tests.Kvm
{
    /// <summary>The AMT device stand-in as a child process with the fixed ports the KVM viewer uses (WS-Man
    /// 16992, redirection 16994, RFB 5900), on a loopback address of its own so that it meets no other
    /// device stand-in on those ports; KVM sessions run over its wireless port. Its state is read and
    /// set over WS-Man.</summary>
    public class KvmDevice : IDisposable
    {
        public const string Host = "127.0.1.12", User = "admin", Password = "P@ssw0rd";
        readonly Process device;
        readonly WSManClient wsman = new WSManClient(Host, 16992, false, User, Password, null);

        public KvmDevice()
        {
            // The viewer's wireless control waits on its WS-Man calls in thread-pool timers and
            // delegates; the replies are read on the thread pool too.
            ThreadPool.SetMinThreads(100, 100);
            device = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Device).Assembly.Location + "\" Address=" + Host + " DtPort=0 KvmPort=1")
                { UseShellExecute = false, RedirectStandardOutput = true });
            device.OutputDataReceived += (s, e) => { };
            device.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient(Host, 16992).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
            }
            Configuration.BasicSettings basic = Configuration.GetInstance().Basic;
            basic.AmtHost = Host;
            basic.AmtUsername = User;
            basic.AmtPassword = Password;
        }

        public string Get(string cls, string property, int index = 0)
        {
            return Store.Get(wsman.Enumerate(Store.UriOf(cls))[index], property);
        }

        public void Set(string cls, string property, object value)
        {
            XElement instance = wsman.Enumerate(Store.UriOf(cls))[0];
            Store.Set(instance, property, value);
            wsman.Put(Store.UriOf(cls), instance);
        }

        public void Dispose() { device.Kill(); device.WaitForExit(); }
    }

    /// <summary>Closes every modal dialog (message boxes included) while it lives, keeping their captions.</summary>
    sealed class ModalCloser : IDisposable
    {
        public readonly List<string> Closed = new List<string>();
        readonly System.Threading.Timer timer;

        public ModalCloser()
        {
            timer = new System.Threading.Timer(_ =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.IsHandleCreated)
                        f.BeginInvoke((MethodInvoker)delegate { lock (Closed) Closed.Add(f.Text); f.Close(); });
            }, null, 300, 300);
        }

        public void Dispose() { timer.Dispose(); }
    }

    public class KvmTests : IClassFixture<KvmDevice>
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly KvmDevice kvm;

        public KvmTests(KvmDevice kvm) { this.kvm = kvm; }

        static T Wait<T>(Func<T> f) where T : class
        {
            for (int i = 0; i < 300; i++) { T r = f(); if (r != null) return r; Thread.Sleep(100); }
            throw new TimeoutException();
        }

        static void WaitFor(Func<bool> f) { Wait(() => f() ? "" : null); }
        static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }
        static T OnUi<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }
        static T OpenForm<T>() where T : Form { return Wait(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated)); }

        static ToolStripMenuItem MenuItem(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripMenuItem i in items.OfType<ToolStripMenuItem>())
            {
                if (i.Text == text) return i;
                ToolStripMenuItem sub = MenuItem(i.DropDownItems, text);
                if (sub != null) return sub;
            }
            return null;
        }

        /// <summary>Ends the session as its user does (Stop, then close the window) and waits for its UI thread.</summary>
        static void Close(RemoteSessionForm form, Thread ui)
        {
            form.Invoke((MethodInvoker)form.Stop);
            WaitFor(() => OnUi(form, () => form.Text) == "Disconnected");
            int calm = 0;
            WaitFor(() => (calm = Application.OpenForms.Cast<Form>().Any(f => f.Modal) ? 0 : calm + 1) > 10);
            WirelessControl.GetInstance().Stop();
            form.BeginInvoke((MethodInvoker)form.Close);
            Assert.True(ui.Join(20000));
        }

        [Fact]
        public void K1_ProgramConnectsOverTheRedirectionPortAndShowsTheRemoteScreen()
        {
            using (new ModalCloser())
            {
                MethodInfo main = typeof(KVMConsoleForm).Assembly.EntryPoint;
                Thread ui = new Thread(() => main.Invoke(null, new object[] { new[] { "-h:" + KvmDevice.Host, "-u:" + KvmDevice.User, "-p:" + KvmDevice.Password } }));
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                KVMConsoleForm console = OpenForm<KVMConsoleForm>();
                console.Invoke((MethodInvoker)(() => Call(console, "amT_ButtonStartSession_Click", null, EventArgs.Empty)));
                RemoteSessionForm session = OpenForm<RemoteSessionForm>();
                WaitFor(() => OnUi(session, () => session.Text) == "Connected to 127.0.1.12");
                EldaLio.VNCViewerControl.VNCViewerControl viewer = (EldaLio.VNCViewerControl.VNCViewerControl)Field(session, "_viewerPanel");
                Assert.Equal(new Size(640, 480), viewer.ServerDesktopDisplaySize);
                WaitFor(() => { lock (viewer.Viewer.Frame) return viewer.Viewer.Frame.GetPixel(320, 240).B > 80; });
                Close(session, ui);
            }
        }

        [Fact]
        public void K2_SessionWindowOffersItsControlsAndConnectionData()
        {
            RemoteSessionForm session = new RemoteSessionForm("0");
            MenuStrip menu = (MenuStrip)Field(session, "menuStripRemoteSession");
            foreach (string item in new[] { "Start", "Stop", "Scale", "Full Screen", "Medium (32768 Colors)", "Send Ctrl-Alt-Del", "Connection Data..." })
                Assert.NotNull(MenuItem(menu.Items, item));
            Assert.Equal("Disconnected", session.Text);
            ConnectionDataForm data = new ConnectionDataForm("640x480 scaled to 640x480", "Raw", "Raw");
            Assert.Equal(KvmDevice.Host, ((Label)Field(data, "amT_LableRemoteMachineValue")).Text);
            data.Dispose();
            session.Dispose();
        }

        [Fact]
        public void K3_PowerUpAndResetChangeTheDevicePowerState()
        {
            string err = string.Empty;
            kvm.Set("CIM_AssociatedPowerManagementService", "PowerState", 8);
            Assert.Equal(0, WsmanOperation.InvokeRemoteControl(Configuration.REMOTE_CONTROL_OPERATION.REMOTE_CONTROL_OPERATION_POWER_UP, ref err));
            Assert.Equal("2", kvm.Get("CIM_AssociatedPowerManagementService", "PowerState"));
            Assert.Equal(0, WsmanOperation.InvokeRemoteControl(Configuration.REMOTE_CONTROL_OPERATION.REMOTE_CONTROL_OPERATION_RESET, ref err));
            Assert.Equal("10", kvm.Get("CIM_AssociatedPowerManagementService", "RequestedPowerState"));
            Assert.Equal("false", kvm.Get("AMT_BootSettingData", "UseSOL"));
        }

        [Fact]
        public void K4_DefaultVisibleMonitorIsSetOnTheDevice()
        {
            string err = string.Empty;
            Assert.Equal(0, WsmanOperation.InvokeChangeDefaultScreen(Configuration.VISIBLE_SCREEN.VISIBLE_SCREEN_EXTERNAL_SCREEN, ref err));
            Assert.Equal("1", kvm.Get("IPS_KVMRedirectionSettingData", "DefaultScreen"));
            Assert.Equal(0, WsmanOperation.InvokeChangeDefaultScreen(Configuration.VISIBLE_SCREEN.VISIBLE_SCREEN_DEFAULT_SCREEN, ref err));
            Assert.Equal("0", kvm.Get("IPS_KVMRedirectionSettingData", "DefaultScreen"));
        }

        [Fact]
        public void K5_SettingsFormReadsAndAppliesTheRemoteKvmSettings()
        {
            using (new ModalCloser())
            {
                kvm.Set("IPS_KVMRedirectionSettingData", "SessionTimeout", 10);
                AdditionalOptionsForm form = new AdditionalOptionsForm();
                string err = string.Empty;
                Assert.Equal(0, form.TryUpdateFields(ref err));
                NumericUpDown timeout = (NumericUpDown)Field(form, "numericUpDownTCPSessionTimeout");
                Assert.Equal(10m, timeout.Value);
                timeout.Value = 25;
                Call(form, "amT_OuterButtonApply_Click", null, EventArgs.Empty);
                WaitFor(() => kvm.Get("IPS_KVMRedirectionSettingData", "SessionTimeout") == "25");
                form.Dispose();
            }
        }

        [Fact]
        public void K7_ProxyAndCertificateDialogsKeepTheirSettingsAndHelpAndAboutOpen()
        {
            using (new ModalCloser())
            {
                CIRAConnectionSettings cira = new CIRAConnectionSettings();
                ((TextBox)Field(cira, "textBoxHostSocks")).Text = "127.0.0.1";
                ((TextBox)Field(cira, "textBoxPortSocks")).Text = "1080";
                Call(cira, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal("127.0.0.1:1080", Configuration.GetInstance().Proxy.FullProxyNameSocks);

                TLSConnectionSettings tls = new TLSConnectionSettings();
                ((TextBox)Field(tls, "textBoxRootCertificate")).Text = "root.pem";
                Call(tls, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal("root.pem", Configuration.GetInstance().Certificate.RootCertificate);
                Call(tls, "amT_ButtonClear_Click", null, EventArgs.Empty);
                Call(tls, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal(string.Empty, Configuration.GetInstance().Certificate.RootCertificate);

                Assert.StartsWith("Version ", ((Label)Field(new AboutBoxKVM(), "amT_labelVersion")).Text);
                KVMConsoleForm console = new KVMConsoleForm(KVMConsoleForm.FormStartType.MainScreen, "", "", "", "0");
                Call(console, "amT_ButtonHelp_Click", null, EventArgs.Empty);
                Configuration.GetInstance().Proxy.ProxyHostSocks = string.Empty;
            }
        }

        [Fact]
        public void EnumObjectListsByAttributeOrderAndNamesByDescription()
        {
            Assert.Equal(new[] { Configuration.COLOR_LEVEL.COLOR_LEVEL_FULL, Configuration.COLOR_LEVEL.COLOR_LEVEL_MEDIUM, Configuration.COLOR_LEVEL.COLOR_LEVEL_VERY_LOW },
                EnumObject<Configuration.COLOR_LEVEL>.Enumerate().ToArray());
            Assert.Equal(new[] { Configuration.KVM_PORT_MODE.KVM_PORT_MODE_DEFAULT, Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION },
                EnumObject<Configuration.KVM_PORT_MODE>.Enumerate().ToArray());
            Assert.Equal("Redirection Ports", new EnumObject<Configuration.KVM_PORT_MODE>(Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION).ToString());
            Assert.Equal("Remote Control", EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.GetEnumName());
            Assert.Equal(Configuration.REMOTE_CONTROL_OPERATION.REMOTE_CONTROL_OPERATION_RESET, EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.GetEnumByName("Reset"));
        }

        [Fact]
        public void CapabilitiesSetAreReadBack()
        {
            string err = string.Empty;
            Configuration.KVMCapabilities set = new Configuration.KVMCapabilities
            {
                kvmState = Configuration.KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY, optInPolicyEnable = true, optInPolicyTimeout = 300,
                tcpSessionTimeout = 15, visibleScreen = Configuration.VISIBLE_SCREEN.VISIBLE_SCREEN_EXTERNAL_SCREEN,
            };
            Assert.Equal(0, WsmanOperation.InvokeSetCapabilities(set, ref err));
            Configuration.KVMCapabilities got;
            Assert.Equal(0, WsmanOperation.InvokeGetCapabilities(out got, ref err));
            Assert.Equal(set.kvmState, got.kvmState);
            Assert.Equal(set.optInPolicyEnable, got.optInPolicyEnable);
            Assert.Equal(set.optInPolicyTimeout, got.optInPolicyTimeout);
            Assert.Equal(set.tcpSessionTimeout, got.tcpSessionTimeout);
            Assert.Equal(set.visibleScreen, got.visibleScreen);
            Assert.Equal("false", kvm.Get("IPS_KVMRedirectionSettingData", "Is5900PortEnabled"));
            set = new Configuration.KVMCapabilities { kvmState = Configuration.KVM_STATE.KVM_STATE_ENABLE, tcpSessionTimeout = 10 };
            Assert.Equal(0, WsmanOperation.InvokeSetCapabilities(set, ref err));
        }

        [Fact]
        public void RemoteControlStopsAtTheFirstFailingStep()
        {
            string err = string.Empty;
            kvm.Set("CIM_AssociatedPowerManagementService", "PowerState", 8);
            Assert.NotEqual(0, WsmanOperation.InvokeRemoteControl(Configuration.REMOTE_CONTROL_OPERATION.REMOTE_CONTROL_OPERATION_RESET, ref err));
            Assert.NotEqual(string.Empty, err);
            Assert.Equal("8", kvm.Get("CIM_AssociatedPowerManagementService", "PowerState"));
            kvm.Set("CIM_AssociatedPowerManagementService", "PowerState", 2);
        }
    }
}
