namespace KVMControlApplication
{
    partial class TLSConnectionSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.amT_LableTLS = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableRootCertificate = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxRootCertificate = new System.Windows.Forms.TextBox();
            this.amT_InnerButtonRootCertificate = new AMT_SW_GUI.AMT_InnerButton(this.components);
            this.amT_LablePersonalCertificate = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxPersonalCertificate = new System.Windows.Forms.TextBox();
            this.amT_InnerButtonPersonalCertificate = new AMT_SW_GUI.AMT_InnerButton(this.components);
            this.amT_LablePersonalCertificatePwd = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxPersonalCertificatePwd = new System.Windows.Forms.TextBox();
            this.amT_ButtonOK = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonCancel = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonClear = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.innerPane1.SuspendLayout();
            this.SuspendLayout();
            // innerPane1
            this.innerPane1.BackColor = System.Drawing.Color.White;
            this.innerPane1.Controls.Add(this.amT_LableTLS);
            this.innerPane1.Controls.Add(this.amT_LableRootCertificate);
            this.innerPane1.Controls.Add(this.textBoxRootCertificate);
            this.innerPane1.Controls.Add(this.amT_InnerButtonRootCertificate);
            this.innerPane1.Controls.Add(this.amT_LablePersonalCertificate);
            this.innerPane1.Controls.Add(this.textBoxPersonalCertificate);
            this.innerPane1.Controls.Add(this.amT_InnerButtonPersonalCertificate);
            this.innerPane1.Controls.Add(this.amT_LablePersonalCertificatePwd);
            this.innerPane1.Controls.Add(this.textBoxPersonalCertificatePwd);
            this.innerPane1.Location = new System.Drawing.Point(12, 12);
            this.innerPane1.Name = "innerPane1";
            this.innerPane1.Size = new System.Drawing.Size(460, 190);
            // amT_LableTLS
            this.amT_LableTLS.Location = new System.Drawing.Point(40, 10);
            this.amT_LableTLS.Name = "amT_LableTLS";
            this.amT_LableTLS.Size = new System.Drawing.Size(400, 20);
            this.amT_LableTLS.Text = "TLS Settings";
            // amT_LableRootCertificate
            this.amT_LableRootCertificate.Location = new System.Drawing.Point(10, 42);
            this.amT_LableRootCertificate.Name = "amT_LableRootCertificate";
            this.amT_LableRootCertificate.Size = new System.Drawing.Size(150, 20);
            this.amT_LableRootCertificate.Text = "Root certificate:";
            // textBoxRootCertificate
            this.textBoxRootCertificate.Location = new System.Drawing.Point(165, 40);
            this.textBoxRootCertificate.Name = "textBoxRootCertificate";
            this.textBoxRootCertificate.Size = new System.Drawing.Size(200, 20);
            // amT_InnerButtonRootCertificate
            this.amT_InnerButtonRootCertificate.Location = new System.Drawing.Point(372, 38);
            this.amT_InnerButtonRootCertificate.Name = "amT_InnerButtonRootCertificate";
            this.amT_InnerButtonRootCertificate.Size = new System.Drawing.Size(75, 24);
            this.amT_InnerButtonRootCertificate.Text = "Browse...";
            this.amT_InnerButtonRootCertificate.Click += new System.EventHandler(this.amT_InnerButtonRootCertificate_Click);
            // amT_LablePersonalCertificate
            this.amT_LablePersonalCertificate.Location = new System.Drawing.Point(10, 82);
            this.amT_LablePersonalCertificate.Name = "amT_LablePersonalCertificate";
            this.amT_LablePersonalCertificate.Size = new System.Drawing.Size(150, 20);
            this.amT_LablePersonalCertificate.Text = "Personal certificate:";
            // textBoxPersonalCertificate
            this.textBoxPersonalCertificate.Location = new System.Drawing.Point(165, 80);
            this.textBoxPersonalCertificate.Name = "textBoxPersonalCertificate";
            this.textBoxPersonalCertificate.Size = new System.Drawing.Size(200, 20);
            // amT_InnerButtonPersonalCertificate
            this.amT_InnerButtonPersonalCertificate.Location = new System.Drawing.Point(372, 78);
            this.amT_InnerButtonPersonalCertificate.Name = "amT_InnerButtonPersonalCertificate";
            this.amT_InnerButtonPersonalCertificate.Size = new System.Drawing.Size(75, 24);
            this.amT_InnerButtonPersonalCertificate.Text = "Browse...";
            this.amT_InnerButtonPersonalCertificate.Click += new System.EventHandler(this.amT_InnerButtonPersonalCertificate_Click);
            // amT_LablePersonalCertificatePwd
            this.amT_LablePersonalCertificatePwd.Location = new System.Drawing.Point(10, 122);
            this.amT_LablePersonalCertificatePwd.Name = "amT_LablePersonalCertificatePwd";
            this.amT_LablePersonalCertificatePwd.Size = new System.Drawing.Size(150, 20);
            this.amT_LablePersonalCertificatePwd.Text = "Certificate password:";
            // textBoxPersonalCertificatePwd
            this.textBoxPersonalCertificatePwd.Location = new System.Drawing.Point(165, 120);
            this.textBoxPersonalCertificatePwd.Name = "textBoxPersonalCertificatePwd";
            this.textBoxPersonalCertificatePwd.Size = new System.Drawing.Size(200, 20);
            this.textBoxPersonalCertificatePwd.UseSystemPasswordChar = true;
            // amT_ButtonOK
            this.amT_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.amT_ButtonOK.Location = new System.Drawing.Point(236, 215);
            this.amT_ButtonOK.Name = "amT_ButtonOK";
            this.amT_ButtonOK.Size = new System.Drawing.Size(75, 26);
            this.amT_ButtonOK.Text = "OK";
            this.amT_ButtonOK.Click += new System.EventHandler(this.amT_ButtonOK_Click);
            // amT_ButtonCancel
            this.amT_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.amT_ButtonCancel.Location = new System.Drawing.Point(317, 215);
            this.amT_ButtonCancel.Name = "amT_ButtonCancel";
            this.amT_ButtonCancel.Size = new System.Drawing.Size(75, 26);
            this.amT_ButtonCancel.Text = "Cancel";
            // amT_ButtonClear
            this.amT_ButtonClear.Location = new System.Drawing.Point(398, 215);
            this.amT_ButtonClear.Name = "amT_ButtonClear";
            this.amT_ButtonClear.Size = new System.Drawing.Size(75, 26);
            this.amT_ButtonClear.Text = "Clear";
            this.amT_ButtonClear.Click += new System.EventHandler(this.amT_ButtonClear_Click);
            // TLSConnectionSettings
            this.AcceptButton = this.amT_ButtonOK;
            this.CancelButton = this.amT_ButtonCancel;
            this.ClientSize = new System.Drawing.Size(484, 253);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.amT_ButtonOK);
            this.Controls.Add(this.amT_ButtonCancel);
            this.Controls.Add(this.amT_ButtonClear);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TLSConnectionSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TLS Connection Settings";
            this.innerPane1.ResumeLayout(false);
            this.innerPane1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private AMT_SW_GUI.InnerPane innerPane1;
        private AMT_SW_GUI.AMT_Lable amT_LableTLS;
        private AMT_SW_GUI.AMT_Lable amT_LableRootCertificate;
        private System.Windows.Forms.TextBox textBoxRootCertificate;
        private AMT_SW_GUI.AMT_InnerButton amT_InnerButtonRootCertificate;
        private AMT_SW_GUI.AMT_Lable amT_LablePersonalCertificate;
        private System.Windows.Forms.TextBox textBoxPersonalCertificate;
        private AMT_SW_GUI.AMT_InnerButton amT_InnerButtonPersonalCertificate;
        private AMT_SW_GUI.AMT_Lable amT_LablePersonalCertificatePwd;
        private System.Windows.Forms.TextBox textBoxPersonalCertificatePwd;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonOK;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonCancel;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonClear;
    }
}
