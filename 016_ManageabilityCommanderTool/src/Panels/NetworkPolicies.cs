/*
 * Lets the user choose which circuit breaker policy is active on a computer's wired and wireless
 * hardware, create policies and refresh the list. Setup stores the computer that UpdatePanel reads
 * to fill both drop-downs. The button handlers instead take the computer from the grandparent of
 * the selected Policies folder node. Any selection change enables Apply, which sends the chosen
 * policies by hardware index 0 or 1 and then has the main form rebuild the tree.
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
    public class NetworkPolicies : System.Windows.Forms.UserControl, PanelInterface
    {
        /// <summary>
        /// Set by Setup and cleared by Cleanup. Only UpdatePanel reads it, and it returns at once
        /// while this is null.
        /// </summary>
        AmtSystem computer = null;
        private MainForm mainform;
        private TreeView mainTreeView;
        private System.Windows.Forms.Panel policiesPanel;
        private System.Windows.Forms.Button refrechButton;
        private System.Windows.Forms.Button createNewPolicyButton;
        private System.Windows.Forms.Button showPolicyMonitorButton;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.ComboBox wirelessPolicyComboBox;
        private System.Windows.Forms.Button applyPolicyButton;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox wiredPolicyComboBox;
        private System.Windows.Forms.Label policyCountLabel;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.ComponentModel.IContainer components = null;


        public NetworkPolicies()
        {
            InitializeComponent();
            IntelAmtControls.AboutForm.RebrandImage(pictureBox8, "Image-NetworkPlug.jpg");
        }

        public void Setup(MainForm mainform, Object obj1, Object obj2)
        {
            this.mainform = mainform;
            mainTreeView = mainform.GetTreeView();
            computer = (AmtSystem)obj1;
        }

        public void Cleanup()
        {
            computer = null;
        }

        public void PerformAction(String command, Object[] args)
        {
            if (command.Equals("ADD")) createNewPolicyButton_Click(this, null);
        }

        public void UpdatePanel()
        {
            if (computer == null) return;

            uint matchedPoliciesCount, activepoliciesCount;
            CircuitBreakerCapabilitiesType[] supportedResources = computer.CircuitBreaker.GetCircuitBreakerCapabilities(out matchedPoliciesCount, out activepoliciesCount);
            CircuitBreakerPolicyInfoType[] policies = computer.CircuitBreaker.GetCircuitBreakerPolicies();
            // Shows the number of defined policies over the matched count from the capabilities
            // call. For example, 3 policies and 8 matched give 3, the separator resource, then 8.
            policyCountLabel.Text = policies.Length.ToString() + Properties.Resources.SlashSeperator + matchedPoliciesCount.ToString();

            // The wireless choice stays disabled unless the capabilities report more than one
            // hardware resource.
            wirelessPolicyComboBox.Enabled = (supportedResources.Length > 1);

            wiredPolicyComboBox.BeginUpdate();
            wirelessPolicyComboBox.BeginUpdate();

            wiredPolicyComboBox.Items.Clear();
            // The none entry has handle -1 and a null Tag, and Apply treats a null Tag as no
            // policy for that hardware.
            DropDownItem noneItem = new DropDownItem(Properties.Resources.No_Act_Policy, -1, null);
            wiredPolicyComboBox.Items.Add(noneItem);
            wiredPolicyComboBox.SelectedIndex = 0;

            wirelessPolicyComboBox.Items.Clear();
            DropDownItem noneItem2 = new DropDownItem(Properties.Resources.No_Act_Policy, -1, null);
            wirelessPolicyComboBox.Items.Add(noneItem);
            wirelessPolicyComboBox.SelectedIndex = 0;

            CircuitBreakerPolicyInfoType[] innerpolicies = computer.CircuitBreaker.GetCircuitBreakerPolicies();
            foreach (CircuitBreakerPolicyInfoType policy in innerpolicies)
            {
                // The same item object goes into both lists. Its Tag holds the policy, which lets
                // Apply tell it apart from the none entry.
                DropDownItem item = new DropDownItem(policy.Policy.PolicyName, (int)policy.PolicyCreationHandle, policy);
                wiredPolicyComboBox.Items.Add(item);
                wirelessPolicyComboBox.Items.Add(item);
                // Hardware 0 is the wired list and 1 the wireless list, the same IDs Apply sends.
                // If several policies are active on one ID, the last one in the list stays
                // selected.
                if (computer.CircuitBreaker.IsPolicyActive(policy.PolicyCreationHandle, 0u))
                    wiredPolicyComboBox.SelectedItem = item;
                if (computer.CircuitBreaker.IsPolicyActive(policy.PolicyCreationHandle, 1u))
                    wirelessPolicyComboBox.SelectedItem = item;
            }

            wiredPolicyComboBox.EndUpdate();
            wirelessPolicyComboBox.EndUpdate();

            // Setting SelectedIndex and SelectedItem above raises the SelectedIndexChanged
            // handlers, which enable Apply. It is turned off again here once the lists show the
            // device state.
            applyPolicyButton.Enabled = false;
        }

        public void ForceUpdatePanel()
        {
            // Runs the refresh logic, which only acts while the Policies folder node is selected
            // in the tree.
            refrechButton_Click(this, null);
        }

        private void createNewPolicyButton_Click(object sender, EventArgs e)
        {
            if (mainTreeView.SelectedNode == null) return;
            // Acts only on the untagged Policies folder node, whose grandparent's Tag is the
            // computer. Any other selection does nothing.
            if (mainTreeView.SelectedNode.Tag == null && mainTreeView.SelectedNode.Text.CompareTo(Properties.Resources.TreeNode_Policies) == 0)
            {
                AmtSystem computer = (AmtSystem)(mainTreeView.SelectedNode.Parent.Parent.Tag);
                AddPolicyForm addPolicyForm = new AddPolicyForm(computer);
                DialogResult result = addPolicyForm.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    computer.CircuitBreaker.CircuitBreakerCreatePolicy(addPolicyForm.GetPolicy());
                    mainform.UpdateTreePolicies(computer);
                }
            }
        }

        private void refrechButton_Click(object sender, EventArgs e)
        {
            if (mainTreeView.SelectedNode == null) return;
            if (mainTreeView.SelectedNode.Tag == null && mainTreeView.SelectedNode.Text.CompareTo(Properties.Resources.TreeNode_Policies) == 0)
            {
                AmtSystem computer = (AmtSystem)(mainTreeView.SelectedNode.Parent.Parent.Tag);
                // The cache is cleared before UpdateTreePolicies runs, so the rebuild follows the
                // cleared cache rather than the earlier list.
                computer.CircuitBreaker.ClearPoliciesCache();
                mainform.UpdateTreePolicies(computer);
            }
        }

        private void applyPolicyButton_Click(object sender, EventArgs e)
        {
            AmtSystem computer = (AmtSystem)(mainTreeView.SelectedNode.Parent.Parent.Tag);
            DropDownItem wiredItem = (DropDownItem)wiredPolicyComboBox.SelectedItem;
            DropDownItem wirelessItem = (DropDownItem)wirelessPolicyComboBox.SelectedItem;

            // Counts the lists that hold a real policy to size the array at zero, one or two
            // entries. For example, a wired policy with wireless set to none gives length 1 and a
            // single entry with HardwareID 0.
            int length = 0;
            if (wiredItem.Tag != null) length++;
            if (wirelessItem.Tag != null) length++;

            CircuitBreakerHardwarePolicyType[] hardwarePolicies = new CircuitBreakerHardwarePolicyType[length];
            length = 0;

            if (wiredItem.Tag != null)
            {
                hardwarePolicies[length] = new CircuitBreakerHardwarePolicyType();
                hardwarePolicies[length].HardwareID = 0u;
                // The handle was stored in DropDownItem as an int and is cast back to uint here.
                hardwarePolicies[length].PolicyCreationHandle = (uint)wiredItem.Handle;
                length++;
            }

            if (wirelessItem.Tag != null)
            {
                hardwarePolicies[length] = new CircuitBreakerHardwarePolicyType();
                hardwarePolicies[length].HardwareID = 1u;
                hardwarePolicies[length].PolicyCreationHandle = (uint)wirelessItem.Handle;
                length++;
            }

            // When both lists are set to none, the array is empty and the policy is disabled
            // rather than enabled.
            if (hardwarePolicies.Length == 0)
            {
                computer.CircuitBreaker.CircuitBreakerDisablePolicy();
            }
            else
            {
                computer.CircuitBreaker.CircuitBreakerEnablePolicies(hardwarePolicies);
            }

            mainform.UpdateTreePolicies(computer);
            mainform.UpdateTreeView();

            applyPolicyButton.Enabled = false;
        }

        private void showPolicyMonitorButton_Click(object sender, EventArgs e)
        {
            mainform.ShowPolicyMonitor();
        }

        /// <summary>
        /// Fires both on user choices and on the selections UpdatePanel makes in code. UpdatePanel
        /// turns Apply off again when it finishes.
        /// </summary>
        private void wiredPolicyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            applyPolicyButton.Enabled = true;
        }

        private void wirelessPolicyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            applyPolicyButton.Enabled = true;
        }

        #region System generated..
                
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, which loads text and layout from the class's resources. It wires the
        /// Click events of the three buttons and the SelectedIndexChanged events of both drop-downs
        /// to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkPolicies));
            this.policiesPanel = new System.Windows.Forms.Panel();
            this.refrechButton = new System.Windows.Forms.Button();
            this.createNewPolicyButton = new System.Windows.Forms.Button();
            this.showPolicyMonitorButton = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.wirelessPolicyComboBox = new System.Windows.Forms.ComboBox();
            this.applyPolicyButton = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.wiredPolicyComboBox = new System.Windows.Forms.ComboBox();
            this.policyCountLabel = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.policiesPanel.SuspendLayout();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.SuspendLayout();
            // 
            // policiesPanel
            // 
            this.policiesPanel.Controls.Add(this.refrechButton);
            this.policiesPanel.Controls.Add(this.createNewPolicyButton);
            this.policiesPanel.Controls.Add(this.showPolicyMonitorButton);
            this.policiesPanel.Controls.Add(this.groupBox12);
            this.policiesPanel.Controls.Add(this.label44);
            this.policiesPanel.Controls.Add(this.label45);
            this.policiesPanel.Controls.Add(this.pictureBox8);
            resources.ApplyResources(this.policiesPanel, "policiesPanel");
            this.policiesPanel.Name = "policiesPanel";
            // 
            // refrechButton
            // 
            resources.ApplyResources(this.refrechButton, "refrechButton");
            this.refrechButton.Name = "refrechButton";
            this.refrechButton.UseVisualStyleBackColor = true;
            this.refrechButton.Click += new System.EventHandler(this.refrechButton_Click);
            // 
            // createNewPolicyButton
            // 
            resources.ApplyResources(this.createNewPolicyButton, "createNewPolicyButton");
            this.createNewPolicyButton.Name = "createNewPolicyButton";
            this.createNewPolicyButton.UseVisualStyleBackColor = true;
            this.createNewPolicyButton.Click += new System.EventHandler(this.createNewPolicyButton_Click);
            // 
            // showPolicyMonitorButton
            // 
            resources.ApplyResources(this.showPolicyMonitorButton, "showPolicyMonitorButton");
            this.showPolicyMonitorButton.Name = "showPolicyMonitorButton";
            this.showPolicyMonitorButton.UseVisualStyleBackColor = true;
            this.showPolicyMonitorButton.Click += new System.EventHandler(this.showPolicyMonitorButton_Click);
            // 
            // groupBox12
            // 
            resources.ApplyResources(this.groupBox12, "groupBox12");
            this.groupBox12.Controls.Add(this.label46);
            this.groupBox12.Controls.Add(this.wirelessPolicyComboBox);
            this.groupBox12.Controls.Add(this.applyPolicyButton);
            this.groupBox12.Controls.Add(this.label27);
            this.groupBox12.Controls.Add(this.wiredPolicyComboBox);
            this.groupBox12.Controls.Add(this.policyCountLabel);
            this.groupBox12.Controls.Add(this.label29);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.TabStop = false;
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // wirelessPolicyComboBox
            // 
            resources.ApplyResources(this.wirelessPolicyComboBox, "wirelessPolicyComboBox");
            this.wirelessPolicyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wirelessPolicyComboBox.FormattingEnabled = true;
            this.wirelessPolicyComboBox.Name = "wirelessPolicyComboBox";
            this.wirelessPolicyComboBox.SelectedIndexChanged += new System.EventHandler(this.wirelessPolicyComboBox_SelectedIndexChanged);
            // 
            // applyPolicyButton
            // 
            resources.ApplyResources(this.applyPolicyButton, "applyPolicyButton");
            this.applyPolicyButton.Name = "applyPolicyButton";
            this.applyPolicyButton.UseVisualStyleBackColor = true;
            this.applyPolicyButton.Click += new System.EventHandler(this.applyPolicyButton_Click);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // wiredPolicyComboBox
            // 
            resources.ApplyResources(this.wiredPolicyComboBox, "wiredPolicyComboBox");
            this.wiredPolicyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wiredPolicyComboBox.FormattingEnabled = true;
            this.wiredPolicyComboBox.Name = "wiredPolicyComboBox";
            this.wiredPolicyComboBox.SelectedIndexChanged += new System.EventHandler(this.wiredPolicyComboBox_SelectedIndexChanged);
            // 
            // policyCountLabel
            // 
            resources.ApplyResources(this.policyCountLabel, "policyCountLabel");
            this.policyCountLabel.Name = "policyCountLabel";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.BackColor = System.Drawing.Color.Transparent;
            this.label44.Name = "label44";
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.BackColor = System.Drawing.Color.Transparent;
            this.label45.Name = "label45";
            // 
            // pictureBox8
            // 
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Image = global::ManageabilityCommanderTool.Properties.Resources.ImageNetworkPlug;
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            // 
            // NetworkPolicies
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.policiesPanel);
            this.Name = "NetworkPolicies";
            this.policiesPanel.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.ResumeLayout(false);

        }
        
        #endregion
    }
}
