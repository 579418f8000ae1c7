#region includes...
using System;
using System.Net;
using System.Web;
using System.Windows.Forms;
using System.Threading;
using System.Net.Security;
using System.IO;
using System.Resources;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using ManageabilityStack;
using common.amt.CircuitBreaker;
using ManageabilityStack.AmtTrapListener;
using IntelAmtControls;
using ManageabilityCommanderTool.Properties;
using ManageabilityCommanderTool.Panels;
#endregion

namespace ManageabilityCommanderTool
{
    public partial class MainForm : Form
    {
        public TreeView GetTreeView()
        {
            return mainTreeView;
        }
        public void UpdateTreeView()
        {
            mainTreeView_AfterSelect(this, null);
        }
        public TreeNode rootNode = null;
        public TreeNode computerRootNode = null;
        DiscoveryPanel discoverypanel = null;
        Hashtable policyMonitorTable = new Hashtable();
        public BatchForm batchForm = null;        
        public bool disposing = false;
        private PanelInterface CurrentPanelControl = null;
        Thread FetchCacheThread = null;
        string one_hostname = null;
        string one_username = null;
        string one_password = null;
        bool one_switchbox = false;
        bool one_tls = false;
        bool one_tls_specified = false;
        string one_switchbox_connect = null;
        string one_helptype = "0";
        public bool Simplified = false;

        public TreeNode DisplayedNode=null;
        // The Designer's fields stand in MainForm.Designer.cs; this repeat of them stays out of the build.
#if DESIGNER_FIELDS_REPEATED
        #region Designer Variables
        private System.ComponentModel.IContainer components = null;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private StatusStrip statusStrip;
        private SplitContainer splitContainer1;
        private TreeView mainTreeView;
        private ContextMenuStrip treeContextMenuStrip;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ImageList circleImageList;
        private ToolStripStatusLabel mainToolStripStatusLabel;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ToolStripMenuItem showManageabilityStackDebugInfoToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem clearWebServicesCacheToolStripMenuItem;
        private ToolStripMenuItem fetchWebServiceCacheToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem batchRemoteControlToolStripMenuItem;
        private ToolStripMenuItem alertViewerToolStripMenuItem;
        private ToolStripStatusLabel eventToolStripStatusLabel;
        private ToolTip mainToolTip;
        private ToolStripMenuItem displayToolTipsToolStripMenuItem;
        private ImageList treeImageList;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem certificateManagerToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem loadComputersToolStripMenuItem;
        private ToolStripMenuItem saveComputersToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addAMTSystemToolStripMenuItem;
        private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem disconnectToolStripMenuItem;
        private ToolStripMenuItem openWebInterfaceToolStripMenuItem;
        private ToolStripMenuItem takeControlToolStripMenuItem;
        private ToolStripMenuItem removeSystemToolStripMenuItem;
        private ToolStripMenuItem refreshFiltersToolStripMenuItem;
        private ToolStripMenuItem policyMonitorToolStripMenuItem;
        private ToolStripMenuItem activateOnToolStripMenuItem;
        private ToolStripMenuItem wiredNICToolStripMenuItem;
        private ToolStripMenuItem wirelessNICToolStripMenuItem;
        private ToolStripMenuItem addFilterToolStripMenuItem;
        private ToolStripMenuItem removeFilterToolStripMenuItem;
        private ToolStripMenuItem refreshPoliciesToolStripMenuItem;
        private ToolStripMenuItem addPolicyToolStripMenuItem;
        private ToolStripMenuItem removePolicyToolStripMenuItem;
        private ToolStripMenuItem refreshAssetsToolStripMenuItem;
        private ToolStripMenuItem refreshWatchdogsToolStripMenuItem;
        private ToolStripMenuItem addWatchdogToolStripMenuItem;
        private ToolStripMenuItem removeWatchdogToolStripMenuItem;
        private ToolStripMenuItem refreshStorageToolStripMenuItem;
        private ToolStripMenuItem allocateBlockToolStripMenuItem;
        private ToolStripMenuItem removeEnterpriseToolStripMenuItem;
        private ToolStripMenuItem removeApplicationToolStripMenuItem;
        private ToolStripMenuItem removeBlockToolStripMenuItem;
        private ToolStripMenuItem addDirectLinkToolStripMenuItem;
        private ToolStripMenuItem addEditEnterprisesToolStripMenuItem;
        private ToolStripMenuItem refreshEventsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private ToolStripMenuItem japaneseToolStripMenuItem;
        private System.Windows.Forms.Timer uiRefreshTimer;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem ManageabilityDTKLatestNewsToolStripMenuItem;
        private ToolStripMenuItem ManageabilityDTKDownloadToolStripMenuItem;
        private ToolStripMenuItem ManageabilityDTKSupportForumsToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem treeViewToolStripMenuItem;
        private ToolStripMenuItem showUsernamesToolStripMenuItem;
        private ToolStripMenuItem showDomainNamesToolStripMenuItem;
        private ToolStripMenuItem showStatusBarToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem advancedPropertiesToolStripMenuItem;
        private ToolStripMenuItem launchRemoteManagementConnectionToolStripMenuItem;
        private ToolStripMenuItem koreanToolStripMenuItem;
        private ToolStripMenuItem clearAllEntriesToolStripMenuItem;
        private ContextMenuStrip storageBlockContextMenuStrip;
        private ToolStripMenuItem viewHEXToolStripMenuItem;
        private ToolStripMenuItem viewUTF8ToolStripMenuItem;
        private ToolStripMenuItem viewAsImageToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem openInWMIViewerToolStripMenuItem;
        private ToolStripMenuItem viewAsHTMLToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem setCredentialsToolStripMenuItem;
        private ToolStripMenuItem removeMPSToolStripMenuItem;
        private ToolStripMenuItem addMPSServerToolStripMenuItem1;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem addAMTSystemToolStripMenuItem1;
        private ToolStripMenuItem addMPSServerToolStripMenuItem;
        #endregion
#endif

