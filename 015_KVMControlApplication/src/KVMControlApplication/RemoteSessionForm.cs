/*
 * Hosts one remote KVM session in a Windows Forms window. A VNC viewer control sits in the framed
 * centre panel and connects either straight to the AMT host, optionally through a SOCKS proxy, or
 * to a loopback port opened by the KVM library. Viewer callbacks can arrive off the UI thread, so
 * they are re-posted with BeginInvoke into ChangedState. ChangedState is the one place that moves
 * _lastState between ready, connecting and connected, and it switches menus, title, cursor and
 * wireless control to match. Menus are built in code after their texts are localized for zh-CN,
 * and later helpers find items again by those names or texts. Remote-control and visible-screen
 * operations run through WsmanOperation as asynchronous delegate calls, and their completion
 * callbacks re-enable the clicked item and report the result.
 */
namespace KVMControlApplication
{
    using System;
    using System.Drawing;
    using System.Net;
    using System.Threading;
    using EldaLio.VNCViewerControl;
    using EldaLio.VNCViewerSDK;
    using System.Windows.Forms;
    using AMT_SW_GUI;
    using Intel.Manageability.KVM;
    using KVM_VIEWER_STATES = Intel.Manageability.KVM.Configuration.KVM_VIEWER_STATES;

    /// <summary>
    /// Serves one KVM session at a time on a single viewer instance. Start and Stop can be
    /// repeated, and New opens a dialog that may end in a fresh Start on the same viewer.
    /// </summary>
    public class RemoteSessionForm : Form
    {
        /// <summary>
        /// Name, not display text, given to the Full Screen menu item so the toolbar button can
        /// find it with DropDownItems.Find whatever the item shows.
        /// </summary>
        private const string      MENU_ITEM_NAME_FULL_SCREEN   = "toolStripMenuItemFullScreen";
        /// <summary>
        /// Designer-created layout controls. panelRemote, inside panelCenterRemote, receives the
        /// viewer, and panelCenterFrameRemote is the frame hidden while the window is resized or
        /// the viewer's docking changes.
        /// </summary>
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelTopCenterMenu;
        private System.Windows.Forms.Panel panelTopRightMenu;
        private System.Windows.Forms.Panel panelTopLeftMenu;
        private System.Windows.Forms.MenuStrip menuStripRemoteSession;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripPicturesMenu;
        private System.Windows.Forms.ToolStripButton toolStripButtonStart;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
        private System.Windows.Forms.ToolStripButton toolStripButtonNew;
        private System.Windows.Forms.Panel panelCenter;
        private System.Windows.Forms.Panel panelCenterFrameRemote;
        private System.Windows.Forms.Panel panelCenterRemote;
        private System.Windows.Forms.PictureBox pictureBoxApplicationIdentifier;
        private System.Windows.Forms.Panel panelLeftMain;
        private System.Windows.Forms.Panel panelButtomMain;
        private System.Windows.Forms.Panel panelTopMain;
        private System.Windows.Forms.Panel panelRightMain;
        private System.Windows.Forms.Panel panelButtomMiddle;
        private System.Windows.Forms.Panel panelButtomRight;
        private System.Windows.Forms.Panel panelButtomLeft;
        private System.Windows.Forms.Panel panelTopMiddle;
        private System.Windows.Forms.Panel panelTopRight;
        private System.Windows.Forms.Panel panelTopLeft;
        private System.Windows.Forms.Panel panelRemote;
        private System.Windows.Forms.ToolStripButton toolStripButtonFullScreen;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWireless;
        /// <summary>
        /// True after the user stops the session or confirms closing the window; false after every
        /// start or new session. ChangedState offers to reconnect only while this is false and the
        /// session was connected.
        /// </summary>
        private bool              _connectionClosedByUser;
        /// <summary>
        /// Created once in InitializeVNCControl and reused for every connect and disconnect. It
        /// lives inside panelRemote, so hiding that panel hides the remote screen.
        /// </summary>
        private VNCViewerControl  _viewerPanel;
        /// <summary>
        /// Last state applied by ChangedState, written only at the end of that method apart from
        /// the initial ready value set in InitializeVNCControl. ChangedState compares it with the
        /// new state to pick a message, and other handlers read it to know whether a session is
        /// live.
        /// </summary>
        private KVM_VIEWER_STATES _lastState;

