/*
 * Menu and button handlers of the main form that act on the node selected in the tree view, whose
 * Tag holds an AmtSystem, AmtSwitchBox or AmtMpsServer. Each handler picks its branch by comparing
 * the Tag's exact runtime type, so an object of a derived type matches no branch. The handlers
 * connect, disconnect, add or remove systems, open a terminal, or pass switchbox credentials
 * through to the switchbox object. Several panel commands pass only a command string to
 * CurrentPanelControl and leave the work to whichever panel is active. Systems added at root or
 * MPS level and removed MPS servers are persisted through SaveSettings, while switchbox changes
 * are followed by UpdateComputerList instead.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using ManageabilityCommanderTool.Panels;
using System.Drawing.Imaging;

namespace ManageabilityCommanderTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Connects the selected system or switchbox, but only when its state is not already
        /// Connected, so a repeated click on a connected node does nothing.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainTreeView.SelectedNode == null) return;
            TreeNode node = mainTreeView.SelectedNode;
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSystem))
            {
                node = mainTreeView.SelectedNode;
                ManageabilityStack.AmtSystem amtSystem = (ManageabilityStack.AmtSystem)mainTreeView.SelectedNode.Tag;
                if (amtSystem.State != ManageabilityStack.AmtSystemObjState.Connected)
                {
                    // Check if we need to ask the user for a username/password.
                    if (amtSystem.Switchbox != null && (amtSystem.SwitchUsername == null || amtSystem.SwitchUsername.Length == 0))
                    {
                        // The prompt appears only for a system reached through a switchbox that
                        // has no switch username yet; cancelling the dialog or a false result from
                        // SetUsernamePassword returns before Connect is reached.
                        AskUserPassForm f = new AskUserPassForm();
                        if (f.ShowDialog(this) != DialogResult.OK) return;
                        if (amtSystem.Switchbox.SetUsernamePassword(amtSystem.Switchkey, f.Username, f.Password) == false) return;
                        bool changed;
                        // The switchbox list is refreshed after the new credentials are set; the
                        // changed flag is not read here.
                        amtSystem.Switchbox.UpdateComputerList(out changed);
                    }
                    // WsManSupport is read from the application settings right before each
                    // Connect, so a changed setting applies on the next connection.
                    amtSystem.WsManSupport = ManageabilityCommanderTool.Properties.Settings.Default.WsmanSupport;
                    amtSystem.Connect();
                }
            } else if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSwitchBox))
            {
                node = mainTreeView.SelectedNode;
                ManageabilityStack.AmtSwitchBox switchbox = (ManageabilityStack.AmtSwitchBox)mainTreeView.SelectedNode.Tag;
                if (switchbox.state != ManageabilityStack.AmtSwitchBox.AmtSwitchBoxObjState.Connected) switchbox.Connect();
            }
        }

        /// <summary>
        /// Mirrors the connect handler and acts only on a node whose state is Connected; the two
        /// tests are separate ifs, but the exact type comparison lets at most one of them match.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainTreeView.SelectedNode == null) return;
            TreeNode node = mainTreeView.SelectedNode;
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSystem))
            {
                node = mainTreeView.SelectedNode;
                ManageabilityStack.AmtSystem amtSystem = (ManageabilityStack.AmtSystem)mainTreeView.SelectedNode.Tag;
                if (amtSystem.State == ManageabilityStack.AmtSystemObjState.Connected)
                {
                    amtSystem.Disconnect();
                }
            }
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSwitchBox))
            {
                node = mainTreeView.SelectedNode;
                ManageabilityStack.AmtSwitchBox switchbox = (ManageabilityStack.AmtSwitchBox)mainTreeView.SelectedNode.Tag;
                if (switchbox.state == ManageabilityStack.AmtSwitchBox.AmtSwitchBoxObjState.Connected) switchbox.Disconnect();
            }
        }

        private void policyMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPolicyMonitor();
        }

        /// <summary>
        /// The branch depends on the selection: nothing or the root node adds a top-level system, a
        /// switchbox node adds the computer to that switchbox, and an MPS server node adds a system
        /// under that server; any other selection does nothing.
        /// </summary>
        private void addAMTSystemToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            IntelAmtControls.AddSystemForm form;
            ManageabilityStack.AmtSystem amtSystem;
            if (mainTreeView.SelectedNode == null || mainTreeView.SelectedNode == rootNode)
            {
                form = new IntelAmtControls.AddSystemForm(false);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // A top-level system always gets port 16992, whatever the dialog returns; the
                    // new system is then added to the tree and saved.
                    amtSystem = new ManageabilityStack.AmtSystem(form.Hostname, 16992, form.Username, form.Password, form.RememberPassword, false);
                    AddComputer(amtSystem);
                    if (rootNode != null) rootNode.Expand();
                    SaveSettings();
                }
            }
            else if (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSwitchBox))
            {
                ManageabilityStack.AmtSwitchBox switchbox = (ManageabilityStack.AmtSwitchBox)mainTreeView.SelectedNode.Tag;
                form = new IntelAmtControls.AddSystemForm(true);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Here the computer is handed to the switchbox itself, with 16993 for TLS and
                    // 16992 otherwise, and only the switchbox list refresh follows; SaveSettings
                    // is not called in this branch.
                    switchbox.AddComputer(form.Hostname, form.UseTls ? 16993 : 16992, form.Username, form.Password, "");
                    bool changed;
                    switchbox.UpdateComputerList(out changed);
                }
            }
            else if (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtMpsServer))
            {
                ManageabilityStack.AmtMpsServer mpsServer = (ManageabilityStack.AmtMpsServer)mainTreeView.SelectedNode.Tag;
                form = new IntelAmtControls.AddSystemForm(true);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // A system under an MPS server gets port 16993 when TLS is chosen and 16992
                    // otherwise.
                    amtSystem = new ManageabilityStack.AmtSystem(form.Hostname, form.UseTls ? 16993 : 16992, form.Username, form.Password, form.RememberPassword, false);
                    // Besides choosing the port, the TLS choice is stored on the system itself.
                    amtSystem.UseTls = form.UseTls;
                    mpsServer.AddComputer(amtSystem);
                    // The new system becomes a child of the selected MPS node, which is then
                    // expanded so it is visible.
                    AddComputer(amtSystem, mainTreeView.SelectedNode);
                    mainTreeView.SelectedNode.Expand();
                    SaveSettings();
                }
            }
        }

        private void takeControlButton_Click(object sender, EventArgs e)
        {
            // Three outcomes in order: an error if CheckRedirectionWrapper fails, a warning if the
            // system has a Redirection object whose listener state is false, otherwise the
            // terminal opens; a null Redirection skips the listener check and goes straight to the
            // terminal.
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(ManageabilityStack.AmtSystem))
            {
                ManageabilityStack.AmtSystem amtSystem = (ManageabilityStack.AmtSystem)mainTreeView.SelectedNode.Tag;
                if (ManageabilityStack.AmtRedirectorWrapper.CheckRedirectionWrapper() == false)
                {
                    MessageBox.Show("IMRSDK.dll file not found.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if ((amtSystem.Redirection != null) && (amtSystem.Redirection.GetRedirectionListenerState() == false))
                {
                    MessageBox.Show(this, ManageabilityCommanderTool.Properties.Resources.MainForm_PortDisable_ErrStr, ManageabilityCommanderTool.Properties.Resources.MainForm_Terminal, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The form's Simplified value is passed along with the system and this form as
                    // owner.
                    IntelAmtControls.TerminalForm.ShowRemotingForm(amtSystem, this, Simplified);
                }
            }
        }

        /// <summary>
        /// This and the following handlers send only a command string to the active panel; "REMOVE"
        /// is shared by the filter, policy and watchdog items, so the panel that is current decides
        /// what gets removed.
        /// </summary>
        private void refreshEventsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.ForceUpdatePanel();
        }

        private void addFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("ADDFILTER", null);
        }

        private void refreshAssetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.ForceUpdatePanel();
        }

        private void removeFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("REMOVE", null);
        }

        private void addPolicyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("ADD", null);
        }

        private void removePolicyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("REMOVE", null);
        }

        private void addWatchdogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("ADD", null);
        }

        private void removeWatchdogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrentPanelControl.PerformAction("REMOVE", null);
        }

        /// <summary>
        /// Only for a system behind a switchbox; unlike the connect handler, it prompts even when a
        /// switch username is already stored, and it does not connect afterwards.
        /// </summary>
        private void setCredentialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = mainTreeView.SelectedNode;
            if (node == null) return;
            if (node.Tag == null || node.Tag.GetType() != typeof(ManageabilityStack.AmtSystem)) return;
            ManageabilityStack.AmtSystem amtSystem = (ManageabilityStack.AmtSystem)mainTreeView.SelectedNode.Tag;
            if (amtSystem.Switchbox != null)
            {
                AskUserPassForm f = new AskUserPassForm();
                if (f.ShowDialog(this) != DialogResult.OK) return;
                if (amtSystem.Switchbox.SetUsernamePassword(amtSystem.Switchkey, f.Username, f.Password) == false) return;
                bool changed;
                amtSystem.Switchbox.UpdateComputerList(out changed);
            }
        }

        private void removeMPSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = mainTreeView.SelectedNode;
            if (node == null) return;
            // The confirmation is asked before the type check, so confirming on a node that is not
            // an MPS server removes nothing.
            if (MessageBox.Show(this, "Remove selected MPS?", "Remove MPS", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) return;
            if (node.Tag != null && node.Tag.GetType() == typeof(ManageabilityStack.AmtMpsServer))
            {
                // Children are copied to an array first because childNode.Remove changes
                // node.Nodes, which must not be modified while it is being enumerated.
                TreeNode[] childNodes = new TreeNode[node.Nodes.Count];
                node.Nodes.CopyTo(childNodes, 0);
                foreach(TreeNode childNode in childNodes)
                {
                    // Every child of an MPS node is cast straight to AmtSystem; each is
                    // disconnected and its two event handlers are detached before its node leaves
                    // the tree.
                    ManageabilityStack.AmtSystem amtSystem = (ManageabilityStack.AmtSystem)childNode.Tag;
                    amtSystem.Disconnect();
                    amtSystem.OnStateChanged -= this.SystemStateChangedHandler;
                    amtSystem.OnFetchCompleted -= this.FetchHandler;
                    childNode.Remove();
                }
                ManageabilityStack.AmtMpsServer mpsServer = (ManageabilityStack.AmtMpsServer)mainTreeView.SelectedNode.Tag;
                // The MPS node is removed after its children, and the new tree state is then
                // written by SaveSettings.
                node.Remove();
                SaveSettings();
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only when called with disposing true; the base
            // Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
