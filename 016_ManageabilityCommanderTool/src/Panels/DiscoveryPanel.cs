/*
 * Scans an IP address range for systems that answer on port 16992 and lets the user add them, or
 * hand-entered hosts, to the main form's tree. Setup must run before any handler fires. It stores
 * the MainForm and its tree view, subscribes to the scanner's events and restores the saved range.
 * Cleanup saves the range and stops the scan. Scanner events are marshalled onto the UI thread.
 * There, found systems become list items tagged with their discovery record, and the progress bar
 * advances. The two add paths choose a dialog from the selected tree node or from the list item's
 * image index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ManageabilityCommanderTool.Properties;
using ManageabilityStack;
using IntelAmtControls;
using System.Net;

namespace ManageabilityCommanderTool.Panels
{
    public class DiscoveryPanel : UserControl, PanelInterface
    {
        private Panel masterDiscoveryPanel;
        private PictureBox pictureBox2;
        private GroupBox groupBox8;
        private Button manualAddButton;
        private ProgressBar discoveryProgressBar;
        private Button addDiscoveredButton;
        private ListView discoveryListView;
        private ColumnHeader columnHeader3;
        private Button startDiscoveryButton;
        private Label label12;
        private TextBox discoveryEndAddrTextBox;
        private Label label11;
        private TextBox discoveryStartAddrTextBox;
        private Label label8;
        private Label label7;
        private ContextMenuStrip discoveryContextMenuStrip;
        private ToolStripMenuItem addComputerToolStripMenuItem;
        private ToolStripMenuItem resolveNamesToolStripMenuItem;
        private TreeView mainTreeView;
        private MainForm mainform;

        //
        // Discovery
        //
        private IContainer components = null;
        /// <summary>
        /// One scanner for the panel's whole lifetime. Its IsRunning flag decides whether the start
        /// button reads Start or Stop, in both UpdatePanel and the click handler.
        /// </summary>
        AmtDiscovery discovery = new AmtDiscovery();

        public DiscoveryPanel()
        {
            InitializeComponent();
            AboutForm.RebrandImage(pictureBox2, "Image-Lab.jpg");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DiscoveryPanel));
            this.masterDiscoveryPanel = new Panel();
            this.pictureBox2 = new PictureBox();
            this.groupBox8 = new GroupBox();
            this.discoveryEndAddrTextBox = new TextBox();
            this.discoveryStartAddrTextBox = new TextBox();
            this.manualAddButton = new Button();
            this.discoveryProgressBar = new ProgressBar();
            this.addDiscoveredButton = new Button();
            this.discoveryListView = new ListView();
            this.columnHeader3 = new ColumnHeader();
            this.discoveryContextMenuStrip = new ContextMenuStrip(this.components);
            this.addComputerToolStripMenuItem = new ToolStripMenuItem();
            this.resolveNamesToolStripMenuItem = new ToolStripMenuItem();
            this.startDiscoveryButton = new Button();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.masterDiscoveryPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox8.SuspendLayout();
            this.discoveryContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // masterDiscoveryPanel
            //
            resources.ApplyResources(this.masterDiscoveryPanel, "masterDiscoveryPanel");
            this.masterDiscoveryPanel.Controls.Add(this.pictureBox2);
            this.masterDiscoveryPanel.Controls.Add(this.groupBox8);
            this.masterDiscoveryPanel.Controls.Add(this.label8);
            this.masterDiscoveryPanel.Controls.Add(this.label7);
            this.masterDiscoveryPanel.Name = "masterDiscoveryPanel";
            //
            // pictureBox2
            //
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = Resources.ImageLab;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            //
            // groupBox8
            //
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Controls.Add(this.discoveryEndAddrTextBox);
            this.groupBox8.Controls.Add(this.discoveryStartAddrTextBox);
            this.groupBox8.Controls.Add(this.manualAddButton);
            this.groupBox8.Controls.Add(this.discoveryProgressBar);
            this.groupBox8.Controls.Add(this.addDiscoveredButton);
            this.groupBox8.Controls.Add(this.discoveryListView);
            this.groupBox8.Controls.Add(this.startDiscoveryButton);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Controls.Add(this.label11);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            //
            // discoveryEndAddrTextBox
            //
            resources.ApplyResources(this.discoveryEndAddrTextBox, "discoveryEndAddrTextBox");
            this.discoveryEndAddrTextBox.Name = "discoveryEndAddrTextBox";
            this.discoveryEndAddrTextBox.TextChanged += new EventHandler(this.discoveryEndAddrTextBox_TextChanged);
            //
            // discoveryStartAddrTextBox
            //
            resources.ApplyResources(this.discoveryStartAddrTextBox, "discoveryStartAddrTextBox");
            this.discoveryStartAddrTextBox.Name = "discoveryStartAddrTextBox";
            this.discoveryStartAddrTextBox.TextChanged += new EventHandler(this.discoveryStartAddrTextBox_TextChanged);
            //
            // manualAddButton
            //
            resources.ApplyResources(this.manualAddButton, "manualAddButton");
            this.manualAddButton.Name = "manualAddButton";
            this.manualAddButton.UseVisualStyleBackColor = true;
            this.manualAddButton.Click += new EventHandler(this.manualAddButton_Click);
            //
            // discoveryProgressBar
            //
            resources.ApplyResources(this.discoveryProgressBar, "discoveryProgressBar");
            this.discoveryProgressBar.Name = "discoveryProgressBar";
            //
            // addDiscoveredButton
            //
            resources.ApplyResources(this.addDiscoveredButton, "addDiscoveredButton");
            this.addDiscoveredButton.Name = "addDiscoveredButton";
            this.addDiscoveredButton.UseVisualStyleBackColor = true;
            this.addDiscoveredButton.Click += new EventHandler(this.addDiscoveredButton_Click);
            //
            // discoveryListView
            //
            resources.ApplyResources(this.discoveryListView, "discoveryListView");
            this.discoveryListView.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader3});
            this.discoveryListView.ContextMenuStrip = this.discoveryContextMenuStrip;
            this.discoveryListView.FullRowSelect = true;
            this.discoveryListView.GridLines = true;
            this.discoveryListView.MultiSelect = false;
            this.discoveryListView.Name = "discoveryListView";
            this.discoveryListView.Sorting = SortOrder.Ascending;
            this.discoveryListView.UseCompatibleStateImageBehavior = false;
            this.discoveryListView.View = View.Details;
            this.discoveryListView.SelectedIndexChanged += new EventHandler(this.discoveryListView_SelectedIndexChanged);
            //
            // columnHeader3
            //
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            //
            // discoveryContextMenuStrip
            //
            this.discoveryContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.addComputerToolStripMenuItem,
            this.resolveNamesToolStripMenuItem});
            this.discoveryContextMenuStrip.Name = "discoveryContextMenuStrip";
            resources.ApplyResources(this.discoveryContextMenuStrip, "discoveryContextMenuStrip");
            //
            // addComputerToolStripMenuItem
            //
            resources.ApplyResources(this.addComputerToolStripMenuItem, "addComputerToolStripMenuItem");
            this.addComputerToolStripMenuItem.Name = "addComputerToolStripMenuItem";
            this.addComputerToolStripMenuItem.Click += new EventHandler(this.addDiscoveredButton_Click);
            //
            // resolveNamesToolStripMenuItem
            //
            this.resolveNamesToolStripMenuItem.Checked = true;
            this.resolveNamesToolStripMenuItem.CheckState = CheckState.Checked;
            this.resolveNamesToolStripMenuItem.Name = "resolveNamesToolStripMenuItem";
            resources.ApplyResources(this.resolveNamesToolStripMenuItem, "resolveNamesToolStripMenuItem");
            this.resolveNamesToolStripMenuItem.Click += new EventHandler(this.resolveNamesToolStripMenuItem_Click);
            //
            // startDiscoveryButton
            //
            resources.ApplyResources(this.startDiscoveryButton, "startDiscoveryButton");
            this.startDiscoveryButton.Name = "startDiscoveryButton";
            this.startDiscoveryButton.UseVisualStyleBackColor = true;
            this.startDiscoveryButton.Click += new EventHandler(this.startDiscoveryButton_Click);
            //
            // label12
            //
            resources.ApplyResources(this.label12, "label12");
            this.label12.BackColor = Color.Transparent;
            this.label12.Name = "label12";
            //
            // label11
            //
            resources.ApplyResources(this.label11, "label11");
            this.label11.BackColor = Color.Transparent;
            this.label11.Name = "label11";
            //
            // label8
            //
            resources.ApplyResources(this.label8, "label8");
            this.label8.BackColor = Color.Transparent;
            this.label8.Name = "label8";
            //
            // label7
            //
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = Color.Transparent;
            this.label7.Name = "label7";
            //
            // DiscoveryPanel
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.masterDiscoveryPanel);
            this.Name = "DiscoveryPanel";
            this.masterDiscoveryPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.discoveryContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The handlers below use mainform and mainTreeView, so this must run first. obj1 and obj2
        /// are ignored. The fixed addresses are only fallbacks, used when the user registry has no
        /// saved value.
        /// </summary>
        public void Setup(MainForm mainform, object obj1, object obj2)
        {
            this.mainform = mainform;
            mainTreeView = mainform.GetTreeView();
            discovery.OnDiscoveryEvent += new AmtDiscovery.AmtDiscoveryEventHandler(AmtDiscoveryEventSink);
            discoveryStartAddrTextBox.Text = (string)Application.UserAppDataRegistry.GetValue("DiscoveryStartAddr", "192.168.1.1");
            discoveryEndAddrTextBox.Text = (string)Application.UserAppDataRegistry.GetValue("DiscoveryEndAddr", "192.168.1.254");
        }

        /// <summary>
        /// The text is saved as typed, even if it does not parse. Setup will then restore that
        /// text, and updateDiscoveryInfo will disable the start button until it is corrected.
        /// </summary>
        public void Cleanup()
        {
            Application.UserAppDataRegistry.SetValue("DiscoveryStartAddr", discoveryStartAddrTextBox.Text);
            Application.UserAppDataRegistry.SetValue("DiscoveryEndAddr", discoveryEndAddrTextBox.Text);
            discovery.Stop(); // Stop Discovery
        }

        public void PerformAction(string command, object[] args)
        {

        }

        /// <summary>
        /// Re-syncs the button label with the scanner, since a scan can stop without a click here,
        /// for example through a Stop event.
        /// </summary>
        public void UpdatePanel()
        {
            if (discovery.IsRunning)
            { startDiscoveryButton.Text = Resources.MainForm_DiscoveryBtn_Stop; }
            else { startDiscoveryButton.Text = Resources.MainForm_DiscoveryBtn_Start; }
        }

        public void ForceUpdatePanel()
        {
        }

        #region Functions
        /// <summary>
        /// Acts as a toggle. The first click validates the range and starts a scan. A click while
        /// running stops it and resets the UI at once.
        /// </summary>
        private void startDiscoveryButton_Click(object sender, EventArgs e)
        {
            if (discovery.IsRunning == false)
            {
                // if the discovery IP addreses are invalid, exit here.
                if (updateDiscoveryInfo() == false) return;

                IPAddress startAddress = null;
                IPAddress endAddress = null;
                if (IPAddress.TryParse(discoveryStartAddrTextBox.Text, out startAddress) == false) return;
                if (IPAddress.TryParse(discoveryEndAddrTextBox.Text, out endAddress) == false) return;

                // updateDiscoveryInfo has already rejected differences above 65536, so this cast
                // to int cannot overflow.
                discoveryProgressBar.Maximum = (int)AmtDiscovery.GetAddressDiff(startAddress, endAddress);
                discoveryProgressBar.Value = 0;
                // The same lock guards the list in the event sink and in the resolve-names
                // handler. Clearing here discards results from any earlier scan.
                lock (discoveryListView) { discoveryListView.Items.Clear(); }
                discovery.Start(startAddress, endAddress, 16992);
                startDiscoveryButton.Text = Resources.MainForm_DiscoveryBtn_Stop;
            }
            else
            {
                discovery.Stop(); // Stop Discovery
                discoveryProgressBar.Visible = false;
                startDiscoveryButton.Text = Resources.MainForm_DiscoveryBtn_Start;
            }
        }

        /// <summary>
        /// Which dialog opens and where the new host goes depends on the selected tree node. Three
        /// cases are handled: no node or the root, a connected switchbox, or an MPS server node.
        /// Any other selection does nothing.
        /// </summary>
        private void manualAddButton_Click(object sender, EventArgs e)
        {
            AddSystemForm dialog;
            if ((mainTreeView.SelectedNode == null) || (mainTreeView.SelectedNode == mainform.rootNode))
            {
                dialog = new AddSystemForm(false);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // In the root case the system is always created on port 16992 with the TLS
                    // argument false, whatever the dialog offered.
                    AmtSystem amtSystem = new AmtSystem(dialog.Hostname, 16992, dialog.Username, dialog.Password, dialog.RememberPassword, false);
                    mainform.AddComputer(amtSystem);
                    if (mainform.rootNode != null) mainform.rootNode.Expand(); // Auto-expand root.
                    mainform.SaveSettings();
                }
            }
            else if ((mainTreeView.SelectedNode != null) && (mainTreeView.SelectedNode.Tag != null) && (mainTreeView.SelectedNode.Tag.GetType() == typeof(AmtSwitchBox)) && (((AmtSwitchBox)mainTreeView.SelectedNode.Tag).state == AmtSwitchBox.AmtSwitchBoxObjState.Connected))
            {
                AmtSwitchBox sw = (AmtSwitchBox)mainTreeView.SelectedNode.Tag;
                dialog = new AddSystemForm(true);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    int port = 16992;
                    if (dialog.UseTls == true) port = 16993;
                    // The switchbox gets port 16993 when TLS is chosen and 16992 otherwise.
                    // Nothing is added to the tree or saved here.
                    sw.AddComputer(dialog.Hostname, port, dialog.Username, dialog.Password, "");
                }
            }
            else if ((mainTreeView.SelectedNode != null) && (mainTreeView.SelectedNode.Tag != null) && (mainTreeView.SelectedNode.Tag.GetType() == typeof(AmtMpsServer)))
            {
                AmtMpsServer mps = (AmtMpsServer)mainTreeView.SelectedNode.Tag;
                dialog = new AddSystemForm(true);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    AmtSystem amtSystem = new AmtSystem(dialog.Hostname, 16992, dialog.Username, dialog.Password, dialog.RememberPassword, false);
                    // The system is registered with the MPS server and also placed under that
                    // server's node in the tree, before settings are saved.
                    mps.AddComputer(amtSystem);
                    mainform.AddComputer(amtSystem, mainTreeView.SelectedNode);
                    mainform.SaveSettings();
                }
            }
        }

        /// <summary>
        /// Works only when exactly one tagged item is selected. The item's image index, set in the
        /// event sink, picks the path. 16 is a plain system, 19 a mobile one (16 plus 3), and 1 a
        /// switchbox.
        /// </summary>
        private void addDiscoveredButton_Click(object sender, EventArgs e)
        {
            if (discoveryListView.SelectedItems.Count != 1) return;
            ListViewItem item = discoveryListView.SelectedItems[0];
            if (item.Tag == null) return;
            AmtDiscovery.AmtDiscoveredComputer ec = (AmtDiscovery.AmtDiscoveredComputer)item.Tag;

            if ((item.ImageIndex == 16) || (item.ImageIndex == 19))
            {
                // The name offered in the dialog follows the resolve-names toggle: the IP address
                // when it is off, the hostname when it is on.
                string name = ec.EndPoint.Address.ToString();
                if (resolveNamesToolStripMenuItem.Checked) name = ec.Hostname;

                AddSystemForm dialog = new AddSystemForm(name);
                if (ec.Entry != null) dialog.DnsHostEntry = ec.Entry;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    int port = 16992;
                    AmtSystem amtSystem = new AmtSystem(dialog.Hostname, port, dialog.Username, dialog.Password, dialog.RememberPassword, false);
                    // TLS mode and AMT revision come from the discovery record, not from the
                    // dialog. The port argument stays 16992 either way.
                    amtSystem.UseTls = ec.UseTls;
                    amtSystem.AmtRev = ec.AmtRev;
                    amtSystem.AmtRevMin = ec.AmtRevMin;
                    // The DNS entry found during discovery is handed to the system as a cache, so
                    // it is kept with it.
                    if (dialog.DnsHostEntry != null) amtSystem.SetDnsEntryCache(dialog.DnsHostEntry);
                    mainform.AddComputer(amtSystem);
                    if (mainform.rootNode != null) mainform.rootNode.Expand(); // Auto-expand root.
                    mainform.SaveSettings();
                }
            }

            if (item.ImageIndex == 1)
            {
                AddSwitchBoxForm dialog = new AddSwitchBoxForm();
                dialog.Hostname = ec.Hostname;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    int port = 16992;
                    string host = dialog.Hostname;
                    try
                    {
                        // The host may carry a port as "host:port". For example, "sb:16993" splits
                        // into host "sb" and port 16993. A non-numeric port makes int.Parse throw,
                        // which shows an error and adds nothing.
                        if (dialog.Hostname.IndexOf(':') >= 0)
                        {
                            host = dialog.Hostname.Substring(0, dialog.Hostname.IndexOf(':'));
                            port = int.Parse(dialog.Hostname.Substring(dialog.Hostname.IndexOf(':') + 1));
                        }
                    }
                    catch (Exception) { MessageBox.Show(this, Resources.MainForm_SwitchMenu_0, Resources.MainForm_SwitchMenu_1, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

                    // TLS is inferred only from the port. Any port other than 16992 turns TLS on.
                    bool tlsMode = true;
                    if (port == 16992) tlsMode = false;

                    AmtSwitchBox amtSwitchBox = new AmtSwitchBox(host, port, dialog.Username, dialog.Password, tlsMode, dialog.RememberPassword);
                    // Subscribing the main form's handler lets it react to the switchbox's state
                    // changes. The node shows host, separator and username with image index 1.
                    amtSwitchBox.OnStateChanged += new AmtSwitchBox.ObjectStateHandler(mainform.SwitchboxStateChangedHandler);
                    TreeNode amtNode = new TreeNode(amtSwitchBox.HostName + Resources.SlashSeperator + amtSwitchBox.Username, 1, 1);
                    amtNode.Tag = amtSwitchBox;
                    Utils.AddTreeNodeSorted(mainform.rootNode, amtNode);
                    mainform.rootNode.Expand(); // Auto-expand root.
                    mainform.SaveSettings();
                }
            }
        }

        private void discoveryStartAddrTextBox_TextChanged(object sender, EventArgs e)
        {
            updateDiscoveryInfo();
        }

        private void discoveryEndAddrTextBox_TextChanged(object sender, EventArgs e)
        {
            updateDiscoveryInfo();
        }

        /// <summary>
        /// Runs on every keystroke in either box, so the start button's Enabled state tracks the
        /// range as it is typed. Both texts are filtered and then parsed. Returns false, and
        /// disables the button, if either does not parse or if the difference is negative (a
        /// reversed range) or above 65536.
        /// </summary>
        private bool updateDiscoveryInfo()
        {
            Utils.FilterIpAddress(discoveryStartAddrTextBox);
            Utils.FilterIpAddress(discoveryEndAddrTextBox);

            IPAddress start = null;
            IPAddress end = null;
            try
            {
                start = IPAddress.Parse(discoveryStartAddrTextBox.Text);
                end = IPAddress.Parse(discoveryEndAddrTextBox.Text);
            }
            catch (Exception)
            {
                startDiscoveryButton.Enabled = false;
                return false;
            }

            long diff = AmtDiscovery.GetAddressDiff(start, end);
            if ((diff < 0) || (diff > 65536))
            {
                startDiscoveryButton.Enabled = false;
                return false;
            }
            else { startDiscoveryButton.Enabled = true; return true; }
        }

        /// <summary>
        /// Flips the check mark, then relabels every existing item so the list matches the new
        /// setting. Items here are only created by the event sink, which always sets the Tag, so
        /// the cast has a record to work on.
        /// </summary>
        private void resolveNamesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            resolveNamesToolStripMenuItem.Checked = !resolveNamesToolStripMenuItem.Checked;
            lock (discoveryListView)
            {
                foreach (ListViewItem i in discoveryListView.Items)
                {
                    AmtDiscovery.AmtDiscoveredComputer ec = (AmtDiscovery.AmtDiscoveredComputer)i.Tag;
                    string name = ec.EndPoint.Address.ToString();
                    if (resolveNamesToolStripMenuItem.Checked) name = ec.Hostname;
                    // The label format, name plus " - " plus Info, matches the one built in the
                    // event sink.
                    i.SubItems[0].Text = name + " - " + ec.Info;
                }
            }
        }

        private void discoveryListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button and the context-menu item are kept in step with the same rule that
            // addDiscoveredButton_Click checks.
            addComputerToolStripMenuItem.Enabled = addDiscoveredButton.Enabled = ((discoveryListView.SelectedItems.Count == 1) && (discoveryListView.SelectedItems[0].Tag != null));
        }
        #endregion

        #region Discovery event sinks
        /// <summary>
        /// Scanner events may arrive off the UI thread, so they are re-sent through Invoke, which
        /// blocks until the UI handles them. Events are dropped once the main form reports that it
        /// is disposing.
        /// </summary>
        private void AmtDiscoveryEventSink(AmtDiscovery amtDiscovery, IPEndPoint ep, AmtDiscovery.AmtDiscoveryEvent e, AmtDiscovery.AmtDiscoveredComputer computer)
        {
            if (mainform.disposing == true) return;
            Invoke(new AmtDiscovery.AmtDiscoveryEventHandler(AmtDiscoveryEventSinkEx), amtDiscovery, ep, e, computer);
        }

        /// <summary>
        /// Start shows the progress bar and Stop hides it and resets the button label. Found adds a
        /// list item, and EndIp only advances the progress bar.
        /// </summary>
        private void AmtDiscoveryEventSinkEx(AmtDiscovery amtDiscovery, IPEndPoint ep, AmtDiscovery.AmtDiscoveryEvent e, AmtDiscovery.AmtDiscoveredComputer computer)
        {
            if (e == AmtDiscovery.AmtDiscoveryEvent.Stop)
            {
                startDiscoveryButton.Text = Resources.MainForm_DiscoveryBtn_Start;
                discoveryProgressBar.Visible = false;
            }
            else if (e == AmtDiscovery.AmtDiscoveryEvent.Start)
            {
                discoveryProgressBar.Visible = true;
            }
            else if (e == AmtDiscovery.AmtDiscoveryEvent.Found)
            {
                ListViewItem item;
                // Icon choice: 16 for a plain system and 19 for a mobile one. Any Info containing
                // "Switchbox" forces 1, overriding the mobile icon. addDiscoveredButton_Click
                // relies on these exact values.
                int imageIndex = 16;
                if (computer.IsMobile) imageIndex += 3;
                if (computer.Info.IndexOf("Switchbox") >= 0) imageIndex = 1;
                string name = computer.EndPoint.Address.ToString();
                if (resolveNamesToolStripMenuItem.Checked) name = computer.Hostname;
                item = new ListViewItem(new string[] { name + " - " + computer.Info }, imageIndex);
                item.Tag = computer;
                lock (discoveryListView)
                {
                    discoveryListView.Items.Add(item);
                }
                // Each Found event also advances the progress bar, whose maximum was set from the
                // address difference at start.
                discoveryProgressBar.Increment(1);
            }
            else if (e == AmtDiscovery.AmtDiscoveryEvent.EndIp)
            {
                discoveryProgressBar.Increment(1);
            }
        }
        #endregion
    }
}
