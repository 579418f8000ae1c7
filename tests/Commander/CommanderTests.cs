/*
 * Drives the management console's main window and panels end to end against an AmtDevice.Device on
 * 127.0.1.112. CommanderDevice is an xUnit class fixture, so one device serves every test in
 * CommanderTests. Each test calls Start, which runs the console's own entry point on a new STA
 * thread, and Dispose closes that window and joins the thread. The tests reach private fields and
 * handlers by reflection through Field, Call and Click. They marshal UI access onto the window's
 * thread with Ui and poll with WaitFor, because connects and fetches finish on background threads.
 * Answer dismisses the modal dialogs that handlers open, so clicks that would otherwise block can
 * return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AmtDevice;
using common.amt.CircuitBreaker;
using IntelAmtControls;
using ManageabilityStack;
using ManageabilityCommanderTool;
using ManageabilityCommanderTool.Panels;
using Xunit;

namespace Tests.Commander
{
    /// <summary>The AMT device stand-in in-process on its own loopback address with the ports the
    /// console uses (16992 HTTP, 16994 redirection).</summary>
    public class CommanderDevice : IDisposable
    {
        public const string Host = "127.0.1.112", User = "admin", Password = "P@ssw0rd";
        /// <summary>
        /// No HttpPort or RedirectionPort entries are given, so the device's own port settings
        /// apply; RfbPort and DtPort are "0".
        /// </summary>
        public readonly Device Device = new Device(new Dictionary<string, string> { { "Address", Host }, { "RfbPort", "0" }, { "DtPort", "0" }, { "User", User }, { "Password", Password } });
        public CommanderDevice()
        {
            Device.Start();
            // The stack's WS-Man client leaves its responses open, which keeps their pooled
            // connections: the tests' many sessions to one device need more than the two per host.
            System.Net.ServicePointManager.DefaultConnectionLimit = 64;
        }
        public void Dispose() { Device.Stop(); }
    }

    /// <summary>Answers every modal dialog (message boxes included) with the given result while it lives,
    /// after filling it in with fill.</summary>
    sealed class Answer : IDisposable
    {
        /// <summary>
        /// Titles of the dialogs answered, added on the UI thread under a lock on the list.
        /// </summary>
        public readonly List<string> Texts = new List<string>();
        readonly System.Threading.Timer timer;

        public Answer(DialogResult result, Action<Form> fill = null)
        {
            // Fires every 300 ms on a pool thread, starting after 300 ms. OpenForms is copied with
            // ToList so forms opening or closing during the loop don't disturb it. The work is
            // posted with BeginInvoke to each form's own thread, where setting DialogResult ends
            // the modal loop.
            timer = new System.Threading.Timer(_ =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.IsHandleCreated)
                        f.BeginInvoke((MethodInvoker)delegate { lock (Texts) Texts.Add(f.Text); if (fill != null) fill(f); f.DialogResult = result; });
            }, null, 300, 300);
        }

        /// <summary>
        /// Stops further ticks, so dialogs opened later are no longer answered.
        /// </summary>
        public void Dispose() { timer.Dispose(); }
    }

    /// <summary>M1-M13 through the console's window (MainForm started by its Main on a UI thread) and panels.</summary>
    public class CommanderTests : IClassFixture<CommanderDevice>, IDisposable
    {
        /// <summary>
        /// Includes non-public and static members, so private handlers and fields can be reached.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        const string H = CommanderDevice.Host, U = CommanderDevice.User, P = CommanderDevice.Password;
        readonly CommanderDevice device;
        /// <summary>
        /// Set by Start and replaced in M12 when the window restarts in another culture.
        /// </summary>
        MainForm form;
        Thread ui;

        public CommanderTests(CommanderDevice device)
        {
            this.device = device;
            // Removes the systems saved by earlier tests, so each test starts with an empty list;
            // false means a missing value is not an error.
            Application.UserAppDataRegistry.DeleteValue("SystemsSettings2", false);
        }

        public void Dispose()
        {
            // Close is posted to the window's own thread. Joining the UI thread then waits for the
            // console's Main to return, up to 20 s. M1 calls this directly between its restarts.
            if (form != null && !form.IsDisposed) form.BeginInvoke((MethodInvoker)form.Close);
            if (ui != null) Assert.True(ui.Join(20000));
        }

        static void WaitFor(Func<bool> f)
        {
            // Polls up to 300 times at 100 ms, about 30 s, and fails the test with
            // TimeoutException.
            for (int i = 0; i < 300; i++) { if (f()) return; Thread.Sleep(100); }
            throw new TimeoutException();
        }

        static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        /// <summary>
        /// GetMethod is looked up by name only, so each method called this way must not be
        /// overloaded.
        /// </summary>
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
        /// <summary>
        /// Invoke blocks until the delegate has run on the window's thread and returns its result.
        /// </summary>
        T Ui<T>(Func<T> f) { return (T)form.Invoke(f); }
        void Ui(Action a) { form.Invoke(a); }
        /// <summary>
        /// Calls an event handler as if clicked, with the test object as sender and
        /// EventArgs.Empty.
        /// </summary>
        void Click(object o, string handler) { Ui(() => Call(o, handler, this, EventArgs.Empty)); }
        object Panel() { return Ui(() => Field(form, "CurrentPanelControl")); }

        void Start(params string[] args)
        {
            // Runs the console's Main, whose message loop keeps this thread until the window
            // closes. STA is set because WinForms and the clipboard need it.
            ui = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits for a live MainForm with a handle and a discovery panel; the assignment inside
            // the lambda is how form gets set.
            WaitFor(() => (form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed)) != null && Field(form, "discoverypanel") != null);
            // Load sets the panel first and the one-host computer last; then the window is given a moment
            // on the X server (clipboard reads made at once waited 84 s and came back empty).
            WaitFor(() => Ui(() => form.rootNode != null || form.computerRootNode != null));
            Thread.Sleep(1000);
        }

        TreeNode Node(TreeNode from, params string[] path)
        {
            return Ui(() => path.Aggregate(from, (n, t) => n == null ? null : n.Nodes.Cast<TreeNode>().FirstOrDefault(c => c.Text == t)));
        }

        void Select(TreeNode node) { Ui(() => form.GetTreeView().SelectedNode = node); }

        AmtSystem AddAndConnect(out TreeNode node)
        {
            // The first true asks for the password to be kept, as
            // SavedSettingsKeepThePasswordOnlyWhenAskedTo checks.
            AmtSystem system = new AmtSystem(H, 16992, U, P, true, false);
            Ui(() => form.AddComputer(system));
            node = Ui(() => form.rootNode.Nodes.Cast<TreeNode>().First(n => n.Tag == system));
            Select(node);
            Click(form, "connectToolStripMenuItem_Click");
            TreeNode n0 = node;
            // Connected means the tree shows Audit Log and at least one watchdog under Networking.
            WaitFor(() => Node(n0, "Audit Log") != null && Node(n0, "Networking", "Watchdogs") != null && Node(n0, "Networking", "Watchdogs").Nodes.Count > 0);
            // The connect thread goes on fetching and each fetch re-shows the selected panel: let it end.
            Thread fetch = (Thread)Field(system, "launchThread");
            if (fetch != null) Assert.True(fetch.Join(30000));
            // An empty Invoke runs after everything already posted to the UI thread, so the tree
            // is settled when this returns.
            Ui(() => { });
            return system;
        }

        [Fact]
        public void M1_StartsWithTheSavedSystemsOrInOneHostMode()
        {
            Start();
            Ui(() => form.AddComputer(new AmtSystem("saved.example", 16992, U, P, false, false)));
            Ui(form.SaveSettings);
            // Closes the window so the next Start reads the settings afresh.
            Dispose();
            Start();
            Assert.Equal("saved.example / admin", Ui(() => form.rootNode.Nodes[0].Text));
            Dispose();
            // Command-line host, user and password switch to one-host mode: there is no systems
            // list and the computer connects by itself.
            Start("-h:" + H + ":16992", "-u:" + U, "-p:" + P);
            Assert.Null(form.rootNode);
            AmtSystem system = (AmtSystem)Ui(() => form.computerRootNode.Tag);
            WaitFor(() => system.State == AmtSystemObjState.Connected);
        }

        [Fact]
        public void M2_DiscoveryFindsTheDeviceInAnAddressRange()
        {
            Start();
            object panel = Field(form, "discoverypanel");
            Ui(() => { ((TextBox)Field(panel, "discoveryStartAddrTextBox")).Text = "127.0.1.111"; ((TextBox)Field(panel, "discoveryEndAddrTextBox")).Text = "127.0.1.113"; });
            Click(panel, "startDiscoveryButton_Click");
            ListView list = (ListView)Field(panel, "discoveryListView");
            // The button text returning to "Start" marks the scan as finished.
            WaitFor(() => Ui(() => list.Items.Count == 1 && ((Button)Field(panel, "startDiscoveryButton")).Text == "Start"));
            Assert.Equal(H + " - Intel(R) Active Management Technology 6.2.30", Ui(() => list.Items[0].Text));
        }

        [Fact]
        public void M3_SystemsAreAddedCopiedPastedSavedLoadedAndRemoved()
        {
            Start();
            Ui(() => form.AddComputer(new AmtSystem("pc1.example", 16992, U, P, false, false)));
            Select(form.rootNode);
            Click(form, "copyToolStripMenuItem_Click");
            // Copying the root node puts the systems list on the clipboard as XML.
            Assert.Contains("<ArrayOfAmtSerialSystemSettings", Ui(() => Clipboard.GetText()));
            Click(form, "pasteToolStripMenuItem_Click");
            Assert.Equal(2, Ui(() => form.rootNode.Nodes.Count));
            string file = Path.GetTempFileName();
            Ui(() => form.SaveComputers(file));
            Select(Ui(() => form.rootNode.Nodes[0]));
            // The removal asks for confirmation, which Answer accepts.
            using (new Answer(DialogResult.OK)) Click(form, "removeSystemToolStripMenuItem_Click");
            Assert.Equal(1, Ui(() => form.rootNode.Nodes.Count));
            Ui(() => form.LoadComputers(file));
            // The file holds two systems and one node is left, so loading appends to the list
            // rather than replacing it.
            Assert.Equal(3, Ui(() => form.rootNode.Nodes.Count));
            File.Delete(file);
        }

        [Fact]
        public void M4_ConnectBuildsThePanelTreeAndDisconnectClearsIt()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            Select(Node(node, "Hardware Asset"));
            Assert.IsType<HardwareAssetPanel>(Panel());
            Select(node);
            Click(form, "disconnectToolStripMenuItem_Click");
            // Disconnecting removes every child of the computer node.
            WaitFor(() => Ui(() => node.Nodes.Count == 0));
            Assert.Equal(AmtSystemObjState.Disconnected, system.State);
        }

        [Fact]
        public void M5_PolicyIsAppliedToTheWiredInterfaceAndMonitored()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            // A uniquely named empty policy is created directly through the API, so it cannot
            // clash with policies left by other tests.
            system.CircuitBreaker.CircuitBreakerCreatePolicy(new CircuitBreakerPolicyType { PolicyName = "M5-" + Guid.NewGuid().ToString("N").Substring(0, 8), FilterCreationHandles = new uint[0] });
            TreeNode policies = Node(node, "Networking", "Policies");
            Select(policies);
            NetworkPolicies panel = (NetworkPolicies)Panel();
            // Forces the panel to reload, so its combo lists the policy just created.
            Ui(panel.ForceUpdatePanel);
            ComboBox wired = (ComboBox)Field(panel, "wiredPolicyComboBox");
            // The last combo item is taken to be the new policy; its Tag below supplies the handle
            // checked on the device.
            Ui(() => wired.SelectedIndex = wired.Items.Count - 1);
            Click(panel, "applyPolicyButton_Click");
            CircuitBreakerPolicyInfoType policy = (CircuitBreakerPolicyInfoType)((DropDownItem)Ui(() => wired.Items[wired.Items.Count - 1])).Tag;
            Assert.True(system.CircuitBreaker.IsPolicyActive(policy.PolicyCreationHandle, 0));
            Click(form, "policyMonitorToolStripMenuItem_Click");
            // The monitor opens modelessly, so it is already among the open forms when Click
            // returns.
            PolicyMonitorForm monitor = Application.OpenForms.OfType<PolicyMonitorForm>().First();
            Assert.Equal(policy.Policy.PolicyName, Ui(() => ((ListView)Field(monitor, "listView")).Items[0].SubItems[1].Text));
            Ui(monitor.Close);
        }

        [Fact]
        public void M6_WatchdogIsCopiedAndPastedAsANewAgent()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            TreeNode watchdogs = Node(node, "Networking", "Watchdogs");
            int count = Ui(() => watchdogs.Nodes.Count);
            Select(Ui(() => watchdogs.Nodes[0]));
            Click(form, "copyToolStripMenuItem_Click");
            string xml = Ui(() => Clipboard.GetText());
            Assert.Contains("<AmtCompleteWatchdogAgent", xml);
            string id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            // The AgentID is replaced with a fresh base64 GUID, so the pasted watchdog is a new
            // agent; true keeps the data on the clipboard.
            Ui(() => Clipboard.SetDataObject(System.Text.RegularExpressions.Regex.Replace(xml, "<AgentID>[^<]*</AgentID>", "<AgentID>" + id + "</AgentID>"), true));
            Select(watchdogs);
            Click(form, "pasteToolStripMenuItem_Click");
            // The watchdogs node must gain one child.
            Assert.Equal(count + 1, Ui(() => watchdogs.Nodes.Count));
        }

        [Fact]
        public void M13_FiltersPoliciesAndWatchdogsAreAddedAndRemovedThroughTheTreeMenu()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            string name = "M13-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            TreeNode filters = Node(node, "Networking", "Filters"), policies = Node(node, "Networking", "Policies"), watchdogs = Node(node, "Networking", "Watchdogs");
            Select(filters);
            // Answer types the name into the add dialog before pressing OK.
            using (new Answer(DialogResult.OK, f => ((TextBox)Field(f, "nameTextBox")).Text = name)) Click(form, "addFilterToolStripMenuItem_Click");
            Select(Node(filters, name));
            Assert.Contains(name, system.CircuitBreaker.GetCircuitBreakerFilters().Select(f => f.Filter.FilterName));
            Click(form, "removeFilterToolStripMenuItem_Click");
            // Removal is checked on the device and, on the next line, in the tree.
            Assert.DoesNotContain(name, system.CircuitBreaker.GetCircuitBreakerFilters().Select(f => f.Filter.FilterName));
            Assert.Null(Node(filters, name));
            system.CircuitBreaker.CircuitBreakerCreatePolicy(new CircuitBreakerPolicyType { PolicyName = name, FilterCreationHandles = new uint[0] });
            // The policy was created outside the UI, so the tree is refreshed to show it.
            Ui(() => form.UpdateTreePolicies(system));
            Select(Node(policies, name));
            Click(form, "removePolicyToolStripMenuItem_Click");
            Assert.DoesNotContain(name, system.CircuitBreaker.GetCircuitBreakerPolicies().Select(p => p.Policy.PolicyName));
            int count = Ui(() => watchdogs.Nodes.Count);
            Select(watchdogs);
            using (new Answer(DialogResult.OK, f => ((TextBox)Field(f, "descriptionTextBox")).Text = name)) Click(form, "addWatchdogToolStripMenuItem_Click");
            // Compared with the node count read earlier, so the tree is expected to list every
            // agent.
            Assert.Equal(count + 1, system.Watchdog.GetAgents().Length);
            Select(Node(watchdogs, name));
            Click(form, "removeWatchdogToolStripMenuItem_Click");
            Assert.Equal(count, Ui(() => watchdogs.Nodes.Count));
            Assert.DoesNotContain(name, system.Watchdog.GetAgents().Select(a => a.AgentDescription));
        }

        [Fact]
        public void M7_AuditLogIsShownRefreshedAndCleared()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            Select(Node(node, "Audit Log"));
            AuditLogPanel panel = (AuditLogPanel)Panel();
            ListView list = (ListView)Field(panel, "auditLogListView");
            using (new Answer(DialogResult.Yes)) Click(panel, "clearAuditLogButton_Click");
            // After clearing, the log must settle on exactly one entry whose second column reads
            // "20, 2".
            WaitFor(() => Ui(() => list.Items.Count == 1 && list.Items[0].Tag != null && list.Items[0].SubItems[1].Text == "20, 2"));
            Click(panel, "refreshAuditLogButton_Click");
            WaitFor(() => Ui(() => list.Items.Count == 1 && list.Items[0].Tag != null));
        }

        [Fact]
        public void M8_HardwareAssetIsListedRefreshedAndSaved()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            TreeNode assets = Node(node, "Hardware Asset");
            Select(assets);
            Click(Panel(), "refreshHardwareButton_Click");
            // The refreshed tree must list the device's BIOS entry.
            Assert.Contains("BIOS, Stand-in BIOS Inc.", Ui(() => assets.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList()));
            string file = Path.GetTempFileName();
            // Writes the hardware asset report as HTML; the vendor row is checked in the file's
            // text.
            PrintExportClass.SaveHardwareAssetToFile(system, file, "");
            Assert.Contains("<td>Vendor</td><td>Stand-in BIOS Inc.</td>", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void M9_MpsServerShowsItsPorts()
        {
            Start();
            // AddMps is private and reached by reflection.
            Ui(() => Call(form, "AddMps", new AmtMpsServer("mps.example", 3128, 1080, "", "")));
            TreeNode mps = Ui(() => form.rootNode.Nodes.Cast<TreeNode>().First(n => n.Tag is AmtMpsServer));
            Select(mps);
            MpsPanel panel = (MpsPanel)Panel();
            Assert.Equal("1080", Ui(() => ((Label)Field(panel, "socksPortLabel")).Text));
            // Computers added under the server with TLS ticked, from the menu and from the panel.
            Action<Form> tls = f => { ((AddSystemForm)f).Hostname = "pc" + mps.Nodes.Count + ".example"; ((AddSystemForm)f).UseTls = true; };
            using (new Answer(DialogResult.OK, tls)) Click(form, "addAMTSystemToolStripMenuItem1_Click");
            Select(mps);
            using (new Answer(DialogResult.OK, tls)) Click(panel, "addComputerButton_Click");
            AmtSystem[] added = Ui(() => mps.Nodes.Cast<TreeNode>().Select(n => (AmtSystem)n.Tag).ToArray());
            Assert.Equal(2, added.Length);
            // Both computers must use TLS and port 16993.
            Assert.All(added, s => Assert.True(s.UseTls && s.Port == 16993));
        }

        [Fact]
        public void M10_TerminalRunsASerialOverLanSession()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            Select(node);
            Click(form, "takeControlButton_Click");
            TerminalForm terminal = Application.OpenForms.OfType<TerminalForm>().First();
            TerminalControl control = ((TerminalAutoSizeControl)Field(terminal, "terminal")).Terminal;
            WaitFor(() => new string(control.screen).Contains("host>"));
            // Types "date" and Enter one key at a time through the form's private key handler.
            foreach (char c in "date\r") Ui(() => Call(terminal, "TerminalKeyPress", null, new KeyPressEventArgs(c)));
            // The device's reply must contain the current year.
            WaitFor(() => new string(control.screen).Contains(DateTime.Now.ToString("yyyy")));
            Ui(() => TerminalForm.DisposeRemotingForm(system));
        }

        [Fact]
        public void M11_AlertsAreListedAndAnnounced()
        {
            Start();
            // AddAlert is static, so the alert is in the viewer's list before the viewer opens;
            // the bytes {1, 2} are shown as "0102".
            AlertViewer.AddAlert(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 162), new byte[] { 1, 2 });
            Click(form, "alertViewerToolStripMenuItem_Click");
            AlertViewer viewer = Application.OpenForms.OfType<AlertViewer>().First();
            Assert.Equal("0102", Ui(() => ((ListView)Field(viewer, "listView")).Items.Cast<ListViewItem>().Last().SubItems[2].Text));
            Ui(viewer.Close);
            // Calls the private alert sink directly; the status bar must then name the sender's
            // address.
            Ui(() => Call(form, "AmtAllNetworkEventSink", new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 162), new AmtAlert(System.Net.IPAddress.Loopback, new byte[8])));
            Assert.StartsWith("Alert from 127.0.0.1", Ui(() => ((ToolStripStatusLabel)Field(form, "eventToolStripStatusLabel")).Text));
        }

        [Fact]
        public void M12_LanguageSwitchRestartsTheWindowInTheNewCulture()
        {
            Start();
            MainForm first = form;
            using (new Answer(DialogResult.Yes))
            {
                // Clicked from the window's own message loop: a culture set inside Invoke stays in the caller's context.
                Ui(() => { System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 10 }; t.Tick += (o, e) => { t.Stop(); Call(first, "japaneseToolStripMenuItem_Click", this, EventArgs.Empty); }; t.Start(); });
                // The restart answer is Yes; a MainForm other than the first one marks the new
                // window.
                WaitFor(() => (form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f != first && f.IsHandleCreated)) != null);
            }
            // The handle comes before Load, which sets the check marks: wait for the mark, not one read of it.
            WaitFor(() => Ui(() => ((ToolStripMenuItem)Field(form, "japaneseToolStripMenuItem")).Checked));
        }

        [Fact]
        public void M13_BatchRemoteControlPowersUpTheCheckedComputers()
        {
            Start();
            TreeNode node;
            AmtSystem system = AddAndConnect(out node);
            Click(form, "batchRemoteControlToolStripMenuItem_Click");
            // batchForm is a public field set by the menu handler.
            BatchForm batch = form.batchForm;
            Click(batch, "sendButton_Click");
            // The first result line names the host, the action and the status.
            Assert.Equal(H + ": Power up, AMT_STATUS_SUCCESS", Ui(() => ((ListBox)Field(batch, "resultListBox")).Items[0]));
            Ui(batch.Close);
        }

        [Fact]
        public void NoMoreThanTwentyComputersAreAdded()
        {
            Start();
            using (Answer answer = new Answer(DialogResult.OK))
            {
                // Adds 21 systems: the last is refused with an error dialog, which Answer closes
                // and records.
                for (int i = 0; i < 21; i++) { AmtSystem s = new AmtSystem("pc" + i + ".example", 16992, U, P, false, false); Ui(() => form.AddComputer(s)); }
                Assert.Equal(20, Ui(() => form.rootNode.Nodes.Count));
                Assert.Contains("Error", answer.Texts);
            }
        }

        [Fact]
        public void FiltersXmlIsShortenedForTheClipboardAndRestored()
        {
            Start();
            CircuitBreakerFilterType[] filters = { new CircuitBreakerFilterType { FilterName = "f1", FilterDirection = 1 } };
            // Serialises the filters, then shortens them to the clipboard form, which must use the
            // CBFilter element and drop the long namespace.
            string xml = (string)Ui(() => Call(form, "ConvertToStdXml", Utils.Serialize(filters, typeof(CircuitBreakerFilterType[]))));
            Assert.Contains("<CBFilter>", xml);
            Assert.DoesNotContain("schemas.intel.com", xml);
            // Converting back must restore the original field values.
            CircuitBreakerFilterType[] back = (CircuitBreakerFilterType[])Utils.Unserialize((string)Ui(() => Call(form, "ConvertFromStdXml", xml)), typeof(CircuitBreakerFilterType[]));
            Assert.Equal(1u, back[0].FilterDirection);
            // The shortened XML must not be taken for a saved systems list.
            Assert.Null(Utils.Unserialize(xml, typeof(AmtSerialSystemSettings[])));
        }

        [Fact]
        public void SavedSettingsKeepThePasswordOnlyWhenAskedTo()
        {
            Start();
            Ui(() => form.AddComputer(new AmtSystem("keep.example", 16992, U, P, true, false)));
            Ui(() => form.AddComputer(new AmtSystem("forget.example", 16992, U, P, false, false)));
            Ui(form.SaveSettings);
            ArrayList saved = (ArrayList)Utils.UnserializeBinary((byte[])Application.UserAppDataRegistry.GetValue("SystemsSettings2"));
            // Ordered by hostname descending, keep.example comes before forget.example, so only
            // the first keeps its password.
            Assert.Equal(new[] { P, null }, saved.Cast<AmtSerialSystemSettings>().OrderByDescending(s => s.Hostname).Select(s => s.Password));
        }
    }
}