        public MainForm(string[] args)
        {
            // Initialize GUI layout
            InitializeComponent();
            mainMenuStrip.Visible = false;

            // if any exception occurs here, it is usually caused by stray settings using wrong types. It can be fixed by deleting the config file. 
            // so we delete the config file upon exception
            try
            {
                Settings.Default.WsmanSupport.ToString();
            }
            catch (Exception)
            {
                File.Delete(Application.ExecutablePath + ".config");
            }

            // Look for potential web proxy settings
            string proxy = null;

            // Look for command line options
            foreach (string arg in args)
            {
                if ((arg.Length > 3) && (string.Compare(arg.Substring(0, 3), "-h:", true) == 0)) { one_hostname = arg.Substring(3); one_switchbox = false; }
                if ((arg.Length > 4) && (string.Compare(arg.Substring(0, 4), "-sb:", true) == 0)) { one_hostname = arg.Substring(4); one_switchbox = true; }
                if ((arg.Length > 3) && (string.Compare(arg.Substring(0, 3), "-u:", true) == 0)) one_username = arg.Substring(3); 
                if ((arg.Length > 3) && (string.Compare(arg.Substring(0, 3), "-p:", true) == 0)) one_password = arg.Substring(3);
                if ((arg.Length > 7) && (string.Compare(arg.Substring(0, 7), "-proxy:", true) == 0)) proxy = arg.Substring(7); 
                if ((arg.Length > 10) && (string.Compare(arg.Substring(0, 10), "-helptype:", true) == 0)) one_helptype = arg.Substring(10);
                if ((arg.Length > 11) && (string.Compare(arg.Substring(0, 11), "-sbconnect:", true) == 0)) one_switchbox_connect = arg.Substring(11); 
                if (string.Compare(arg, "-simple", true) == 0) Simplified = true;
                if (string.Compare(arg, "-tls", true) == 0) { one_tls_specified = true; one_tls = true; }
                if (string.Compare(arg, "-notls", true) == 0) { one_tls_specified = true; one_tls = false; }
            }

            if (!Utils.IsMono())
            {
                mainToolTip.IsBalloon = true;
                // Configure a default web proxy so adding systems can work
                if (proxy == null)
                {
                    WebRequest.DefaultWebProxy = null; // Set this to force direct connection if no proxy.
                }
                else
                {
                    WebRequest.DefaultWebProxy = new WebProxy(proxy);
                }
            }

            if(Utils.IsMono())
            {
                displayToolTipsToolStripMenuItem.Visible = false;
                splitContainer1.SplitterDistance = 253;
            }

            // If using command-line settings, check that everything needed is present
            if ((one_hostname == null) || (one_username == null) || (one_password == null))
            {
                one_hostname = null;                
                one_username = null;
                one_password = null;
                one_tls = false;
            }
            else
            {
                if (!one_tls_specified) one_tls = (!one_hostname.EndsWith(":16992"));
                // if hostname == "localhost", replace with actual hostname/FQDN
                if ((one_hostname != null) && (one_hostname.Length >= 9) && (string.Compare(one_hostname.Substring(0, 9), "localhost", true) == 0))
                {
                    one_hostname = one_hostname.Replace("localhost", Utils.GetLocalConnectFQDN());
                }
            }

            if (one_hostname == null)
            {
                rootNode = new TreeNode(Resources.TreeNode_Network, 4, 5);
                mainTreeView.Nodes.Add(rootNode);
                mainTreeView.SelectedNode = rootNode;

                // Load the saved settings
                byte[] data = (byte[])Application.UserAppDataRegistry.GetValue("SystemsSettings2", null);
                if (data != null)
                {
                    ArrayList serialsettings = null;
                    try
                    {
                        serialsettings = (ArrayList)Utils.UnserializeBinary(data);                        
                    }
                    catch (Exception) { }

                    if (serialsettings == null)
                    {
                        // If this failed, it might be an old setting file, erase it.
                        Application.UserAppDataRegistry.DeleteSubKey("SystemsSettings2", false);
                        MessageBox.Show(Resources.MainForm_Reg_ErrStr, Resources.MainForm_RegSetting, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Add the systems
                        foreach (object o in serialsettings)
                        {
                            if (o.GetType() != typeof(AmtSerialSystemSettings)) continue;
                            AmtSerialSystemSettings s = (AmtSerialSystemSettings)o;
                            TreeNode node;

                            if (s.Switchbox == true)
                            {
                                if (s.Hostname.Equals("~~MPS~~"))
                                {
                                    AmtMpsServer mps = s.GetMPS();
                                    if (mps != null) AddMps(mps);
                                }
                                else
                                {
                                    node = new TreeNode(s.Hostname + Resources.SlashSeperator + s.Username, 1, 1);
                                    AddSwitchbox(s.GetSwitchbox());
                                }
                            }
                            else
                            {
                                node = new TreeNode(s.Hostname + Resources.SlashSeperator + s.Username, 16, 16);
                                AddComputer(s.GetSystem());
                            }
                        }
                    }
                }

                rootNode.Expand();
            }

            // Create a trusted root PEM file that can be viewed in any web browser
            if (!CertificateOperations.AllTrustedRootsToPemFile(Application.StartupPath + "\\Trusted Root Certificates.pem"))
            {
                // We can't save our trusted root file, display a warning
                MessageBox.Show(Resources.MainForm_Gen_Cert_ErrStr, Resources.MainForm_Trust_Cert, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Load PCI vendors from "vendors.txt", used to display real component names from vendor PCI identifiers
            FileInfo f = new FileInfo(Application.StartupPath + "\\vendors.txt");
            if (f.Exists) 
                Utils.LoadPciDeviceList(f); 
            else 
            { 
                f = new FileInfo(Application.StartupPath + "\\docs\\vendors.txt"); 
                if (f.Exists) 
                    Utils.LoadPciDeviceList(f); 
            }

            // Preload in another thread to speed up the first connection
            new Thread(new ThreadStart(AmtSystem.PreLoadModules)).Start();
        }
        
        private void MainForm_Load(object sender, EventArgs e)
        {
            AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Audit, "Manageability Commander Tool v" + AboutForm.VersionString);
            Rebrand();

            mainToolStripStatusLabel.Text = mainToolStripStatusLabel.Text.Replace("0.00", AboutForm.VersionString);

            mainToolStripStatusLabel.Text = Utils.FilterStrEx(mainToolStripStatusLabel.Text);
            this.Text = Utils.FilterStrEx(this.Text);

            discoverypanel = new DiscoveryPanel();
            discoverypanel.Setup(this, null, null);
            CurrentPanelControl = discoverypanel;
            this.splitContainer1.Panel2.Controls.Add((Control)CurrentPanelControl);
            this.splitContainer1.Panel2.Controls[0].Dock = DockStyle.Fill;
            ((UserControl)this.splitContainer1.Panel2.Controls[0]).BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            // Check for English language selection
            englishToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("en"));
            simplifiedChineseToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("zh"));
            japaneseToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("ja"));
            koreanToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("ko"));

