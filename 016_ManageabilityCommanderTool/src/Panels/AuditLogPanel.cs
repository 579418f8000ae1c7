/*
 * Shows a system's audit log in a list view grouped by calendar day, with the log's fill level in
 * a progress bar and the selected record's details in four labels. Setup stores the main form, its
 * tree view and the system; UpdatePanel rebuilds the list from the system's cached audit data, or
 * shows a single loading row when nothing is cached. The Refresh and Clear buttons clear that
 * cache, update the main tree view, then start a worker thread that reads the log and its status
 * again and passes the system to the main form's FetchHandler. Clear first locks, clears and
 * unlocks the log on the device, stopping at the first call that fails.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using ManageabilityStack;

namespace ManageabilityCommanderTool.Panels
{
	/// <summary>
	/// Summary description for AuditLogPanel.
	/// </summary>
	public class AuditLogPanel : System.Windows.Forms.UserControl , PanelInterface
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ProgressBar auditLogProgressBar;
		private System.Windows.Forms.Button clearAuditLogButton;
		private System.Windows.Forms.Button auditPolicyButton;
		private System.Windows.Forms.Button refreshAuditLogButton;
		private System.Windows.Forms.GroupBox groupBox27;
		private System.Windows.Forms.Label label115;
		private System.Windows.Forms.Label auditLogLabel1;
		private System.Windows.Forms.Label label118;
		private System.Windows.Forms.Label label121;
		private System.Windows.Forms.Label auditLogLabel3;
		private System.Windows.Forms.Label auditLogLabel4;
		private System.Windows.Forms.Label auditLogLabel2;
		private System.Windows.Forms.Label label127;
		private System.Windows.Forms.Label label128;
		private System.Windows.Forms.PictureBox pictureBox19;
		private System.Windows.Forms.ListView auditLogListView;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ImageList circleImageList;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AuditLogPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditLogPanel));
			this.panel1 = new System.Windows.Forms.Panel();
			this.auditLogProgressBar = new System.Windows.Forms.ProgressBar();
			this.clearAuditLogButton = new System.Windows.Forms.Button();
			this.auditPolicyButton = new System.Windows.Forms.Button();
			this.refreshAuditLogButton = new System.Windows.Forms.Button();
			this.groupBox27 = new System.Windows.Forms.GroupBox();
			this.label115 = new System.Windows.Forms.Label();
			this.auditLogLabel1 = new System.Windows.Forms.Label();
			this.label118 = new System.Windows.Forms.Label();
			this.label121 = new System.Windows.Forms.Label();
			this.auditLogLabel3 = new System.Windows.Forms.Label();
			this.auditLogLabel4 = new System.Windows.Forms.Label();
			this.auditLogLabel2 = new System.Windows.Forms.Label();
			this.label127 = new System.Windows.Forms.Label();
			this.label128 = new System.Windows.Forms.Label();
			this.pictureBox19 = new System.Windows.Forms.PictureBox();
			this.auditLogListView = new System.Windows.Forms.ListView();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.circleImageList = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.groupBox27.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = null;
			this.panel1.AccessibleName = null;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = null;
			this.panel1.Controls.Add(this.auditLogProgressBar);
			this.panel1.Controls.Add(this.clearAuditLogButton);
			this.panel1.Controls.Add(this.auditPolicyButton);
			this.panel1.Controls.Add(this.refreshAuditLogButton);
			this.panel1.Controls.Add(this.groupBox27);
			this.panel1.Controls.Add(this.label128);
			this.panel1.Controls.Add(this.pictureBox19);
			this.panel1.Controls.Add(this.auditLogListView);
			this.panel1.Font = null;
			this.panel1.Name = "panel1";
			// 
			// auditLogProgressBar
			// 
			this.auditLogProgressBar.AccessibleDescription = null;
			this.auditLogProgressBar.AccessibleName = null;
			resources.ApplyResources(this.auditLogProgressBar, "auditLogProgressBar");
			this.auditLogProgressBar.BackgroundImage = null;
			this.auditLogProgressBar.Font = null;
			this.auditLogProgressBar.Name = "auditLogProgressBar";
			// 
			// clearAuditLogButton
			// 
			this.clearAuditLogButton.AccessibleDescription = null;
			this.clearAuditLogButton.AccessibleName = null;
			resources.ApplyResources(this.clearAuditLogButton, "clearAuditLogButton");
			this.clearAuditLogButton.BackgroundImage = null;
			this.clearAuditLogButton.Font = null;
			this.clearAuditLogButton.Name = "clearAuditLogButton";
			this.clearAuditLogButton.UseVisualStyleBackColor = true;
			this.clearAuditLogButton.Click += new System.EventHandler(this.clearAuditLogButton_Click);
			// 
			// auditPolicyButton
			// 
			this.auditPolicyButton.AccessibleDescription = null;
			this.auditPolicyButton.AccessibleName = null;
			resources.ApplyResources(this.auditPolicyButton, "auditPolicyButton");
			this.auditPolicyButton.BackgroundImage = null;
			this.auditPolicyButton.Font = null;
			this.auditPolicyButton.Name = "auditPolicyButton";
			this.auditPolicyButton.UseVisualStyleBackColor = true;
			this.auditPolicyButton.Click += new System.EventHandler(this.auditPolicyButton_Click);
			// 
			// refreshAuditLogButton
			// 
			this.refreshAuditLogButton.AccessibleDescription = null;
			this.refreshAuditLogButton.AccessibleName = null;
			resources.ApplyResources(this.refreshAuditLogButton, "refreshAuditLogButton");
			this.refreshAuditLogButton.BackgroundImage = null;
			this.refreshAuditLogButton.Font = null;
			this.refreshAuditLogButton.Name = "refreshAuditLogButton";
			this.refreshAuditLogButton.UseVisualStyleBackColor = true;
			this.refreshAuditLogButton.Click += new System.EventHandler(this.refreshAuditLogButton_Click);
			// 
			// groupBox27
			// 
			this.groupBox27.AccessibleDescription = null;
			this.groupBox27.AccessibleName = null;
			resources.ApplyResources(this.groupBox27, "groupBox27");
			this.groupBox27.BackgroundImage = null;
			this.groupBox27.Controls.Add(this.label115);
			this.groupBox27.Controls.Add(this.auditLogLabel1);
			this.groupBox27.Controls.Add(this.label118);
			this.groupBox27.Controls.Add(this.label121);
			this.groupBox27.Controls.Add(this.auditLogLabel3);
			this.groupBox27.Controls.Add(this.auditLogLabel4);
			this.groupBox27.Controls.Add(this.auditLogLabel2);
			this.groupBox27.Controls.Add(this.label127);
			this.groupBox27.Font = null;
			this.groupBox27.Name = "groupBox27";
			this.groupBox27.TabStop = false;
			// 
			// label115
			// 
			this.label115.AccessibleDescription = null;
			this.label115.AccessibleName = null;
			resources.ApplyResources(this.label115, "label115");
			this.label115.BackColor = System.Drawing.Color.Transparent;
			this.label115.Name = "label115";
			// 
			// auditLogLabel1
			// 
			this.auditLogLabel1.AccessibleDescription = null;
			this.auditLogLabel1.AccessibleName = null;
			resources.ApplyResources(this.auditLogLabel1, "auditLogLabel1");
			this.auditLogLabel1.BackColor = System.Drawing.Color.Transparent;
			this.auditLogLabel1.Font = null;
			this.auditLogLabel1.Name = "auditLogLabel1";
			// 
			// label118
			// 
			this.label118.AccessibleDescription = null;
			this.label118.AccessibleName = null;
			resources.ApplyResources(this.label118, "label118");
			this.label118.BackColor = System.Drawing.Color.Transparent;
			this.label118.Name = "label118";
			// 
			// label121
			// 
			this.label121.AccessibleDescription = null;
			this.label121.AccessibleName = null;
			resources.ApplyResources(this.label121, "label121");
			this.label121.BackColor = System.Drawing.Color.Transparent;
			this.label121.Name = "label121";
			// 
			// auditLogLabel3
			// 
			this.auditLogLabel3.AccessibleDescription = null;
			this.auditLogLabel3.AccessibleName = null;
			resources.ApplyResources(this.auditLogLabel3, "auditLogLabel3");
			this.auditLogLabel3.BackColor = System.Drawing.Color.Transparent;
			this.auditLogLabel3.Font = null;
			this.auditLogLabel3.Name = "auditLogLabel3";
			// 
			// auditLogLabel4
			// 
			this.auditLogLabel4.AccessibleDescription = null;
			this.auditLogLabel4.AccessibleName = null;
			resources.ApplyResources(this.auditLogLabel4, "auditLogLabel4");
			this.auditLogLabel4.BackColor = System.Drawing.Color.Transparent;
			this.auditLogLabel4.Font = null;
			this.auditLogLabel4.Name = "auditLogLabel4";
			// 
			// auditLogLabel2
			// 
			this.auditLogLabel2.AccessibleDescription = null;
			this.auditLogLabel2.AccessibleName = null;
			resources.ApplyResources(this.auditLogLabel2, "auditLogLabel2");
			this.auditLogLabel2.BackColor = System.Drawing.Color.Transparent;
			this.auditLogLabel2.Font = null;
			this.auditLogLabel2.Name = "auditLogLabel2";
			// 
			// label127
			// 
			this.label127.AccessibleDescription = null;
			this.label127.AccessibleName = null;
			resources.ApplyResources(this.label127, "label127");
			this.label127.BackColor = System.Drawing.Color.Transparent;
			this.label127.Name = "label127";
			// 
			// label128
			// 
			this.label128.AccessibleDescription = null;
			this.label128.AccessibleName = null;
			resources.ApplyResources(this.label128, "label128");
			this.label128.BackColor = System.Drawing.Color.Transparent;
			this.label128.Name = "label128";
			// 
			// pictureBox19
			// 
			this.pictureBox19.AccessibleDescription = null;
			this.pictureBox19.AccessibleName = null;
			resources.ApplyResources(this.pictureBox19, "pictureBox19");
			this.pictureBox19.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox19.BackgroundImage = null;
			this.pictureBox19.Font = null;
			this.pictureBox19.Image = global::ManageabilityCommanderTool.Properties.Resources.AuditLog;
			this.pictureBox19.ImageLocation = null;
			this.pictureBox19.Name = "pictureBox19";
			this.pictureBox19.TabStop = false;
			// 
			// auditLogListView
			// 
			this.auditLogListView.AccessibleDescription = null;
			this.auditLogListView.AccessibleName = null;
			resources.ApplyResources(this.auditLogListView, "auditLogListView");
			this.auditLogListView.BackgroundImage = null;
			this.auditLogListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader18,
            this.columnHeader19});
			this.auditLogListView.Font = null;
			this.auditLogListView.FullRowSelect = true;
			this.auditLogListView.MultiSelect = false;
			this.auditLogListView.Name = "auditLogListView";
			this.auditLogListView.SmallImageList = this.circleImageList;
			this.auditLogListView.UseCompatibleStateImageBehavior = false;
			this.auditLogListView.View = System.Windows.Forms.View.Details;
			this.auditLogListView.SelectedIndexChanged += new System.EventHandler(this.auditLogListView_SelectedIndexChanged);
			// 
			// columnHeader18
			// 
			resources.ApplyResources(this.columnHeader18, "columnHeader18");
			// 
			// columnHeader19
			// 
			resources.ApplyResources(this.columnHeader19, "columnHeader19");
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
			// AuditLogPanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.panel1);
			this.Font = null;
			this.Name = "AuditLogPanel";
			this.panel1.ResumeLayout(false);
			this.groupBox27.ResumeLayout(false);
			this.groupBox27.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Set by Setup; Cleanup nulls computer again, after which UpdatePanel returns without
		/// touching the controls.
		/// </summary>
		MainForm mainform = null;
		TreeView mainTreeView = null;
		AmtSystem computer = null;
		Thread FetchCacheThread = null;

		public void Setup( MainForm mainform , object obj1 , object obj2 )
		{
			this.mainform = mainform;
			mainTreeView = mainform.GetTreeView();
			computer = (AmtSystem)obj1;
		}

		public void Cleanup()
		{
			computer = null;
		}

		public void PerformAction( string command , object[] args )
		{
		}
		
		public void UpdatePanel()
		{
			if(computer == null)
				return;

			// Clear and policy actions need the system's audit log interface, so both buttons are
			// disabled when it is null.
			clearAuditLogButton.Enabled = ( computer.AuditLog != null );
			auditPolicyButton.Enabled = ( computer.AuditLog != null );

			AmtGeneralInfo.AmtAuditLogStatus status;
			AmtCallStatus callStatus;

			AmtGeneralInfo.AmtAuditLogRecord[] s;

			// Check to see if we have cached data
			if( !computer.Info.IsAuditLogCached() )
			{
				// With no cache, the list shows only a Loading row using image index 3; it has no
				// Tag, so selecting it blanks the detail labels.
				auditLogListView.Items.Clear();
				auditLogListView.Groups.Clear();
				auditLogListView.Items.Add( new ListViewItem( Properties.Resources.Loading , 3 ) );
				auditLogProgressBar.Value = 0;
			}
			else
			{
				auditLogListView.BeginUpdate();
				auditLogListView.Groups.Clear();
				auditLogListView.Items.Clear();
				// The returned call statuses are not checked here; a failed read shows up only as
				// a null status or null record array below.
				callStatus = computer.Info.GetAuditLogStatus( out status );
				callStatus = computer.Info.ReadAuditLog( out s );
				if( status != null )
				{
					// The bar shows the used share of the log, for example PercentageFree 25 gives
					// a value of 75.
					auditLogProgressBar.Value = 100 - (int)status.PercentageFree;
				}
				else
				{
					auditLogProgressBar.Value = 0;
				}
				int si = -1;
				if( auditLogListView.SelectedIndices.Count == 1 )
				{
					si = auditLogListView.SelectedIndices[ 0 ];
				}
				// With no records the list stays empty and the handler is still called so the
				// detail labels are blanked.
				if( s == null )
				{
					auditLogListView.EndUpdate();
					auditLogListView_SelectedIndexChanged( this , null );
					return;
				}

				string  datestr = "";
				ListViewGroup group = null;

				foreach( AmtGeneralInfo.AmtAuditLogRecord entry in s )
				{
					// A new group starts whenever a record's long date differs from the previous
					// record's, so records dated Monday, Tuesday, Monday form three groups rather
					// than two.
					if( entry.TimeStamp.ToLongDateString().CompareTo( datestr ) != 0 )
					{
						datestr = entry.TimeStamp.ToLongDateString();
						group = new ListViewGroup( datestr );
						auditLogListView.Groups.Add( group );
					}

					string[] entries = new string[ 2 ];
					entries[ 0 ] = entry.TimeStamp.ToLongTimeString() + " " + entry.Address;
					entries[ 1 ] = entry.AuditAppID + ", " + entry.EventID;
					ListViewItem item = new ListViewItem( entries , 0 );
					item.Group = group;
					// The record is kept in Tag so the selection handler can show its initiator,
					// address and extended data.
					item.Tag = entry;
					auditLogListView.Items.Add( item );
				}
				if( si != -1 )
					auditLogListView.SelectedIndices.Add( si );
				auditLogListView.EndUpdate();

				auditLogListView_SelectedIndexChanged( this , null );
			}
		}

		public void ForceUpdatePanel()
		{
		}
		/// <summary>
		/// Runs on a worker thread; the read results are discarded here and the calls are made for
		/// their effect on sys.Info before FetchHandler is called.
		/// </summary>
		private void fetchAuditLogEx( object param )
		{
			AmtSystem sys = (AmtSystem)param;
			AmtGeneralInfo.AmtAuditLogRecord[] ee;
			sys.Info.ReadAuditLog( out ee );
			AmtGeneralInfo.AmtAuditLogStatus ll;
			sys.Info.GetAuditLogStatus( out ll );
			mainform.FetchHandler( sys , sys.Info );
		}


		private void refreshAuditLogButton_Click(object sender, EventArgs e)
		{
			if( FetchCacheThread != null )
				return;

			// The system is taken from the parent of the selected tree node rather than the stored
			// field, so a parent node whose Tag is an AmtSystem must be selected.
			AmtSystem computer = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
			// The cache is cleared and the tree updated before the thread starts, so the panel
			// shows the Loading row until the fetch completes.
			computer.Info.ClearAuditLogCache();
			mainform.UpdateTreeView();
			new Thread( new ParameterizedThreadStart( fetchAuditLogEx ) ).Start( computer );
		}
		private void auditPolicyButton_Click(object sender, EventArgs e)
		{
			AmtSystem computer = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
			AuditLogPolicyForm alpf = new AuditLogPolicyForm( computer );
			alpf.ShowDialog(this);
		}
		private void clearAuditLogButton_Click(object sender, EventArgs e)
		{
			AmtSystem computer = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
			if( MessageBox.Show( this , Properties.Resources.ClearAuditLog , Properties.Resources.AuditLogTitle ,
				MessageBoxButtons.YesNo , MessageBoxIcon.Asterisk ) != DialogResult.Yes )
				return;

			AmtCallStatus callStatus;
			uint sequence;
			// Locking with 10 returns a sequence value that must be passed back to UnLockAuditLog
			// after the clear.
			callStatus = computer.AuditLog.LockAuditLog( 10 , out sequence );
			if( callStatus != AmtCallStatus.AMT_STATUS_SUCCESS )
			{
				Utils.ErrorMessageBox( this , "LockAuditLog" , callStatus );
				return;
			}
			callStatus = computer.AuditLog.ClearAuditLog();
			if( callStatus != AmtCallStatus.AMT_STATUS_SUCCESS )
			{
				Utils.ErrorMessageBox( this , "ClearAuditLog" , callStatus );
				return;
			}
			callStatus = computer.AuditLog.UnLockAuditLog( sequence );
			if( callStatus != AmtCallStatus.AMT_STATUS_SUCCESS )
			{
				Utils.ErrorMessageBox( this , "UnLockAuditLog" , callStatus );
				return;
			}
			// After a successful clear, the same sequence as Refresh reloads the now empty log.
			computer.Info.ClearAuditLogCache();
			mainform.UpdateTreeView();
			new Thread( new ParameterizedThreadStart( fetchAuditLogEx ) ).Start( computer );
		}

		private void auditLogListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Zero or several selected items, or the Loading row, which has no Tag, leave all four
			// detail labels blank.
			if( auditLogListView.SelectedItems.Count != 1 || auditLogListView.SelectedItems[ 0 ].Tag == null )
			{
				auditLogLabel1.Text = "";
				auditLogLabel2.Text = "";
				auditLogLabel3.Text = "";
				auditLogLabel4.Text = "";
				return;
			}

			AmtGeneralInfo.AmtAuditLogRecord record = (AmtGeneralInfo.AmtAuditLogRecord)auditLogListView.SelectedItems[ 0 ].Tag;
			auditLogLabel1.Text = record.AuditAppID + ", " + record.EventID;

			// Only the HTTP digest, Kerberos and WS-Management initiators produce text; any other
			// initiator leaves the label empty.
			string initiator = "";
			if( record.Initiator == AmtGeneralInfo.AmtAuditlogInitiator.HttpDigest )
				initiator = record.Initiator + ", " + record.HttpDigestUsername;
			if( record.Initiator == AmtGeneralInfo.AmtAuditlogInitiator.Kerberos )
				initiator = record.Initiator + ", " + record.KerberosDomain + "/" + record.KerberosUserInDomain;
			if( record.Initiator == AmtGeneralInfo.AmtAuditlogInitiator.Wsman )
				initiator = record.Initiator.ToString();
			auditLogLabel2.Text = initiator;

			auditLogLabel3.Text = record.Address.ToString();

			// Extended data is shown as hex with a 0x prefix; null or empty data gives a blank
			// label.
			if( record.ExtendedData != null && record.ExtendedData.Length > 0 )
				auditLogLabel4.Text = "0x" + Utils.BytesToHex( record.ExtendedData );
			else
				auditLogLabel4.Text = "";
		}
	}
}
