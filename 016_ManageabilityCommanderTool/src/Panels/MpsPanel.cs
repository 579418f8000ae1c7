/*
 * A WinForms user control that shows one MPS server's name, HTTP port and SOCKS port, and lets the
 * user add a computer from the main tree view. Setup stores the main form, its tree view and the
 * server object. It must run before UpdatePanel or ForceUpdatePanel, because both read the
 * server's fields directly and a null server makes them throw. The add button picks its action
 * from the tree's selected node: no node or the root node adds a standalone system, a READY switch
 * box gets a host added to it, and an MPS server node gets a new system added to the server and
 * under that node.
 */
using System;
using System.Windows.Forms;

namespace ManageabilityCommanderTool.Panels
{
    public class MpsPanel : UserControl, PanelInterface
    {
        MainForm mainform;
        TreeView mainTreeView;

        private System.Windows.Forms.Panel hardwarePanel;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.Button addComputerButton;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label socksPortLabel;
        private System.Windows.Forms.Label httpPortLabel;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label hostnameLabel;
        private System.Windows.Forms.Label label37;

        /// <summary>
        /// Null until Setup runs and null again after Cleanup.
        /// </summary>
        ManageabilityStack.AmtMpsServer server = null;

        private System.ComponentModel.IContainer components = null;

        public MpsPanel()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so it acts on the image the designer code already
            // placed in the picture box.
            IntelAmtControls.AboutForm.RebrandImage(pictureBox11, "Image-Lab.jpg");

        }

        public void Setup(MainForm mainform, object obj1, object obj2)
        {
            this.mainform = mainform;
            mainTreeView = mainform.GetTreeView();
            // A direct cast, so an obj1 that is not an AmtMpsServer throws InvalidCastException;
            // obj2 is not used.
            server = (ManageabilityStack.AmtMpsServer)obj1;
        }

        public void Cleanup()
        {
            server = null;
        }

        public void PerformAction(string command, object[] args)
        {
        }

        public void UpdatePanel()
        {
            hostnameLabel.Text = server.Name;
            httpPortLabel.Text = server.HttpPort.ToString();
            socksPortLabel.Text = server.SocksPort.ToString();
        }

        /// <summary>
        /// Does the same work as UpdatePanel.
        /// </summary>
        public void ForceUpdatePanel()
        {
            hostnameLabel.Text = server.Name;
            httpPortLabel.Text = server.HttpPort.ToString();
            socksPortLabel.Text = server.SocksPort.ToString();
        }