            // Check for username display
            mainTreeView_AfterSelect(this, null);
            showUsernamesToolStripMenuItem.Checked = (((string)Application.UserAppDataRegistry.GetValue("ShowUserNames", bool.TrueString)).CompareTo(bool.TrueString) == 0);
            showDomainNamesToolStripMenuItem.Checked = (((string)Application.UserAppDataRegistry.GetValue("ShowDomainNames", bool.TrueString)).CompareTo(bool.TrueString) == 0);
            showStatusBarToolStripMenuItem.Checked = (((string)Application.UserAppDataRegistry.GetValue("ShowStatusBar", bool.TrueString)).CompareTo(bool.TrueString) == 0);

            // Check if "-simple" mode, in this mode we want to disable some features
            if (Simplified == false && !(Utils.IsMono()))
            {
                // Start the SNMP listener for SNMP Alert receive
                if (TrapListener.Start() == false)
                {
                    MessageBox.Show(Resources.MainForm_SNMP_ErrStr, Resources.MainForm_Alert_Rec, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                TrapListener.AmtNetworkEvent += new AmtNetworkEventHandler(AmtAllNetworkEventSink);
                TrapListener.AmtNetworkDebugEvent += new AmtNetworkEventDebugHandler(AlertViewer.AddAlert);
                
            }

            // On .NET run, we need to catch the certificate exception manually to accept the connection,
            // On Mono, it will throw an exception if this callback is set
            if (!Utils.IsMono())
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallbackSink);
            }

