/*
 * Shows a title, caption, read-only text and picture handed in through Setup, and also carries out
 * the tree's Add and Remove commands for a computer's filters, policies and watchdogs. Setup
 * stores a three-string array and the image. UpdatePanel copies the strings into the labels and
 * the text box, and Cleanup drops them so later updates do nothing. PerformAction ignores the
 * stored data and works from the main form's tree selection. It either opens an Add dialog or
 * calls the computer's remove method, then asks the main form to rebuild the matching tree folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ManageabilityStack;
using ManageabilityCommanderTool.Properties;
using common.amt.CircuitBreaker;

namespace ManageabilityCommanderTool.Panels
{
    /// <summary>
    /// Static panel that shows a title, a caption, read-only text and a picture, all passed in
    /// through Setup. It also takes the tree's Add and Remove commands for a computer's filters,
    /// policies and watchdogs, whose folders and items it shows.
    /// </summary>
    public class InformationPanel : System.Windows.Forms.UserControl, PanelInterface
    {
        private System.Windows.Forms.Panel masterInfoPanel;
        private System.Windows.Forms.Label infoPanelLabel;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TextBox mainTextBox;
        private System.Windows.Forms.PictureBox mainPictureBox;
        private System.Windows.Forms.Label titleLabel;
        private MainForm mainform;
        /// <summary>
        /// Holds the title, caption and body text, in that order. UpdatePanel reads indexes 0 to 2,
        /// so Setup must pass at least three strings.
        /// </summary>
        String[] data = null;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationPanel));
            this.masterInfoPanel = new System.Windows.Forms.Panel();
            this.infoPanelLabel = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.mainTextBox = new System.Windows.Forms.TextBox();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.masterInfoPanel.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // masterInfoPanel
            // 
            resources.ApplyResources(this.masterInfoPanel, "masterInfoPanel");
            this.masterInfoPanel.Controls.Add(this.infoPanelLabel);
            this.masterInfoPanel.Controls.Add(this.groupBox9);
            this.masterInfoPanel.Controls.Add(this.mainPictureBox);
            this.masterInfoPanel.Controls.Add(this.titleLabel);
            this.masterInfoPanel.Name = "masterInfoPanel";
            // 
            // infoPanelLabel
            // 
            resources.ApplyResources(this.infoPanelLabel, "infoPanelLabel");
            this.infoPanelLabel.Name = "infoPanelLabel";
            // 
            // groupBox9
            // 
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Controls.Add(this.mainTextBox);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // mainTextBox
            // 
            resources.ApplyResources(this.mainTextBox, "mainTextBox");
            this.mainTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mainTextBox.Name = "mainTextBox";
            this.mainTextBox.ReadOnly = true;
            // 
            // mainPictureBox
            // 
            resources.ApplyResources(this.mainPictureBox, "mainPictureBox");
            this.mainPictureBox.Image = global::ManageabilityCommanderTool.Properties.Resources.ImageComputers;
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Name = "titleLabel";
            // 
            // InformationPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.masterInfoPanel);
            this.Name = "InformationPanel";
            this.masterInfoPanel.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public InformationPanel()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the picture box only exists once the designer
            // code has created it.
            IntelAmtControls.AboutForm.RebrandImage(mainPictureBox, "Image-Computers.jpg");
        }
        
        public void Setup(MainForm mainform, Object obj1, Object obj2)
        {
            this.mainform = mainform;
            // The casts throw if the caller passes another type. A null array is kept and simply
            // makes UpdatePanel return early.
            data = (String[])obj1;
            mainPictureBox.Image = (Image)obj2;
        }

        public void Cleanup()
        {
            data = null;
        }

        public void PerformAction(String command, Object[] args)
        {
            // Add on a computer's Filters or Watchdogs folder and Remove on a filter, policy or
            // watchdog item; the folder's grandparent is the computer.
            TreeNode node = mainform.GetTreeView().SelectedNode;
            // A tagged node is an item, so its parent is the folder, while an untagged node is
            // taken as the folder itself. For example, selecting a filter item gives the Filters
            // folder, and selecting the Filters folder gives that same node.
            TreeNode folder = (node == null || node.Tag == null) ? node : node.Parent;
            if (folder == null || (folder.Text != Resources.TreeNode_Filters && folder.Text != Resources.TreeNode_Policies && folder.Text != Resources.TreeNode_Watchdogs)) return;
            AmtSystem computer = (AmtSystem)folder.Parent.Parent.Tag;
            String call;
            AmtCallStatus status;
            // Adds only run with the folder itself selected, so an add command while an item is
            // selected falls through to the final return. No branch adds to the Policies folder.
            if (command == "ADDFILTER" && node == folder && folder.Text == Resources.TreeNode_Filters)
            {
                AddFilterForm form = new AddFilterForm(computer);
                if (form.ShowDialog(this) != DialogResult.OK) return;
                call = "CircuitBreakerCreateFilter";
                status = computer.CircuitBreaker.CircuitBreakerCreateFilter(form.GetFilter());
            }
            else if (command == "ADD" && node == folder && folder.Text == Resources.TreeNode_Watchdogs)
            {
                AddWatchdogForm form = new AddWatchdogForm(computer);
                if (form.ShowDialog(this) != DialogResult.OK) return;
                call = "AgentWatchdogAdd";
                status = computer.Watchdog.Add(form.GetAgent());
            }
            else if (command == "REMOVE" && node.Tag is CircuitBreakerFilterInfoType)
            {
                call = "CircuitBreakerRemoveFilter";
                status = computer.CircuitBreaker.CircuitBreakerRemoveFilter(((CircuitBreakerFilterInfoType)node.Tag).FilterCreationHandle);
            }
            else if (command == "REMOVE" && node.Tag is CircuitBreakerPolicyInfoType)
            {
                call = "CircuitBreakerRemovePolicy";
                status = computer.CircuitBreaker.CircuitBreakerRemovePolicy(((CircuitBreakerPolicyInfoType)node.Tag).PolicyCreationHandle);
            }
            else if (command == "REMOVE" && node.Tag is AmtWatchdogAgent)
            {
                call = "AgentWatchdogDelete";
                status = computer.Watchdog.Remove((AmtWatchdogAgent)node.Tag);
            }
            else return;
            // The tree folder is rebuilt whether or not the call succeeded, so a failure shows the
            // error box and is then followed by a refresh.
            if (status != AmtCallStatus.SUCCESS) Utils.ErrorMessageBox(this, call, status);
            if (folder.Text == Resources.TreeNode_Filters) mainform.UpdateTreeFilters(computer);
            else if (folder.Text == Resources.TreeNode_Policies) mainform.UpdateTreePolicies(computer);
            else mainform.UpdateTreeWatchdogs(computer);
        }

        public void UpdatePanel()
        {
            // The array is null before Setup or after Cleanup, which leaves the previous texts on
            // screen.
            if (data == null) return;
            titleLabel.Text = data[0];
            infoPanelLabel.Text = data[1];
            mainTextBox.Text = data[2];
        }

        public void ForceUpdatePanel()
        {
        }
    }
}
