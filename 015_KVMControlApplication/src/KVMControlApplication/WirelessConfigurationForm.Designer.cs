namespace KVMControlApplication
{
    partial class WirelessConfigurationForm
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WirelessConfigurationForm));
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.pictureBoxAppIdentifier = new System.Windows.Forms.PictureBox();
            this.amT_ButtonClose = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.amT_RadioButtonMEPreference = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.amT_RadioButtonHostPreference = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.amT_LableRemoteClientCertificatePwd = new AMT_SW_GUI.AMT_Lable(this.components);
            this.progressBarLinkPreferenceChange = new System.Windows.Forms.ProgressBar();
            this.amT_Lable1 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_Lable2 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_Lable3 = new AMT_SW_GUI.AMT_Lable(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).BeginInit();
            this.SuspendLayout();
            // 
            // innerPane1
            // 
            this.innerPane1.AccessibleDescription = null;
            this.innerPane1.AccessibleName = null;
            resources.ApplyResources(this.innerPane1, "innerPane1");
            this.innerPane1.BackColor = System.Drawing.Color.Transparent;
            this.innerPane1.BackgroundImage = null;
            this.innerPane1.Font = null;
            this.innerPane1.Name = "innerPane1";
            // 
            // pictureBoxAppIdentifier
            // 
            this.pictureBoxAppIdentifier.AccessibleDescription = null;
            this.pictureBoxAppIdentifier.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxAppIdentifier, "pictureBoxAppIdentifier");
            this.pictureBoxAppIdentifier.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxAppIdentifier.BackgroundImage = null;
            this.pictureBoxAppIdentifier.Font = null;
            this.pictureBoxAppIdentifier.ImageLocation = null;
            this.pictureBoxAppIdentifier.Name = "pictureBoxAppIdentifier";
            this.pictureBoxAppIdentifier.TabStop = false;
            // 
            // amT_ButtonClose
            // 
            this.amT_ButtonClose.AccessibleDescription = null;
            this.amT_ButtonClose.AccessibleName = null;
            resources.ApplyResources(this.amT_ButtonClose, "amT_ButtonClose");
            this.amT_ButtonClose.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.amT_ButtonClose.FlatAppearance.BorderSize = 0;
            this.amT_ButtonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClose.Font = null;
            this.amT_ButtonClose.ForeColor = System.Drawing.Color.FromArgb(0, 59, 108);
            this.amT_ButtonClose.Name = "amT_ButtonClose";
            this.amT_ButtonClose.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AccessibleDescription = null;
            this.textBoxDescription.AccessibleName = null;
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.BackColor = System.Drawing.Color.White;
            this.textBoxDescription.BackgroundImage = null;
            this.textBoxDescription.Font = null;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.TabStop = false;
            // 
            // amT_RadioButtonMEPreference
            // 
            this.amT_RadioButtonMEPreference.AccessibleDescription = null;
            this.amT_RadioButtonMEPreference.AccessibleName = null;
            resources.ApplyResources(this.amT_RadioButtonMEPreference, "amT_RadioButtonMEPreference");
            this.amT_RadioButtonMEPreference.AutoCheck = false;
            this.amT_RadioButtonMEPreference.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonMEPreference.Font = null;
            this.amT_RadioButtonMEPreference.Name = "amT_RadioButtonMEPreference";
            this.amT_RadioButtonMEPreference.UseVisualStyleBackColor = true;
            this.amT_RadioButtonMEPreference.Click += new System.EventHandler(this.amT_RadioButtonMEPreference_Click);
            // 
            // amT_RadioButtonHostPreference
            // 
            this.amT_RadioButtonHostPreference.AccessibleDescription = null;
            this.amT_RadioButtonHostPreference.AccessibleName = null;
            resources.ApplyResources(this.amT_RadioButtonHostPreference, "amT_RadioButtonHostPreference");
            this.amT_RadioButtonHostPreference.AutoCheck = false;
            this.amT_RadioButtonHostPreference.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonHostPreference.Checked = true;
            this.amT_RadioButtonHostPreference.Font = null;
            this.amT_RadioButtonHostPreference.Name = "amT_RadioButtonHostPreference";
            this.amT_RadioButtonHostPreference.TabStop = true;
            this.amT_RadioButtonHostPreference.UseVisualStyleBackColor = true;
            this.amT_RadioButtonHostPreference.Click += new System.EventHandler(this.amT_RadioButtonHostPreference_Click);
            // 
            // amT_LableRemoteClientCertificatePwd
            // 
            this.amT_LableRemoteClientCertificatePwd.AccessibleDescription = null;
            this.amT_LableRemoteClientCertificatePwd.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRemoteClientCertificatePwd, "amT_LableRemoteClientCertificatePwd");
            this.amT_LableRemoteClientCertificatePwd.AutoEllipsis = true;
            this.amT_LableRemoteClientCertificatePwd.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_LableRemoteClientCertificatePwd.Font = null;
            this.amT_LableRemoteClientCertificatePwd.Name = "amT_LableRemoteClientCertificatePwd";
            // 
            // progressBarLinkPreferenceChange
            // 
            this.progressBarLinkPreferenceChange.AccessibleDescription = null;
            this.progressBarLinkPreferenceChange.AccessibleName = null;
            resources.ApplyResources(this.progressBarLinkPreferenceChange, "progressBarLinkPreferenceChange");
            this.progressBarLinkPreferenceChange.BackgroundImage = null;
            this.progressBarLinkPreferenceChange.Font = null;
            this.progressBarLinkPreferenceChange.Name = "progressBarLinkPreferenceChange";
            // 
            // amT_Lable1
            // 
            this.amT_Lable1.AccessibleDescription = null;
            this.amT_Lable1.AccessibleName = null;
            resources.ApplyResources(this.amT_Lable1, "amT_Lable1");
            this.amT_Lable1.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_Lable1.Font = null;
            this.amT_Lable1.Name = "amT_Lable1";
            // 
            // amT_Lable2
            // 
            this.amT_Lable2.AccessibleDescription = null;
            this.amT_Lable2.AccessibleName = null;
            resources.ApplyResources(this.amT_Lable2, "amT_Lable2");
            this.amT_Lable2.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_Lable2.Font = null;
            this.amT_Lable2.Name = "amT_Lable2";
            // 
            // amT_Lable3
            // 
            this.amT_Lable3.AccessibleDescription = null;
            this.amT_Lable3.AccessibleName = null;
            resources.ApplyResources(this.amT_Lable3, "amT_Lable3");
            this.amT_Lable3.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_Lable3.Font = null;
            this.amT_Lable3.Name = "amT_Lable3";
            // 
            // WirelessConfigurationForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.Controls.Add(this.amT_Lable3);
            this.Controls.Add(this.amT_Lable2);
            this.Controls.Add(this.amT_Lable1);
            this.Controls.Add(this.progressBarLinkPreferenceChange);
            this.Controls.Add(this.amT_LableRemoteClientCertificatePwd);
            this.Controls.Add(this.amT_RadioButtonMEPreference);
            this.Controls.Add(this.amT_RadioButtonHostPreference);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.amT_ButtonClose);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.pictureBoxAppIdentifier);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "WirelessConfigurationForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private AMT_SW_GUI.InnerPane innerPane1;
        private System.Windows.Forms.PictureBox pictureBoxAppIdentifier;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonClose;
        private System.Windows.Forms.TextBox textBoxDescription;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonMEPreference;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonHostPreference;
        private AMT_SW_GUI.AMT_Lable amT_LableRemoteClientCertificatePwd;
        private System.Windows.Forms.ProgressBar progressBarLinkPreferenceChange;
        private AMT_SW_GUI.AMT_Lable amT_Lable1;
        private AMT_SW_GUI.AMT_Lable amT_Lable2;
        private AMT_SW_GUI.AMT_Lable amT_Lable3;
    }
}