            // Perform one-time connection if required
            if (one_hostname != null)
            {
                ushort port;
                if (!one_switchbox)
                {
                    port = 16992;
                    int i = one_hostname.IndexOf(":");
                    if (i >= 0)
                    {
                        port = ushort.Parse(one_hostname.Substring(i + 1));
                        one_hostname = one_hostname.Substring(0, i);
                    }
                    AmtSystem computer = new AmtSystem(one_hostname, port, one_username, one_password, false, false);
                    computer.UseTls = one_tls;
                    AddComputer(computer);
                    computer.WsManSupport = Settings.Default.WsmanSupport;
                    computer.Connect();
                }
                else
                {
                    port = 16992;
                    int i = one_hostname.IndexOf(":");
                    if (i >= 0)
                    {
                        port = ushort.Parse(one_hostname.Substring(i + 1));
                        one_hostname = one_hostname.Substring(0, i);
                    }
                    AmtSwitchBox switchbox = new AmtSwitchBox(one_hostname, port, one_username, one_password, one_tls, false);
                    AddSwitchbox(switchbox);
                    switchbox.Connect();
                }
                // Disable buttons that could be confusing and leave only the help
                addAMTSystemToolStripMenuItem1.Visible = false;
                loadComputersToolStripMenuItem.Visible = false;
                saveComputersToolStripMenuItem.Visible = false;
                toolStripMenuItem5.Visible = false;
                batchRemoteControlToolStripMenuItem.Visible = false;
            }

