/*
 * Shows a fixed-size dialog with two radio options and returns the choice. The caller sets
 * bsqlconn before showing it; on load, if it is false, rbuninstall is disabled and rbuninst is
 * selected. OK stores 0 or 1 in ireturn and closes with DialogResult.OK, while Cancel closes with
 * DialogResult.Cancel.
 */
namespace uninstall
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class Frmuninstall : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btt_ok;
		private System.Windows.Forms.Button btt_cancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbuninstall;
		private System.Windows.Forms.RadioButton rbuninst;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Must be set before the form loads, because only Frmuninstall_Load reads it.
		/// </summary>
		public bool bsqlconn = false;
		/// <summary>
		/// Stays 0 after Cancel too, so callers must check DialogResult before reading it.
		/// </summary>
		public int ireturn = 0;

		public Frmuninstall()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frmuninstall));
			this.btt_ok = new System.Windows.Forms.Button();
			this.btt_cancel = new System.Windows.Forms.Button();
			this.rbuninstall = new System.Windows.Forms.RadioButton();
			this.rbuninst = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btt_ok
			// 
			this.btt_ok.AccessibleDescription = null;
			this.btt_ok.AccessibleName = null;
			resources.ApplyResources(this.btt_ok, "btt_ok");
			this.btt_ok.BackgroundImage = null;
			this.btt_ok.Font = null;
			this.btt_ok.Name = "btt_ok";
			this.btt_ok.Click += new System.EventHandler(this.btt_ok_Click);
			// 
			// btt_cancel
			// 
			this.btt_cancel.AccessibleDescription = null;
			this.btt_cancel.AccessibleName = null;
			resources.ApplyResources(this.btt_cancel, "btt_cancel");
			this.btt_cancel.BackgroundImage = null;
			this.btt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btt_cancel.Font = null;
			this.btt_cancel.Name = "btt_cancel";
			// 
			// rbuninstall
			// 
			this.rbuninstall.AccessibleDescription = null;
			this.rbuninstall.AccessibleName = null;
			resources.ApplyResources(this.rbuninstall, "rbuninstall");
			this.rbuninstall.BackgroundImage = null;
			this.rbuninstall.Font = null;
			this.rbuninstall.Name = "rbuninstall";
			// 
			// rbuninst
			// 
			this.rbuninst.AccessibleDescription = null;
			this.rbuninst.AccessibleName = null;
			resources.ApplyResources(this.rbuninst, "rbuninst");
			this.rbuninst.BackgroundImage = null;
			this.rbuninst.Font = null;
			this.rbuninst.Name = "rbuninst";
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.rbuninstall);
			this.groupBox1.Controls.Add(this.rbuninst);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// Frmuninstall
			// 
			this.AcceptButton = this.btt_ok;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.btt_cancel;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btt_cancel);
			this.Controls.Add(this.btt_ok);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frmuninstall";
			this.Load += new System.EventHandler(this.Frmuninstall_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void Frmuninstall_Load(object sender, System.EventArgs e)
		{
			if (this.bsqlconn)
			{
				this.rbuninstall.Checked = true;
			}
			else
			{
				this.rbuninstall.Enabled = false;
				this.rbuninst.Checked = true;
			}
		}

		private void btt_ok_Click(object sender, System.EventArgs e)
		{
			if (this.rbuninstall.Checked)
			{
				this.ireturn = 0;
			}
			if (this.rbuninst.Checked)
			{
				this.ireturn = 1;
			}
			// Setting DialogResult closes a modal form, so no explicit Close call is needed.
			this.DialogResult  = DialogResult.OK ;

		}

	}
}
