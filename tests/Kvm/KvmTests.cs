/*
 * Drives the KVM viewer program in this test process against a device running as a child process.
 * A class fixture starts the device and waits for its WS-Man port. It then points the program's
 * shared Configuration at that device and starts one UI session on demand, which the session tests
 * reuse. Tests reach the program's private fields and handlers through reflection, marshal onto
 * its UI thread with Invoke, and check device state by enumerating and putting WS-Man instances.
 * Polling helpers retry for about 30 seconds, and a timer answers modal dialogs so that handlers
 * waiting on message boxes return.
 */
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
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Tests.Kvm.KvmCollectionLast", "Tests")]

namespace Tests.Kvm
{
    /// <summary>Runs the KVM tests after every other collection (the others in xunit's own order): once KVM
    /// sessions with their wireless control have run in a Mono 6.8 process, HttpWebRequest calls of that
    /// process now and then wait for their timeout (README), and the other parts' tests go through it.</summary>
    public class KvmCollectionLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy is stable and sorts false before true, so only the collection whose name
            // ends with KvmTests' full name moves. For example, [A, KvmTests, B] gets the keys
            // false, true, false and becomes [A, B, KvmTests].
            return new DefaultTestCollectionOrderer().OrderTestCollections(testCollections).OrderBy(c => c.DisplayName.EndsWith(typeof(KvmTests).FullName));
        }
    }

    /// <summary>The AMT device stand-in as a child process with the fixed ports the KVM viewer uses (WS-Man
    /// 16992, redirection 16994, RFB 5900), on a loopback address of its own so that it meets no other
    /// device stand-in on those ports; KVM sessions run over its wireless port. Its state is read and
    /// set over WS-Man. The program's session is started once from Main and shared by the session jobs.</summary>
    public class KvmDevice : IDisposable
    {
        /// <summary>
        /// Host goes to the device's command line, to the program's Main arguments and to
        /// Configuration. The window title checks compare against "Connected to " + Host.
        /// </summary>
        public const string Host = "127.0.1.12", User = "admin", Password = "P@ssw0rd";
        readonly Process device;
        /// <summary>
        /// Used only by Get and Set to read and write device instances directly, apart from the
        /// program's own WS-Man traffic.
        /// </summary>
        readonly WSManClient wsman = new WSManClient(Host, 16992, false, User, Password, null);
        /// <summary>
        /// Stays null until Session first runs; Dispose uses that to decide whether there is a UI
        /// thread to stop.
        /// </summary>
        RemoteSessionForm session;
        Thread ui;

        public KvmDevice()
        {
            // The viewer's wireless control waits on its WS-Man calls in thread-pool timers and
            // delegates; the replies are read on the thread pool too.
            ThreadPool.SetMinThreads(100, 100);
            // Standard output is redirected and then drained by an empty handler, so the child's
            // writes never fill an unread pipe.
            device = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Device).Assembly.Location + "\" Address=" + Host + " DtPort=0 KvmPort=1")
                { UseShellExecute = false, RedirectStandardOutput = true });
            device.OutputDataReceived += (s, e) => { };
            device.BeginOutputReadLine();
            // Polls up to 100 times, 100 ms apart (about 10 s), until the WS-Man port accepts a
            // connection. If it never does, the loop just ends and later WS-Man calls fail
            // instead.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient(Host, 16992).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
            }
            // The program's WsmanOperation calls read their target from this singleton, so tests
            // that call them without a session still reach this device.
            Configuration.BasicSettings basic = Configuration.GetInstance().Basic;
            basic.AmtHost = Host;
            basic.AmtUsername = User;
            basic.AmtPassword = Password;
        }

        public string Get(string cls, string property, int index = 0)
        {
            // Takes the index-th instance of the enumerated class; index 1 reaches a second
            // instance, as K6 does for the port settings. An index past the end throws.
            return Store.Get(wsman.Enumerate(Store.UriOf(cls))[index], property);
        }

        public void Set(string cls, string property, object value)
        {
            // Read-modify-write of the first instance only, so its other properties go back to the
            // device unchanged.
            XElement instance = wsman.Enumerate(Store.UriOf(cls))[0];
            Store.Set(instance, property, value);
            wsman.Put(Store.UriOf(cls), instance);
        }

        /// <summary>Starts the program as its user does (Main with the device's address and sign-in, then Start
        /// Session) once, and returns its connected session window.</summary>
        public RemoteSessionForm Session()
        {
            lock (this)
            {
                // Inside the lock, this makes the program start at most once per fixture. Later
                // tests get the same window even after an earlier test stopped and restarted its
                // connection.
                if (session != null) return session;
                MethodInfo main = typeof(KVMConsoleForm).Assembly.EntryPoint;
                // Main runs its message loop on its own STA thread, as WinForms needs; the test
                // thread reaches its forms only through Invoke.
                ui = new Thread(() => main.Invoke(null, new object[] { new[] { "-h:" + Host, "-u:" + User, "-p:" + Password } }));
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                // OpenForm returns only a form with a handle, so the Invoke that follows can reach
                // its thread.
                KVMConsoleForm console = KvmTests.OpenForm<KVMConsoleForm>();
                console.Invoke((MethodInvoker)(() => KvmTests.Call(console, "amT_ButtonStartSession_Click", null, EventArgs.Empty)));
                session = KvmTests.OpenForm<RemoteSessionForm>();
                // Session is ready once the title reads "Connected to " plus Host; otherwise
                // WaitFor throws TimeoutException after about 30 s.
                KvmTests.WaitFor(() => KvmTests.OnUi(session, () => session.Text) == "Connected to " + Host);
                return session;
            }
        }

        /// <summary>Ends the session as its user does (Stop, then close the window), waits for its UI thread,
        /// and stops the device.</summary>
        public void Dispose()
        {
            // Stays true when no session was started, so the final assertion passes with no UI
            // thread to join.
            bool ended = true;
            if (session != null)
            {
                // Stop and Close may raise message boxes; the closer answers them so the UI thread
                // is not left blocked.
                using (new ModalCloser())
                {
                    session.Invoke((MethodInvoker)session.Stop);
                    KvmTests.WaitFor(() => KvmTests.OnUi(session, () => session.Text) == "Disconnected");
                    int calm = 0;
                    // calm counts consecutive 100 ms polls with no modal form open and drops to 0
                    // whenever one appears. For example, a dialog seen on the third poll restarts
                    // the count, and the wait ends at the eleventh clear poll in a row.
                    KvmTests.WaitFor(() => (calm = Application.OpenForms.Cast<Form>().Any(f => f.Modal) ? 0 : calm + 1) > 10);
                    WirelessControl.GetInstance().Stop();
                    // BeginInvoke, since closing the window ends Main's message loop; the test
                    // thread then waits up to 20 s for that thread to finish.
                    session.BeginInvoke((MethodInvoker)session.Close);
                    ended = ui.Join(20000);
                }
            }
            device.Kill();
            device.WaitForExit();
            // Asserted only after the device is killed, so a UI thread that never ends still
            // leaves the device stopped.
            Assert.True(ended);
        }
    }

    /// <summary>Answers OK to every modal dialog (message boxes included) while it lives, keeping their captions.</summary>
    sealed class ModalCloser : IDisposable
    {
        /// <summary>
        /// Filled from UI-thread delegates under a lock on the list itself. A form still open at
        /// the next tick can be recorded twice.
        /// </summary>
        public readonly List<string> Closed = new List<string>();
        readonly System.Threading.Timer timer;

        public ModalCloser()
        {
            // Thread-pool timer firing every 300 ms after a 300 ms delay. OpenForms is copied with
            // ToList because forms close while it runs. BeginInvoke needs a created handle, and
            // setting DialogResult on a modal form ends its ShowDialog with OK.
            timer = new System.Threading.Timer(_ =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.IsHandleCreated)
                        f.BeginInvoke((MethodInvoker)delegate { lock (Closed) Closed.Add(f.Text); f.DialogResult = DialogResult.OK; });
            }, null, 300, 300);
        }

        /// <summary>
        /// Stops further ticks; a tick already running can still post its close.
        /// </summary>
        public void Dispose() { timer.Dispose(); }
    }

    public class KvmTests : IClassFixture<KvmDevice>
    {
        /// <summary>
        /// Includes non-public instance members so designer fields and event handlers can be
        /// reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly KvmDevice kvm;

        public KvmTests(KvmDevice kvm) { this.kvm = kvm; }

        internal static T Wait<T>(Func<T> f) where T : class
        {
            // Up to 300 tries, 100 ms apart (about 30 s). Returns the first non-null result, else
            // throws TimeoutException.
            for (int i = 0; i < 300; i++) { T r = f(); if (r != null) return r; Thread.Sleep(100); }
            throw new TimeoutException();
        }

        /// <summary>
        /// Maps true to an empty string so that Wait sees a non-null result and stops.
        /// </summary>
        internal static void WaitFor(Func<bool> f) { Wait(() => f() ? "" : null); }
        /// <summary>
        /// Searches only the runtime type's own fields, not those of its base types.
        /// </summary>
        static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        internal static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }
        internal static T OnUi<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }
        /// <summary>
        /// First open form of type T whose handle exists; waits up to about 30 s for one.
        /// </summary>
        internal static T OpenForm<T>() where T : Form { return Wait(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated)); }

        /// <summary>
        /// Depth-first search by exact text through the items and their drop-downs. OfType skips
        /// separators and other non-menu items, and the result is null when nothing matches.
        /// </summary>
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

        [Fact]
        public void K1_ProgramConnectsOverTheRedirectionPortAndShowsTheRemoteScreen()
        {
            RemoteSessionForm session = kvm.Session();
            EldaLio.VNCViewerControl.VNCViewerControl viewer = (EldaLio.VNCViewerControl.VNCViewerControl)Field(session, "_viewerPanel");
            Assert.Equal(new Size(640, 480), viewer.ServerDesktopDisplaySize);
            // Polls the centre of the 640x480 frame until its blue component exceeds 80, holding
            // the frame's lock while reading, as K2 does while clearing it.
            WaitFor(() => { lock (viewer.Viewer.Frame) return viewer.Viewer.Frame.GetPixel(320, 240).B > 80; });
        }

        [Fact]
        public void K2_SessionStopsAndStartsAgainTakesAColourLevelAndDescribesItsConnection()
        {
            RemoteSessionForm session = kvm.Session();
            ToolStripItemCollection menu = ((MenuStrip)Field(session, "menuStripRemoteSession")).Items;
            EldaLio.VNCViewerControl.VNCViewerControl viewer = (EldaLio.VNCViewerControl.VNCViewerControl)Field(session, "_viewerPanel");
            // The closer's captions are checked after the colour change to see which dialog it
            // answered.
            using (ModalCloser closer = new ModalCloser())
            {
                session.Invoke((MethodInvoker)MenuItem(menu, "Stop").PerformClick);
                WaitFor(() => OnUi(session, () => session.Text) == "Disconnected");
                session.Invoke((MethodInvoker)MenuItem(menu, "Start").PerformClick);
                WaitFor(() => OnUi(session, () => session.Text) == "Connected to " + KvmDevice.Host);
                WaitFor(() => { lock (viewer.Viewer.Frame) return viewer.Viewer.Frame.GetPixel(320, 240).B > 80; });
                // Clearing to black means the next pixel check passes only once a new frame has
                // been drawn after the colour level changed.
                lock (viewer.Viewer.Frame) using (Graphics g = Graphics.FromImage(viewer.Viewer.Frame)) g.Clear(Color.Black);
                session.Invoke((MethodInvoker)MenuItem(menu, "Medium (32768 Colors)").PerformClick);
                Assert.Equal(Configuration.COLOR_LEVEL.COLOR_LEVEL_MEDIUM, Configuration.GetInstance().RFB.ColorLevel);
                WaitFor(() => { lock (viewer.Viewer.Frame) return viewer.Viewer.Frame.GetPixel(320, 240).B > 80; });
                Assert.Contains("Color Level", closer.Closed);
                // Puts back the full colour level, since the Configuration singleton and the
                // session outlive this test.
                session.Invoke((MethodInvoker)MenuItem(menu, "Full (All Available Colors)").PerformClick);
            }
            object[] data = { null, null, null };
            // Reflection copies the method's out values back into the array passed as arguments,
            // so data then holds the three strings used below.
            session.Invoke((MethodInvoker)(() => session.GetType().GetMethod("getConnectionDataParameters", Any).Invoke(session, data)));
            Assert.EndsWith("scaled to 640x480", (string)data[0]);
            ConnectionDataForm form = new ConnectionDataForm((string)data[0], (string)data[1], (string)data[2]);
            Assert.Equal(KvmDevice.Host, ((Label)Field(form, "amT_LableRemoteMachineValue")).Text);
            form.Dispose();
        }

        [Fact]
        public void K3_PowerUpAndResetChangeTheDevicePowerState()
        {
            string err = string.Empty;
            // Starts from power state 8 so that power-up has to move it to "2". Reset then leaves
            // RequestedPowerState at "10" and UseSOL at "false".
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
            // Passing the external screen stores "1", and the default screen stores "0".
            Assert.Equal("1", kvm.Get("IPS_KVMRedirectionSettingData", "DefaultScreen"));
            Assert.Equal(0, WsmanOperation.InvokeChangeDefaultScreen(Configuration.VISIBLE_SCREEN.VISIBLE_SCREEN_DEFAULT_SCREEN, ref err));
            Assert.Equal("0", kvm.Get("IPS_KVMRedirectionSettingData", "DefaultScreen"));
        }

        [Fact]
        public void K5_SettingsFormReadsAndAppliesTheRemoteKvmSettings()
        {
            using (new ModalCloser())
            {
                // Sets the device value first, so that reading 10 shows the form took it from the
                // device.
                kvm.Set("IPS_KVMRedirectionSettingData", "SessionTimeout", 10);
                AdditionalOptionsForm form = new AdditionalOptionsForm();
                string err = string.Empty;
                Assert.Equal(0, form.TryUpdateFields(ref err));
                NumericUpDown timeout = (NumericUpDown)Field(form, "numericUpDownTCPSessionTimeout");
                Assert.Equal(10m, timeout.Value);
                timeout.Value = 25;
                Call(form, "amT_OuterButtonApply_Click", null, EventArgs.Empty);
                // Polled, since the device's value is only checked after the handler returns.
                WaitFor(() => kvm.Get("IPS_KVMRedirectionSettingData", "SessionTimeout") == "25");
                form.Dispose();
            }
        }

        [Fact]
        public void K6_WirelessLinkPreferenceMovesToMeDuringAWirelessSession()
        {
            RemoteSessionForm session = kvm.Session();
            // Only once the program's wireless control reports ENABLE does changing the preference
            // go through to the device.
            WaitFor(() => WirelessConfigurationState.GetInstance().WirelessControlState == WirelessConfigurationState.WIRELESS_CONTROL_STATE.ENABLE);
            using (new ModalCloser())
            {
                // Created on the session's UI thread, like the handler call below.
                WirelessConfigurationForm form = OnUi(session, () => new WirelessConfigurationForm());
                session.Invoke((MethodInvoker)(() => Call(form, "amT_RadioButtonMEPreference_Click", null, EventArgs.Empty)));
                // Reads the second AMT_EthernetPortSettings instance, the one the preference
                // change is expected to update.
                WaitFor(() => kvm.Get("AMT_EthernetPortSettings", "LinkPreference", 1) == "1");
                WaitFor(() => WirelessConfigurationState.GetInstance().LinkPreference == LINK_PREFERENCE.ME);
                Assert.StartsWith("wireless connection mode changed by user", WirelessConfigurationState.GetInstance().Message);
                session.Invoke((MethodInvoker)form.Dispose);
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
                // The OK handler copies host and port into the shared Proxy settings as
                // "host:port".
                Call(cira, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal("127.0.0.1:1080", Configuration.GetInstance().Proxy.FullProxyNameSocks);

                TLSConnectionSettings tls = new TLSConnectionSettings();
                ((TextBox)Field(tls, "textBoxRootCertificate")).Text = "root.pem";
                Call(tls, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal("root.pem", Configuration.GetInstance().Certificate.RootCertificate);
                // Clear followed by OK saves an empty root certificate name.
                Call(tls, "amT_ButtonClear_Click", null, EventArgs.Empty);
                Call(tls, "amT_ButtonOK_Click", null, EventArgs.Empty);
                Assert.Equal(string.Empty, Configuration.GetInstance().Certificate.RootCertificate);

                Assert.StartsWith("Version ", ((Label)Field(new AboutBoxKVM(), "amT_labelVersion")).Text);
                KVMConsoleForm console = new KVMConsoleForm(KVMConsoleForm.FormStartType.MainScreen, "", "", "", "0");
                Call(console, "amT_ButtonHelp_Click", null, EventArgs.Empty);
                // Clears the SOCKS host set above on the shared Configuration.
                Configuration.GetInstance().Proxy.ProxyHostSocks = string.Empty;
            }
        }

        [Fact]
        public void EnumObjectListsByAttributeOrderAndNamesByDescription()
        {
            // Expects the order FULL, MEDIUM, VERY_LOW from Enumerate, while the by-name lookups
            // use description text such as "Reset".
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
            // After a state of KVM_REDIRECTION_ENABLE_ONLY, the device's Is5900PortEnabled reads
            // "false".
            Assert.Equal("false", kvm.Get("IPS_KVMRedirectionSettingData", "Is5900PortEnabled"));
            // Restores an enabled KVM state and a session timeout of 10 for the tests that follow.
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