            // Check if "-simple" mode, in this mode we want to disable some features
            if (Simplified == true)
            {
                // Hide buttons that could make the app confusing
                toolStripMenuItem5.Visible = false;
                batchRemoteControlToolStripMenuItem.Visible = false;
                alertViewerToolStripMenuItem.Visible = false;
                certificateManagerToolStripMenuItem.Visible = false;
                toolStripMenuItem4.Visible = false;
                clearWebServicesCacheToolStripMenuItem.Visible = false;
                fetchWebServiceCacheToolStripMenuItem.Visible = false;
                if (!Utils.IsMono()) showManageabilityStackDebugInfoToolStripMenuItem.Visible = false;
            }
        }

        public void AddComputer(AmtSystem computer)
        {
            int iconIndex = GetIconIndex(computer);
            TreeNode node = new TreeNode("", iconIndex, iconIndex);
            node.Tag = computer;
            node.Text = GetNodeName(node);
            computer.OnStateChanged += new AmtSystem.ObjectStateHandler(SystemStateChangedHandler);
            computer.OnFetchCompleted += new AmtSystem.FetchHandler(FetchHandler);

            if (rootNode != null)
            {
                if (Utils.GetNodeTagsofType(rootNode, typeof(AmtSystem)).Count >= 20)
                {                    
                    MessageBox.Show("No more than 20 computers can be added", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    Utils.AddTreeNodeSorted(rootNode, node);
                }
            }
            else
            {
                mainTreeView.Nodes.Add(node);
                computerRootNode = node;
            }
            
            // On mono, we must refresh the tree or it will not updated.
            if (Utils.IsMono()) mainTreeView.Invalidate();
        }

        public void AddComputer(AmtSystem computer, TreeNode node)
        {
            int iconIndex = GetIconIndex(computer);
            TreeNode node2 = new TreeNode("", iconIndex, iconIndex);
            node2.Tag = computer;
            node2.Text = GetNodeName(node2);
            computer.OnStateChanged += new AmtSystem.ObjectStateHandler(SystemStateChangedHandler);
            computer.OnFetchCompleted += new AmtSystem.FetchHandler(FetchHandler);

            Utils.AddTreeNodeSorted(node, node2);

            // On mono, we must refresh the tree or it will not updated.
            if (Utils.IsMono()) mainTreeView.Invalidate();
        }

        private int GetIconIndex(AmtSystem computer)
        {
            int iconIndex = 15;
            if (computer.State == AmtSystemObjState.Connecting)
            {
                iconIndex += 2;
                if (computer.Warnings != AmtSystem.AmtConnectWarnings.None) iconIndex++;
            }
            else if (computer.State == AmtSystemObjState.Connected) iconIndex++;
            if (computer.IsMobile) iconIndex += 4;
            return iconIndex;
        }

        private int GetIconIndex(AmtSwitchBox switchbox)
        {
            int iconIndex = 23;
            if (switchbox.state == AmtSwitchBox.AmtSwitchBoxObjState.Connecting)
            {
                iconIndex += 2;
                if (switchbox.Warnings != AmtSwitchBox.AmtConnectWarnings.None) iconIndex++;
            }
            else if (switchbox.state == AmtSwitchBox.AmtSwitchBoxObjState.Connected) iconIndex++;
            return iconIndex;
        }

        private void AddSwitchbox(AmtSwitchBox switchbox)
        {
            TreeNode node = new TreeNode("", 1, 1);
            node.Tag = switchbox;
            node.Text = GetNodeName(node);
            switchbox.OnStateChanged += new AmtSwitchBox.ObjectStateHandler(SwitchboxStateChangedHandler);
            if (rootNode != null)
            {
                Utils.AddTreeNodeSorted(rootNode, node);
            }
            else
            {
                mainTreeView.Nodes.Add(node);
                computerRootNode = node;
            }

            // On mono, we must refresh the tree or it will not updated.
            if (Utils.IsMono()) mainTreeView.Invalidate();
        }

        private void AddMps(AmtMpsServer mps)
        {
            TreeNode node = new TreeNode("MPS: " + mps.Name, 27, 27);
            node.Tag = mps;            
            if (rootNode != null)
            {
                Utils.AddTreeNodeSorted(rootNode, node);
            }
            else
            {
                mainTreeView.Nodes.Add(node);
                computerRootNode = node;
            }
            foreach (AmtSystem system in mps.Computers)
            {
                AddComputer(system, node);
            }

            // On mono, we must refresh the tree or it will not updated.
            if (Utils.IsMono()) mainTreeView.Invalidate();
        }

        public string InfoTextStart()
        {
            return ""; // We don't want to clear the text box!
        }

        public string InfoTextAdd(string title, string value)
        {
            if (value == null) value = Resources.Null;
            return string.Format("{0}\r\n    {1}\r\n", title, value.Replace("\r\n", "\r\n    "));
        }

        public string InfoTextEnd()
        {
            return ""; // We don't want to clear the text box!
        }

        // Save the list of computers
        public void SaveSettings()
        {
            if (rootNode == null) return;
            ArrayList settings = new ArrayList();
            foreach (TreeNode node in rootNode.Nodes)
            {
                if (node.Tag.GetType() == typeof(AmtSystem))
                {
                    AmtSystem computer = (AmtSystem)node.Tag;
                    settings.Add(new AmtSerialSystemSettings(computer));
                }
                else if (node.Tag.GetType() == typeof(AmtSwitchBox))
                {
                    AmtSwitchBox switchbox = (AmtSwitchBox)node.Tag;
                    settings.Add(new AmtSerialSystemSettings(switchbox));
                }
                else if (node.Tag.GetType() == typeof(AmtMpsServer))
                {
                    settings.Add(new AmtSerialSystemSettings((AmtMpsServer)node.Tag));
                }
            }

            byte[] data = Utils.SerializeBinary(settings);
            Application.UserAppDataRegistry.SetValue("SystemsSettings2", data);
        }

        #region  GUI Control Events

        // Exit
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void RightViewEx(Type newPanelType)
        {
            if ((CurrentPanelControl == null) || (CurrentPanelControl.GetType() != newPanelType))
            {
                if (CurrentPanelControl != null) CurrentPanelControl.Cleanup();
                CurrentPanelControl = (PanelInterface)Activator.CreateInstance(newPanelType);
                ((UserControl)CurrentPanelControl).Dock = DockStyle.Fill;
                ((UserControl)CurrentPanelControl).BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                splitContainer1.Panel2.Controls.Add((Control)CurrentPanelControl);
                splitContainer1.Panel2.Controls.RemoveAt(0);
            }
        }

        private void RightViewEx(PanelInterface newPanel)
        {
            if ((CurrentPanelControl == null) || (CurrentPanelControl != newPanel))
            {
                if (CurrentPanelControl != null) CurrentPanelControl.Cleanup();
                CurrentPanelControl = newPanel;
                ((UserControl)CurrentPanelControl).Dock = DockStyle.Fill;
                ((UserControl)CurrentPanelControl).BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                splitContainer1.Panel2.Controls.Add((Control)CurrentPanelControl);
                splitContainer1.Panel2.Controls.RemoveAt(0);
            }
        }
        #endregion
    }
}
