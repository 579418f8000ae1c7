/*
 * Copies and pastes tree items through the clipboard as XML: circuit breaker filters and policies,
 * watchdog agents with their actions, and saved computer settings. This part of the form also
 * handles display options, language switching, connection toggling, clearing the computer list,
 * branding, and the per-computer policy monitor window. Copy serializes the selected node's Tag,
 * or the Tags of every child of a group node. Paste deserializes, trying the array shape first and
 * then the single shape, creates the items on the owning system, and refreshes that branch. Filter
 * and policy text passes through ConvertToStdXml on copy and ConvertFromStdXml on paste, so the
 * two must stay in step. The owning AmtSystem is found by walking a fixed number of Parent links:
 * item nodes sit three levels below their computer, the Filters, Policies and Watchdogs group
 * nodes two levels below, and the Networking node one level below.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ManageabilityStack;
using common.amt.CircuitBreaker;
using System.Threading;
using System.IO;
using System.Net;
using IntelAmtControls;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace ManageabilityCommanderTool
{
    public partial class MainForm : Form
    {
		//Change all CircuitBreakerFilterType and CircuitBreakerPolicyType namespace types into new types for both serializing and unserializing
		//This also include TotalCircuitBreakerPolicy type
		private string ConvertToStdXml(string xml)
		{
			// String.Replace matches exact text, so a root is renamed to CBFilter or CBRuleSet
			// only when it carries exactly these xsi/xsd declarations, or, for filters, none at
			// all, as array members do.
			xml = xml.Replace("<CircuitBreakerFilterType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">",
					  		  "<CBFilter>");

			xml = xml.Replace("<CircuitBreakerFilterType>",
					  		  "<CBFilter>");

			xml = xml.Replace("</CircuitBreakerFilterType>",
					  		  "</CBFilter>");

			// Strips every circuit breaker default-namespace attribute wherever it appears, so the
			// clipboard text carries bare child elements that ConvertFromStdXml must re-qualify
			// one by one.
			xml = xml.Replace(" xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\"",
					  		  "");

			xml = xml.Replace("<TotalCircuitBreakerPolicy xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">",
					  		  "<CBRuleSet>");

			xml = xml.Replace("</TotalCircuitBreakerPolicy>",
					  		  "</CBRuleSet>");

			return xml;
		}

		//Change back to original CircuitBreakerFilterType and CircuitBreakerPolicyType namespace types for both serializing and unserializing
		//This also include TotalCircuitBreakerPolicy type
		private string ConvertFromStdXml(string xml)
		{
			// Inside a serialized array, the xsi/xsd declarations sit on the array root, so each
			// CBFilter becomes a bare element. A lone filter is the document root, so its tag gets
			// the declarations back.
			if(xml.IndexOf("</ArrayOfCircuitBreakerFilterType>") >= 0)
				xml = xml.Replace("<CBFilter>",
					  			  "<CircuitBreakerFilterType>");
			else
				xml = xml.Replace("<CBFilter>",
					  			  "<CircuitBreakerFilterType xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");

			xml = xml.Replace("</CBFilter>",
					  		  "</CircuitBreakerFilterType>");

			// Each child element listed here gets the default namespace back as its own attribute,
			// undoing the strip in ConvertToStdXml. A child element not listed stays without a
			// namespace, and the deserializer may then ignore it.
			xml = xml.Replace("<FilterName>",
					  		  "<FilterName xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<FilterDirection>",
					  		  "<FilterDirection xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<FilterProfile>",
					  		  "<FilterProfile xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<FilterProfileData>",
					  		  "<FilterProfileData xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<FilterPacket>",
					  		  "<FilterPacket xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<ActionEventOnMatch>",
					  		  "<ActionEventOnMatch xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<PolicyName>",
					  		  "<PolicyName xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<PolicyPrecedence>",
					  		  "<PolicyPrecedence xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<FilterCreationHandles>",
					  		  "<FilterCreationHandles xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<DefaultTXFilter>",
					  		  "<DefaultTXFilter xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");

			xml = xml.Replace("<DefaultRXFilter>",
					  		  "<DefaultRXFilter xmlns=\"http://schemas.intel.com/2004/12/management/PC/CircuitBreaker\">");


			// Policies always regain the xsi/xsd declarations, whether or not the text is an
			// array.
			xml = xml.Replace("<CBRuleSet>",
					  		  "<TotalCircuitBreakerPolicy xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");

			xml = xml.Replace("</CBRuleSet>",
					  		  "</TotalCircuitBreakerPolicy>");

			return xml;
		}

		/// <summary>
		/// Chooses what to copy from the selected node. Item nodes are recognised by the exact
		/// runtime type of their Tag. Group nodes have a null Tag and are recognised by their
		/// display text, compared with the localized resource string. Filters and policies go to
		/// the clipboard as converted text, with copy set to true so the text stays after the
		/// program exits; watchdogs and computers go through Utils.SerializeToClipboard.
		/// </summary>
		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (mainTreeView.SelectedNode == null) return;
			TreeNode node = mainTreeView.SelectedNode;
			// GetType equality is exact, so a subclass of CircuitBreakerFilterInfoType would not
			// match this branch.
			if(node.Tag != null && node.Tag.GetType() == typeof(CircuitBreakerFilterInfoType)) {
				//Copy CB filter
				CircuitBreakerFilterInfoType filter = (CircuitBreakerFilterInfoType)node.Tag;
				string xmlStr = Utils.Serialize(filter.Filter, typeof(CircuitBreakerFilterType));
				Clipboard.SetDataObject(ConvertToStdXml(xmlStr), true);
			}
			else if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Filters)) {
				//Copy all CB filters
				ArrayList arr = new ArrayList();

				// Every child of the Filters node is cast to CircuitBreakerFilterInfoType, so a
				// child with any other Tag makes the cast throw.
				foreach(TreeNode tNode in node.Nodes) {
					arr.Add(((CircuitBreakerFilterInfoType)tNode.Tag).Filter);
				}

				// The typed array makes the serializer write an array root, which
				// ConvertFromStdXml later detects. An empty Filters node gives an empty array.
				CircuitBreakerFilterType[] filters = (CircuitBreakerFilterType[])arr.ToArray(typeof(CircuitBreakerFilterType));

				string filtersXmlStr = Utils.Serialize(filters, typeof(CircuitBreakerFilterType[]));

				Clipboard.SetDataObject(ConvertToStdXml(filtersXmlStr), true);
			}
			else if(node.Tag != null && node.Tag.GetType() == typeof(AmtWatchdogAgent)) {
				//Copy watchdog agent
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Parent.Tag;

				AmtCompleteWatchdogAgent compWd = new AmtCompleteWatchdogAgent();

				compWd.agent = (AmtWatchdogAgent)node.Tag;

				// The system's current actions for this agent are bundled with the agent, so paste
				// can restore both together.
				compWd.actions = system.Watchdog.GetActions(compWd.agent);

				Utils.SerializeToClipboard(compWd, typeof(AmtCompleteWatchdogAgent));
			}
			else if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Watchdogs)) {
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;
				ArrayList arr = new ArrayList();

				foreach(TreeNode tNode in node.Nodes) {
					AmtCompleteWatchdogAgent compWd = new AmtCompleteWatchdogAgent();
					compWd.agent = (AmtWatchdogAgent)tNode.Tag;
					compWd.actions = system.Watchdog.GetActions(compWd.agent);
					arr.Add(compWd);
				}

				AmtCompleteWatchdogAgent[] arrCompWd = (AmtCompleteWatchdogAgent[])arr.ToArray(typeof(AmtCompleteWatchdogAgent));

				Utils.SerializeToClipboard(arrCompWd, typeof(AmtCompleteWatchdogAgent[]));
			}
			else if(node.Tag != null && node.Tag.GetType() == typeof(CircuitBreakerPolicyInfoType)) {
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Parent.Tag;

				CircuitBreakerPolicyType policy = ((CircuitBreakerPolicyInfoType)node.Tag).Policy;

				// The policy is wrapped together with its system. On paste, GetFilterhandles maps
				// this wrapper back to filter handles on the target system.
				AmtCircuitBreaker.TotalCircuitBreakerPolicy totalPolicy = new AmtCircuitBreaker.TotalCircuitBreakerPolicy(system, policy);

				string totalPolicyXmlStr = Utils.Serialize(totalPolicy, typeof(AmtCircuitBreaker.TotalCircuitBreakerPolicy));

				Clipboard.SetDataObject(ConvertToStdXml(totalPolicyXmlStr), true);
			}
			else if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Policies)) {
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;
				ArrayList arr = new ArrayList();

				foreach(TreeNode tNode in node.Nodes) {
					CircuitBreakerPolicyType policy = ((CircuitBreakerPolicyInfoType)tNode.Tag).Policy;
					AmtCircuitBreaker.TotalCircuitBreakerPolicy totalPolicy = new AmtCircuitBreaker.TotalCircuitBreakerPolicy(system, policy);
					arr.Add(totalPolicy);
				}

				AmtCircuitBreaker.TotalCircuitBreakerPolicy[] arrTotalPolicy = (AmtCircuitBreaker.TotalCircuitBreakerPolicy[])arr.ToArray(typeof(AmtCircuitBreaker.TotalCircuitBreakerPolicy));

				string totalPoliciesXmlStr = Utils.Serialize(arrTotalPolicy, typeof(AmtCircuitBreaker.TotalCircuitBreakerPolicy[]));

				Clipboard.SetDataObject(ConvertToStdXml(totalPoliciesXmlStr), true);
			}
			else if(node.Tag != null && node.Tag.GetType() == typeof(AmtSystem)) {
     				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Tag;

				// Builds an AmtSerialSystemSettings snapshot of the selected computer; paste on
				// the root node turns it back into a system with GetSystem.
				AmtSerialSystemSettings serialSettings = new AmtSerialSystemSettings(system);

     				Utils.SerializeToClipboard(serialSettings, typeof(AmtSerialSystemSettings));
			} else if(node == rootNode) {
				ArrayList arr = new ArrayList();

				foreach(TreeNode tNode in rootNode.Nodes) {
					// Only AmtSystem children are gathered; other root children, such as switch
					// boxes, are skipped.
					if(tNode.Tag.GetType() == typeof(AmtSystem)) {
						arr.Add(new AmtSerialSystemSettings((AmtSystem)tNode.Tag));
					}
				}

				AmtSerialSystemSettings[] serializeArray = (AmtSerialSystemSettings[])arr.ToArray(typeof(AmtSerialSystemSettings));

     				Utils.SerializeToClipboard(serializeArray, typeof(AmtSerialSystemSettings[]));
			}
		}

		/// <summary>
		/// Mirrors the copy handler. For each group node it first tries the array shape, then the
		/// single shape, treating a null result as "not this shape". A successful branch returns at
		/// once, so at most one kind of item is pasted per click. If neither shape matches, control
		/// falls through to the later group tests, whose text checks then fail.
		/// </summary>
		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (mainTreeView.SelectedNode == null) return;
			TreeNode node = mainTreeView.SelectedNode;
			if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Filters)) {
				//Paste CB filters
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;

				// Reads the clipboard as plain text and does nothing when no string is there.
				string xmlStr = (string)Clipboard.GetDataObject().GetData(typeof(string));
				if (xmlStr == null) return;
				// Namespaces must be restored before deserializing, because the clipboard text
				// holds the short CBFilter tags.
				xmlStr = ConvertFromStdXml(xmlStr);

				CircuitBreakerFilterType[] filters = (CircuitBreakerFilterType[])Utils.Unserialize(xmlStr, 
										     								  typeof(CircuitBreakerFilterType[]));

				if(filters != null) {
					foreach(CircuitBreakerFilterType filter in filters)
						system.CircuitBreaker.CircuitBreakerCreateFilter(filter);
					UpdateTreeFilters(system);
					return;
				}

				CircuitBreakerFilterType filter2 = (CircuitBreakerFilterType)Utils.Unserialize(xmlStr, 
										     								  typeof(CircuitBreakerFilterType));

				if(filter2 != null) {
					system.CircuitBreaker.CircuitBreakerCreateFilter(filter2);
					UpdateTreeFilters(system);
					return;
				}
			}
			if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Watchdogs)) {
				//Paste WD agents
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;

				AmtCompleteWatchdogAgent[] compWds = (AmtCompleteWatchdogAgent[])Utils.UnSerializeFromClipboard(typeof(AmtCompleteWatchdogAgent[]));

				if(compWds != null) {
					foreach(AmtCompleteWatchdogAgent compWd in compWds) {
						system.Watchdog.Add(compWd.agent);
						// SetActions is called only when at least one action was copied, so an
						// agent with an empty action list is only added.
						if(compWd.actions.Length > 0)
							system.Watchdog.SetActions(compWd.agent, compWd.actions);
					}
					UpdateTreeWatchdogs(system);
					return;
				}

				AmtCompleteWatchdogAgent compWd2 = (AmtCompleteWatchdogAgent)Utils.UnSerializeFromClipboard(typeof(AmtCompleteWatchdogAgent));

				if(compWd2 != null) {
					//Paste single WD agent
					system.Watchdog.Add(compWd2.agent);
					if(compWd2.actions.Length > 0)
						system.Watchdog.SetActions(compWd2.agent, compWd2.actions);
					UpdateTreeWatchdogs(system);
					return;
				}
			}
			if(node.Tag == null && node.Text.Equals(Properties.Resources.TreeNode_Policies)) {
				//Paste CB policy
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;

				string xmlStr = (string)Clipboard.GetDataObject().GetData(typeof(string));
				if (xmlStr == null) return;
				xmlStr = ConvertFromStdXml(xmlStr);

				AmtCircuitBreaker.TotalCircuitBreakerPolicy[] policies = (AmtCircuitBreaker.TotalCircuitBreakerPolicy[])Utils.Unserialize(xmlStr, 
										     								   typeof(AmtCircuitBreaker.TotalCircuitBreakerPolicy[]));

				if(policies != null) {
					foreach(AmtCircuitBreaker.TotalCircuitBreakerPolicy policy in policies) {
						//Add existing filters into policy
						policy.Policy.FilterCreationHandles = policy.GetFilterhandles(system);
						system.CircuitBreaker.CircuitBreakerCreatePolicy(policy.Policy);
					}
					UpdateTreePolicies(system);
					return;
				}

				AmtCircuitBreaker.TotalCircuitBreakerPolicy policy2 = (AmtCircuitBreaker.TotalCircuitBreakerPolicy)Utils.Unserialize(xmlStr, 
										     								  typeof(AmtCircuitBreaker.TotalCircuitBreakerPolicy));

				if(policy2 != null) {
					policy2.Policy.FilterCreationHandles = policy2.GetFilterhandles(system);
					system.CircuitBreaker.CircuitBreakerCreatePolicy(policy2.Policy);
					UpdateTreePolicies(system);
					return;
				}
			}
			if(node == rootNode) {
				// The single-computer shape is tried first, then the array. Each result becomes a
				// new tree entry through AddComputer.
				AmtSerialSystemSettings settings = (AmtSerialSystemSettings)Utils.UnSerializeFromClipboard(typeof(AmtSerialSystemSettings));

       				if(settings != null) {
					AddComputer(settings.GetSystem());
       				} else {
       					//Try Unserialize to array
       					AmtSerialSystemSettings[] serArr = (AmtSerialSystemSettings[])Utils.UnSerializeFromClipboard(typeof(AmtSerialSystemSettings[]));

					if(serArr != null) {
       						foreach(AmtSerialSystemSettings ser in serArr) {
       							AddComputer(ser.GetSystem());
       						}
       					}
				}
			}
		}

		#region In-place Language Selection
		/// <summary>
		/// Returns quietly when the requested culture equals the current UI culture; CultureInfo
		/// equality compares names, so "en" and "en-US" count as different. On Yes, only the
		/// thread's UI culture changes, and the form is closed rather than relabelled in place.
		/// </summary>
		private void ChangeLanguage(string lang)
		{
			if (System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(new System.Globalization.CultureInfo(lang))) return;
			if (MessageBox.Show(this, Properties.Resources.LanguagesChanging, Properties.Resources.LanguagesTitle,MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
				Close();
			}
		}
		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeLanguage("en");
		}

		private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeLanguage("zh-CHS");
		}

		private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeLanguage("ja-JP");
		}

		private void koreanToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeLanguage("ko");
		}
		#endregion
		private void ManageabilityDTKLatestNewsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutForm.GotoNews();
		}

		private void ManageabilityDTKDownloadToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutForm.GotoDownloads();
		}

		private void ManageabilityDTKSupportForumsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutForm.GotoForums();
		}
		private void showStatusBarToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			// Status bar visibility simply follows the menu item's check state.
			statusStrip.Visible = showStatusBarToolStripMenuItem.Checked;
		}

		private void showUsernamesToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			// rootNode may still be null before the tree is built; then there is nothing to
			// rename.
			if (rootNode != null)
			{
				UpdateTreeViewNamesRec(rootNode);
			}
		}

		private void showDomainNamesToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			if (rootNode != null)
			{
				UpdateTreeViewNamesRec(rootNode);
			}
		}

		private void UpdateTreeViewNamesRec(TreeNode n)
		{
			// Depth-first walk. Each descendant whose GetNodeName returns text is renamed; group
			// nodes have null Tags, get null back, and keep their labels.
			foreach (TreeNode child in n.Nodes)
			{
				string newText = GetNodeName(child);
				if (newText != null) child.Text = newText;
				UpdateTreeViewNamesRec(child);
			}

			// Invalidate runs once for every node visited by this recursion when running on Mono.
			if (Utils.IsMono()) mainTreeView.Invalidate();
		}

		/// <summary>
		/// Builds the label for a computer or switch box from its host name (full or shortened)
		/// and, if enabled, a separator and a user part. For example, host "a.b.c" with short names
		/// and user "admin" shown gives "a" + SlashSeperator + "admin". Any other Tag type gives
		/// null.
		/// </summary>
		private string GetNodeName(TreeNode n)
		{
			if (n.Tag == null) return null;

			if(n.Tag.GetType() == typeof(AmtSystem))
			{
				string txt = "";
				AmtSystem system = (AmtSystem)n.Tag;
				if (showDomainNamesToolStripMenuItem.Checked)
				{
					txt += system.HostName;
				}
				else
				{
					txt += GetShortHostName(system.HostName);
				}
				
				if (showUsernamesToolStripMenuItem.Checked)
				{
					// A computer reached directly shows its own user; one reached through a switch
					// box shows the switch user and switch key.
					if (system.Switchbox == null)
					{
						// Empty user name and password mean Kerberos sign-in, so the label shows
						// the Kerberos local-user text instead of a blank name. Both strings must
						// be non-null here, because Length is read directly.
						if (system.Username.Length == 0 && system.Password.Length == 0)  
						{  // attemp to log in with Kerberos authentication
							txt += Properties.Resources.SlashSeperator+ Properties.Resources.KerberosLocalUser;
						}
						else
						{
							txt += Properties.Resources.SlashSeperator + system.Username;
						}
					}
					else
					{
						// When no switch user is set, a "not specified" label is shown, still
						// followed by the switch key in parentheses.
						if (system.SwitchUsername == null || system.SwitchUsername.Length == 0 )
						{
							txt += Properties.Resources.SlashSeperator + Properties.Resources.NotSpecified+" ("+system.Switchkey+")";
						}
						else
						{
							txt += Properties.Resources.SlashSeperator + system.SwitchUsername + " (" + system.Switchkey + ")";
						}
					}
				}
				return txt;
			}
			else if (n.Tag.GetType() == typeof(AmtSwitchBox))
			{
				string txt = "";
				AmtSwitchBox sb = (AmtSwitchBox)n.Tag;
				if (showDomainNamesToolStripMenuItem.Checked)
				{
					txt = sb.HostName;
				}
				else
				{
					txt = GetShortHostName(sb.HostName);
				}
				if (showUsernamesToolStripMenuItem.Checked)
				{
					txt += Properties.Resources.SlashSeperator + sb.Username;
				}
				return txt;
			}
			return null;
		}

		/// <summary>
		/// IP literals are returned unchanged, so a dotted IPv4 address is not cut at its first
		/// dot. Any other name is cut before its first dot: "a.b.c" gives "a", and a name with no
		/// dot is returned whole.
		/// </summary>
		private static string GetShortHostName(string longHostName)
		{
			IPAddress junk = null;
			if (!IPAddress.TryParse(longHostName, out junk))
			{
				int dot = longHostName.IndexOf(".");
				if (dot >= 0) return longHostName.Substring(0, dot);
			}
			return longHostName;
		}
		private void refreshSwitchboxToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (mainTreeView.SelectedNode == null) return;
			if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(AmtSwitchBox))
			{
				AmtSwitchBox sb = (AmtSwitchBox)mainTreeView.SelectedNode.Tag;
				bool usingV3;
				// Refreshes the switch box's computer list; the usingV3 result is not used here.
				sb.UpdateComputerList(out usingV3);
			}
		}
        /// <summary>
        /// Double-click toggles the connection. A connected computer, or a switch box in READY
        /// state, is disconnected; anything else goes through the normal connect handler.
        /// </summary>
        private void mainTreeView_DoubleClick(object sender, EventArgs e)
        {
            if (mainTreeView.SelectedNode == null) return;
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(AmtSystem))
            {
				AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Tag;
				if (system.State == AmtSystemObjState.Connected)
				{
					system.Disconnect();
				}
				else
				{
					connectToolStripMenuItem_Click(this, null);
				}
            }
            if (mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(AmtSwitchBox))
            {
                AmtSwitchBox switchbox = (AmtSwitchBox)mainTreeView.SelectedNode.Tag;
				if (switchbox.state == AmtSwitchBox.AmtSwitchBoxObjState.READY)
				{
					switchbox.Disconnect();
				}
				else
				{
					connectToolStripMenuItem_Click(this, null);
				}
            }
        }

        private void advancedPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AdvancedPropertiesForm().ShowDialog(this);
        }

        private void launchRemoteManagementConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = mainTreeView.SelectedNode;
            if (node == null) return;
            // Remote management is offered only for computers reached through a switch box; direct
            // computers return here.
            if (node.Tag == null || node.Tag.GetType() != typeof(AmtSystem)) return;
            AmtSystem system = (AmtSystem)mainTreeView.SelectedNode.Tag;
            if (system.Switchbox == null) return;

            RemoteManagementTargetForm res = new RemoteManagementTargetForm(system);
            if (res.ShowDialog(this) == DialogResult.OK)
            {
                // The target host, port, credentials and host identity all come from the dialog,
                // and are used only when it is closed with OK.
                system.Switchbox.LaunchRemoteManagement(system, res.Host, res.Port, res.Username, res.Password, res.HostIdentity);
            }
        }

        private void switchboxPacketViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SwitchBoxInterceptorForm().ShowDialog(this);
        }

		private void clearAllEntriesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// With no entries, the confirmation box is skipped entirely.
			if (rootNode.Nodes.Count == 0) return;

			if (MessageBox.Show(this, Properties.Resources.ConfirmRemoveAllComputers, Properties.Resources.ConfirmRemoveAllEntires,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) != DialogResult.OK) return;


			// Each computer is removed from its switch box, if it has one, has its remoting form
			// disposed, is disconnected, and has both handlers detached so it can no longer call
			// back into this form.
			foreach (TreeNode n in rootNode.Nodes)
			{
				if (n.Tag != null && n.Tag.GetType() == typeof(AmtSystem))
				{
					AmtSystem system = (AmtSystem)n.Tag;
					if (system.Switchbox != null)
					{
						system.Switchbox.RemoveComputer(system);
						TerminalForm.DisposeRemotingForm(system);
						system.Disconnect();
						system.OnStateChanged -= this.SystemStateChangedHandler;
						system.OnFetchCompleted -= this.FetchHandler;
					}
					else
					{
						TerminalForm.DisposeRemotingForm(system);
						system.Disconnect();
						system.OnStateChanged -= this.SystemStateChangedHandler;
						system.OnFetchCompleted -= this.FetchHandler;
					}
				}
				else if (n.Tag != null && n.Tag.GetType() == typeof(AmtSwitchBox))
				{
					// Switch boxes are disconnected and lose their state handler in the same way.
					AmtSwitchBox switchbox = (AmtSwitchBox)n.Tag;
					switchbox.Disconnect();
					switchbox.OnStateChanged -= this.SwitchboxStateChangedHandler;
				}
			}
			// Nodes are cleared only after the loop, because removing them inside the foreach
			// would change the collection being walked.
			rootNode.Nodes.Clear();
			mainTreeView.SelectedNode = rootNode;
			// Saving straight away makes the emptied list persist.
			SaveSettings();
		}

		private void Rebrand()
		{
			// Branding files are looked up in a Branding folder beside the executable; each file
			// is optional, and a missing folder leaves the form unchanged.
			string basepath = System.Windows.Forms.Application.StartupPath + "\\Branding";
			if (!Directory.Exists(basepath)) return;

			if (System.IO.File.Exists(basepath + "\\Console.ico")) {
				this.Icon = new System.Drawing.Icon(basepath + "\\Console.ico");
			}

			if (System.IO.File.Exists(basepath + "\\TopBanner.jpg")) {
				Image banner = Image.FromFile(basepath + "\\TopBanner.jpg");
				PictureBox pic = new PictureBox();
				pic.BackColor = Color.Black;
				pic.Image = banner;
				pic.Dock = DockStyle.Top;
				pic.Height = banner.Height;
				this.Controls.Add(pic);
				// Removing and re-adding the menu strip moves it to the end of the Controls
				// collection, which changes its docking order relative to the new banner.
				this.Controls.Remove(mainMenuStrip);
				this.Controls.Add(mainMenuStrip);
				// The window grows by the banner's height so the area under the banner keeps its
				// previous size.
				this.Height += banner.Height;
				this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height); // force a redraw of the top menu bar
			}

			if (System.IO.File.Exists(basepath + "\\Branding.txt"))
			{
				// The whole file is read in a single Read call into a buffer sized from the file
				// length.
				FileStream f = new FileStream(basepath + "\\Branding.txt", FileMode.Open);

 				// Read the source file into a byte array.
				byte[] buffer = new byte[f.Length];
				f.Read(buffer, 0, (int)f.Length);
				f.Close();

				string str = System.Text.Encoding.UTF8.GetString(buffer);
				// CRLF is reduced to CR before splitting on CR, so CRLF and CR files split into
				// lines, while a file with only LF endings stays one line.
				string[] lines = str.Replace("\r\n", "\r").Split('\r');

				// Line one sets the window title, line two the status text, and line three the
				// About item text after Utils.FilterStr. The news, download and forum items and
				// toolStripMenuItem7 are hidden whenever the file exists.
				if (lines.Length > 0) this.Text = lines[0];
				if (lines.Length > 1) this.mainToolStripStatusLabel.Text = lines[1];
				if (lines.Length > 2) this.aboutToolStripMenuItem.Text = Utils.FilterStr(lines[2]);
				this.ManageabilityDTKLatestNewsToolStripMenuItem.Visible = false;
				this.ManageabilityDTKDownloadToolStripMenuItem.Visible = false;
				this.ManageabilityDTKSupportForumsToolStripMenuItem.Visible = false;
				this.toolStripMenuItem7.Visible = false;
			}
		}

		public void ShowPolicyMonitor()
		{
			// The system is found from the selection: a single policy is three levels below its
			// computer, the Policies node two levels, the Networking node one. When none of these
			// match, system stays null and nothing opens.
			AmtSystem system = null;
			if (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Tag != null && mainTreeView.SelectedNode.Tag.GetType() == typeof(CircuitBreakerPolicyInfoType))
			{
				// The currently selected node is an individual policy under a computer
					system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Parent.Tag;
			}
			if (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Text.CompareTo(Properties.Resources.TreeNode_Policies) == 0)
			{
				// The currently selected node is the "Policies" node under a computer
				system = (AmtSystem)mainTreeView.SelectedNode.Parent.Parent.Tag;
			} 
			else if (mainTreeView.SelectedNode != null && mainTreeView.SelectedNode.Text.CompareTo(Properties.Resources.TreeNode_Networking) == 0)
			{
				// The currently selected node is the "Networking" node under a computer
				system = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
			}

			if (system != null)
			{
				// One monitor window is kept per system in policyMonitorTable. A null entry means
				// none has been opened yet.
				PolicyMonitorForm f = (PolicyMonitorForm)policyMonitorTable[system];
				// First time to open the form
				if (f == null)
				{
					f = new PolicyMonitorForm(system);
					policyMonitorTable[system] = f;
					f.Show(this);
				}
				// Further attempts
				else
				{
					// A window the user has closed may already be disposed. Setting Visible then
					// throws ObjectDisposedException, and the stale entry is replaced by a new
					// window.
					try
					{
						f.Visible = true;
						f.Activate();
					}
					catch (ObjectDisposedException)
					{
						policyMonitorTable.Remove(system);
						f = new PolicyMonitorForm(system);
						policyMonitorTable[system] = f;
						f.Show(this);
					}
				}
			}
		}
	}
}