        private void addComputerButton_Click(object sender, EventArgs e)
        {
            // The branches are checked in order and only the first match runs; a selected node
            // that matches none of them does nothing.
            if ((mainTreeView.SelectedNode == null) || (mainTreeView.SelectedNode == mainform.rootNode))
            {
                // Add a new computer
                IntelAmtControls.AddSystemForm systemForm = new IntelAmtControls.AddSystemForm(false);
                if (systemForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The port here is fixed at 16992, unlike the other two branches, which switch
                    // on the dialog's TLS choice.
                    ManageabilityStack.AmtSystem amtsystem = new ManageabilityStack.AmtSystem(systemForm.Hostname, 16992, systemForm.Username, systemForm.Password, systemForm.RememberPassword, false);
                    mainform.AddComputer(amtsystem);
                    if (mainform.rootNode!=null) mainform.rootNode.Expand();
                    mainform.SaveSettings();
                }
            }
            else if ((mainTreeView.SelectedNode != null) && (mainTreeView.SelectedNode.Tag != null) && (mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSwitchBox)) && (((ManageabilityStack.AmtSwitchBox)mainTreeView.SelectedNode.Tag).state == ManageabilityStack.AmtSwitchBox.AmtSwitchBoxObjState.READY))
            {
                // Add this computer to the currently selected switch box
                ManageabilityStack.AmtSwitchBox box = (ManageabilityStack.AmtSwitchBox)mainTreeView.SelectedNode.Tag;

                // Add a new computer
                IntelAmtControls.AddSystemForm systemForm = new IntelAmtControls.AddSystemForm(true);
                if (systemForm.ShowDialog(this) == DialogResult.OK)
                {
                    // For example, UseTls true gives port 16993 and false keeps 16992; this branch
                    // calls neither mainform.AddComputer nor SaveSettings.
                    int port = 16992;
                    if (systemForm.UseTls == true) port = 16993;
                    box.AddComputer(systemForm.Hostname, port, systemForm.Username, systemForm.Password, "");
                }
            }
            else if ((mainTreeView.SelectedNode != null) && (mainTreeView.SelectedNode.Tag != null) && (mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtMpsServer)))
            {
                // Add a new computer under this MPS server
                ManageabilityStack.AmtMpsServer mpsServer = (ManageabilityStack.AmtMpsServer)mainTreeView.SelectedNode.Tag;

                // Add a new computer
                IntelAmtControls.AddSystemForm systemForm = new IntelAmtControls.AddSystemForm(true);
                if (systemForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Uses the same 16992 or 16993 choice, and UseTls is then copied onto the
                    // system as well.
                    ManageabilityStack.AmtSystem sys = new ManageabilityStack.AmtSystem(systemForm.Hostname, systemForm.UseTls ? 16993 : 16992, systemForm.Username, systemForm.Password, systemForm.RememberPassword, false);
                    sys.UseTls = systemForm.UseTls;
                    mpsServer.AddComputer(sys);
                    // The system is added to the server first, then shown as a child of the
                    // selected MPS node.
                    mainform.AddComputer(sys, mainTreeView.SelectedNode);
                    mainTreeView.SelectedNode.Expand();
                    mainform.SaveSettings();
                }
            }
        }

        private void hardwarePanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Frees the designer container only when disposing is true, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels, sizes and positions come from the resource file through ApplyResources, so most
        /// layout values live there and not in this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MpsPanel));
            this.hardwarePanel = new System.Windows.Forms.Panel();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.socksPortLabel = new System.Windows.Forms.Label();
            this.httpPortLabel = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.hostnameLabel = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.addComputerButton = new System.Windows.Forms.Button();
            this.label58 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.hardwarePanel.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            this.SuspendLayout();
            // 
            // hardwarePanel
            // 
            this.hardwarePanel.Controls.Add(this.groupBox10);
            this.hardwarePanel.Controls.Add(this.addComputerButton);
            this.hardwarePanel.Controls.Add(this.label58);
            this.hardwarePanel.Controls.Add(this.label60);
            this.hardwarePanel.Controls.Add(this.pictureBox11);
            resources.ApplyResources(this.hardwarePanel, "hardwarePanel");
            this.hardwarePanel.Name = "hardwarePanel";
            this.hardwarePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.hardwarePanel_Paint);
            // 
            // groupBox10
            // 
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Controls.Add(this.socksPortLabel);
            this.groupBox10.Controls.Add(this.httpPortLabel);
            this.groupBox10.Controls.Add(this.label26);
            this.groupBox10.Controls.Add(this.label13);
            this.groupBox10.Controls.Add(this.hostnameLabel);
            this.groupBox10.Controls.Add(this.label37);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // socksPortLabel
            // 
            resources.ApplyResources(this.socksPortLabel, "socksPortLabel");
            this.socksPortLabel.Name = "socksPortLabel";
            // 
            // httpPortLabel
            // 
            resources.ApplyResources(this.httpPortLabel, "httpPortLabel");
            this.httpPortLabel.Name = "httpPortLabel";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // hostnameLabel
            // 
            resources.ApplyResources(this.hostnameLabel, "hostnameLabel");
            this.hostnameLabel.Name = "hostnameLabel";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // addComputerButton
            // 
            resources.ApplyResources(this.addComputerButton, "addComputerButton");
            this.addComputerButton.Name = "addComputerButton";
            this.addComputerButton.UseVisualStyleBackColor = true;
            this.addComputerButton.Click += new System.EventHandler(this.addComputerButton_Click);
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.BackColor = System.Drawing.Color.Transparent;
            this.label58.Name = "label58";
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.BackColor = System.Drawing.Color.Transparent;
            this.label60.Name = "label60";
            // 
            // pictureBox11
            // 
            resources.ApplyResources(this.pictureBox11, "pictureBox11");
            this.pictureBox11.Image = global::ManageabilityCommanderTool.Properties.Resources.ImageLab;
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.TabStop = false;
            // 
            // MpsPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hardwarePanel);
            this.Name = "MpsPanel";
            this.hardwarePanel.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