        #region DISPOSE
        /// <summary>
        /// The components container is disposed only when it has been assigned. Child controls, the
        /// viewer among them, are disposed by the base Form implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteSessionForm));
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelTopLeftMenu = new System.Windows.Forms.Panel();
            this.menuStripRemoteSession = new System.Windows.Forms.MenuStrip();
            this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWireless = new System.Windows.Forms.ToolStripMenuItem();
            this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPicturesMenu = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFullScreen = new System.Windows.Forms.ToolStripButton();
            this.panelTopCenterMenu = new System.Windows.Forms.Panel();
            this.panelTopRightMenu = new System.Windows.Forms.Panel();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.panelCenterFrameRemote = new System.Windows.Forms.Panel();
            this.panelCenterRemote = new System.Windows.Forms.Panel();
            this.panelRemote = new System.Windows.Forms.Panel();
            this.panelRightMain = new System.Windows.Forms.Panel();
            this.panelLeftMain = new System.Windows.Forms.Panel();
            this.panelButtomMain = new System.Windows.Forms.Panel();
            this.panelButtomMiddle = new System.Windows.Forms.Panel();
            this.panelButtomRight = new System.Windows.Forms.Panel();
            this.panelButtomLeft = new System.Windows.Forms.Panel();
            this.panelTopMain = new System.Windows.Forms.Panel();
            this.panelTopMiddle = new System.Windows.Forms.Panel();
            this.panelTopRight = new System.Windows.Forms.Panel();
            this.panelTopLeft = new System.Windows.Forms.Panel();
            this.pictureBoxApplicationIdentifier = new System.Windows.Forms.PictureBox();
            this.panelTop.SuspendLayout();
            this.panelTopLeftMenu.SuspendLayout();
            this.menuStripRemoteSession.SuspendLayout();
            this.toolStripPicturesMenu.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.panelCenterFrameRemote.SuspendLayout();
            this.panelCenterRemote.SuspendLayout();
            this.panelButtomMain.SuspendLayout();
            this.panelTopMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxApplicationIdentifier)).BeginInit();
            this.SuspendLayout();

            #region Top
            this.panelTop.BackColor = System.Drawing.Color.Transparent;
            this.panelTop.Controls.Add(this.panelTopLeftMenu);
            this.panelTop.Controls.Add(this.panelTopCenterMenu);
            this.panelTop.Controls.Add(this.panelTopRightMenu);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            
            #region Left Menu
            resources.ApplyResources(this.panelTopLeftMenu, "panelTopLeftMenu");
            this.panelTopLeftMenu.Controls.Add(this.menuStripRemoteSession);
            this.panelTopLeftMenu.Controls.Add(this.toolStripPicturesMenu);
            this.panelTopLeftMenu.Name = "panelTopLeftMenu";

            #region MenuStrip
            this.menuStripRemoteSession.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.menuStripRemoteSession, "menuStripRemoteSession");
            this.menuStripRemoteSession.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectionToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.toolStripMenuItemWireless,
            this.informationToolStripMenuItem});
            this.menuStripRemoteSession.Name = "menuStripRemoteSession";
            
            #region connectionToolStripMenuItem
            this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
            resources.ApplyResources(this.connectionToolStripMenuItem, "connectionToolStripMenuItem");
            #endregion

            #region optionsToolStripMenuItem
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            #endregion

            #region toolStripMenuItemWireless
            this.toolStripMenuItemWireless.Name = "toolStripMenuItemWireless";
            resources.ApplyResources(this.toolStripMenuItemWireless, "toolStripMenuItemWireless");
            this.toolStripMenuItemWireless.Click += new System.EventHandler(this.toolStripMenuItemWireless_Click);
            #endregion

            #region informationToolStripMenuItem
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");         
            #endregion

            #endregion
            #region Toolbar
            resources.ApplyResources(this.toolStripPicturesMenu, "toolStripPicturesMenu");
            this.toolStripPicturesMenu.BackColor = System.Drawing.Color.Transparent;
            this.toolStripPicturesMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripPicturesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonStart,
            this.toolStripButtonStop,
            this.toolStripButtonNew,
            this.toolStripButtonFullScreen});
            this.toolStripPicturesMenu.Name = "toolStripPicturesMenu";
            this.toolStripPicturesMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripPicturesMenu.Stretch = true;
            #region toolStripButtonStart
            resources.ApplyResources(this.toolStripButtonStart, "toolStripButtonStart");
            this.toolStripButtonStart.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStart.Image = global::KVMControlApplication.Properties.Resources.icon_run;
            this.toolStripButtonStart.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonStart.Name = "toolStripButtonStart";
            this.toolStripButtonStart.Click += new System.EventHandler(this.toolStripButtonStart_Click);
            #endregion
            #region toolStripButtonStop
            resources.ApplyResources(this.toolStripButtonStop, "toolStripButtonStop");
            this.toolStripButtonStop.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStop.Image = global::KVMControlApplication.Properties.Resources.icon_stop;
            this.toolStripButtonStop.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            #endregion
            #region toolStripButtonNew
            resources.ApplyResources(this.toolStripButtonNew, "toolStripButtonNew");
            this.toolStripButtonNew.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNew.Image = global::KVMControlApplication.Properties.Resources.new_session;
            this.toolStripButtonNew.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNewSession_Click);
            #endregion
            #region toolStripButtonFullScreen
            resources.ApplyResources(this.toolStripButtonFullScreen, "toolStripButtonFullScreen");
            this.toolStripButtonFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFullScreen.Image = global::KVMControlApplication.Properties.Resources.full_screen;
            this.toolStripButtonFullScreen.Name = "toolStripButtonFullScreen";
            this.toolStripButtonFullScreen.Click += new System.EventHandler(this.toolStripButtonFullScreen_Click);
            #endregion
            #endregion
            #endregion
            #region Center
            resources.ApplyResources(this.panelTopCenterMenu, "panelTopCenterMenu");
            this.panelTopCenterMenu.Name = "panelTopCenterMenu";
            resources.ApplyResources(this.panelTopRightMenu, "panelTopRightMenu");
            this.panelTopRightMenu.Name = "panelTopRightMenu";
            #endregion
            #endregion
            #region Center
            this.panelCenter.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelCenter, "panelCenter");
            this.panelCenter.Controls.Add(this.panelCenterFrameRemote);
            this.panelCenter.Controls.Add(this.pictureBoxApplicationIdentifier);
            this.panelCenter.Name = "panelCenter";

            #region Remote Screen
            resources.ApplyResources(this.panelCenterFrameRemote, "panelCenterFrameRemote");
            this.panelCenterFrameRemote.BackColor = System.Drawing.Color.Transparent;
            this.panelCenterFrameRemote.Controls.Add(this.panelCenterRemote);
            this.panelCenterFrameRemote.Controls.Add(this.panelRightMain);
            this.panelCenterFrameRemote.Controls.Add(this.panelLeftMain);
            this.panelCenterFrameRemote.Controls.Add(this.panelButtomMain);
            this.panelCenterFrameRemote.Controls.Add(this.panelTopMain);
            this.panelCenterFrameRemote.Name = "panelCenterFrameRemote";
            #region Center Remote
            resources.ApplyResources(this.panelCenterRemote, "panelCenterRemote");
            this.panelCenterRemote.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_center;
            this.panelCenterRemote.Controls.Add(this.panelRemote);
            this.panelCenterRemote.Name = "panelCenterRemote";
            #region Arriba RemotePanel
            resources.ApplyResources(this.panelRemote, "panelRemote");
            this.panelRemote.Name = "panelRemote";
            #endregion
            #endregion
            #region Right
            resources.ApplyResources(this.panelRightMain, "panelRightMain");
            this.panelRightMain.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_right_rsz;
            this.panelRightMain.Name = "panelRightMain";
            #endregion
            #region Left
            this.panelLeftMain.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_left_rsz; ;
            resources.ApplyResources(this.panelLeftMain, "panelLeftMain");
            this.panelLeftMain.Name = "panelLeftMain";
            #endregion
            #region Bottom
            this.panelButtomMain.Controls.Add(this.panelButtomMiddle);
            this.panelButtomMain.Controls.Add(this.panelButtomRight);
            this.panelButtomMain.Controls.Add(this.panelButtomLeft);
            resources.ApplyResources(this.panelButtomMain, "panelButtomMain");
            this.panelButtomMain.Name = "panelButtomMain";
            #region Bottom Middle
            this.panelButtomMiddle.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_bottom_rsz;
            resources.ApplyResources(this.panelButtomMiddle, "panelButtomMiddle");
            this.panelButtomMiddle.Name = "panelButtomMiddle";
            #endregion
            #region Bottom Right
            this.panelButtomRight.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_br_purple;
            resources.ApplyResources(this.panelButtomRight, "panelButtomRight");
            this.panelButtomRight.Name = "panelButtomRight";
            #endregion
            #region Bottom Left
            this.panelButtomLeft.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_bl;
            resources.ApplyResources(this.panelButtomLeft, "panelButtomLeft");
            this.panelButtomLeft.Name = "panelButtomLeft";
            #endregion
            #endregion
            #region Top
            this.panelTopMain.Controls.Add(this.panelTopMiddle);
            this.panelTopMain.Controls.Add(this.panelTopRight);
            this.panelTopMain.Controls.Add(this.panelTopLeft);
            resources.ApplyResources(this.panelTopMain, "panelTopMain");
            this.panelTopMain.Name = "panelTopMain";
            #region Top Middle
            resources.ApplyResources(this.panelTopMiddle, "panelTopMiddle");
            this.panelTopMiddle.Name = "panelTopMiddle";
            #endregion
            #region Top Right
            this.panelTopRight.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_tr;
            resources.ApplyResources(this.panelTopRight, "panelTopRight");
            this.panelTopRight.Name = "panelTopRight";
            #endregion
            #region Top Left
            this.panelTopLeft.BackgroundImage = global::KVMControlApplication.Properties.Resources.remote_area_tl;
            resources.ApplyResources(this.panelTopLeft, "panelTopLeft");
            this.panelTopLeft.Name = "panelTopLeft";
            #endregion
            #endregion
            #endregion
            #endregion
            #region pictureBoxApplicationIdentifier
            resources.ApplyResources(this.pictureBoxApplicationIdentifier, "pictureBoxApplicationIdentifier");
            this.pictureBoxApplicationIdentifier.Name = "pictureBoxApplicationIdentifier";
            this.pictureBoxApplicationIdentifier.TabStop = false;
            #endregion
            #region RemoteSessionForm
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelTop);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStripRemoteSession;
            this.MaximizeBox = false;
            this.Name = "RemoteSessionForm";
            this.ResizeBegin += new System.EventHandler(this.RemoteSessionForm_ResizeBegin);            
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RemoteSessionForm_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.RemoteSessionForm_ResizeEnd);
            this.Load += new System.EventHandler(this.RemoteSessionForm_Load);
            #endregion
            #region Controls
            this.panelTop.ResumeLayout(false);
            this.panelTopLeftMenu.ResumeLayout(false);
            this.panelTopLeftMenu.PerformLayout();
            this.menuStripRemoteSession.ResumeLayout(false);
            this.menuStripRemoteSession.PerformLayout();
            this.toolStripPicturesMenu.ResumeLayout(false);
            this.toolStripPicturesMenu.PerformLayout();
            this.panelCenter.ResumeLayout(false);
            this.panelCenterFrameRemote.ResumeLayout(false);
            this.panelCenterRemote.ResumeLayout(false);
            this.panelButtomMain.ResumeLayout(false);
            this.panelTopMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxApplicationIdentifier)).EndInit();
            #endregion
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Container field of the designer pattern; Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Contructor
        /// <summary>
        /// Builds the form in a fixed order: designer layout, localized menus, viewer, then KVM
        /// library. InitializeKVMLib calls ChangedState, which touches menu items and the viewer
        /// state, so both must exist first. If the library fails to initialize, the exception
        /// thrown there leaves the constructor and no form is returned.
        /// </summary>
        public RemoteSessionForm(string helptype)
        {
            // Stored first so every KVMConsoleForm opened later from this window gets the same
            // help type.
            shelptype = helptype;
            InitializeComponent();
            // Localizes the text fields and then creates the Connection, Options and Information
            // drop-down items. ChangedState and its helpers look these items up later.
            InitializeMenuStrip();
            // Sets _lastState to ready before the library starts. The ready transition inside
            // InitializeKVMLib then finds no connecting or connected state before it and shows no
            // message box.
            InitializeVNCControl();
            // On success this enters the ready state, which also disables the connection-only
            // items just created by InitializeMenuStrip.
            InitializeKVMLib();
            // The Wireless menu starts disabled and is enabled only when WirelessControl reports a
            // connected state.
            changeWirelessEnableState(false);
            // The wireless state listener is registered only when credentials are available.
            // SignIn and OpenNewSession assign it again later.
            if (isCredentialsSet())
                WirelessControl.GetInstance().OnStateChanged = new WirelessControl.StateChanged(this.RemoteSessionForm_OnStateChanged);
            _connectionClosedByUser = false;
            // The first connection attempt waits until the window is first displayed, so the
            // cursor placement in Start uses the shown window's position.
            this.Shown += new EventHandler(RemoteSessionForm_Shown);
            // Reading Handle creates the window handle now. BeginInvoke, used by every re-posting
            // helper here, needs a handle, and viewer or wireless callbacks may arrive before the
            // form is shown.
            IntPtr handle = this.Handle; //force handle to be created
        }
        #endregion

        /// <summary>
        /// These texts are fields rather than constants because InitializeMenuStrip overwrites them
        /// with Chinese text when the UI culture is zh-CN. Their values are final only after that
        /// call.
        /// </summary>
        private string CAPTION_MSGBOX_ERROR_CONNECT         = "Connection Error";
        private string TXT_MSGBOX_ERROR_CONNECT             = "Can't connect to the remote machine";
        private string CAPTION_MSGBOX_WARNING_CONNECT       = "Connection Stopped";
        private string TXT_MSGBOX_WARNING_CONNECT           = "Connection to remote machine stopped";
        private string TXT_MSGBOX_WARNING_ON_RCO            = "Caution these commands may cause user application data loss\nAre you sure you want to continue?";
        private string CAPTION_MSGBOX_RCO                   = "Remote Control";
        private string TXT_MSGBOX_CREDENTIALS_NEEDED        = "In order to perform this operation you must\nset Intel(r) AMT credentials, do you want to continue?";
        private string CAPTION_MSGBOX_CREDENTIALS_NEEDED    = "Credentials Needed";
         private string MSG_TO                              = " to ";
         private string MSG_CHANGED                         = "Changed ";
         private string MSG_SUCCESS                         = " Successfully Performed";
         private string MSG_FAILURE                         = " Failed to Perform";
        /// <summary>
        /// Menu texts double as lookup keys: EnableOrDisableMenuStripStartStop and
        /// itemStartStop_Click compare item Text against these fields. The value used when an item
        /// is created must therefore equal the one compared later.
        /// </summary>
        private string MENU_ITEM_NEW                        = "New";
        private string MENU_ITEM_STOP                       = "Stop";
        private string MENU_ITEM_START                      = "Start";
        private string MENU_ITEM_REFRESH                    = "Refresh";
        private string MENU_ITEM_SET_CREDENTIALS            = "Set/Change Credentials";
        private string MENU_ITEM_SEND_KEYS                  = "Send Keys";
        /// <summary>
        /// The *_KEY values become item Names, matched by EnableDisableConnectionMenu through Find
        /// independently of the displayed text.
        /// </summary>
        private string MENU_ITEM_SEND_KEYS_KEY              = "SendKeys";
        private string MENU_ITEM_SEND_CTRL_ALT_DEL          = "Send Ctrl-Alt-Del";
        private string MENU_ITEM_SEND_CTRL_ALT_DEL_KEY      = "SendCtrlAltDel";
        private string MENU_ITEM_SEND_CTRL                  = "Send Ctrl";
        private string MENU_ITEM_SEND_CTRL_KEY              = "SendCtrlKey";
        private string MENU_ITEM_SEND_ALT                   = "Send Alt";
        private string MENU_ITEM_SEND_ALT_KEY               = "SendAlt";
        private string MENU_ITEM_SCALE                      = "Scale";
        private string MENU_ITEM_ABOUT_KVM                  = "About KVM...";
        private string MENU_ITEM_CONNECTION_DATA            = "Connection Data...";
        private string STATUS_DISCONNECTED                  = "Disconnected";
        private string STATUS_CONNECTING                    = "Try Connecting... ";
        private string STATUS_CONNECTED                     = "Connected to ";
        /// <summary>
        /// The constructor argument replaces this initializer; it is handed on to every
        /// KVMConsoleForm opened from this window.
        /// </summary>
        private string shelptype                            = "0";

        #region EVENT HANDLERS
        /// <summary>
        /// The RemoteSessionForm Load Event Handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void RemoteSessionForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The Viewer Control Resize event that ensures the screen
        /// is maximized correctly inside the client window space.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Only a connected session has a live screen stream whose updates are worth pausing;
            // in other states the viewer is left alone.
            if(_lastState == KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
            {                
                if(WindowState == FormWindowState.Minimized)
                {
                    // While minimized the viewer stops applying display updates.
                    _viewerPanel.DisplayUpdatesEnabled = false;
                }
                else
                {
                    // Any non-minimized size, including restoring from the task bar, turns display
                    // updates back on.
                    _viewerPanel.DisplayUpdatesEnabled = true;
                }
            }
        }

        /// <summary>
        /// Changes the State of the Wireless Menu.
        /// </summary>
        private delegate void changeWirelessEnableState_D(bool enable);
        /// <summary>
        /// Changes the State of the Wireless Menu.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> menu enabled.</param>
        private void changeWirelessEnableState(bool enable)
        {
            // If this is from a different thread...
            if (this.InvokeRequired)
            {
                // Re-posts the same call on the UI thread. BeginInvoke returns at once, so a
                // caller on another thread does not wait for the menu to change.
                changeWirelessEnableState_D d = new changeWirelessEnableState_D(changeWirelessEnableState);
                this.BeginInvoke(d, new object[] { enable });
            }
            else
            {
                // The tooltip is set on every call, whether enabling or disabling, and its
                // language follows the current thread's UI culture.
                toolStripMenuItemWireless.Enabled = enable;
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    toolStripMenuItemWireless.ToolTipText = "无线运行";
                }
                else
                {
                    toolStripMenuItemWireless.ToolTipText = "Wireless Running";
                }
                // AutoToolTip lets the item show the tooltip text just assigned.
                toolStripMenuItemWireless.AutoToolTip = true;
            }
        }

        /// <summary>
        /// Handles the Wireless state event.
        /// </summary>
        /// <param name="state">The wireless state.</param>
        private void RemoteSessionForm_OnStateChanged(WirelessControl.WirelessControlState state)
        {
            // Only connected and ended change the menu. The information box appears on every
            // connected notification, so repeated notifications show it repeatedly.
            if (state == WirelessControl.WirelessControlState.Connected)
            {
                changeWirelessEnableState(true);
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    MessageBox.Show("无线会议提供的，如果你想改变无线设置 \n 点击无线菜单。", "无线会议提供", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("Wireless session available, if you would like to change wireless settings\nclick on the Wireless menu", "Wireless session available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (state == WirelessControl.WirelessControlState.Ended)
            {
                // An ended wireless session disables the menu again; other states leave it as it
                // is.
                changeWirelessEnableState(false);
            }
            //Otherwise we do nothing. No point in letting the user re-enable it if it's not possible.
        }

        /// <summary>
        /// Handles the change of the mouse state.
        /// </summary>
        /// <param name="state">The state.</param>
        private delegate void changeMouse_D(Cursor state);
        /// <summary>
        /// Handles the change of the mouse state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void changeMouse(Cursor state)
        {
            // If this is from a different thread...
            if (this.InvokeRequired)
            {
                // Cursor changes are re-posted like the other UI helpers. ChangedState calls this
                // while already on the UI thread, so there the assignment runs directly.
                changeMouse_D d = new changeMouse_D(changeMouse);
                this.BeginInvoke(d, new object[] { state });
            }
            else
            {
                this.Cursor = state;
            }
        }

        /// <summary>
        /// Handles the OnShown event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RemoteSessionForm_Shown(object sender, EventArgs e)
        {
            // Shown is raised on the first display of the form, so opening the window starts the
            // connection without a click.
            Start();
        }
        #endregion

        #region KVMLib
        /// <summary>
        /// Initializes the KVMLib and sets it to the ready state.
        /// </summary>
        private void InitializeKVMLib()
        {
            // KVMInit receives the root certificate, the personal certificate and its password
            // from the shared Configuration. A return of 0 means success; anything else is treated
            // as fatal.
            int ret = KVMLibSDK.KVMInit(Configuration.GetInstance().Certificate.RootCertificate, Configuration.GetInstance().Certificate.PersonalCertificate, Configuration.GetInstance().Certificate.PersonalCertificatePwd);
            if (0 == ret)
            {
                // Enters the ready state so the menus show the disconnected layout. _lastState is
                // already ready here, so no message is shown.
                ChangedState(KVM_VIEWER_STATES.KVM_VIEWER_READY, 0, string.Empty);
            }
            else
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    // Thrown from inside the constructor, this stops the form from being created.
                    // The message names the runtime installer expected in the application folder.
                    throw new Exception("无法初始化 KVMLib 库文件，需要安装补丁：" + Application.StartupPath + "\\vcredist_x86.exe");
                }
                else
                {
                    throw new Exception("Could not initialize the KVMLib,Need to install the patch:" + Application.StartupPath + "\\vcredist_x86.exe");
                }
            } 
        }
        #endregion

        #region Viewer Control
        /// <summary>
        /// Initializes the VNC Viewer.
        /// </summary>
        private void InitializeVNCControl()
        {
            // create a new viewer panel to host and control the VNC viewer.
            _viewerPanel = new VNCViewerControl();

            // add the event handlers for the connection in the panel.
            _viewerPanel.ViewerEvents.OnServerInitCallback    += new VNCViewerServerInitCallbackHandler    (this.ServerInitHandler);
            // The status, server-init and resize handlers check InvokeRequired and re-post
            // themselves to the UI thread. The credentials handler touches no controls and only
            // fills its out values.
            _viewerPanel.ViewerEvents.OnStatusCallback        += new VNCViewerStatusCallbackHandler        (this.ViewerEvents_OnStatusCallback);
            _viewerPanel.ViewerEvents.OnCredentialsCallback   += new VNCViewerCredentialsCallbackHandler   (this.CredentialsHandler);
            _viewerPanel.ViewerEvents.OnDesktopResizeCallback += new VNCViewerDesktopResizeCallbackHandler (this.ViewerEvents_OnDesktopResizeCallback);

            // Set Default Viewer Panel Properties
            _viewerPanel.Dock = DockStyle.Fill;
            // Dock is Fill at this point; itemScaling_Click later switches between Fill and None
            // depending on the Scale item.
            _viewerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                                  AnchorStyles.Left | AnchorStyles.Right;
            _viewerPanel.AutoSize = false; //Needed to approx area of the screen 
            _viewerPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;  

            // Initial state before any connection attempt; the ready transition in
            // InitializeKVMLib relies on it.
            _lastState       = KVM_VIEWER_STATES.KVM_VIEWER_READY;

            // Hosting the viewer in panelRemote lets ChangedState, Start and Stop hide or show the
            // remote screen through that panel's Visible flag.
            panelRemote.Controls.Add(_viewerPanel);
        }

        /// <summary>
        /// Delegate to the OnServerInit Event; sent when viewer is connected to host.
        /// </summary>
        private delegate void ServerInitHandler_D (IVNCViewerEvents sender, Size desktopSize, string desktopName, VNCPixelFormat serverNativePixelFormat);
        /// <summary>
        /// OnServerInit Method triggered when host is found and init has been done.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="desktopSize">Size of the desktop.</param>
        /// <param name="desktopName">Name of the desktop.</param>
        /// <param name="serverNativePixelFormat">The server native pixel format.</param>
        private void ServerInitHandler(IVNCViewerEvents sender, Size desktopSize, string desktopName, VNCPixelFormat serverNativePixelFormat)
        {
            // Server init may be reported on a viewer thread. The call is re-posted with the same
            // four arguments; of these only the fact of the call is used.
            if (this.InvokeRequired)
            {
                ServerInitHandler_D d = new ServerInitHandler_D(ServerInitHandler);
                this.BeginInvoke(d, new object[] { sender, desktopSize,desktopName,serverNativePixelFormat});
            }
            else
            {              
                // Server initialization is the point where the session counts as connected.
                // ChangedState then enables the session menus, sets the title and starts wireless
                // control.
                ChangedState(KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED, 0, string.Empty);               
            }
        }

        /// <summary>
        /// Does the Credentials Event Handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="usernameRequired">if set to <c>true</c> [username required].</param>
        /// <param name="username">The username.</param>
        /// <param name="passwordRequired">if set to <c>true</c> [password required].</param>
        /// <param name="password">The password.</param>
        private void CredentialsHandler(IVNCViewerEvents sender, bool usernameRequired, out string username, bool passwordRequired, out string password)
        {
            // The username handed to the viewer is always empty, because both branches of the
            // conditional yield string.Empty.
            username = usernameRequired ? string.Empty : string.Empty;
            // When the server asks for a password, the RFB password from the shared configuration
            // is returned; otherwise an empty string.
            password = passwordRequired ? Configuration.GetInstance().Basic.RFBPassword : string.Empty;
        }

        /// <summary>
        /// Remote screen resolution changed.
        /// </summary>
        private delegate void onDesktopResizeCallback_D(EldaLio.VNCViewerSDK.IVNCViewerEvents sender, System.Drawing.Size size);
        /// <summary>
        /// OnDesktopResizeCallback Method triggered when VNC Viewer detects a change in amt resolution.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="size">The size.</param>
        private void ViewerEvents_OnDesktopResizeCallback(EldaLio.VNCViewerSDK.IVNCViewerEvents sender, System.Drawing.Size size)
        {
            // If this is from a different thread...
            if (this.InvokeRequired)
            {
                onDesktopResizeCallback_D d = new onDesktopResizeCallback_D(ViewerEvents_OnDesktopResizeCallback);
                // Re-posts the resize with the same sender and size on the UI thread.
                this.BeginInvoke(d, new object[] { sender, size });
            }
            else
            {
                // The viewer control takes the remote desktop's pixel size. For example, a host
                // switching to 1280x1024 makes the control 1280x1024, which the unscaled,
                // scrolling mode then shows in full.
                _viewerPanel.Size = size;
            }
        }

        /// <summary>
        /// Delegate to the ViewerEvents_OnStatusCallback Event.
        /// </summary>
        private delegate void ViewerEvents_OnStatusCallback_D(EldaLio.VNCViewerSDK.IVNCViewerEvents sender, EldaLio.VNCViewerSDK.VNCViewerStatus  status    , string closeReason);
        /// <summary>
        /// ViewerEvents_OnStatusCallback Method triggered when VNC Viewer is connected
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="status">The status.</param>
        /// <param name="closeReason">The close reason.</param>
        private void ViewerEvents_OnStatusCallback(EldaLio.VNCViewerSDK.IVNCViewerEvents sender, EldaLio.VNCViewerSDK.VNCViewerStatus status, string closeReason)
        {
            // If this is from a different thread...
            if (this.InvokeRequired)
            {
                ViewerEvents_OnStatusCallback_D d = new ViewerEvents_OnStatusCallback_D(ViewerEvents_OnStatusCallback);
                // Re-posts the status with its close reason on the UI thread.
                this.BeginInvoke(d, new object[] { sender, status, closeReason });
            }
            else
            {
                // Every status callback is treated as the end of the session: the viewer
                // disconnects and, in redirection mode, the library's local port is closed. Stop
                // runs before ChangedState, and Stop leaves _lastState alone, so ChangedState
                // still sees connecting or connected when it chooses the error or warning box.
                Stop();
                // Of the arguments passed on, only closeReason reaches the user, as a reason line
                // in the message box.
                ChangedState(KVM_VIEWER_STATES.KVM_VIEWER_READY,status,closeReason);                
            }
        }

        /// <summary>
        /// Refreshes the screen.
        /// </summary>
        public void RefreshScreen()
        {
            // Asks the viewer to redraw the remote screen; the Refresh menu item calls this.
            _viewerPanel.RefreshScreen();
        }

        /// <summary>
        /// Starts the connection to the host amt board.
        /// </summary>               
        public void Start()
        {
            // Moves the system cursor over the form before connecting; see PositionMouseOnPanel
            // for the arithmetic.
            PositionMouseOnPanel();
            // The remote panel stays hidden until ChangedState reaches connected or falls back to
            // ready.
            panelRemote.Visible = false;
            // Re-applies the colour level stored in Configuration to the viewer and the menu check
            // marks, so each connection starts with the saved level.
            ReinitMenus();
            // A non-zero result comes only from KVMStart in redirection mode. In that case
            // StartViewer returned before entering the connecting state.
            if (0 != StartViewer())
            {
                // The Start path shows its own error box here, because ChangedState shows none for
                // this case.
                MessageBox.Show(TXT_MSGBOX_ERROR_CONNECT, CAPTION_MSGBOX_ERROR_CONNECT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // With _lastState still ready, this ready transition resets the menus without a
                // second message box and without offering to reconnect.
                ChangedState(KVM_VIEWER_STATES.KVM_VIEWER_READY, 0, string.Empty);
            }
        }

        /// <summary>
        /// Moves the mouse over the remote KVM session screen.
        /// </summary>
        private void PositionMouseOnPanel()
        {
            // Screen coordinates of the form's centre using integer halves. A form at Left 100,
            // Top 50 sized 800x600 puts the cursor at (500, 350).
            int xCoordinate = this.Left + this.Width / 2;
            int yCoordinate = this.Top + this.Height / 2;
            Cursor.Position = new Point(xCoordinate, yCoordinate);
        }

        /// <summary>
        /// Starts the viewer.
        /// </summary>
        /// <returns>Integer containing the error code if any. 0 means no errors.</returns>
        private int StartViewer()
        {
            int ret = 0;
            // Certificates are handed to the library on every start, so each connection uses the
            // current configuration values rather than those given to KVMInit.
            KVMLibSDK.KVMSetCertificates(Configuration.GetInstance().Certificate.RootCertificate, Configuration.GetInstance().Certificate.PersonalCertificate, Configuration.GetInstance().Certificate.PersonalCertificatePwd);

            // Redirection mode connects the viewer to a local port opened by KVMLib; default mode
            // connects it straight to the AMT host.
            if (Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION == Configuration.GetInstance().Basic.PortMode)
            {
                // KVMStart fills portNumber with the local port the library listens on.
                ushort portNumber = 0;
                //If bypassing intelamt.exe use classes to connect directly.
                ret = KVMLibSDK.KVMStart(ref portNumber);
                if (0 != ret)
                {
                    // Returning here skips the connecting state, which is what lets Start show a
                    // single error box.
                    return ret;
                }
                _viewerPanel.Connect(IPAddress.Loopback.ToString() + ":" + portNumber);
            }
            else
            {
                if (Configuration.KVM_PORT_MODE.KVM_PORT_MODE_DEFAULT == Configuration.GetInstance().Basic.PortMode)
                {
                    //Use CIRA port 
                    if(Configuration.GetInstance().Basic.CIRAEnable)
                    {
                        // With CIRA enabled, the viewer is told to reach the host through a SOCKS
                        // proxy whose address comes from the proxy settings.
                        _viewerPanel.SetParameter("ProxyServer", Configuration.GetInstance().Proxy.FullProxyNameSocks);
                        _viewerPanel.SetParameter("ProxyType", "socks");
                    }
                    // Connect receives the configured AMT host name unchanged, reached through the
                    // proxy when CIRA is on.
                    _viewerPanel.Connect(Configuration.GetInstance().Basic.AmtHost);
                }
            }

            // Connecting is entered on every path that did not return early, before the viewer has
            // reported anything. ServerInitHandler or a status callback later moves the state on.
            ChangedState(KVM_VIEWER_STATES.KVM_VIEWER_CONNECTING,0,string.Empty);

            // Always 0 at this point, since a failing KVMStart already returned its own code.
            return ret;
        }

        /// <summary>
        /// Reinits the menus.
        /// </summary>
        private void ReinitMenus()
        {
            // Wraps the configured colour level to get its display string, which
            // InitializeMenuStrip also used as that level's item Name.
            EnumObject<Configuration.COLOR_LEVEL> colorLevel = new EnumObject<Configuration.COLOR_LEVEL>(Configuration.GetInstance().RFB.ColorLevel);
            // Find searches nested drop-downs, so it reaches the item inside the colour level
            // submenu.
            ToolStripItem[] item = this.optionsToolStripMenuItem.DropDownItems.Find(colorLevel.ToString(), true);
            // Exactly one match is required; no match or several leave the menu and the viewer
            // format unchanged.
            if (item.Length == 1)
                setColorLevel(item[0]);
        }

        /// <summary>
        /// Stops the connection to the host amt board.
        /// </summary>
        public void Stop()
        {
            // Stop hides the remote screen and disconnects but leaves _lastState untouched; only
            // ChangedState changes the state.
            panelRemote.Visible = false;
            StopViewer();
        }

        /// <summary>
        /// Stops the viewer.
        /// </summary>
        /// <returns>Integer containing the error code if any. 0 means no errors.</returns>
        private int StopViewer()
        {
            int ret = 0;
            // The viewer is disconnected in every port mode.
            _viewerPanel.Disconnect();

            if (Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION == Configuration.GetInstance().Basic.PortMode)
            {
                // The library is stopped only in redirection mode, the same mode in which
                // StartViewer called KVMStart.
                ret = KVMLibSDK.KVMStop();
            }

            // Stop ignores this code.
            return ret;
        }

        /// <summary>
        /// Changes the state.
        /// </summary>
        /// <param name="new_state">The new state.</param>
        private delegate void ChangedState_D(Configuration.KVM_VIEWER_STATES new_state, VNCViewerStatus status, string closeReason);
        /// <summary>
        /// Changes the state.
        /// </summary>
        /// <param name="new_state">The new state.</param>
        private void ChangedState(Configuration.KVM_VIEWER_STATES new_state, VNCViewerStatus status, string closeReason)
        {
            // If this is from a different thread...
            if (this.InvokeRequired)
            {
                ChangedState_D d = new ChangedState_D(ChangedState);
                // Posted calls run one after another on the UI thread, so state changes coming
                // from callbacks are applied in the order they were posted.
                this.BeginInvoke(d, new object[] { new_state,status,closeReason });
            }
            else
            {
                // Each case sets cursor, menu enablement, title and remote panel visibility for
                // its state. The previous state in _lastState decides which messages the ready
                // case shows.
                switch (new_state)
                {
                    case KVM_VIEWER_STATES.KVM_VIEWER_READY:
                        // Clears any wait cursor left by the connecting state.
                        changeMouse(Cursors.Default);
                        string reason = "";
                        if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                        {
                            // The reason line is added only for a non-null, non-empty closeReason;
                            // a reason of "timeout" adds a new line reading the localized word for
                            // reason followed by timeout.
                            reason = ((null == closeReason) || (closeReason == string.Empty)) ? string.Empty : "\n 原因： " + closeReason;
                        }
                        else
                        {
                            reason = ((null == closeReason) || (closeReason == string.Empty)) ? string.Empty : "\nReason: " + closeReason;
                        }
                        // Leaving connecting means the attempt failed and gets the error box.
                        // Leaving connected means a live session ended and gets the warning box.
                        // Coming from ready, as in the initial call, nothing is shown.
                        if (_lastState == KVM_VIEWER_STATES.KVM_VIEWER_CONNECTING)
                        {
                            MessageBox.Show(TXT_MSGBOX_ERROR_CONNECT + reason, CAPTION_MSGBOX_ERROR_CONNECT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (_lastState == KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
                        {
                            MessageBox.Show(TXT_MSGBOX_WARNING_CONNECT + reason, CAPTION_MSGBOX_WARNING_CONNECT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        // Menus and toolbar are re-enabled after the connecting state disabled
                        // them, while the session-only items are switched off.
                        menuStripRemoteSession.Enabled = true;
                        toolStripPicturesMenu.Enabled = true;
                        EnableDisableConnectionMenu(false);
                        EnableOrDisableMenuStripStartStop(false);
                        // The title becomes the localized disconnected text, dropping the host
                        // name shown while connecting or connected.
                        this.Text = STATUS_DISCONNECTED;
                        // The panel is shown again, now without a session, after being hidden
                        // during connecting.
                        panelRemote.Visible = true;
                        // When credentials exist, wireless control is asked to stop on every ready
                        // transition.
                        if (isCredentialsSet())
                            WirelessControl.GetInstance().BeginStop(null);
                        // if the connection was closed by the host machine due to a server error - auto restart
                        if (!_connectionClosedByUser && _lastState == Configuration.KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
                        {
                            // Reconnection is offered only when a connected session ended without
                            // the user stopping it. A failed connecting attempt does not offer it.
                            if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                            {
                                if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("你是否想尝试重新连接？", "尝试重新连接", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                                {
                                    // BeginInvoke defers the restart until this ChangedState call
                                    // has finished and stored ready in _lastState. The restarted
                                    // attempt therefore begins from the ready state, and the start
                                    // handler clears the user-stop flag.
                                    this.BeginInvoke(new EventHandler(toolStripButtonStart_Click), new object[] { null, null });
                                }
                            }
                            else
                            {
                                if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show("Do you wish to attemp to reconnect?", "Try to reconnect", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
                                {
                                    this.BeginInvoke(new EventHandler(toolStripButtonStart_Click), new object[] { null, null });
                                }
                            }
                        }                        
                        break;
                    case KVM_VIEWER_STATES.KVM_VIEWER_CONNECTING:
                        // The wait cursor and the disabled menu and toolbar remain until the next
                        // ready or connected transition.
                        changeMouse(Cursors.WaitCursor);
                        menuStripRemoteSession.Enabled = false;
                        toolStripPicturesMenu.Enabled = false;
                        // The title shows the configured host even in redirection mode, where the
                        // viewer itself connects to the loopback port.
                        this.Text = STATUS_CONNECTING + Configuration.GetInstance().Basic.AmtHost;
                        panelRemote.Visible = false;
                        break;
                    case KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED:
                        changeMouse(Cursors.Default);
                        menuStripRemoteSession.Enabled = true;
                        toolStripPicturesMenu.Enabled = true;
                        // Enables the key-sending items in the Options menu.
                        EnableDisableConnectionMenu(true);
                        // Disables Start and New, enables Stop, and re-checks and applies Scale so
                        // every new session starts scaled.
                        EnableOrDisableMenuStripStartStop(true);
                        this.Text = STATUS_CONNECTED + Configuration.GetInstance().Basic.AmtHost;
                        panelRemote.Visible = true;
                        // Wireless control is started only for connected sessions with
                        // credentials; the ready case stops it again.
                        if (isCredentialsSet())
                        {
                            WirelessControl.GetInstance().BeginStart(null);
                        }
                        break;
                }

                // Stored last so every case above can still compare against the previous state.
                _lastState = new_state;
            }
        }

        /// <summary>
        /// Enables or disables the disable connection menu.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableDisableConnectionMenu(bool enable)
        {
            ToolStripItem[] item;
            // Items are found by Name (the *_KEY values) across nested menus; each lookup acts
            // only when exactly one item matches.
            item = optionsToolStripMenuItem.DropDownItems.Find(MENU_ITEM_SEND_ALT_KEY, true);
            if (item.Length == 1)
            {
                item[0].Enabled = enable;
            }
            item = optionsToolStripMenuItem.DropDownItems.Find(MENU_ITEM_SEND_CTRL_KEY, true);
            if (item.Length == 1)
            {
                item[0].Enabled = enable;
            }
            item = optionsToolStripMenuItem.DropDownItems.Find(MENU_ITEM_SEND_CTRL_ALT_DEL_KEY, true);
            if (item.Length == 1)
            {
                item[0].Enabled = enable;
            }
            // The Send Keys parent is switched as well, so its submenu cannot be opened while
            // disconnected.
            item = optionsToolStripMenuItem.DropDownItems.Find(MENU_ITEM_SEND_KEYS_KEY, true);
            if (item.Length == 1)
            {
                item[0].Enabled = enable;
            }
        }

        /// <summary>
        /// Determines whether username or password has been set.
        /// </summary>        
        private bool isCredentialsSet()
        {
            // Windows authentication counts as credentials on its own; otherwise username and
            // password must both be non-empty. A set username with an empty password and Windows
            // authentication off gives false; both empty with Windows authentication on gives
            // true.
            if ((Configuration.GetInstance().Basic.AmtUsername == string.Empty ||
                Configuration.GetInstance().Basic.AmtPassword == string.Empty) && !Configuration.GetInstance().Basic.WindowsAuthentication)
                return false;
            else return true;
        }

        /// <summary>
        /// Enables the or disable menu strip start stop.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableOrDisableMenuStripStartStop(bool enable)
        {
            // Items are matched by displayed Text against the localized fields. Changing an item's
            // text without changing the matching field drops it into the final else branch.
            foreach (ToolStripItem item in this.connectionToolStripMenuItem.DropDownItems)
            {
                ToolStripMenuItem toolStripItem = item as ToolStripMenuItem;
                // Separators are not ToolStripMenuItems and are skipped.
                if (toolStripItem == null)
                {
                    continue;
                }
                // Start and New are the inverse of Stop: they are available only while
                // disconnected.
                if ((toolStripItem.Text == MENU_ITEM_START) || (toolStripItem.Text == MENU_ITEM_NEW))
                        toolStripItem.Enabled = !enable;
                else if (toolStripItem.Text == MENU_ITEM_STOP)
                        toolStripItem.Enabled = enable;
                else if (("Full Screen" == toolStripItem.Text) || (toolStripItem.Text == MENU_ITEM_SET_CREDENTIALS))
                        continue;
                else if(toolStripItem.Text == MENU_ITEM_SCALE && enable)
                {
                        // On connect the Scale item is forced on and applied through the same
                        // handler the menu uses. When disconnecting, Scale falls through to the
                        // final else and is disabled.
                        toolStripItem.Checked = true;
                        itemScaling_Click(toolStripItem, null);
                        toolStripItem.Enabled = enable;
                }
                else toolStripItem.Enabled = enable;
            }
            // The toolbar buttons follow the same rule as the Start, New and Stop menu items.
            toolStripButtonStart.Enabled = !enable;
            toolStripButtonNew.Enabled   = !enable;
            toolStripButtonStop.Enabled  = enable;

            foreach (ToolStripItem item in this.informationToolStripMenuItem.DropDownItems)
            {
                ToolStripMenuItem toolStripItem = item as ToolStripMenuItem;
                if (toolStripItem == null)
                {
                    continue;
                }
                // Only Connection Data depends on the session; About stays enabled in every state.
                if (toolStripItem.Text == MENU_ITEM_CONNECTION_DATA)
                {
                    toolStripItem.Enabled = enable;  
                }
            }
        }
        #endregion

        #region MenuStrip

        #region Initialize
        /// <summary>
        /// Initializes the menu strip.
        /// </summary>
        private void InitializeMenuStrip()
        {
            // The culture is checked once; every text field is replaced before any item below is
            // created from it.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                CAPTION_MSGBOX_ERROR_CONNECT = "连接错误";
                TXT_MSGBOX_ERROR_CONNECT = "无法连接到远程 AMT 计算机";
                CAPTION_MSGBOX_WARNING_CONNECT = "连接停止";
                TXT_MSGBOX_WARNING_CONNECT = "停止连接到远程 AMT 计算机";
                TXT_MSGBOX_WARNING_ON_RCO = "注意这些命令可能会导致数据丢失 \n 您确定要继续应用吗？";
                CAPTION_MSGBOX_RCO = "远程控制";
                TXT_MSGBOX_CREDENTIALS_NEEDED = "你必须设置 Intel(r) AMT 信任证书才能继续执行，\n你要继续吗？";
                CAPTION_MSGBOX_CREDENTIALS_NEEDED = "所需的信任证书";
                MSG_TO = " 至 ";
                MSG_CHANGED = "改变 ";
                MSG_SUCCESS = " 执行成功";
                MSG_FAILURE = " 执行失败";
                MENU_ITEM_NEW = "新建";
                MENU_ITEM_STOP = "停止";
                MENU_ITEM_START = "启动";
                MENU_ITEM_REFRESH = "刷新";
                MENU_ITEM_SET_CREDENTIALS = "设置/修改 信任证书";
                MENU_ITEM_SEND_KEYS = "使用快捷键";
                MENU_ITEM_SEND_KEYS_KEY = "使用快捷键";
                MENU_ITEM_SEND_CTRL_ALT_DEL = "使用 Ctrl-Alt-Del";
                MENU_ITEM_SEND_CTRL_ALT_DEL_KEY = "使用CtrlAltDel";
                MENU_ITEM_SEND_CTRL = "使用 Ctrl";
                MENU_ITEM_SEND_CTRL_KEY = "使用CtrlKey";
                MENU_ITEM_SEND_ALT = "使用 Alt";
                MENU_ITEM_SEND_ALT_KEY = "使用 Alt";
                MENU_ITEM_SCALE = "级别";
                MENU_ITEM_ABOUT_KVM = "关于 KVM...";
                MENU_ITEM_CONNECTION_DATA = "连接数据...";
                STATUS_DISCONNECTED = "断开连接";
                STATUS_CONNECTING = "继续连接... ";
                STATUS_CONNECTED = "连接到 ";
            }
            //
            // Connection
            //
            string newMenuItemConnectionText = MENU_ITEM_NEW;
            // New opens the console dialog through itemNew_Click.
            ToolStripMenuItem newMenuItemConnection = new ToolStripMenuItem(newMenuItemConnectionText);
            newMenuItemConnection.Click += new EventHandler(itemNew_Click);
            this.connectionToolStripMenuItem.DropDownItems.Add(newMenuItemConnection);

            string stopMenuItemConnectionText = MENU_ITEM_STOP;
            ToolStripMenuItem stopMenuItemConnection = new ToolStripMenuItem(stopMenuItemConnectionText);
            // Stop and Start share one handler, which tells them apart by their Text.
            stopMenuItemConnection.Click += new EventHandler(itemStartStop_Click);
            this.connectionToolStripMenuItem.DropDownItems.Add(stopMenuItemConnection);

            string startMenuItemConnectionText = MENU_ITEM_START;
            ToolStripMenuItem startMenuItemConnection = new ToolStripMenuItem(startMenuItemConnectionText);
            startMenuItemConnection.Click += new EventHandler(itemStartStop_Click);
            this.connectionToolStripMenuItem.DropDownItems.Add(startMenuItemConnection);

            string refreshMenuItemConnectionText = MENU_ITEM_REFRESH;
            // Refresh falls into the generic branch of EnableOrDisableMenuStripStartStop, so it is
            // enabled only while connected.
            ToolStripMenuItem refreshMenuItemConnection = new ToolStripMenuItem(refreshMenuItemConnectionText);
            refreshMenuItemConnection.Click += new EventHandler(itemRefresh_Click);            
            this.connectionToolStripMenuItem.DropDownItems.Add(refreshMenuItemConnection);

            string setCredentialsMenuItemConnectionText = MENU_ITEM_SET_CREDENTIALS;
            ToolStripMenuItem setCredentialsMenuItemConnection = new ToolStripMenuItem(setCredentialsMenuItemConnectionText);
            // Set/Change Credentials is skipped by EnableOrDisableMenuStripStartStop and stays
            // usable in every state.
            setCredentialsMenuItemConnection.Click += new EventHandler(itemSetCredentials_Click);
            this.connectionToolStripMenuItem.DropDownItems.Add(setCredentialsMenuItemConnection);
            
            // Separates the session actions from the view options.
            this.connectionToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());

            string scaleMenuItemConnectionText = MENU_ITEM_SCALE;
            ToolStripMenuItem scaleMenuItemConnection = new ToolStripMenuItem(scaleMenuItemConnectionText);
            scaleMenuItemConnection.Click            += new EventHandler(this.itemScaling_Click);
            // Setting Checked to false after CheckState leaves the item unchecked. CheckOnClick
            // makes the menu flip the mark before itemScaling_Click reads it.
            scaleMenuItemConnection.CheckState        = System.Windows.Forms.CheckState.Checked;
            scaleMenuItemConnection.Checked           = false;
            scaleMenuItemConnection.CheckOnClick      = true;
            this.connectionToolStripMenuItem.DropDownItems.Add(scaleMenuItemConnection);

            // Full Screen keeps a fixed English text, which is why
            // EnableOrDisableMenuStripStartStop compares it against a literal.
            string fullScreenMenuItemConnectionText   = "Full Screen";
            ToolStripMenuItem fullScreenMenuItemConnection = new ToolStripMenuItem(fullScreenMenuItemConnectionText);
            fullScreenMenuItemConnection.CheckState   = System.Windows.Forms.CheckState.Checked;
            fullScreenMenuItemConnection.Name         = MENU_ITEM_NAME_FULL_SCREEN;
            fullScreenMenuItemConnection.Checked      = false;
            // No CheckOnClick here: itemFullScreen_Click flips Checked itself, which lets the
            // toolbar button reuse the handler.
            fullScreenMenuItemConnection.Click           += new EventHandler(this.itemFullScreen_Click);
            this.connectionToolStripMenuItem.DropDownItems.Add(fullScreenMenuItemConnection);

            //
            // Options
            //
            string colorLevelMenuItemOptionText = EnumObject<Configuration.COLOR_LEVEL>.GetEnumName();
            // Submenu captioned with the enum's display name, holding one item per COLOR_LEVEL
            // value.
            ToolStripMenuItem colorLevelMenuItemOption = new ToolStripMenuItem(colorLevelMenuItemOptionText);
            this.optionsToolStripMenuItem.DropDownItems.Add(colorLevelMenuItemOption);
            foreach (object item in EnumObject<Configuration.COLOR_LEVEL>.Enumerate())
            {
                ToolStripMenuItem menuItemOption;
                // The wrapper's string is used as both Text and Name. setColorLevel parses the
                // Text back to the enum and ReinitMenus finds the item by Name, so both must equal
                // this string.
                EnumObject<Configuration.COLOR_LEVEL> radioButton = new EnumObject<Configuration.COLOR_LEVEL>((Configuration.COLOR_LEVEL)item);
                menuItemOption            = new ToolStripMenuItem(radioButton.ToString());
                menuItemOption.Click     += new EventHandler(handleColorLevel);
                // Only the level currently stored in configuration starts checked.
                if (Configuration.GetInstance().RFB.ColorLevel == ((Configuration.COLOR_LEVEL)item))
                {
                    menuItemOption.CheckState = CheckState.Checked;
                    menuItemOption.Checked    = true;
                }
                menuItemOption.Name  = radioButton.ToString();
                colorLevelMenuItemOption.DropDownItems.Add(menuItemOption);
            }
            ToolStripSeparator separator = new ToolStripSeparator();
            this.optionsToolStripMenuItem.DropDownItems.Add(separator);
            ToolStripMenuItem menuItemSendKeys = new ToolStripMenuItem(MENU_ITEM_SEND_KEYS);
            // The parent gets a Name so EnableDisableConnectionMenu can disable the whole submenu.
            menuItemSendKeys.Name = MENU_ITEM_SEND_KEYS_KEY;
            this.optionsToolStripMenuItem.DropDownItems.Add(menuItemSendKeys);

            string sendCTRLMenuItemOptionText = MENU_ITEM_SEND_CTRL;
            ToolStripMenuItem sendCTRLMenuItemOption = new ToolStripMenuItem(sendCTRLMenuItemOptionText);
            sendCTRLMenuItemOption.Name      = MENU_ITEM_SEND_CTRL_KEY;
            // Ctrl and Alt are latching toggles. CheckOnClick flips the mark first, then the
            // handler sends key down when checked and key up when cleared.
            sendCTRLMenuItemOption.Click    += new EventHandler(itemCrtl_Click);
            sendCTRLMenuItemOption.CheckState = System.Windows.Forms.CheckState.Checked;
            sendCTRLMenuItemOption.Checked    = false;
            sendCTRLMenuItemOption.CheckOnClick = true;
            menuItemSendKeys.DropDownItems.Add(sendCTRLMenuItemOption);

            string sendALTMenuItemOptionText = MENU_ITEM_SEND_ALT;
            ToolStripMenuItem sendALTMenuItemOption = new ToolStripMenuItem(sendALTMenuItemOptionText);
            sendALTMenuItemOption.Name       = MENU_ITEM_SEND_ALT_KEY;
            sendALTMenuItemOption.Click     += new EventHandler(itemAlt_Click);
            sendALTMenuItemOption.CheckState = System.Windows.Forms.CheckState.Checked;
            sendALTMenuItemOption.Checked    = false;
            sendALTMenuItemOption.CheckOnClick = true;
            menuItemSendKeys.DropDownItems.Add(sendALTMenuItemOption);

            string sendCtrlAltDelMenuItemOptionText = MENU_ITEM_SEND_CTRL_ALT_DEL;
            ToolStripMenuItem sendCtrlAltDelMenuItemOption = new ToolStripMenuItem(sendCtrlAltDelMenuItemOptionText);
            sendCtrlAltDelMenuItemOption.Name       = MENU_ITEM_SEND_CTRL_ALT_DEL_KEY;
            // Ctrl-Alt-Del is a one-shot action with no check mark.
            sendCtrlAltDelMenuItemOption.Click     += new EventHandler(itemCrtlAltDel_Click);
            menuItemSendKeys.DropDownItems.Add(sendCtrlAltDelMenuItemOption);

            ToolStripSeparator separator3 = new ToolStripSeparator();
            this.optionsToolStripMenuItem.DropDownItems.Add(separator3);

            string remoteControlMenuItemOptionText   = EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.GetEnumName();
            ToolStripMenuItem remoteControlMenuItemOption = new ToolStripMenuItem(remoteControlMenuItemOptionText);
            this.optionsToolStripMenuItem.DropDownItems.Add(remoteControlMenuItemOption);
            foreach (object item in EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.Enumerate())
            {
                ToolStripMenuItem menuItemOption;
                EnumObject<Configuration.REMOTE_CONTROL_OPERATION> radioButton = new EnumObject<Configuration.REMOTE_CONTROL_OPERATION>((Configuration.REMOTE_CONTROL_OPERATION)item);
                menuItemOption            = new ToolStripMenuItem(radioButton.ToString());
                menuItemOption.Name       = radioButton.ToString();
                // Each operation's item text is parsed back to the operation in
                // handleRemoteControl_Click.
                menuItemOption.Click     += new EventHandler(handleRemoteControl_Click);
                remoteControlMenuItemOption.DropDownItems.Add(menuItemOption);
                // A separator follows the power-up entry, setting it apart from the operations
                // listed after it in enum order.
                if (Configuration.REMOTE_CONTROL_OPERATION.REMOTE_CONTROL_OPERATION_POWER_UP == ((Configuration.REMOTE_CONTROL_OPERATION)item))
                {
                    ToolStripSeparator separator4 = new ToolStripSeparator();
                    remoteControlMenuItemOption.DropDownItems.Add(separator4);
                }
            }

            ToolStripSeparator separator2 = new ToolStripSeparator();
            this.optionsToolStripMenuItem.DropDownItems.Add(separator2);

            string changeDefaultScreenMenuItemOptionText = EnumObject<Configuration.VISIBLE_SCREEN>.GetEnumName();
            ToolStripMenuItem changeDefaultScreenMenuItemOption = new ToolStripMenuItem(changeDefaultScreenMenuItemOptionText);
            this.optionsToolStripMenuItem.DropDownItems.Add(changeDefaultScreenMenuItemOption);
            foreach (object item in EnumObject<Configuration.VISIBLE_SCREEN>.Enumerate())
            {
                ToolStripMenuItem menuItemOption;
                EnumObject<Configuration.VISIBLE_SCREEN> radioButton = new EnumObject<Configuration.VISIBLE_SCREEN>((Configuration.VISIBLE_SCREEN)item);
                menuItemOption            = new ToolStripMenuItem(radioButton.ToString());
                menuItemOption.Name       = radioButton.ToString();
                // No item starts checked. endInvokeVisibleScreen checks one only after a
                // successful change.
                menuItemOption.Click     += new EventHandler(handleVisibleScreen_Click);
                changeDefaultScreenMenuItemOption.DropDownItems.Add(menuItemOption);
            }

            //
            // Information
            //
            string aboutMenuItemInformationText = MENU_ITEM_ABOUT_KVM;
            ToolStripMenuItem aboutMenuItemInformation = new ToolStripMenuItem(aboutMenuItemInformationText);
            aboutMenuItemInformation.Click += new EventHandler(itemAboutKVM_Click);
            this.informationToolStripMenuItem.DropDownItems.Add(aboutMenuItemInformation);

            ToolStripSeparator separator5 = new ToolStripSeparator();
            this.informationToolStripMenuItem.DropDownItems.Add(separator5);

            string connectionDataMenuItemInformationText   = MENU_ITEM_CONNECTION_DATA;
            ToolStripMenuItem connectionDataMenuItemInformation = new ToolStripMenuItem(connectionDataMenuItemInformationText);
            // The ready transition during construction disables this item, and it is enabled only
            // while connected.
            connectionDataMenuItemInformation.Click    += new EventHandler(itemConnectionData_Click);
            this.informationToolStripMenuItem.DropDownItems.Add(connectionDataMenuItemInformation);

        }
        #endregion

        #region Menu Strip Site-event Handling
        /// <summary>
        /// Handles the visible screen_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void handleVisibleScreen_Click(object sender, EventArgs e)
        {
            // Without credentials the user is asked first. The || evaluates SignIn only after OK,
            // and either Cancel or a failed sign-in ends the click.
            if (isCredentialsSet() == false)
            {
                if (DialogResult.OK != MessageBox.Show(TXT_MSGBOX_CREDENTIALS_NEEDED,
                                                       CAPTION_MSGBOX_CREDENTIALS_NEEDED,
                                                       MessageBoxButtons.OKCancel,
                                                       MessageBoxIcon.Question) || false == SignIn())
                {
                    return;
                }                   
            }
            // sender.ToString() gives the item's Text, the enum display string set when the menu
            // was built.
            Configuration.VISIBLE_SCREEN screen = EnumObject<Configuration.VISIBLE_SCREEN>.GetEnumByName(sender.ToString());
            // Wrapping the WsmanOperation call in a delegate lets BeginInvoke run it on a
            // thread-pool thread without blocking the UI.
            WsmanOperation.InvokeChangeDefaultScreen_D asyncInvokeChangeDefaultScreen = new WsmanOperation.InvokeChangeDefaultScreen_D(WsmanOperation.InvokeChangeDefaultScreen);
            string message = string.Empty;
            ToolStripMenuItem toolStripItem = sender as ToolStripMenuItem;
            if (null != toolStripItem)
            {
                // The item is disabled so it cannot be clicked again before the callback
                // re-enables it.
                EnableDisableToolStripMenuItem(toolStripItem, false);
            }          
            // The state array carries the requested screen and the clicked item to
            // endInvokeVisibleScreen. The message local is not read again here; the operation's
            // message comes back through EndInvoke.
            asyncInvokeChangeDefaultScreen.BeginInvoke(screen, ref message, new AsyncCallback(endInvokeVisibleScreen), new object[] { screen, toolStripItem });           
        }

        /// <summary>
        /// Ends. Handles the visible screen_ click.
        /// </summary>
        private void endInvokeVisibleScreen(IAsyncResult result)
        {
            // Runs as the async completion callback, not on the UI thread; the state array from
            // the click handler holds the screen and the menu item.
            object[] paramtrs = (object[])result.AsyncState;
            Configuration.VISIBLE_SCREEN screen = (Configuration.VISIBLE_SCREEN)paramtrs[0];
            System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            // The original delegate is recovered from the AsyncResult because EndInvoke must be
            // called on the delegate that began the call.
            WsmanOperation.InvokeChangeDefaultScreen_D asyncInvokeChangeDefaultScreen = (WsmanOperation.InvokeChangeDefaultScreen_D)asyncResult.AsyncDelegate;
            string message = string.Empty;
            // EndInvoke returns the operation's result code, where 0 means success, and fills
            // message from the ref parameter.
            int invokeResult = asyncInvokeChangeDefaultScreen.EndInvoke(ref message, result);
            string captionInfo = EnumObject<Configuration.VISIBLE_SCREEN>.GetEnumName();
            // Picks the localized success or failure suffix from the result code.
            string successOrNot = (0 == invokeResult) ? MSG_SUCCESS : MSG_FAILURE;
            string text="";
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
            text = "更改 " + captionInfo + " 到 " + new EnumObject<Configuration.VISIBLE_SCREEN>(screen).ToString() + successOrNot;
            }
            else
            {
            text = "Changed " + captionInfo + " to " + new EnumObject<Configuration.VISIBLE_SCREEN>(screen).ToString() + successOrNot;
            }
            ToolStripMenuItem toolStripItem = paramtrs[1] as ToolStripMenuItem;
            if (null != toolStripItem)
            {
                // Re-enabled through the re-posting helper because this thread does not own the
                // control.
                EnableDisableToolStripMenuItem(toolStripItem, true);
                if (invokeResult == 0)
                {
                    // On success only the chosen screen item is checked, posted to the UI thread.
                    // On failure the previous check mark stays.
                    this.BeginInvoke((MethodInvoker)delegate { CheckOnlyOne(toolStripItem); });
                }
            }

            // A non-empty message is appended as a reason line.
            if (message != string.Empty)
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                text = text + "\n 原因：" + message;
                }
                else
                {
                text = text + "\nReason:" + message;
                }
            }

            // The icon reflects the result code: information for 0, warning otherwise.
            MessageBox.Show(text, captionInfo, MessageBoxButtons.OK, (0 == invokeResult) ? MessageBoxIcon.Information : MessageBoxIcon.Warning);            
        }

        /// <summary>
        /// Does the connection data_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemConnectionData_Click(object sender, EventArgs e)
        {
            string scaling;
            string lastUseEncoding;
            string requestedEncoding;
            // Reads the viewer's figures at click time and shows them in a modal dialog.
            getConnectionDataParameters(out scaling,
                                        out lastUseEncoding,
                                        out requestedEncoding);            
            new ConnectionDataForm(scaling, lastUseEncoding, requestedEncoding).ShowDialog();
        }

        /// <summary>
        /// Does the about kvm_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemAboutKVM_Click(object sender, EventArgs e)
        {
            new AboutBoxKVM().ShowDialog();
        }

        /// <summary>
        /// Developer has added option to set/change credentials on the fly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemSetCredentials_Click(object sender, EventArgs e)
        {
            // The result is not used here. On OK, SignIn also re-registers the wireless listener
            // and starts wireless control for a connected session.
            SignIn();            
        }
        
        /// <summary>
        /// Does the refresh_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshScreen();
        }

        /// <summary>
        /// Does the scaling_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemScaling_Click(object sender, EventArgs e)
        {
            // The frame is hidden while the dock style changes and shown again afterwards, the
            // same pattern the resize handlers use.
            panelCenterFrameRemote.Visible = false;
            // Also called from EnableOrDisableMenuStripStartStop with the item just checked and e
            // null; e is not used.
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                // Scaled: the viewer fills its panel without scrollbars.
                _viewerPanel.AutoScroll = false;
                _viewerPanel.Dock = DockStyle.Fill;
            }
            else
            {
                // Unscaled: the viewer keeps the size set from the remote desktop and scrolls.
                _viewerPanel.AutoScroll = true;
                _viewerPanel.Dock = DockStyle.None;
            }
            panelCenterFrameRemote.Visible = true;
        }

        /// <summary>
        /// Switches the alt send to remote screen.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemAlt_Click(object sender, EventArgs e)
        {
            // Reads the mark already flipped by CheckOnClick. A checked item keeps Alt held down
            // on the remote side until it is clicked again.
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                // Keys.Menu is the Windows key code for Alt, converted to the X key symbol that
                // the VNC protocol uses.
                _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyDown, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.Menu));
            }
            else
            {
                _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyUp, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.Menu));
            }
        }

        /// <summary>
        /// Switches the ctrl send to remote screen.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemCrtl_Click(object sender, EventArgs e)
        {
            // Same latching pattern as Alt, for the Ctrl key.
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyDown, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.ControlKey));
            }
            else
            {
                _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyUp, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.ControlKey));
            }
        }

        /// <summary>
        /// Sends Ctrl_Alt_Del to remote screen.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemCrtlAltDel_Click(object sender, EventArgs e)
        {
            // The three keys go down in the order Ctrl, Alt, Delete and are released in that same
            // order, forming one Ctrl-Alt-Del chord on the remote machine.
            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyDown, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.ControlKey));
            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyDown, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.Menu));
            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyDown, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)(char)Keys.Delete));

            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyUp, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.ControlKey));
            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyUp, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)Keys.Menu));
            _viewerPanel.Viewer.SendKeyEvent(VNCKeyEventType.KeyUp, EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)(char)Keys.Delete));
        }

        /// <summary>
        /// Does the new session event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemNew_Click(object sender, EventArgs e)
        {
            // The flag is cleared after the dialog and any Start it triggers, so the next
            // unexpected disconnect offers reconnection.
            this.OpenNewSession();
            _connectionClosedByUser = false;
        }

        /// <summary>
        /// Starts or stops the remote kvm session.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemStartStop_Click(object sender, EventArgs e)
        {
            // Tells the two items apart by Text, which holds the localized MENU_ITEM_START value
            // given at menu creation.
            if ((sender as ToolStripMenuItem).Text == MENU_ITEM_START)
            {
                Start();
                _connectionClosedByUser = false;
            }
            else
            {
                Stop();
                // Set after Stop returns, marking the stop as user-initiated so ChangedState will
                // not offer to reconnect.
                _connectionClosedByUser = true;
            }
        }

        /// <summary>
        /// Sets the screen full screen mode.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void itemFullScreen_Click(object sender, EventArgs e)
        {
            panelCenterFrameRemote.Visible = false;
            // Checked means full screen is on, so the window returns to a sizable normal state.
            // Otherwise the border is removed and the window maximized; the mark is flipped in
            // both branches.
            if ((sender as ToolStripMenuItem).Checked == true)
            {
                (sender as ToolStripMenuItem).Checked = false;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
                (sender as ToolStripMenuItem).Checked = true;
            }
            // Shows the frame again once the border and window state have been applied.
            panelCenterFrameRemote.Visible = true;
        }

        /// <summary>
        /// Handles the radio button click, ensuring only one is clciked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void CheckOnlyOne(object sender)
        {
            // Works on the siblings in the owning drop-down: the given item is checked and all
            // others cleared. The foreach casts every sibling to ToolStripMenuItem, and its
            // callers pass items from the colour level and visible screen submenus, which hold no
            // separators.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)(sender);
            foreach (ToolStripMenuItem item in menuItem.Owner.Items)
            {
                if (menuItem == item)
                    item.Checked = true;
                else
                    item.Checked = false;
            }
        }

        /// <summary>
        /// Handles the color level.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void handleColorLevel(object sender, EventArgs e)
        {
            // Applies the level to the viewer and the menu, then saves it to configuration so
            // ReinitMenus restores it on the next Start.
            Configuration.COLOR_LEVEL level = setColorLevel(sender);
            Configuration.GetInstance().RFB.ColorLevel = level;

            // The confirmation box appears only during a live session; while disconnected the
            // change is silent.
            if (_lastState == Configuration.KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
            {
                string captionInfo = EnumObject<Configuration.COLOR_LEVEL>.GetEnumName();
                MessageBox.Show(MSG_CHANGED + captionInfo + MSG_TO  + new EnumObject<Configuration.COLOR_LEVEL>(level).ToString(), captionInfo, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sets the color level.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <returns></returns>
        private Configuration.COLOR_LEVEL setColorLevel(object sender)
        {
            // Parses the item Text back to the enum. Works both with a clicked item and with the
            // item found by ReinitMenus.
            Configuration.COLOR_LEVEL level = EnumObject<Configuration.COLOR_LEVEL>.GetEnumByName(sender.ToString());
            CheckOnlyOne(sender);            
            // The COLOR_LEVEL value is cast directly to PixelFormat, so each level's numeric value
            // must be a PixelFormat member for SetPixelFormat to receive a meaningful format.
            System.Drawing.Imaging.PixelFormat format = (System.Drawing.Imaging.PixelFormat)level;
            _viewerPanel.SetPixelFormat(format);
            return (level);
        }

        /// <summary>
        /// Handles the remote control click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void handleRemoteControl_Click(object sender, EventArgs e)
        {
            // Same credential gate as the visible screen handler: SignIn runs only after OK, and
            // Cancel or a failed sign-in ends the click.
            if (isCredentialsSet() == false)
            {
                if (DialogResult.OK != MessageBox.Show(TXT_MSGBOX_CREDENTIALS_NEEDED,
                                                       CAPTION_MSGBOX_CREDENTIALS_NEEDED,
                                                       MessageBoxButtons.OKCancel,
                                                       MessageBoxIcon.Question) || false == SignIn())
                {
                    return;
                }  
            }
            // Every operation needs a second Yes/No confirmation about possible data loss;
            // anything but Yes cancels.
            if (System.Windows.Forms.DialogResult.Yes != MessageBox.Show(TXT_MSGBOX_WARNING_ON_RCO,
                                                                         CAPTION_MSGBOX_RCO,
                                                                         MessageBoxButtons.YesNo,
                                                                         MessageBoxIcon.Warning))
                return;

            // The item Text is parsed back to the operation enum.
            Configuration.REMOTE_CONTROL_OPERATION operation = EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.GetEnumByName(sender.ToString());
            WsmanOperation.InvokeRemoteControl_D asyncInvokeRemoteControl = new WsmanOperation.InvokeRemoteControl_D(WsmanOperation.InvokeRemoteControl);
            string message = string.Empty;

            ToolStripMenuItem toolStripItem = sender as ToolStripMenuItem;
            if (null != toolStripItem)
            {
                // Disabled until endInvokeRCO re-enables it, which prevents a second run of the
                // same operation while one is pending.
                EnableDisableToolStripMenuItem(toolStripItem, false);
            }

            // Runs the WsmanOperation call on a pool thread. The state array carries the operation
            // and the item to endInvokeRCO.
            asyncInvokeRemoteControl.BeginInvoke(operation, ref message, new AsyncCallback(endInvokeRCO), new object[] { operation, toolStripItem });
        }

        /// <summary>
        /// Enables the disable tool strip menu item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private delegate void EnableDisableToolStripMenuItem_d(ToolStripMenuItem item, bool enable);
        /// <summary>
        /// Enables the disable tool strip menu item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        private void EnableDisableToolStripMenuItem(ToolStripMenuItem item, bool enable)
        {
            // Called from click handlers on the UI thread and from async callbacks on pool
            // threads; calls from pool threads are re-posted with BeginInvoke.
            if (this.InvokeRequired)
            {
                EnableDisableToolStripMenuItem_d d = new EnableDisableToolStripMenuItem_d(EnableDisableToolStripMenuItem);
                this.BeginInvoke(d, new object[] { item, enable });
            }
            else
            {
                item.Enabled = enable;
            }
        }

        /// <summary>
        /// Ends_s the RCO.
        /// </summary>
        private void endInvokeRCO(IAsyncResult result)
        {
            // Completion callback on a pool thread; it unpacks the operation and item and ends the
            // call on the recovered delegate to get the result code and message.
            object[] paramtrs = (object[])result.AsyncState;
            Configuration.REMOTE_CONTROL_OPERATION operation = (Configuration.REMOTE_CONTROL_OPERATION)paramtrs[0];
            System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            WsmanOperation.InvokeRemoteControl_D asyncInvokeRemoteControl = (WsmanOperation.InvokeRemoteControl_D)asyncResult.AsyncDelegate;
            string message = string.Empty;
            int invokeResult = asyncInvokeRemoteControl.EndInvoke(ref message, result);
            string captionInfo = EnumObject<Configuration.REMOTE_CONTROL_OPERATION>.GetEnumName();
            // The text starts with the operation's display string, followed by the localized
            // success or failure suffix chosen from the result code.
            string successOrNot = new EnumObject<Configuration.REMOTE_CONTROL_OPERATION>(operation).ToString() + ((0 == invokeResult) ? MSG_SUCCESS : MSG_FAILURE);
            ToolStripMenuItem toolStripItem = paramtrs[1] as ToolStripMenuItem;
            if (null != toolStripItem)
            {
                // Unlike the visible screen items, remote-control items only get re-enabled; no
                // check marks are set.
                EnableDisableToolStripMenuItem(toolStripItem, true);
            }
            
            if (message != string.Empty)
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    successOrNot = successOrNot + "\n 原因：" + message;
                }
                else { 
                    successOrNot = successOrNot + "\nReason:" + message;
                    }
            }

            // The icon reflects the result code: information for 0, warning otherwise.
            MessageBox.Show(successOrNot, captionInfo, MessageBoxButtons.OK, (0 == invokeResult) ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }
        #endregion
        #endregion

        #region ToolStripPicturesMenu
        /// <summary>
        /// Handles the Click event of the newSessionToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void newSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OpenNewSession();
            _connectionClosedByUser = false;
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonStart control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButtonStart_Click(object sender, EventArgs e)
        {
            // Also the target of the reconnect prompt in ChangedState, which posts it with a null
            // sender and null args.
            Start();
            _connectionClosedByUser = false;
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonStop control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            Stop();
            // Set after Stop returns; ChangedState reads it when the ready transition is
            // processed.
            _connectionClosedByUser = true;
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonNewSession control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButtonNewSession_Click(object sender, EventArgs e)
        {
            // Same effect as the New menu item.
            this.OpenNewSession();
            _connectionClosedByUser = false;
        }
        #endregion

        #region Utilities Methods
        /// <summary>
        /// Opens a new form session.
        /// </summary>
        private void OpenNewSession()
        {
            // Opens the console form in MainScreen mode as a modal dialog owned by this window,
            // with empty strings for its three string arguments.
            KVMConsoleForm kvmForm = new KVMConsoleForm(KVMConsoleForm.FormStartType.MainScreen, "", "", "", shelptype);
            kvmForm.StartPosition = FormStartPosition.CenterParent;

            DialogResult result = kvmForm.ShowDialog(this);
            // OnStateChanged holds a single assigned delegate, so it is assigned again after the
            // dialog to make this form the wireless listener.
            if (isCredentialsSet())
            {
                WirelessControl.GetInstance().OnStateChanged = new WirelessControl.StateChanged(this.RemoteSessionForm_OnStateChanged);
            }
            // Only an OK result starts a connection. New is enabled only while disconnected, so
            // Start does not run over a live session.
            if (DialogResult.OK == result)
            {
                Start();
            }
        }

        /// <summary>
        /// Signs in new credentials.
        /// </summary>
        private bool SignIn()
        {
            // Opens the console form in SignIn mode, modal and owned by this window.
            KVMConsoleForm kvmForm = new KVMConsoleForm(KVMConsoleForm.FormStartType.SignIn, "", "", "", shelptype);
            kvmForm.StartPosition = FormStartPosition.CenterParent;
            if (kvmForm.ShowDialog(this) == DialogResult.OK)
            {
                // A successful sign-in makes this form the wireless listener even if the
                // constructor skipped it for lack of credentials.
                WirelessControl.GetInstance().OnStateChanged = new WirelessControl.StateChanged(this.RemoteSessionForm_OnStateChanged);
                // With a session already connected, wireless control starts now instead of waiting
                // for the next connected transition.
                if (_lastState == Configuration.KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
                {
                    WirelessControl.GetInstance().BeginStart(null);
                }
                // True tells the credential gates in the click handlers to go on with the
                // operation.
                return (true);
            }
            else
                return false;
        }


        /// <summary>
        /// Handles the ResizeBegin event of the RemoteSessionForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RemoteSessionForm_ResizeBegin(object sender, EventArgs e)
        {
            // Hides the framed remote area for the length of a user drag-resize; ResizeEnd shows
            // it again.
            panelCenterFrameRemote.Visible = false;

        }

        /// <summary>
        /// Handles the ResizeEnd event of the RemoteSessionForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RemoteSessionForm_ResizeEnd(object sender, EventArgs e)
        {
            panelCenterFrameRemote.Visible = true;
        }


        /// <summary>
        /// Handles the FormClosing event of the RemoteSessionForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs" /> instance containing the event data.</param>
        private void RemoteSessionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a connected session triggers the exit prompt; in any other state the form
            // closes without asking.
            if (this._lastState == KVM_VIEWER_STATES.KVM_VIEWER_CONNECTED)
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    if (System.Windows.Forms.MessageBox.Show("您确定要退出该应用程序？",
                                                    "退出",
                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                    System.Windows.Forms.MessageBoxIcon.Question)
                                             == System.Windows.Forms.DialogResult.No)
                    {
                        // Answering No cancels the close and the session continues.
                        e.Cancel = true;
                    }
                    else
                    {
                        // A confirmed exit counts as a user stop, so a disconnect during shutdown
                        // offers no reconnect.
                        _connectionClosedByUser = true;
                    }
                }
                else
                {
                    if (System.Windows.Forms.MessageBox.Show("Are you sure you want to exit the application ?",
                                                    "Exit",
                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                    System.Windows.Forms.MessageBoxIcon.Question)
                                             == System.Windows.Forms.DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Same rule as the zh-CN branch: a confirmed exit marks the stop as
                        // user-initiated.
                        _connectionClosedByUser = true;
                    }
                }
            }
        }

        /// <summary>
        /// Goes to the fullscreen.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void toolStripButtonFullScreen_Click(object sender, EventArgs e)
        {
            // Finds the menu item by its fixed Name and forwards to its handler, so the check mark
            // and window mode stay in step whichever control is used.
            ToolStripItem[] item = this.connectionToolStripMenuItem.DropDownItems.Find(MENU_ITEM_NAME_FULL_SCREEN, true);
            // Anything other than exactly one match leaves the window unchanged.
            if (null == item || item.Length != 1)
            {
                return;
            }
            this.itemFullScreen_Click(item[0], null);
        }

        /// <summary>
        /// Gets the connection data.
        /// </summary>
        /// <param name="scaling">The scaling.</param>
        /// <param name="lastUseEncoding">The last use encoding.</param>
        private void getConnectionDataParameters(out string scaling, out string lastUseEncoding, out string requestedEncoding)
        {
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                scaling = string.Format("{0}x{1} 扩展到 {2}x{3}", new object[] { _viewerPanel.GetProperty(VNCViewerProperty.Width), _viewerPanel.GetProperty(VNCViewerProperty.Height), _viewerPanel.ServerDesktopDisplaySize.Width, _viewerPanel.ServerDesktopDisplaySize.Height });
            }
            else
            {
                // The first pair comes from the viewer's Width and Height properties and the
                // second from ServerDesktopDisplaySize; values 1024, 768, 1280, 1024 give
                // "1024x768 scaled to 1280x1024".
                scaling = string.Format("{0}x{1} scaled to {2}x{3}", new object[] { _viewerPanel.GetProperty(VNCViewerProperty.Width), _viewerPanel.GetProperty(VNCViewerProperty.Height), _viewerPanel.ServerDesktopDisplaySize.Width, _viewerPanel.ServerDesktopDisplaySize.Height });
            }
            // The numeric encoding property is cast to VNCEncoding so its enum name is shown.
            lastUseEncoding = ((VNCEncoding)_viewerPanel.GetProperty(VNCViewerProperty.ProtocolEncoding)).ToString();
            // The requested encoding is read back as the viewer's PreferredEncoding parameter
            // string.
            requestedEncoding = _viewerPanel.GetParameter("PreferredEncoding");
        }

        /// <summary>
        /// Without credentials a Wireless menu click does nothing; with them it opens the wireless
        /// settings dialog modally.
        /// </summary>
        private void toolStripMenuItemWireless_Click(object sender, EventArgs e)
        {
            if (isCredentialsSet())
            {
                WirelessConfigurationForm form = new WirelessConfigurationForm();
                form.ShowDialog(this);
            }
        }




        #endregion
    }
}
