namespace KVMControlApplication
{
    partial class CIRAConnectionSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CIRAConnectionSettings));
            this.textBoxHostHttp = new System.Windows.Forms.TextBox();
            this.textBoxUsernameHttp = new System.Windows.Forms.TextBox();
            this.textBoxPasswordHttp = new System.Windows.Forms.TextBox();
            this.panelCIRASettings = new System.Windows.Forms.Panel();
            this.amT_LablePasswordHttp = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LablePortHttp = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableUsernameHttp = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableHostHttp = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxPortHttp = new System.Windows.Forms.TextBox();
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.amT_LableUseCIRA = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableSeperator1 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_ButtonOK = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonCancel = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonClear = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.amT_LablePasswordSocks = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LablePortSocks = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableUsernameSocks = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableHostSocks = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxPortSocks = new System.Windows.Forms.TextBox();
            this.textBoxHostSocks = new System.Windows.Forms.TextBox();
            this.textBoxUsernameSocks = new System.Windows.Forms.TextBox();
            this.textBoxPasswordSocks = new System.Windows.Forms.TextBox();
            this.amT_Lable5 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_Lable6 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panelCIRASettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxHostHttp
            // 
            resources.ApplyResources(this.textBoxHostHttp, "textBoxHostHttp");
            this.textBoxHostHttp.Name = "textBoxHostHttp";
            // 
            // textBoxUsernameHttp
            // 
            resources.ApplyResources(this.textBoxUsernameHttp, "textBoxUsernameHttp");
            this.textBoxUsernameHttp.Name = "textBoxUsernameHttp";
            // 
            // textBoxPasswordHttp
            // 
            resources.ApplyResources(this.textBoxPasswordHttp, "textBoxPasswordHttp");
            this.textBoxPasswordHttp.Name = "textBoxPasswordHttp";
            this.textBoxPasswordHttp.UseSystemPasswordChar = true;
            // 
            // panelCIRASettings
            // 
            resources.ApplyResources(this.panelCIRASettings, "panelCIRASettings");
            this.panelCIRASettings.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panelCIRASettings.Controls.Add(this.amT_LablePasswordHttp);
            this.panelCIRASettings.Controls.Add(this.amT_LablePortHttp);
            this.panelCIRASettings.Controls.Add(this.amT_LableUsernameHttp);
            this.panelCIRASettings.Controls.Add(this.amT_LableHostHttp);
            this.panelCIRASettings.Controls.Add(this.textBoxPortHttp);
            this.panelCIRASettings.Controls.Add(this.textBoxHostHttp);
            this.panelCIRASettings.Controls.Add(this.textBoxUsernameHttp);
            this.panelCIRASettings.Controls.Add(this.textBoxPasswordHttp);
            this.panelCIRASettings.Name = "panelCIRASettings";
            // 
            // amT_LablePasswordHttp
            // 
            resources.ApplyResources(this.amT_LablePasswordHttp, "amT_LablePasswordHttp");
            this.amT_LablePasswordHttp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LablePasswordHttp.Name = "amT_LablePasswordHttp";
            // 
            // amT_LablePortHttp
            // 
            resources.ApplyResources(this.amT_LablePortHttp, "amT_LablePortHttp");
            this.amT_LablePortHttp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LablePortHttp.Name = "amT_LablePortHttp";
            // 
            // amT_LableUsernameHttp
            // 
            resources.ApplyResources(this.amT_LableUsernameHttp, "amT_LableUsernameHttp");
            this.amT_LableUsernameHttp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableUsernameHttp.Name = "amT_LableUsernameHttp";
            // 
            // amT_LableHostHttp
            // 
            resources.ApplyResources(this.amT_LableHostHttp, "amT_LableHostHttp");
            this.amT_LableHostHttp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableHostHttp.Name = "amT_LableHostHttp";
            // 
            // textBoxPortHttp
            // 
            resources.ApplyResources(this.textBoxPortHttp, "textBoxPortHttp");
            this.textBoxPortHttp.Name = "textBoxPortHttp";
            this.textBoxPortHttp.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPortHttp_Validating);
            // 
            // innerPane1
            // 
            resources.ApplyResources(this.innerPane1, "innerPane1");
            this.innerPane1.BackColor = System.Drawing.Color.Transparent;
            this.innerPane1.Name = "innerPane1";
            // 
            // amT_LableUseCIRA
            // 
            resources.ApplyResources(this.amT_LableUseCIRA, "amT_LableUseCIRA");
            this.amT_LableUseCIRA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableUseCIRA.ForeColor = System.Drawing.Color.Navy;
            this.amT_LableUseCIRA.Name = "amT_LableUseCIRA";
            // 
            // amT_LableSeperator1
            // 
            resources.ApplyResources(this.amT_LableSeperator1, "amT_LableSeperator1");
            this.amT_LableSeperator1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableSeperator1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.amT_LableSeperator1.ForeColor = System.Drawing.Color.DimGray;
            this.amT_LableSeperator1.Name = "amT_LableSeperator1";
            // 
            // amT_ButtonOK
            // 
            resources.ApplyResources(this.amT_ButtonOK, "amT_ButtonOK");
            this.amT_ButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.amT_ButtonOK.FlatAppearance.BorderSize = 0;
            this.amT_ButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_ButtonOK.Name = "amT_ButtonOK";
            this.amT_ButtonOK.UseVisualStyleBackColor = true;
            this.amT_ButtonOK.Click += new System.EventHandler(this.amT_ButtonOK_Click);
            // 
            // amT_ButtonCancel
            // 
            resources.ApplyResources(this.amT_ButtonCancel, "amT_ButtonCancel");
            this.amT_ButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.amT_ButtonCancel.FlatAppearance.BorderSize = 0;
            this.amT_ButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_ButtonCancel.Name = "amT_ButtonCancel";
            this.amT_ButtonCancel.UseVisualStyleBackColor = true;
            this.amT_ButtonCancel.Click += new System.EventHandler(this.amT_ButtonCancel_Click);
            // 
            // amT_ButtonClear
            // 
            resources.ApplyResources(this.amT_ButtonClear, "amT_ButtonClear");
            this.amT_ButtonClear.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClear.FlatAppearance.BorderSize = 0;
            this.amT_ButtonClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonClear.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_ButtonClear.Name = "amT_ButtonClear";
            this.amT_ButtonClear.UseVisualStyleBackColor = true;
            this.amT_ButtonClear.Click += new System.EventHandler(this.amT_ButtonClear_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel1.Controls.Add(this.amT_LablePasswordSocks);
            this.panel1.Controls.Add(this.amT_LablePortSocks);
            this.panel1.Controls.Add(this.amT_LableUsernameSocks);
            this.panel1.Controls.Add(this.amT_LableHostSocks);
            this.panel1.Controls.Add(this.textBoxPortSocks);
            this.panel1.Controls.Add(this.textBoxHostSocks);
            this.panel1.Controls.Add(this.textBoxUsernameSocks);
            this.panel1.Controls.Add(this.textBoxPasswordSocks);
            this.panel1.Name = "panel1";
            // 
            // amT_LablePasswordSocks
            // 
            resources.ApplyResources(this.amT_LablePasswordSocks, "amT_LablePasswordSocks");
            this.amT_LablePasswordSocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LablePasswordSocks.Name = "amT_LablePasswordSocks";
            // 
            // amT_LablePortSocks
            // 
            resources.ApplyResources(this.amT_LablePortSocks, "amT_LablePortSocks");
            this.amT_LablePortSocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LablePortSocks.Name = "amT_LablePortSocks";
            // 
            // amT_LableUsernameSocks
            // 
            resources.ApplyResources(this.amT_LableUsernameSocks, "amT_LableUsernameSocks");
            this.amT_LableUsernameSocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableUsernameSocks.Name = "amT_LableUsernameSocks";
            // 
            // amT_LableHostSocks
            // 
            resources.ApplyResources(this.amT_LableHostSocks, "amT_LableHostSocks");
            this.amT_LableHostSocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableHostSocks.Name = "amT_LableHostSocks";
            // 
            // textBoxPortSocks
            // 
            resources.ApplyResources(this.textBoxPortSocks, "textBoxPortSocks");
            this.textBoxPortSocks.Name = "textBoxPortSocks";
            this.textBoxPortSocks.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPortSocks_Validating);
            // 
            // textBoxHostSocks
            // 
            resources.ApplyResources(this.textBoxHostSocks, "textBoxHostSocks");
            this.textBoxHostSocks.Name = "textBoxHostSocks";
            // 
            // textBoxUsernameSocks
            // 
            resources.ApplyResources(this.textBoxUsernameSocks, "textBoxUsernameSocks");
            this.textBoxUsernameSocks.Name = "textBoxUsernameSocks";
            // 
            // textBoxPasswordSocks
            // 
            resources.ApplyResources(this.textBoxPasswordSocks, "textBoxPasswordSocks");
            this.textBoxPasswordSocks.Name = "textBoxPasswordSocks";
            this.textBoxPasswordSocks.UseSystemPasswordChar = true;
            // 
            // amT_Lable5
            // 
            resources.ApplyResources(this.amT_Lable5, "amT_Lable5");
            this.amT_Lable5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_Lable5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.amT_Lable5.ForeColor = System.Drawing.Color.DimGray;
            this.amT_Lable5.Name = "amT_Lable5";
            // 
            // amT_Lable6
            // 
            resources.ApplyResources(this.amT_Lable6, "amT_Lable6");
            this.amT_Lable6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_Lable6.ForeColor = System.Drawing.Color.Navy;
            this.amT_Lable6.Name = "amT_Lable6";
            // 
            // CIRAConnectionSettings
            // 
            this.AcceptButton = this.amT_ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.CancelButton = this.amT_ButtonCancel;
            this.Controls.Add(this.amT_Lable5);
            this.Controls.Add(this.amT_Lable6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.amT_ButtonClear);
            this.Controls.Add(this.amT_ButtonCancel);
            this.Controls.Add(this.amT_ButtonOK);
            this.Controls.Add(this.amT_LableSeperator1);
            this.Controls.Add(this.amT_LableUseCIRA);
            this.Controls.Add(this.panelCIRASettings);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "CIRAConnectionSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelCIRASettings.ResumeLayout(false);
            this.panelCIRASettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox textBoxHostHttp;
        private System.Windows.Forms.TextBox textBoxUsernameHttp;
        private System.Windows.Forms.TextBox textBoxPasswordHttp;
        private System.Windows.Forms.Panel panelCIRASettings;
        private System.Windows.Forms.TextBox textBoxPortHttp;
        private AMT_SW_GUI.AMT_Lable amT_LablePasswordHttp;
        private AMT_SW_GUI.AMT_Lable amT_LablePortHttp;
        private AMT_SW_GUI.AMT_Lable amT_LableUsernameHttp;
        private AMT_SW_GUI.AMT_Lable amT_LableHostHttp;
        private AMT_SW_GUI.InnerPane innerPane1;
        private AMT_SW_GUI.AMT_Lable amT_LableUseCIRA;
        private AMT_SW_GUI.AMT_Lable amT_LableSeperator1;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonOK;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonCancel;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonClear;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private AMT_SW_GUI.AMT_Lable amT_LablePasswordSocks;
        private AMT_SW_GUI.AMT_Lable amT_LablePortSocks;
        private AMT_SW_GUI.AMT_Lable amT_LableUsernameSocks;
        private AMT_SW_GUI.AMT_Lable amT_LableHostSocks;
        private System.Windows.Forms.TextBox textBoxPortSocks;
        private System.Windows.Forms.TextBox textBoxHostSocks;
        private System.Windows.Forms.TextBox textBoxUsernameSocks;
        private System.Windows.Forms.TextBox textBoxPasswordSocks;
        private AMT_SW_GUI.AMT_Lable amT_Lable5;
        private AMT_SW_GUI.AMT_Lable amT_Lable6;
    }
}
