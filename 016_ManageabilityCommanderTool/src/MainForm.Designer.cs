namespace ManageabilityCommanderTool {
    // MainForm.Designer.cs

    partial class MainForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView mainTreeView;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAMTSystemToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addMPSServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadComputersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveComputersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllEntriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem certificateManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchRemoteControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alertViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem clearWebServicesCacheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fetchWebServiceCacheToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAMTSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addMPSServerToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openWebInterfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem takeControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSystemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeMPSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem policyMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateOnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiredNICToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wirelessNICToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshPoliciesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addPolicyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removePolicyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshAssetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshWatchdogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addWatchdogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeWatchdogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshStorageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allocateBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeEnterpriseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeApplicationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addDirectLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addEditEnterprisesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setCredentialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem launchRemoteManagementConnectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treeViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showUsernamesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showDomainNamesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showStatusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem advancedPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showManageabilityStackDebugInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayToolTipsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ManageabilityDTKLatestNewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ManageabilityDTKDownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ManageabilityDTKSupportForumsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewHEXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewUTF8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAsImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewAsHTMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openInWMIViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ImageList treeImageList;
        private System.Windows.Forms.ImageList circleImageList;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ContextMenuStrip storageBlockContextMenuStrip;
        private System.Windows.Forms.ContextMenuStrip treeContextMenuStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel mainToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel eventToolStripStatusLabel;
        private System.Windows.Forms.ToolTip mainToolTip;
        private System.Windows.Forms.Timer uiRefreshTimer;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mainTreeView = new System.Windows.Forms.TreeView();
            this.treeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeImageList = new System.Windows.Forms.ImageList(this.components);
            this.storageBlockContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewHEXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewUTF8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAsImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAsHTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openInWMIViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleImageList = new System.Windows.Forms.ImageList(this.components);
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAMTSystemToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addMPSServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadComputersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveComputersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.certificateManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchRemoteControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alertViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.clearWebServicesCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fetchWebServiceCacheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAMTSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMPSServerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openWebInterfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.takeControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSystemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeMPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.policyMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiredNICToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wirelessNICToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshPoliciesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPolicyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removePolicyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshAssetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshWatchdogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addWatchdogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeWatchdogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshStorageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allocateBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeEnterpriseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDirectLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addEditEnterprisesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setCredentialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchRemoteManagementConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showUsernamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDomainNamesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showStatusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.advancedPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showManageabilityStackDebugInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayToolTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.ManageabilityDTKLatestNewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManageabilityDTKDownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ManageabilityDTKSupportForumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.koreanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.mainToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.eventToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.uiRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.storageBlockContextMenuStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mainTreeView);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.mainToolTip.SetToolTip(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.ToolTip"));
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.mainToolTip.SetToolTip(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.ToolTip"));
            this.mainToolTip.SetToolTip(this.splitContainer1, resources.GetString("splitContainer1.ToolTip"));
            // 
            // mainTreeView
            // 
            resources.ApplyResources(this.mainTreeView, "mainTreeView");
            this.mainTreeView.ContextMenuStrip = this.treeContextMenuStrip;
            this.mainTreeView.ImageList = this.treeImageList;
            this.mainTreeView.ItemHeight = 16;
            this.mainTreeView.Name = "mainTreeView";
            this.mainToolTip.SetToolTip(this.mainTreeView, resources.GetString("mainTreeView.ToolTip"));
            this.mainTreeView.DoubleClick += new System.EventHandler(this.mainTreeView_DoubleClick);
            this.mainTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mainTreeView_AfterSelect);
            this.mainTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainTreeView_MouseDown);
            this.mainTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainTreeView_KeyDown);
            // 
            // treeContextMenuStrip
            // 
            resources.ApplyResources(this.treeContextMenuStrip, "treeContextMenuStrip");
            this.treeContextMenuStrip.Name = "treeContextMenuStrip";
            this.mainToolTip.SetToolTip(this.treeContextMenuStrip, resources.GetString("treeContextMenuStrip.ToolTip"));
            // 
            // treeImageList
            // 
            ImageLists.FillTree(this.treeImageList); // drawn in code: Mono cannot write an ImageListStreamer into the .resx
            this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "");
            this.treeImageList.Images.SetKeyName(1, "");
            this.treeImageList.Images.SetKeyName(2, "");
            this.treeImageList.Images.SetKeyName(3, "");
            this.treeImageList.Images.SetKeyName(4, "");
            this.treeImageList.Images.SetKeyName(5, "");
            this.treeImageList.Images.SetKeyName(6, "");
            this.treeImageList.Images.SetKeyName(7, "");
            this.treeImageList.Images.SetKeyName(8, "");
            this.treeImageList.Images.SetKeyName(9, "");
            this.treeImageList.Images.SetKeyName(10, "");
            this.treeImageList.Images.SetKeyName(11, "");
            this.treeImageList.Images.SetKeyName(12, "");
            this.treeImageList.Images.SetKeyName(13, "");
            this.treeImageList.Images.SetKeyName(14, "");
            this.treeImageList.Images.SetKeyName(15, "");
            this.treeImageList.Images.SetKeyName(16, "");
            this.treeImageList.Images.SetKeyName(17, "");
            this.treeImageList.Images.SetKeyName(18, "");
            this.treeImageList.Images.SetKeyName(19, "");
            this.treeImageList.Images.SetKeyName(20, "");
            this.treeImageList.Images.SetKeyName(21, "");
            this.treeImageList.Images.SetKeyName(22, "");
            this.treeImageList.Images.SetKeyName(23, "");
            this.treeImageList.Images.SetKeyName(24, "");
            this.treeImageList.Images.SetKeyName(25, "");
            this.treeImageList.Images.SetKeyName(26, "");
            this.treeImageList.Images.SetKeyName(27, "");
            // 
            // storageBlockContextMenuStrip
            // 
            resources.ApplyResources(this.storageBlockContextMenuStrip, "storageBlockContextMenuStrip");
            this.storageBlockContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                            this.viewHEXToolStripMenuItem,
                                                                                                            this.viewUTF8ToolStripMenuItem,
                                                                                                            this.viewAsImageToolStripMenuItem,
                                                                                                            this.viewAsHTMLToolStripMenuItem,
                                                                                                            this.openInWMIViewerToolStripMenuItem,
                                                                                                            this.toolStripMenuItem8,
                                                                                                            this.refreshToolStripMenuItem});
            this.storageBlockContextMenuStrip.Name = "storageBlockContextMenuStrip";
            this.mainToolTip.SetToolTip(this.storageBlockContextMenuStrip, resources.GetString("storageBlockContextMenuStrip.ToolTip"));
            // 
            // viewHEXToolStripMenuItem
            // 
            resources.ApplyResources(this.viewHEXToolStripMenuItem, "viewHEXToolStripMenuItem");
            this.viewHEXToolStripMenuItem.Checked = true;
            this.viewHEXToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.viewHEXToolStripMenuItem.Name = "viewHEXToolStripMenuItem";
            // 
            // viewUTF8ToolStripMenuItem
            // 
            resources.ApplyResources(this.viewUTF8ToolStripMenuItem, "viewUTF8ToolStripMenuItem");
            this.viewUTF8ToolStripMenuItem.Name = "viewUTF8ToolStripMenuItem";
            // 
            // viewAsImageToolStripMenuItem
            // 
            resources.ApplyResources(this.viewAsImageToolStripMenuItem, "viewAsImageToolStripMenuItem");
            this.viewAsImageToolStripMenuItem.Name = "viewAsImageToolStripMenuItem";
            // 
            // viewAsHTMLToolStripMenuItem
            // 
            resources.ApplyResources(this.viewAsHTMLToolStripMenuItem, "viewAsHTMLToolStripMenuItem");
            this.viewAsHTMLToolStripMenuItem.Name = "viewAsHTMLToolStripMenuItem";
            // 
            // openInWMIViewerToolStripMenuItem
            // 
            resources.ApplyResources(this.openInWMIViewerToolStripMenuItem, "openInWMIViewerToolStripMenuItem");
            this.openInWMIViewerToolStripMenuItem.Name = "openInWMIViewerToolStripMenuItem";
            // 
            // toolStripMenuItem8
            // 
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // refreshToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            // 
            // circleImageList
            // 
            ImageLists.FillCircles(this.circleImageList); // drawn in code: Mono cannot write an ImageListStreamer into the .resx
            this.circleImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.circleImageList.Images.SetKeyName(0, "GreenCircle.bmp");
            this.circleImageList.Images.SetKeyName(1, "YellowCircle.bmp");
            this.circleImageList.Images.SetKeyName(2, "RedCircle.bmp");
            this.circleImageList.Images.SetKeyName(3, "GrayBlock.png");
            // 
            // mainMenuStrip
            // 
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                           this.fileToolStripMenuItem,
                                                                                           this.editToolStripMenuItem,
                                                                                           this.viewToolStripMenuItem,
                                                                                           this.helpToolStripMenuItem});
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.MainMenuStrip = this.mainMenuStrip;
            this.mainToolTip.SetToolTip(this.mainMenuStrip, resources.GetString("mainMenuStrip.ToolTip"));
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.addToolStripMenuItem,
                                                                                                           this.loadComputersToolStripMenuItem,
                                                                                                           this.saveComputersToolStripMenuItem,
                                                                                                           this.clearAllEntriesToolStripMenuItem,
                                                                                                           this.toolStripMenuItem5,
                                                                                                           this.certificateManagerToolStripMenuItem,
                                                                                                           this.batchRemoteControlToolStripMenuItem,
                                                                                                           this.alertViewerToolStripMenuItem,
                                                                                                           this.toolStripMenuItem4,
                                                                                                           this.clearWebServicesCacheToolStripMenuItem,
                                                                                                           this.fetchWebServiceCacheToolStripMenuItem,
                                                                                                           this.toolStripMenuItem3,
                                                                                                           this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // addToolStripMenuItem
            // 
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                          this.addAMTSystemToolStripMenuItem1,
                                                                                                          this.addMPSServerToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            // 
            // addAMTSystemToolStripMenuItem1
            // 
            resources.ApplyResources(this.addAMTSystemToolStripMenuItem1, "addAMTSystemToolStripMenuItem1");
            this.addAMTSystemToolStripMenuItem1.Name = "addAMTSystemToolStripMenuItem1";
            this.addAMTSystemToolStripMenuItem1.Click += new System.EventHandler(this.addAMTSystemToolStripMenuItem1_Click);
            // 
            // addMPSServerToolStripMenuItem
            // 
            resources.ApplyResources(this.addMPSServerToolStripMenuItem, "addMPSServerToolStripMenuItem");
            this.addMPSServerToolStripMenuItem.Name = "addMPSServerToolStripMenuItem";
            this.addMPSServerToolStripMenuItem.Click += new System.EventHandler(this.addMPSServerToolStripMenuItem_Click);
            // 
            // loadComputersToolStripMenuItem
            // 
            resources.ApplyResources(this.loadComputersToolStripMenuItem, "loadComputersToolStripMenuItem");
            this.loadComputersToolStripMenuItem.Name = "loadComputersToolStripMenuItem";
            this.loadComputersToolStripMenuItem.Click += new System.EventHandler(this.loadComputersToolStripMenuItem_Click);
            // 
            // saveComputersToolStripMenuItem
            // 
            resources.ApplyResources(this.saveComputersToolStripMenuItem, "saveComputersToolStripMenuItem");
            this.saveComputersToolStripMenuItem.Name = "saveComputersToolStripMenuItem";
            this.saveComputersToolStripMenuItem.Click += new System.EventHandler(this.saveComputersToolStripMenuItem_Click);
            // 
            // clearAllEntriesToolStripMenuItem
            // 
            resources.ApplyResources(this.clearAllEntriesToolStripMenuItem, "clearAllEntriesToolStripMenuItem");
            this.clearAllEntriesToolStripMenuItem.Name = "clearAllEntriesToolStripMenuItem";
            this.clearAllEntriesToolStripMenuItem.Click += new System.EventHandler(this.clearAllEntriesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // certificateManagerToolStripMenuItem
            // 
            resources.ApplyResources(this.certificateManagerToolStripMenuItem, "certificateManagerToolStripMenuItem");
            this.certificateManagerToolStripMenuItem.Name = "certificateManagerToolStripMenuItem";
            this.certificateManagerToolStripMenuItem.Click += new System.EventHandler(this.certificateManagerToolStripMenuItem_Click);
            // 
            // batchRemoteControlToolStripMenuItem
            // 
            resources.ApplyResources(this.batchRemoteControlToolStripMenuItem, "batchRemoteControlToolStripMenuItem");
            this.batchRemoteControlToolStripMenuItem.Name = "batchRemoteControlToolStripMenuItem";
            this.batchRemoteControlToolStripMenuItem.Click += new System.EventHandler(this.batchRemoteControlToolStripMenuItem_Click);
            // 
            // alertViewerToolStripMenuItem
            // 
            resources.ApplyResources(this.alertViewerToolStripMenuItem, "alertViewerToolStripMenuItem");
            this.alertViewerToolStripMenuItem.Name = "alertViewerToolStripMenuItem";
            this.alertViewerToolStripMenuItem.Click += new System.EventHandler(this.alertViewerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // clearWebServicesCacheToolStripMenuItem
            // 
            resources.ApplyResources(this.clearWebServicesCacheToolStripMenuItem, "clearWebServicesCacheToolStripMenuItem");
            this.clearWebServicesCacheToolStripMenuItem.Name = "clearWebServicesCacheToolStripMenuItem";
            this.clearWebServicesCacheToolStripMenuItem.Click += new System.EventHandler(this.clearWebServicesCacheToolStripMenuItem_Click);
            // 
            // fetchWebServiceCacheToolStripMenuItem
            // 
            resources.ApplyResources(this.fetchWebServiceCacheToolStripMenuItem, "fetchWebServiceCacheToolStripMenuItem");
            this.fetchWebServiceCacheToolStripMenuItem.Name = "fetchWebServiceCacheToolStripMenuItem";
            this.fetchWebServiceCacheToolStripMenuItem.Click += new System.EventHandler(this.fetchWebServiceCacheToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // exitToolStripMenuItem
            // 
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.addAMTSystemToolStripMenuItem,
                                                                                                           this.addMPSServerToolStripMenuItem1,
                                                                                                           this.connectToolStripMenuItem,
                                                                                                           this.disconnectToolStripMenuItem,
                                                                                                           this.openWebInterfaceToolStripMenuItem,
                                                                                                           this.takeControlToolStripMenuItem,
                                                                                                           this.removeSystemToolStripMenuItem,
                                                                                                           this.removeMPSToolStripMenuItem,
                                                                                                           this.refreshFiltersToolStripMenuItem,
                                                                                                           this.policyMonitorToolStripMenuItem,
                                                                                                           this.activateOnToolStripMenuItem,
                                                                                                           this.addFilterToolStripMenuItem,
                                                                                                           this.removeFilterToolStripMenuItem,
                                                                                                           this.refreshPoliciesToolStripMenuItem,
                                                                                                           this.addPolicyToolStripMenuItem,
                                                                                                           this.removePolicyToolStripMenuItem,
                                                                                                           this.refreshAssetsToolStripMenuItem,
                                                                                                           this.refreshWatchdogsToolStripMenuItem,
                                                                                                           this.addWatchdogToolStripMenuItem,
                                                                                                           this.removeWatchdogToolStripMenuItem,
                                                                                                           this.refreshStorageToolStripMenuItem,
                                                                                                           this.allocateBlockToolStripMenuItem,
                                                                                                           this.removeEnterpriseToolStripMenuItem,
                                                                                                           this.removeApplicationToolStripMenuItem,
                                                                                                           this.removeBlockToolStripMenuItem,
                                                                                                           this.addDirectLinkToolStripMenuItem,
                                                                                                           this.addEditEnterprisesToolStripMenuItem,
                                                                                                           this.refreshEventsToolStripMenuItem,
                                                                                                           this.setCredentialsToolStripMenuItem,
                                                                                                           this.launchRemoteManagementConnectionToolStripMenuItem,
                                                                                                           this.toolStripMenuItem6,
                                                                                                           this.copyToolStripMenuItem,
                                                                                                           this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // addAMTSystemToolStripMenuItem
            // 
            resources.ApplyResources(this.addAMTSystemToolStripMenuItem, "addAMTSystemToolStripMenuItem");
            this.addAMTSystemToolStripMenuItem.Name = "addAMTSystemToolStripMenuItem";
            this.addAMTSystemToolStripMenuItem.Click += new System.EventHandler(this.addAMTSystemToolStripMenuItem1_Click);
            // 
            // addMPSServerToolStripMenuItem1
            // 
            resources.ApplyResources(this.addMPSServerToolStripMenuItem1, "addMPSServerToolStripMenuItem1");
            this.addMPSServerToolStripMenuItem1.Name = "addMPSServerToolStripMenuItem1";
            this.addMPSServerToolStripMenuItem1.Click += new System.EventHandler(this.addMPSServerToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem
            // 
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            resources.ApplyResources(this.disconnectToolStripMenuItem, "disconnectToolStripMenuItem");
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // openWebInterfaceToolStripMenuItem
            // 
            resources.ApplyResources(this.openWebInterfaceToolStripMenuItem, "openWebInterfaceToolStripMenuItem");
            this.openWebInterfaceToolStripMenuItem.Name = "openWebInterfaceToolStripMenuItem";
            this.openWebInterfaceToolStripMenuItem.Click += new System.EventHandler(this.openWebInterfaceToolStripMenuItem_Click);
            // 
            // takeControlToolStripMenuItem
            // 
            resources.ApplyResources(this.takeControlToolStripMenuItem, "takeControlToolStripMenuItem");
            this.takeControlToolStripMenuItem.Name = "takeControlToolStripMenuItem";
            this.takeControlToolStripMenuItem.Click += new System.EventHandler(this.takeControlButton_Click);
            // 
            // removeSystemToolStripMenuItem
            // 
            resources.ApplyResources(this.removeSystemToolStripMenuItem, "removeSystemToolStripMenuItem");
            this.removeSystemToolStripMenuItem.Name = "removeSystemToolStripMenuItem";
            this.removeSystemToolStripMenuItem.Click += new System.EventHandler(this.removeSystemToolStripMenuItem_Click);
            // 
            // removeMPSToolStripMenuItem
            // 
            resources.ApplyResources(this.removeMPSToolStripMenuItem, "removeMPSToolStripMenuItem");
            this.removeMPSToolStripMenuItem.Name = "removeMPSToolStripMenuItem";
            this.removeMPSToolStripMenuItem.Click += new System.EventHandler(this.removeMPSToolStripMenuItem_Click);
            // 
            // refreshFiltersToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshFiltersToolStripMenuItem, "refreshFiltersToolStripMenuItem");
            this.refreshFiltersToolStripMenuItem.Name = "refreshFiltersToolStripMenuItem";
            this.refreshFiltersToolStripMenuItem.Click += new System.EventHandler(this.refreshFiltersToolStripMenuItem_Click);
            // 
            // policyMonitorToolStripMenuItem
            // 
            resources.ApplyResources(this.policyMonitorToolStripMenuItem, "policyMonitorToolStripMenuItem");
            this.policyMonitorToolStripMenuItem.Name = "policyMonitorToolStripMenuItem";
            this.policyMonitorToolStripMenuItem.Click += new System.EventHandler(this.policyMonitorToolStripMenuItem_Click);
            // 
            // activateOnToolStripMenuItem
            // 
            resources.ApplyResources(this.activateOnToolStripMenuItem, "activateOnToolStripMenuItem");
            this.activateOnToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                                this.wiredNICToolStripMenuItem,
                                                                                                                this.wirelessNICToolStripMenuItem});
            this.activateOnToolStripMenuItem.Name = "activateOnToolStripMenuItem";
            // 
            // wiredNICToolStripMenuItem
            // 
            resources.ApplyResources(this.wiredNICToolStripMenuItem, "wiredNICToolStripMenuItem");
            this.wiredNICToolStripMenuItem.Name = "wiredNICToolStripMenuItem";
            this.wiredNICToolStripMenuItem.Click += new System.EventHandler(this.wiredNICToolStripMenuItem_Click);
            // 
            // wirelessNICToolStripMenuItem
            // 
            resources.ApplyResources(this.wirelessNICToolStripMenuItem, "wirelessNICToolStripMenuItem");
            this.wirelessNICToolStripMenuItem.Name = "wirelessNICToolStripMenuItem";
            this.wirelessNICToolStripMenuItem.Click += new System.EventHandler(this.wirelessNICToolStripMenuItem_Click);
            // 
            // addFilterToolStripMenuItem
            // 
            resources.ApplyResources(this.addFilterToolStripMenuItem, "addFilterToolStripMenuItem");
            this.addFilterToolStripMenuItem.Name = "addFilterToolStripMenuItem";
            this.addFilterToolStripMenuItem.Click += new System.EventHandler(this.addFilterToolStripMenuItem_Click);
            // 
            // removeFilterToolStripMenuItem
            // 
            resources.ApplyResources(this.removeFilterToolStripMenuItem, "removeFilterToolStripMenuItem");
            this.removeFilterToolStripMenuItem.Name = "removeFilterToolStripMenuItem";
            this.removeFilterToolStripMenuItem.Click += new System.EventHandler(this.removeFilterToolStripMenuItem_Click);
            // 
            // refreshPoliciesToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshPoliciesToolStripMenuItem, "refreshPoliciesToolStripMenuItem");
            this.refreshPoliciesToolStripMenuItem.Name = "refreshPoliciesToolStripMenuItem";
            this.refreshPoliciesToolStripMenuItem.Click += new System.EventHandler(this.refreshEventsToolStripMenuItem_Click);
            // 
            // addPolicyToolStripMenuItem
            // 
            resources.ApplyResources(this.addPolicyToolStripMenuItem, "addPolicyToolStripMenuItem");
            this.addPolicyToolStripMenuItem.Name = "addPolicyToolStripMenuItem";
            this.addPolicyToolStripMenuItem.Click += new System.EventHandler(this.addPolicyToolStripMenuItem_Click);
            // 
            // removePolicyToolStripMenuItem
            // 
            resources.ApplyResources(this.removePolicyToolStripMenuItem, "removePolicyToolStripMenuItem");
            this.removePolicyToolStripMenuItem.Name = "removePolicyToolStripMenuItem";
            this.removePolicyToolStripMenuItem.Click += new System.EventHandler(this.removePolicyToolStripMenuItem_Click);
            // 
            // refreshAssetsToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshAssetsToolStripMenuItem, "refreshAssetsToolStripMenuItem");
            this.refreshAssetsToolStripMenuItem.Name = "refreshAssetsToolStripMenuItem";
            this.refreshAssetsToolStripMenuItem.Click += new System.EventHandler(this.refreshEventsToolStripMenuItem_Click);
            // 
            // refreshWatchdogsToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshWatchdogsToolStripMenuItem, "refreshWatchdogsToolStripMenuItem");
            this.refreshWatchdogsToolStripMenuItem.Name = "refreshWatchdogsToolStripMenuItem";
            this.refreshWatchdogsToolStripMenuItem.Click += new System.EventHandler(this.refreshWatchdogsToolStripMenuItem_Click);
            // 
            // addWatchdogToolStripMenuItem
            // 
            resources.ApplyResources(this.addWatchdogToolStripMenuItem, "addWatchdogToolStripMenuItem");
            this.addWatchdogToolStripMenuItem.Name = "addWatchdogToolStripMenuItem";
            this.addWatchdogToolStripMenuItem.Click += new System.EventHandler(this.addWatchdogToolStripMenuItem_Click);
            // 
            // removeWatchdogToolStripMenuItem
            // 
            resources.ApplyResources(this.removeWatchdogToolStripMenuItem, "removeWatchdogToolStripMenuItem");
            this.removeWatchdogToolStripMenuItem.Name = "removeWatchdogToolStripMenuItem";
            this.removeWatchdogToolStripMenuItem.Click += new System.EventHandler(this.removeWatchdogToolStripMenuItem_Click);
            // 
            // refreshStorageToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshStorageToolStripMenuItem, "refreshStorageToolStripMenuItem");
            this.refreshStorageToolStripMenuItem.Name = "refreshStorageToolStripMenuItem";
            this.refreshStorageToolStripMenuItem.Click += new System.EventHandler(this.refreshStorageToolStripMenuItem_Click);
            // 
            // allocateBlockToolStripMenuItem
            // 
            resources.ApplyResources(this.allocateBlockToolStripMenuItem, "allocateBlockToolStripMenuItem");
            this.allocateBlockToolStripMenuItem.Name = "allocateBlockToolStripMenuItem";
            this.allocateBlockToolStripMenuItem.Click += new System.EventHandler(this.allocateBlockToolStripMenuItem_Click);
            // 
            // removeEnterpriseToolStripMenuItem
            // 
            resources.ApplyResources(this.removeEnterpriseToolStripMenuItem, "removeEnterpriseToolStripMenuItem");
            this.removeEnterpriseToolStripMenuItem.Name = "removeEnterpriseToolStripMenuItem";
            this.removeEnterpriseToolStripMenuItem.Click += new System.EventHandler(this.removeEnterpriseToolStripMenuItem_Click);
            // 
            // removeApplicationToolStripMenuItem
            // 
            resources.ApplyResources(this.removeApplicationToolStripMenuItem, "removeApplicationToolStripMenuItem");
            this.removeApplicationToolStripMenuItem.Name = "removeApplicationToolStripMenuItem";
            this.removeApplicationToolStripMenuItem.Click += new System.EventHandler(this.removeApplicationToolStripMenuItem_Click);
            // 
            // removeBlockToolStripMenuItem
            // 
            resources.ApplyResources(this.removeBlockToolStripMenuItem, "removeBlockToolStripMenuItem");
            this.removeBlockToolStripMenuItem.Name = "removeBlockToolStripMenuItem";
            this.removeBlockToolStripMenuItem.Click += new System.EventHandler(this.removeBlockToolStripMenuItem_Click);
            // 
            // addDirectLinkToolStripMenuItem
            // 
            resources.ApplyResources(this.addDirectLinkToolStripMenuItem, "addDirectLinkToolStripMenuItem");
            this.addDirectLinkToolStripMenuItem.Name = "addDirectLinkToolStripMenuItem";
            this.addDirectLinkToolStripMenuItem.Click += new System.EventHandler(this.addDirectLinkToolStripMenuItem_Click);
            // 
            // addEditEnterprisesToolStripMenuItem
            // 
            resources.ApplyResources(this.addEditEnterprisesToolStripMenuItem, "addEditEnterprisesToolStripMenuItem");
            this.addEditEnterprisesToolStripMenuItem.Name = "addEditEnterprisesToolStripMenuItem";
            this.addEditEnterprisesToolStripMenuItem.Click += new System.EventHandler(this.addEditEnterprisesToolStripMenuItem_Click);
            // 
            // refreshEventsToolStripMenuItem
            // 
            resources.ApplyResources(this.refreshEventsToolStripMenuItem, "refreshEventsToolStripMenuItem");
            this.refreshEventsToolStripMenuItem.Name = "refreshEventsToolStripMenuItem";
            this.refreshEventsToolStripMenuItem.Click += new System.EventHandler(this.refreshEventsToolStripMenuItem_Click);
            // 
            // setCredentialsToolStripMenuItem
            // 
            resources.ApplyResources(this.setCredentialsToolStripMenuItem, "setCredentialsToolStripMenuItem");
            this.setCredentialsToolStripMenuItem.Name = "setCredentialsToolStripMenuItem";
            this.setCredentialsToolStripMenuItem.Click += new System.EventHandler(this.setCredentialsToolStripMenuItem_Click);
            // 
            // launchRemoteManagementConnectionToolStripMenuItem
            // 
            resources.ApplyResources(this.launchRemoteManagementConnectionToolStripMenuItem, "launchRemoteManagementConnectionToolStripMenuItem");
            this.launchRemoteManagementConnectionToolStripMenuItem.Name = "launchRemoteManagementConnectionToolStripMenuItem";
            this.launchRemoteManagementConnectionToolStripMenuItem.Click += new System.EventHandler(this.launchRemoteManagementConnectionToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // copyToolStripMenuItem
            // 
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.treeViewToolStripMenuItem,
                                                                                                           this.showStatusBarToolStripMenuItem,
                                                                                                           this.toolStripMenuItem1,
                                                                                                           this.advancedPropertiesToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            // 
            // treeViewToolStripMenuItem
            // 
            resources.ApplyResources(this.treeViewToolStripMenuItem, "treeViewToolStripMenuItem");
            this.treeViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                               this.showUsernamesToolStripMenuItem,
                                                                                                               this.showDomainNamesToolStripMenuItem});
            this.treeViewToolStripMenuItem.Name = "treeViewToolStripMenuItem";
            // 
            // showUsernamesToolStripMenuItem
            // 
            resources.ApplyResources(this.showUsernamesToolStripMenuItem, "showUsernamesToolStripMenuItem");
            this.showUsernamesToolStripMenuItem.Checked = true;
            this.showUsernamesToolStripMenuItem.CheckOnClick = true;
            this.showUsernamesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showUsernamesToolStripMenuItem.Name = "showUsernamesToolStripMenuItem";
            this.showUsernamesToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showUsernamesToolStripMenuItem_CheckedChanged);
            // 
            // showDomainNamesToolStripMenuItem
            // 
            resources.ApplyResources(this.showDomainNamesToolStripMenuItem, "showDomainNamesToolStripMenuItem");
            this.showDomainNamesToolStripMenuItem.Checked = true;
            this.showDomainNamesToolStripMenuItem.CheckOnClick = true;
            this.showDomainNamesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDomainNamesToolStripMenuItem.Name = "showDomainNamesToolStripMenuItem";
            this.showDomainNamesToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showDomainNamesToolStripMenuItem_CheckedChanged);
            // 
            // showStatusBarToolStripMenuItem
            // 
            resources.ApplyResources(this.showStatusBarToolStripMenuItem, "showStatusBarToolStripMenuItem");
            this.showStatusBarToolStripMenuItem.Checked = true;
            this.showStatusBarToolStripMenuItem.CheckOnClick = true;
            this.showStatusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showStatusBarToolStripMenuItem.Name = "showStatusBarToolStripMenuItem";
            this.showStatusBarToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showStatusBarToolStripMenuItem_CheckedChanged);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // advancedPropertiesToolStripMenuItem
            // 
            resources.ApplyResources(this.advancedPropertiesToolStripMenuItem, "advancedPropertiesToolStripMenuItem");
            this.advancedPropertiesToolStripMenuItem.Name = "advancedPropertiesToolStripMenuItem";
            this.advancedPropertiesToolStripMenuItem.Click += new System.EventHandler(this.advancedPropertiesToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                           this.showManageabilityStackDebugInfoToolStripMenuItem,
                                                                                                           this.displayToolTipsToolStripMenuItem,
                                                                                                           this.toolStripMenuItem2,
                                                                                                           this.ManageabilityDTKLatestNewsToolStripMenuItem,
                                                                                                           this.ManageabilityDTKDownloadToolStripMenuItem,
                                                                                                           this.ManageabilityDTKSupportForumsToolStripMenuItem,
                                                                                                           this.toolStripMenuItem7,
                                                                                                           this.languageToolStripMenuItem,
                                                                                                           this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // showManageabilityStackDebugInfoToolStripMenuItem
            // 
            resources.ApplyResources(this.showManageabilityStackDebugInfoToolStripMenuItem, "showManageabilityStackDebugInfoToolStripMenuItem");
            this.showManageabilityStackDebugInfoToolStripMenuItem.Name = "showManageabilityStackDebugInfoToolStripMenuItem";
            this.showManageabilityStackDebugInfoToolStripMenuItem.Click += new System.EventHandler(this.showManageabilityStackDebugInfoToolStripMenuItem_Click);
            // 
            // displayToolTipsToolStripMenuItem
            // 
            resources.ApplyResources(this.displayToolTipsToolStripMenuItem, "displayToolTipsToolStripMenuItem");
            this.displayToolTipsToolStripMenuItem.Checked = true;
            this.displayToolTipsToolStripMenuItem.CheckOnClick = true;
            this.displayToolTipsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayToolTipsToolStripMenuItem.Name = "displayToolTipsToolStripMenuItem";
            this.displayToolTipsToolStripMenuItem.Click += new System.EventHandler(this.displayToolTipsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // ManageabilityDTKLatestNewsToolStripMenuItem
            // 
            resources.ApplyResources(this.ManageabilityDTKLatestNewsToolStripMenuItem, "ManageabilityDTKLatestNewsToolStripMenuItem");
            this.ManageabilityDTKLatestNewsToolStripMenuItem.Name = "ManageabilityDTKLatestNewsToolStripMenuItem";
            this.ManageabilityDTKLatestNewsToolStripMenuItem.Click += new System.EventHandler(this.ManageabilityDTKLatestNewsToolStripMenuItem_Click);
            // 
            // ManageabilityDTKDownloadToolStripMenuItem
            // 
            resources.ApplyResources(this.ManageabilityDTKDownloadToolStripMenuItem, "ManageabilityDTKDownloadToolStripMenuItem");
            this.ManageabilityDTKDownloadToolStripMenuItem.Name = "ManageabilityDTKDownloadToolStripMenuItem";
            this.ManageabilityDTKDownloadToolStripMenuItem.Click += new System.EventHandler(this.ManageabilityDTKDownloadToolStripMenuItem_Click);
            // 
            // ManageabilityDTKSupportForumsToolStripMenuItem
            // 
            resources.ApplyResources(this.ManageabilityDTKSupportForumsToolStripMenuItem, "ManageabilityDTKSupportForumsToolStripMenuItem");
            this.ManageabilityDTKSupportForumsToolStripMenuItem.Name = "ManageabilityDTKSupportForumsToolStripMenuItem";
            this.ManageabilityDTKSupportForumsToolStripMenuItem.Click += new System.EventHandler(this.ManageabilityDTKSupportForumsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // languageToolStripMenuItem
            // 
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                                               this.englishToolStripMenuItem,
                                                                                                               this.japaneseToolStripMenuItem,
                                                                                                               this.koreanToolStripMenuItem,
                                                                                                               this.simplifiedChineseToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            // 
            // englishToolStripMenuItem
            // 
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // japaneseToolStripMenuItem
            // 
            resources.ApplyResources(this.japaneseToolStripMenuItem, "japaneseToolStripMenuItem");
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
            // 
            // koreanToolStripMenuItem
            // 
            resources.ApplyResources(this.koreanToolStripMenuItem, "koreanToolStripMenuItem");
            this.koreanToolStripMenuItem.Name = "koreanToolStripMenuItem";
            this.koreanToolStripMenuItem.Click += new System.EventHandler(this.koreanToolStripMenuItem_Click);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                         this.mainToolStripStatusLabel,
                                                                                         this.eventToolStripStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.mainToolTip.SetToolTip(this.statusStrip, resources.GetString("statusStrip.ToolTip"));
            // 
            // mainToolStripStatusLabel
            // 
            resources.ApplyResources(this.mainToolStripStatusLabel, "mainToolStripStatusLabel");
            this.mainToolStripStatusLabel.Name = "mainToolStripStatusLabel";
            this.mainToolStripStatusLabel.Spring = true;
            // 
            // eventToolStripStatusLabel
            // 
            resources.ApplyResources(this.eventToolStripStatusLabel, "eventToolStripStatusLabel");
            this.eventToolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.eventToolStripStatusLabel.DoubleClickEnabled = true;
            this.eventToolStripStatusLabel.Name = "eventToolStripStatusLabel";
            this.eventToolStripStatusLabel.DoubleClick += new System.EventHandler(this.alertViewerToolStripMenuItem_Click);
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // uiRefreshTimer
            // 
            this.uiRefreshTimer.Interval = 5000;
            this.uiRefreshTimer.Tick += new System.EventHandler(this.uiRefreshTimer_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Name = "MainForm";
            this.mainToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.storageBlockContextMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
