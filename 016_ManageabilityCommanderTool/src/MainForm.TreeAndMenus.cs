/*
 * Drives the main window's tree of managed computers, switchboxes and MPS servers, and the panel
 * shown beside it. Selecting a node dispatches on the node's Tag type or, for untagged folder
 * nodes, on its resource text, and shows a panel or an information text. Events from the
 * manageability stack arrive on other threads and are marshalled to the UI thread with
 * BeginInvoke; they rebuild or refill the folders of the affected computer through the UpdateTree
 * methods. Menu and context menu commands act on the selected node's computer and then refresh its
 * folders. A null rootNode means single-host mode, where computerRootNode holds the one computer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using ManageabilityStack;
using ManageabilityStack.AmtTrapListener;
using IntelAmtControls;
using common.amt.CircuitBreaker;
using ManageabilityCommanderTool.Panels;
using ManageabilityCommanderTool.Properties;

namespace ManageabilityCommanderTool
{
    // The tree of systems and the panels it selects, the handlers of the systems' events, and the
    // menu commands. A connected computer's node holds folder nodes (Tag null, told apart by their
    // text): Networking (Filters, Policies, Watchdogs), Hardware Asset, Audit Log and Storage.
    public partial class MainForm : Form
    {
        #region Tree and panels
        /// <summary>
        /// Chooses what the right side shows for the new selection. Order matters: root and null
        /// come first, then tag types, then folders matched by text. Anything left over, such as
        /// the Filters, Watchdogs, Networking or Storage folders and every item node, falls to the
        /// generic branch at the end. Folder matching compares against resource strings, so a
        /// folder whose text differs from its resource is treated as an unknown folder.
        /// </summary>
        private void mainTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Under Mono the tree selects its first node before Load has made the panels.
            if (discoverypanel == null || disposing) return;
            TreeNode node = mainTreeView.SelectedNode;
            DisplayedNode = node;
            // Null for the root, switchbox and MPS nodes; folder and item nodes are built under a
            // computer node, so the folder branches below get its system.
            AmtSystem system = GetNodeSystem(node);
            if (node == null || node == rootNode)
            {
                RightViewEx(discoverypanel);
            }
            else if (node.Tag is AmtSystem)
            {
                ShowInformation(system.HostName, system.State.ToString(), GetSystemText(system), Resources.ImageComputers);
            }
            else if (node.Tag is AmtSwitchBox)
            {
                AmtSwitchBox sb = (AmtSwitchBox)node.Tag;
                // A switchbox shows its port, user name, version and how many computers it
                // currently reports.
                ShowInformation(sb.HostName, sb.state.ToString(), InfoTextAdd("Port", sb.Port.ToString()) + InfoTextAdd("Username", sb.Username) + InfoTextAdd("Version", sb.Version) + InfoTextAdd("Computers", sb.Computers.Count.ToString()), Resources.ImageComputers);
            }
            else if (node.Tag is AmtMpsServer)
            {
                ShowPanel(typeof(MpsPanel), node.Tag, null);
            }
            else if (node.Tag == null && node.Text == Resources.TreeNode_Policies)
            {
                ShowPanel(typeof(NetworkPolicies), system, null);
            }
            else if (node.Tag == null && node.Text == Resources.TreeNode_Hardware_Asset)
            {
                ShowPanel(typeof(HardwareAssetPanel), system, null);
            }
            else if (node.Tag == null && node.Text == Resources.TreeNode_Audit_Log)
            {
                // The audit log is read on its own thread the first time; FetchHandler shows it.
                if (system.Info != null && !system.Info.IsAuditLogCached() && FetchCacheThread == null)
                {
                    // The worker clears FetchCacheThread before calling FetchHandler, so a later
                    // selection can start a new read. FetchHandler receives the info object, which
                    // matches none of its service types, so it only refreshes the view when this
                    // computer is still selected. The panel below is shown right away, before the
                    // log has been read.
                    FetchCacheThread = new Thread(delegate() { AmtGeneralInfo.AmtAuditLogRecord[] r; system.Info.ReadAuditLog(out r); FetchCacheThread = null; FetchHandler(system, system.Info); });
                    FetchCacheThread.Start();
                }
                ShowPanel(typeof(AuditLogPanel), system, null);
            }
            else
            {
                // Folders list their items; an item shows its fields.
                string text = "";
                // A folder's text is the list of its children's names, one per line; an empty
                // folder gives empty text.
                if (node.Tag == null) foreach (TreeNode child in node.Nodes) text += child.Text + "\r\n";
                else text = GetItemText(system, node.Tag);
                // The caption is the owning computer's host name, or empty for a node outside any
                // computer.
                ShowInformation(node.Text, system == null ? "" : system.HostName, text, Resources.ImageNetworkPlug);
            }
        }

        /// <summary>
        /// The panel for the type is made current first; Setup hands it the form and the two
        /// objects, and only then does UpdatePanel draw from them.
        /// </summary>
        private void ShowPanel(Type type, object obj1, object obj2)
        {
            RightViewEx(type);
            CurrentPanelControl.Setup(this, obj1, obj2);
            CurrentPanelControl.UpdatePanel();
        }

        private void ShowInformation(string title, string caption, string text, Image image)
        {
            // InformationPanel receives title, caption and text as one string array in that order,
            // with the image as the second object.
            ShowPanel(typeof(InformationPanel), new string[] { title, caption, text }, image);
        }

        /// <summary>
        /// Address, user name and state are always listed; version, warnings and power state only
        /// while connected. A network name with port 16993 and TLS on gives the address "name:16993
        /// (TLS)". Revision 6 and minor 2 give "6.2", followed by the core version in brackets when
        /// general info is present.
        /// </summary>
        private string GetSystemText(AmtSystem system)
        {
            string text = InfoTextStart();
            text += InfoTextAdd("Address", system.NetworkName + ":" + system.Port + (system.UseTls ? " (TLS)" : ""));
            text += InfoTextAdd("Username", system.Username);
            text += InfoTextAdd("State", system.State.ToString());
            if (system.State == AmtSystemObjState.Connected)
            {
                text += InfoTextAdd("Intel(R) AMT version", system.AmtRev + "." + system.AmtRevMin + (system.Info == null ? "" : " (" + system.Info.GetCoreVersion() + ")"));
                // Warnings appear only when some are set.
                if (system.Warnings != AmtSystem.AmtConnectWarnings.None) text += InfoTextAdd("Warnings", system.Warnings.ToString());
                if (system.Remote != null) text += InfoTextAdd("Power state", system.Remote.PowerState.ToString());
            }
            return text + InfoTextEnd();
        }

        /// <summary>
        /// Filter and policy entries are wrappers. They are unwrapped to the inner filter or
        /// policy, so the field dump covers its settings rather than the wrapper.
        /// </summary>
        private string GetItemText(AmtSystem system, object item)
        {
            if (item is CircuitBreakerFilterInfoType) item = ((CircuitBreakerFilterInfoType)item).Filter;
            if (item is CircuitBreakerPolicyInfoType) item = ((CircuitBreakerPolicyInfoType)item).Policy;
            string text = PrintExportClass.GetAssetText(item);
            // A watchdog agent also lists each of its actions, one line apiece, with the action's
            // own line breaks turned into spaces; without the watchdog service only the agent's
            // fields appear.
            if (item is AmtWatchdogAgent && system.Watchdog != null)
                foreach (AmtWatchdogAction a in system.Watchdog.GetActions((AmtWatchdogAgent)item)) text += "Action: " + PrintExportClass.GetAssetText(a).Replace("\r\n", " ") + "\r\n";
            return text;
        }

        // The computer a node belongs to (the node itself or one of its parents).
        private static AmtSystem GetNodeSystem(TreeNode node)
        {
            while (node != null && !(node.Tag is AmtSystem)) node = node.Parent;
            return node == null ? null : (AmtSystem)node.Tag;
        }

        /// <summary>
        /// Depth-first search by reference equality of the Tag; the first match in tree order wins,
        /// and a null tag would match the first untagged node.
        /// </summary>
        private TreeNode FindNode(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag == tag) return n;
                TreeNode f = FindNode(n.Nodes, tag);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>
        /// A null parent gives null, so nested calls such as GetFolder(GetFolder(node, Networking),
        /// Filters) yield null when the computer has no Networking folder, and FillFolder then does
        /// nothing. Only untagged nodes count as folders, so an item named like a folder is never
        /// returned.
        /// </summary>
        private static TreeNode GetFolder(TreeNode parent, string text)
        {
            if (parent != null) foreach (TreeNode n in parent.Nodes) if (n.Tag == null && n.Text == text) return n;
            return null;
        }

        private static TreeNode AddFolder(TreeNode parent, string text)
        {
            // Folders use image 0 and have no Tag, which is what marks them as folders everywhere
            // else.
            TreeNode n = new TreeNode(text, 0, 0);
            parent.Nodes.Add(n);
            return n;
        }

        // Puts the items under the folder, keeping the selection when its item is still there.
        private void FillFolder(TreeNode folder, IEnumerable items, int image)
        {
            if (folder == null) return;
            // The selection is remembered only when it is a direct child of this folder. It is
            // matched by reference below, so it is restored only if the new list contains the same
            // object instance.
            object selected = (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Parent == folder) ? mainTreeView.SelectedNode.Tag : null;
            // The folder is emptied even when the new list is null, which leaves it empty.
            folder.Nodes.Clear();
            if (items == null) return;
            foreach (object item in items)
            {
                if (item == null) continue;
                // Node text comes from the item's ToString; the filter and policy updates
                // overwrite it with the item's name afterwards.
                TreeNode n = new TreeNode(item.ToString(), image, image);
                n.Tag = item;
                folder.Nodes.Add(n);
                if (item == selected) mainTreeView.SelectedNode = n;
            }
        }

        // The folders of a connected computer, for the services it has.
        private void BuildSystemNodes(TreeNode node, AmtSystem system)
        {
            // Rebuilt from scratch on each change to Connected. The folders start empty and are
            // filled later by the UpdateTree methods when fetches complete. Networking appears
            // only if the computer has a circuit breaker or a watchdog service, and each folder
            // only for a service that is present.
            node.Nodes.Clear();
            if (system.CircuitBreaker != null || system.Watchdog != null)
            {
                TreeNode net = AddFolder(node, Resources.TreeNode_Networking);
                if (system.CircuitBreaker != null) { AddFolder(net, Resources.TreeNode_Filters); AddFolder(net, Resources.TreeNode_Policies); }
                if (system.Watchdog != null) AddFolder(net, Resources.TreeNode_Watchdogs);
            }
            if (system.Assets != null) AddFolder(node, Resources.TreeNode_Hardware_Asset);
            if (system.AuditLog != null) AddFolder(node, Resources.TreeNode_Audit_Log);
            if (system.Storage != null) AddFolder(node, Resources.TreeNode_Storage);
            node.Expand();
        }

        /// <summary>
        /// Refills the Filters folder from the circuit breaker and names each node by its filter
        /// name; returns without change if the computer is not in the tree or has no circuit
        /// breaker.
        /// </summary>
        public void UpdateTreeFilters(AmtSystem system)
        {
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null || system.CircuitBreaker == null) return;
            TreeNode folder = GetFolder(GetFolder(node, Resources.TreeNode_Networking), Resources.TreeNode_Filters);
            FillFolder(folder, system.CircuitBreaker.GetCircuitBreakerFilters(), 6);
            // The cast holds because FillFolder has just put only filter info entries in this
            // folder.
            if (folder != null) foreach (TreeNode n in folder.Nodes) n.Text = ((CircuitBreakerFilterInfoType)n.Tag).Filter.FilterName;
            UpdateTreeView();
        }

        public void UpdateTreePolicies(AmtSystem system)
        {
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null || system.CircuitBreaker == null) return;
            TreeNode folder = GetFolder(GetFolder(node, Resources.TreeNode_Networking), Resources.TreeNode_Policies);
            FillFolder(folder, system.CircuitBreaker.GetCircuitBreakerPolicies(), 7);
            if (folder != null)
                foreach (TreeNode n in folder.Nodes)
                {
                    CircuitBreakerPolicyInfoType p = (CircuitBreakerPolicyInfoType)n.Tag;
                    n.Text = p.Policy.PolicyName;
                    // A policy active on either interface, hardware id 0 or 1, gets the
                    // active-policy image 8 instead of 7.
                    if (system.CircuitBreaker.IsPolicyActive(p.PolicyCreationHandle, 0) || system.CircuitBreaker.IsPolicyActive(p.PolicyCreationHandle, 1)) n.ImageIndex = n.SelectedImageIndex = 8;
                }
            UpdateTreeView();
        }

        public void UpdateTreeWatchdogs(AmtSystem system)
        {
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null || system.Watchdog == null) return;
            // Watchdog agents keep the text their ToString gives, with image 9.
            FillFolder(GetFolder(GetFolder(node, Resources.TreeNode_Networking), Resources.TreeNode_Watchdogs), system.Watchdog.GetAgents(), 9);
            UpdateTreeView();
        }

        public void UpdateTreeAssets(AmtSystem system)
        {
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null || system.Assets == null) return;
            // Hardware asset items come from PrintExportClass.GetAssets and use image 10.
            FillFolder(GetFolder(node, Resources.TreeNode_Hardware_Asset), PrintExportClass.GetAssets(system), 10);
            UpdateTreeView();
        }

        public void UpdateTreeStorage(AmtSystem system)
        {
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null || system.Storage == null) return;
            ArrayList items = new ArrayList();
            // Enterprises, then registered applications, then allocations are merged into one list
            // in that order. A null list is skipped, and every entry gets image 13.
            foreach (object[] list in new object[][] { system.Storage.GetEnterpriseEntries(), system.Storage.GetRegisteredApplications(), system.Storage.GetStorageAllocations() })
                if (list != null) items.AddRange(list);
            FillFolder(GetFolder(node, Resources.TreeNode_Storage), items, 13);
            UpdateTreeView();
        }
        #endregion

        #region System events (raised on the stack's threads)
        private void SystemStateChangedHandler(AmtSystem system)
        {
            // Events may still arrive while the form closes; the disposing flag set in FormClosing
            // and IsDisposed make them return early.
            if (disposing || IsDisposed) return;
            // Stack threads call in here. BeginInvoke re-enters this method on the UI thread
            // without blocking the caller, and the early return keeps the tree from being touched
            // off that thread.
            if (InvokeRequired) { BeginInvoke(new AmtSystem.ObjectStateHandler(SystemStateChangedHandler), system); return; }
            TreeNode node = FindNode(mainTreeView.Nodes, system);
            if (node == null) return;
            node.ImageIndex = node.SelectedImageIndex = GetIconIndex(system);
            // A connected computer gets its folders rebuilt; any other state clears them.
            if (system.State == AmtSystemObjState.Connected) BuildSystemNodes(node, system);
            else
            {
                // If the selection is inside this computer, it is moved to the computer node
                // first, so the selected node is not among those removed.
                if (mainTreeView.SelectedNode != null && GetNodeSystem(mainTreeView.SelectedNode) == system) mainTreeView.SelectedNode = node;
                node.Nodes.Clear();
            }
            mainToolStripStatusLabel.Text = system.HostName + ": " + system.State;
            // The panel is refreshed only when the selection still belongs to this computer.
            if (GetNodeSystem(mainTreeView.SelectedNode) == system) UpdateTreeView();
        }

        /// <summary>
        /// Called from stack threads and from the fetch threads started in this class. It marshals
        /// to the UI thread, ignores results for computers no longer connected, and refills the
        /// folder of the service object that finished. Any other object, null included, only
        /// refreshes the view when the selected node belongs to the computer.
        /// </summary>
        public void FetchHandler(AmtSystem system, object obj)
        {
            if (disposing || IsDisposed) return;
            if (InvokeRequired) { BeginInvoke(new AmtSystem.FetchHandler(FetchHandler), system, obj); return; }
            if (system.State != AmtSystemObjState.Connected) return;
            // A circuit breaker fetch covers both filters and policies, so both folders are
            // refilled.
            if (obj is AmtCircuitBreaker) { UpdateTreeFilters(system); UpdateTreePolicies(system); }
            else if (obj is AmtWatchdogRemote) UpdateTreeWatchdogs(system);
            else if (obj is AmtAssetManager) UpdateTreeAssets(system);
            else if (obj is AmtStorage) UpdateTreeStorage(system);
            else if (GetNodeSystem(mainTreeView.SelectedNode) == system) UpdateTreeView();
        }

        /// <summary>
        /// Brings the switchbox node's children in line with the switchbox's computer list.
        /// Children no longer listed are disconnected and removed, and listed computers without a
        /// node are added under it.
        /// </summary>
        public void SwitchboxStateChangedHandler(AmtSwitchBox switchbox)
        {
            if (disposing || IsDisposed) return;
            if (InvokeRequired) { BeginInvoke(new AmtSwitchBox.ObjectStateHandler(SwitchboxStateChangedHandler), switchbox); return; }
            TreeNode node = FindNode(mainTreeView.Nodes, switchbox);
            if (node == null) return;
            node.ImageIndex = node.SelectedImageIndex = GetIconIndex(switchbox);
            // The computers behind the switchbox, as of its last list.
            foreach (TreeNode n in new ArrayList(node.Nodes))
                if (!switchbox.Computers.Contains(n.Tag)) { ((AmtSystem)n.Tag).Disconnect(); n.Remove(); }
            // The removal loop above walks a copy of the children because it removes nodes as it
            // goes, and its cast means only computer nodes may hang under a switchbox. Here
            // membership is tested with FindNode, by reference, among this switchbox's nodes only.
            foreach (AmtSystem s in switchbox.Computers)
                if (FindNode(node.Nodes, s) == null) AddComputer(s, node);
            // Refreshes only when the switchbox node itself is selected.
            if (mainTreeView.SelectedNode == node) UpdateTreeView();
        }

        private void AmtAllNetworkEventSink(IPEndPoint endpoint, AmtAlert alert)
        {
            if (disposing || IsDisposed) return;
            if (InvokeRequired) { BeginInvoke(new AmtNetworkEventHandler(AmtAllNetworkEventSink), endpoint, alert); return; }
            // Only the latest alert is shown: its sender's address and receive time replace the
            // status text, and the alert viewer command clears it.
            eventToolStripStatusLabel.Text = string.Format("Alert from {0} at {1}", endpoint.Address, alert.Received);
        }

        // The devices' TLS certificates are checked by the stack, which keeps its findings in
        // each system's Warnings.
        private bool RemoteCertificateValidationCallbackSink(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        private void uiRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Keeps the state icons of the computers current.
            if (rootNode == null) return;
            foreach (AmtSystem s in Utils.GetNodeTagsofType(rootNode, typeof(AmtSystem)))
            {
                TreeNode n = FindNode(rootNode.Nodes, s);
                // Each computer's icon is recomputed from its state and written only when it
                // differs from the current one.
                int i = GetIconIndex(s);
                if (n != null && n.ImageIndex != i) n.ImageIndex = n.SelectedImageIndex = i;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first, so handlers already queued through BeginInvoke return early while the
            // form shuts down.
            disposing = true;
            SaveSettings();
            // Checked states are stored as the strings True or False.
            Application.UserAppDataRegistry.SetValue("ShowUserNames", showUsernamesToolStripMenuItem.Checked.ToString());
            Application.UserAppDataRegistry.SetValue("ShowDomainNames", showDomainNamesToolStripMenuItem.Checked.ToString());
            Application.UserAppDataRegistry.SetValue("ShowStatusBar", showStatusBarToolStripMenuItem.Checked.ToString());
            if (CurrentPanelControl != null) CurrentPanelControl.Cleanup();
            // The discovery panel is cleaned up separately unless it is the current panel, so no
            // panel gets Cleanup twice.
            if (discoverypanel != null && CurrentPanelControl != discoverypanel) discoverypanel.Cleanup();
            // In single-host mode rootNode is null, the new empty node yields no computers, and
            // the one computer is disconnected on the next line. Each listed computer has its
            // remote session window disposed before it is disconnected.
            foreach (AmtSystem s in Utils.GetNodeTagsofType(rootNode ?? new TreeNode(), typeof(AmtSystem))) { TerminalForm.DisposeRemotingForm(s); s.Disconnect(); }
            if (computerRootNode != null && computerRootNode.Tag is AmtSystem) ((AmtSystem)computerRootNode.Tag).Disconnect();
            // The trap listener is stopped last, after the computers have been disconnected.
            TrapListener.Stop();
        }
        #endregion

        #region Context menu and keys
        private void mainTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only right clicks count. The node under the cursor is selected first, so the Edit
            // menu below is evaluated for that node, and the context menu is rebuilt on every
            // right click.
            if (e.Button != MouseButtons.Right) return;
            TreeNode node = mainTreeView.GetNodeAt(e.X, e.Y);
            if (node != null) mainTreeView.SelectedNode = node;
            // The menu bar is hidden: the context menu carries the Edit commands for the node,
            // then the File, View and Help menus (copies that click the menu bar's items).
            editToolStripMenuItem_DropDownOpening(this, null);
            treeContextMenuStrip.Items.Clear();
            // Available, not Visible, is checked because Visible reports false for every item of a
            // menu that is not shown, while Available gives the item's own setting.
            foreach (ToolStripItem item in editToolStripMenuItem.DropDownItems) if (item.Available) treeContextMenuStrip.Items.Add(MirrorItem(item));
            treeContextMenuStrip.Items.Add(new ToolStripSeparator());
            foreach (ToolStripItem item in new ToolStripItem[] { fileToolStripMenuItem, viewToolStripMenuItem, helpToolStripMenuItem }) treeContextMenuStrip.Items.Add(MirrorItem(item));
            // Mono's tree does not open its context menu by itself.
            if (Utils.IsMono()) treeContextMenuStrip.Show(mainTreeView, e.Location);
        }

        /// <summary>
        /// Copies an item's text, check and enabled state as they are at this moment. A leaf
        /// forwards its click to the original through PerformClick, so the original handler runs,
        /// and a submenu is mirrored recursively. Anything that is not a menu item becomes a
        /// separator, visible only if the original is available.
        /// </summary>
        private static ToolStripItem MirrorItem(ToolStripItem item)
        {
            if (!(item is ToolStripMenuItem)) { ToolStripSeparator separator = new ToolStripSeparator(); separator.Visible = item.Available; return separator; }
            ToolStripMenuItem m = (ToolStripMenuItem)item;
            ToolStripMenuItem copy = new ToolStripMenuItem(m.Text);
            copy.Checked = m.Checked;
            copy.Enabled = m.Enabled;
            copy.Visible = m.Available;
            if (m.DropDownItems.Count == 0) copy.Click += delegate { m.PerformClick(); };
            foreach (ToolStripItem d in m.DropDownItems) copy.DropDownItems.Add(MirrorItem(d));
            return copy;
        }

        private void mainTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete, F5, Enter, Ctrl+C and Ctrl+V run the matching commands, whose handlers are
            // called with null event arguments. Handled is set only for these keys, so other keys
            // keep their default tree behaviour.
            if (e.KeyCode == Keys.Delete) removeSystemToolStripMenuItem_Click(this, null);
            else if (e.KeyCode == Keys.F5 && CurrentPanelControl != null) CurrentPanelControl.ForceUpdatePanel();
            else if (e.KeyCode == Keys.Enter) mainTreeView_DoubleClick(this, null);
            else if (e.Control && e.KeyCode == Keys.C) copyToolStripMenuItem_Click(this, null);
            else if (e.Control && e.KeyCode == Keys.V) pasteToolStripMenuItem_Click(this, null);
            else return;
            e.Handled = true;
        }

        // Shows the commands that apply to the selected node.
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // With nothing selected, root is true, so the commands for the root apply.
            TreeNode node = mainTreeView.SelectedNode;
            object tag = (node == null) ? null : node.Tag;
            string folder = (node != null && tag == null) ? node.Text : null;
            AmtSystem system = tag as AmtSystem;
            AmtSwitchBox sb = tag as AmtSwitchBox;
            bool root = (node == null || node == rootNode);
            bool connected = system != null && system.State == AmtSystemObjState.Connected;
            bool sbConnected = sb != null && sb.state != AmtSwitchBox.AmtSwitchBoxObjState.Disconnected;
            // rootNode is null in single-host mode, which hides adding, removing and direct links.
            bool oneHost = (rootNode == null);
            // Computers can be added at the root, under a switchbox that is not disconnected, or
            // under an MPS server.
            addAMTSystemToolStripMenuItem.Visible = !oneHost && (root || sbConnected || tag is AmtMpsServer);
            addMPSServerToolStripMenuItem1.Visible = !oneHost && root;
            connectToolStripMenuItem.Visible = (system != null && !connected) || (sb != null && !sbConnected);
            disconnectToolStripMenuItem.Visible = connected || sbConnected;
            openWebInterfaceToolStripMenuItem.Visible = system != null;
            takeControlToolStripMenuItem.Visible = connected;
            // Only top-level computers and switchboxes can be removed, so computers behind a
            // switchbox cannot. node is non-null here because a computer or switchbox tag implies
            // a node.
            removeSystemToolStripMenuItem.Visible = !oneHost && (system != null || sb != null) && node.Parent == rootNode;
            removeMPSToolStripMenuItem.Visible = tag is AmtMpsServer;
            // Credentials and the remote management connection apply only to computers reached
            // through a switchbox.
            setCredentialsToolStripMenuItem.Visible = launchRemoteManagementConnectionToolStripMenuItem.Visible = system != null && system.Switchbox != null;
            refreshFiltersToolStripMenuItem.Visible = addFilterToolStripMenuItem.Visible = folder == Resources.TreeNode_Filters;
            removeFilterToolStripMenuItem.Visible = tag is CircuitBreakerFilterInfoType;
            refreshPoliciesToolStripMenuItem.Visible = addPolicyToolStripMenuItem.Visible = folder == Resources.TreeNode_Policies;
            removePolicyToolStripMenuItem.Visible = tag is CircuitBreakerPolicyInfoType;
            // Policy monitor and activation show on the Networking and Policies folders and on a
            // policy. The wired and wireless choices are enabled only on a policy node, since
            // ActivatePolicy needs one.
            policyMonitorToolStripMenuItem.Visible = activateOnToolStripMenuItem.Visible = folder == Resources.TreeNode_Networking || folder == Resources.TreeNode_Policies || tag is CircuitBreakerPolicyInfoType;
            wiredNICToolStripMenuItem.Enabled = wirelessNICToolStripMenuItem.Enabled = tag is CircuitBreakerPolicyInfoType;
            refreshWatchdogsToolStripMenuItem.Visible = addWatchdogToolStripMenuItem.Visible = folder == Resources.TreeNode_Watchdogs;
            removeWatchdogToolStripMenuItem.Visible = tag is AmtWatchdogAgent;
            refreshAssetsToolStripMenuItem.Visible = folder == Resources.TreeNode_Hardware_Asset;
            refreshEventsToolStripMenuItem.Visible = folder == Resources.TreeNode_Audit_Log;
            refreshStorageToolStripMenuItem.Visible = addEditEnterprisesToolStripMenuItem.Visible = folder == Resources.TreeNode_Storage;
            removeEnterpriseToolStripMenuItem.Visible = tag is AmtEnterprise;
            removeApplicationToolStripMenuItem.Visible = allocateBlockToolStripMenuItem.Visible = tag is AmtApplication;
            removeBlockToolStripMenuItem.Visible = tag is AmtStorageAlloc;
            addDirectLinkToolStripMenuItem.Visible = !oneHost && root;
            // Copy applies to the root, a computer, a filter, policy or watchdog, and their three
            // folders; paste applies only to the root and those folders.
            copyToolStripMenuItem.Visible = root || system != null || tag is CircuitBreakerFilterInfoType || tag is CircuitBreakerPolicyInfoType || tag is AmtWatchdogAgent
                || folder == Resources.TreeNode_Filters || folder == Resources.TreeNode_Policies || folder == Resources.TreeNode_Watchdogs;
            pasteToolStripMenuItem.Visible = root || folder == Resources.TreeNode_Filters || folder == Resources.TreeNode_Policies || folder == Resources.TreeNode_Watchdogs;
        }
        #endregion

        #region Menu commands
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AboutForm("Manageability Commander Tool", "Intel(R) Active Management Technology console").ShowDialog(this);
        }

        // A computer reached directly (not through a switchbox or MPS).
        private void addDirectLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddSystemForm form = new AddSystemForm(true);
            if (form.ShowDialog(this) != DialogResult.OK) return;
            // The port is 16993 when TLS is chosen and 16992 otherwise, and UseTls is set on the
            // system as well.
            AmtSystem system = new AmtSystem(form.Hostname, form.UseTls ? 16993 : 16992, form.Username, form.Password, form.RememberPassword, false);
            system.UseTls = form.UseTls;
            AddComputer(system);
            if (rootNode != null) rootNode.Expand();
            SaveSettings();
        }

        private void addMPSServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Defaults are 3128 for HTTP and 1080 for SOCKS. A cancelled dialog, an empty host, or
            // a port that is not a whole number from 0 to 65535, such as 70000, ends the command
            // without a message.
            string[] v = AskText("Add MPS Server", new string[] { "MPS host", "HTTP port", "SOCKS port", "Username", "Password" }, new string[] { "", "3128", "1080", "", "" });
            if (v == null || v[0].Length == 0) return;
            ushort http, socks;
            if (!ushort.TryParse(v[1], out http) || !ushort.TryParse(v[2], out socks)) return;
            AddMps(new AmtMpsServer(v[0], http, socks, v[3], v[4]));
            if (rootNode != null) rootNode.Expand();
            SaveSettings();
        }

        private void addEditEnterprisesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || system.Storage == null) return;
            string[] v = AskText("Add Enterprise", new string[] { "Enterprise name" }, new string[] { "" });
            if (v == null || v[0].Length == 0) return;
            // The result of adding is not checked; the storage folder is refilled either way.
            system.Storage.AddEnterpriseEntry(v[0]);
            UpdateTreeStorage(system);
        }

        private void removeEnterpriseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            // system.Storage is not tested here because enterprise, application and allocation
            // nodes are put in the tree only by UpdateTreeStorage, which requires a storage
            // service.
            if (system == null || !(mainTreeView.SelectedNode.Tag is AmtEnterprise)) return;
            system.Storage.RemoveEnterpriseEntry((AmtEnterprise)mainTreeView.SelectedNode.Tag);
            UpdateTreeStorage(system);
        }

        private void removeApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || !(mainTreeView.SelectedNode.Tag is AmtApplication)) return;
            system.Storage.RemoveApplication((AmtApplication)mainTreeView.SelectedNode.Tag);
            UpdateTreeStorage(system);
        }

        private void allocateBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || !(mainTreeView.SelectedNode.Tag is AmtApplication)) return;
            // The size defaults to 4096 bytes. A cancelled dialog or a size that is not an
            // unsigned whole number, such as -1, ends the command, and an empty block name is
            // passed on as is.
            string[] v = AskText("Allocate Block", new string[] { "Block name", "Size (bytes)" }, new string[] { "", "4096" });
            uint size;
            if (v == null || !uint.TryParse(v[1], out size)) return;
            AmtStorageBlock block;
            AmtStorageWrapper.AmtStorageStatus r = system.Storage.AllocateBlock((AmtApplication)mainTreeView.SelectedNode.Tag, v[0], size, out block);
            // The storage status is shown in the status bar whether or not it succeeded, and the
            // folder is refilled in both cases.
            mainToolStripStatusLabel.Text = "Allocate block: " + r;
            UpdateTreeStorage(system);
        }

        // A block allocation of a partner application (FPACL entry).
        private void removeBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || !(mainTreeView.SelectedNode.Tag is AmtStorageAlloc)) return;
            system.Storage.RemoveStorageFpaclEntry((AmtStorageAlloc)mainTreeView.SelectedNode.Tag);
            UpdateTreeStorage(system);
        }

        private void refreshStorageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || system.Storage == null) return;
            system.Storage.ClearCache();
            UpdateTreeStorage(system);
        }

        private void refreshFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || system.CircuitBreaker == null) return;
            // Filters and policies come from the same circuit breaker, so after its cache is
            // cleared both folders are refilled.
            system.CircuitBreaker.ClearCache();
            UpdateTreeFilters(system);
            UpdateTreePolicies(system);
        }

        private void refreshWatchdogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || system.Watchdog == null) return;
            system.Watchdog.ClearCache();
            UpdateTreeWatchdogs(system);
        }

        // Activates the selected policy on the wired (hardware id 0) or wireless (1) interface,
        // keeping the policy active on the other one.
        private void ActivatePolicy(uint nic)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null || !(mainTreeView.SelectedNode.Tag is CircuitBreakerPolicyInfoType)) return;
            CircuitBreakerPolicyInfoType policy = (CircuitBreakerPolicyInfoType)mainTreeView.SelectedNode.Tag;
            // The list holds the selected policy on this interface plus every policy currently
            // active on the other one. With wired (nic 0) chosen, policy A selected and B active
            // on wireless, the list is (0, A) and (1, B); policies active on the wired interface
            // before are not carried over.
            ArrayList list = new ArrayList();
            CircuitBreakerHardwarePolicyType hp = new CircuitBreakerHardwarePolicyType();
            hp.HardwareID = nic;
            hp.PolicyCreationHandle = policy.PolicyCreationHandle;
            list.Add(hp);
            // 1 - nic is the other interface, given the 0 or 1 passed by the two menu handlers
            // below.
            foreach (CircuitBreakerPolicyInfoType p in system.CircuitBreaker.GetCircuitBreakerPolicies())
                if (system.CircuitBreaker.IsPolicyActive(p.PolicyCreationHandle, 1 - nic))
                {
                    CircuitBreakerHardwarePolicyType other = new CircuitBreakerHardwarePolicyType();
                    other.HardwareID = 1 - nic;
                    other.PolicyCreationHandle = p.PolicyCreationHandle;
                    list.Add(other);
                }
            AmtCallStatus r = system.CircuitBreaker.CircuitBreakerEnablePolicies((CircuitBreakerHardwarePolicyType[])list.ToArray(typeof(CircuitBreakerHardwarePolicyType)));
            // A failure is reported in a message box, and the policy folder is refilled either
            // way.
            if (r != AmtCallStatus.SUCCESS) Utils.ErrorMessageBox(this, "CircuitBreakerEnablePolicies", r);
            UpdateTreePolicies(system);
        }

        private void wiredNICToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActivatePolicy(0);
        }

        private void wirelessNICToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActivatePolicy(1);
        }

        private void removeSystemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = mainTreeView.SelectedNode;
            // Only direct children of the root can be removed, and nothing is removed in
            // single-host mode.
            if (node == null || node.Parent != rootNode || rootNode == null) return;
            // An MPS node is passed to its own remove command before any confirmation here.
            if (node.Tag is AmtMpsServer) { removeMPSToolStripMenuItem_Click(sender, e); return; }
            if (!(node.Tag is AmtSystem) && !(node.Tag is AmtSwitchBox)) return;
            if (MessageBox.Show(this, Resources.MainForm_ConfirmRemove, node.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) return;
            if (node.Tag is AmtSystem)
            {
                AmtSystem system = (AmtSystem)node.Tag;
                // The remote session window is disposed and the computer disconnected before the
                // event handlers are detached. Once they are detached, events the computer raises
                // no longer reach this form for a node that is gone.
                TerminalForm.DisposeRemotingForm(system);
                system.Disconnect();
                system.OnStateChanged -= this.SystemStateChangedHandler;
                system.OnFetchCompleted -= this.FetchHandler;
            }
            else
            {
                AmtSwitchBox switchbox = (AmtSwitchBox)node.Tag;
                switchbox.Disconnect();
                switchbox.OnStateChanged -= this.SwitchboxStateChangedHandler;
            }
            node.Remove();
            SaveSettings();
        }

        // The computer list as an XML file (the same form as the clipboard copy of the list).
        private void saveComputersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rootNode == null) return;
            saveFileDialog.Filter = Resources.MainForm_FD_Computers;
            saveFileDialog.FileName = "Computers.xml";
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;
            SaveComputers(saveFileDialog.FileName);
        }

        private void loadComputersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rootNode == null) return;
            openFileDialog.Filter = Resources.MainForm_FD_Computers;
            if (openFileDialog.ShowDialog(this) != DialogResult.OK) return;
            LoadComputers(openFileDialog.FileName);
        }

        /// <summary>
        /// Writes one settings entry per direct child of the root, in tree order; computers behind
        /// a switchbox are not written as entries of their own. Needs rootNode, which both menu
        /// callers check.
        /// </summary>
        public void SaveComputers(string file)
        {
            ArrayList list = new ArrayList();
            foreach (TreeNode n in rootNode.Nodes)
            {
                if (n.Tag is AmtSystem) list.Add(new AmtSerialSystemSettings((AmtSystem)n.Tag));
                else if (n.Tag is AmtSwitchBox) list.Add(new AmtSerialSystemSettings((AmtSwitchBox)n.Tag));
                else if (n.Tag is AmtMpsServer) list.Add(new AmtSerialSystemSettings((AmtMpsServer)n.Tag));
            }
            File.WriteAllText(file, Utils.Serialize(list.ToArray(typeof(AmtSerialSystemSettings)), typeof(AmtSerialSystemSettings[])));
        }

        public void LoadComputers(string file)
        {
            AmtSerialSystemSettings[] list = (AmtSerialSystemSettings[])Utils.Unserialize(File.ReadAllText(file), typeof(AmtSerialSystemSettings[]));
            // When Unserialize returns null, nothing is added.
            if (list == null) return;
            foreach (AmtSerialSystemSettings s in list)
            {
                // Loaded entries are added to the tree that is already there. An entry without the
                // switchbox flag is a computer. With the flag, the MPS marker host name marks an
                // MPS server and anything else is a switchbox, and an MPS entry that yields no
                // server is skipped.
                if (!s.Switchbox) AddComputer(s.GetSystem());
                else if (s.Hostname == AmtSerialSystemSettings.MpsMarker) { AmtMpsServer mps = s.GetMPS(); if (mps != null) AddMps(mps); }
                else AddSwitchbox(s.GetSwitchbox());
            }
            rootNode.Expand();
            SaveSettings();
        }

        private void openWebInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = GetNodeSystem(mainTreeView.SelectedNode);
            if (system == null) return;
            // If starting the browser fails for any reason, the URL is shown in a message box
            // instead.
            try { Process.Start(system.WebURL); }
            catch (Exception) { MessageBox.Show(this, system.WebURL, Resources.MainForm_Computer_Info, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }

        private void certificateManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The certificates the console may use to sign in to devices and the trusted roots.
            string text = "";
            // Each valid console certificate adds its long description. The trusted roots go to a
            // PEM file in the program's folder, and its path is listed only when that call returns
            // true.
            foreach (X509Certificate2 c in CertificateOperations.GetValidConsoleCertificates()) text += CertificateOperations.GetCertificateLongString(c) + "\r\n";
            string pem = Path.Combine(Application.StartupPath, "Trusted Root Certificates.pem");
            if (CertificateOperations.AllTrustedRootsToPemFile(pem)) text += "Trusted roots: " + pem + "\r\n";
            ShowInformation("Certificate Manager", "Console certificates", text, Resources.ImageLab);
        }

        private void batchRemoteControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One batch window is kept and reused; a new one is made only when none exists or the
            // old one was closed and disposed.
            if (batchForm == null || batchForm.IsDisposed) batchForm = new BatchForm(this);
            batchForm.Show(this);
            batchForm.Activate();
        }

        private void alertViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opening the viewer clears the last-alert text from the status bar.
            new AlertViewer().Show(this);
            eventToolStripStatusLabel.Text = "";
        }

        private void clearWebServicesCacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Covers every computer in the tree, or the single one in single-host mode, and
            // refreshes the view once afterwards.
            foreach (AmtSystem s in GetAllSystems()) s.ClearCache();
            UpdateTreeView();
        }

        private void fetchWebServiceCacheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (AmtSystem s in GetAllSystems())
                if (s.State == AmtSystemObjState.Connected) new Thread(delegate() { s.FetchCache(); FetchHandler(s, null); }).Start();
        }

        private ArrayList GetAllSystems()
        {
            // With a root, this returns all computers found under it; in single-host mode it
            // returns a list with the one computer of computerRootNode, or an empty list.
            if (rootNode != null) return Utils.GetNodeTagsofType(rootNode, typeof(AmtSystem));
            ArrayList list = new ArrayList();
            if (computerRootNode != null && computerRootNode.Tag is AmtSystem) list.Add(computerRootNode.Tag);
            return list;
        }

        private void displayToolTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            displayToolTipsToolStripMenuItem.Checked = !displayToolTipsToolStripMenuItem.Checked;
            // The menu check and the tooltip's Active flag are toggled together.
            mainToolTip.Active = displayToolTipsToolStripMenuItem.Checked;
        }

        private void showManageabilityStackDebugInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AmtDebugForm().Show(this);
        }

        // A small dialog of labelled text boxes; null when cancelled.
        private string[] AskText(string title, string[] labels, string[] values)
        {
            Form f = new Form();
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.MaximizeBox = f.MinimizeBox = false;
            // Height grows 28 pixels per field. The five MPS fields give a client height of
            // 5*28+48 = 188, text boxes at y 12 to 124, and buttons at y 156.
            f.ClientSize = new Size(320, labels.Length * 28 + 48);
            TextBox[] boxes = new TextBox[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                Label l = new Label();
                l.Text = labels[i];
                l.SetBounds(12, 15 + i * 28, 100, 20);
                boxes[i] = new TextBox();
                // values needs at least as many entries as labels.
                boxes[i].Text = values[i];
                boxes[i].SetBounds(116, 12 + i * 28, 192, 20);
                f.Controls.Add(l);
                f.Controls.Add(boxes[i]);
            }
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(152, labels.Length * 28 + 16, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(233, labels.Length * 28 + 16, 75, 24);
            f.Controls.Add(ok); f.Controls.Add(cancel);
            f.AcceptButton = ok; f.CancelButton = cancel;
            if (f.ShowDialog(this) != DialogResult.OK) return null;
            // Each answer is trimmed, and the array keeps the order of the labels.
            return Array.ConvertAll(boxes, b => b.Text.Trim());
        }
        #endregion
    }
}
