namespace KVMControlApplication
{
    partial class AdditionalOptionsForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalOptionsForm));
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.amT_ButtonOK = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonCancel = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.pictureBoxAppIdentifier = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.comboBoxKVMState = new System.Windows.Forms.ComboBox();
            this.amT_Lable1 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.amT_CheckBoxEnableOptIn = new AMT_SW_GUI.AMT_CheckBox(this.components);
            this.amT_LableOptInMinutes = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableOptInTimeout = new AMT_SW_GUI.AMT_Lable(this.components);
            this.numericUpDownOptInTimeout = new System.Windows.Forms.NumericUpDown();
            this.panel5 = new System.Windows.Forms.Panel();
            this.textBoxRFBPassword = new System.Windows.Forms.TextBox();
            this.amT_LableRFBPassword = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panel6 = new System.Windows.Forms.Panel();
            this.amT_LableVisibleScreen = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_RadioButtonDefaultUserScreen = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.amT_RadioButtonExternalScreen = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.amT_LableTCPSessionMinutes = new AMT_SW_GUI.AMT_Lable(this.components);
            this.numericUpDownTCPSessionTimeout = new System.Windows.Forms.NumericUpDown();
            this.amT_LableAdvancedOptions = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_OuterButtonApply = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.wSMANSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOptInTimeout)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPSessionTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wSMANSettingsBindingSource)).BeginInit();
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
            // amT_ButtonOK
            // 
            this.amT_ButtonOK.AccessibleDescription = null;
            this.amT_ButtonOK.AccessibleName = null;
            resources.ApplyResources(this.amT_ButtonOK, "amT_ButtonOK");
            this.amT_ButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.amT_ButtonOK.FlatAppearance.BorderSize = 0;
            this.amT_ButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.Font = null;
            this.amT_ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_ButtonOK.Name = "amT_ButtonOK";
            this.amT_ButtonOK.UseVisualStyleBackColor = true;
            this.amT_ButtonOK.Click += new System.EventHandler(this.amT_ButtonOK_Click);
            // 
            // amT_ButtonCancel
            // 
            this.amT_ButtonCancel.AccessibleDescription = null;
            this.amT_ButtonCancel.AccessibleName = null;
            resources.ApplyResources(this.amT_ButtonCancel, "amT_ButtonCancel");
            this.amT_ButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.amT_ButtonCancel.FlatAppearance.BorderSize = 0;
            this.amT_ButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonCancel.Font = null;
            this.amT_ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_ButtonCancel.Name = "amT_ButtonCancel";
            this.amT_ButtonCancel.UseVisualStyleBackColor = true;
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
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AccessibleDescription = null;
            this.flowLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.flowLayoutPanel1.Controls.Add(this.panel7);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Controls.Add(this.panel6);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Font = null;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel7
            // 
            this.panel7.AccessibleDescription = null;
            this.panel7.AccessibleName = null;
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel7.Controls.Add(this.comboBoxKVMState);
            this.panel7.Controls.Add(this.amT_Lable1);
            this.panel7.Font = null;
            this.panel7.Name = "panel7";
            // 
            // comboBoxKVMState
            // 
            this.comboBoxKVMState.AccessibleDescription = null;
            this.comboBoxKVMState.AccessibleName = null;
            resources.ApplyResources(this.comboBoxKVMState, "comboBoxKVMState");
            this.comboBoxKVMState.BackgroundImage = null;
            this.comboBoxKVMState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKVMState.Font = null;
            this.comboBoxKVMState.FormattingEnabled = true;
            this.comboBoxKVMState.Name = "comboBoxKVMState";
            // 
            // amT_Lable1
            // 
            this.amT_Lable1.AccessibleDescription = null;
            this.amT_Lable1.AccessibleName = null;
            resources.ApplyResources(this.amT_Lable1, "amT_Lable1");
            this.amT_Lable1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_Lable1.Font = null;
            this.amT_Lable1.Name = "amT_Lable1";
            // 
            // panel4
            // 
            this.panel4.AccessibleDescription = null;
            this.panel4.AccessibleName = null;
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel4.Controls.Add(this.amT_CheckBoxEnableOptIn);
            this.panel4.Controls.Add(this.amT_LableOptInMinutes);
            this.panel4.Controls.Add(this.amT_LableOptInTimeout);
            this.panel4.Controls.Add(this.numericUpDownOptInTimeout);
            this.panel4.Font = null;
            this.panel4.Name = "panel4";
            // 
            // amT_CheckBoxEnableOptIn
            // 
            this.amT_CheckBoxEnableOptIn.AccessibleDescription = null;
            this.amT_CheckBoxEnableOptIn.AccessibleName = null;
            resources.ApplyResources(this.amT_CheckBoxEnableOptIn, "amT_CheckBoxEnableOptIn");
            this.amT_CheckBoxEnableOptIn.BackColor = System.Drawing.Color.White;
            this.amT_CheckBoxEnableOptIn.Font = null;
            this.amT_CheckBoxEnableOptIn.Name = "amT_CheckBoxEnableOptIn";
            this.amT_CheckBoxEnableOptIn.UseVisualStyleBackColor = true;
            this.amT_CheckBoxEnableOptIn.CheckedChanged += new System.EventHandler(this.amT_CheckBoxEnableOptIn_CheckedChanged);
            // 
            // amT_LableOptInMinutes
            // 
            this.amT_LableOptInMinutes.AccessibleDescription = null;
            this.amT_LableOptInMinutes.AccessibleName = null;
            resources.ApplyResources(this.amT_LableOptInMinutes, "amT_LableOptInMinutes");
            this.amT_LableOptInMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableOptInMinutes.Font = null;
            this.amT_LableOptInMinutes.Name = "amT_LableOptInMinutes";
            // 
            // amT_LableOptInTimeout
            // 
            this.amT_LableOptInTimeout.AccessibleDescription = null;
            this.amT_LableOptInTimeout.AccessibleName = null;
            resources.ApplyResources(this.amT_LableOptInTimeout, "amT_LableOptInTimeout");
            this.amT_LableOptInTimeout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableOptInTimeout.Font = null;
            this.amT_LableOptInTimeout.Name = "amT_LableOptInTimeout";
            // 
            // numericUpDownOptInTimeout
            // 
            this.numericUpDownOptInTimeout.AccessibleDescription = null;
            this.numericUpDownOptInTimeout.AccessibleName = null;
            resources.ApplyResources(this.numericUpDownOptInTimeout, "numericUpDownOptInTimeout");
            this.numericUpDownOptInTimeout.Font = null;
            this.numericUpDownOptInTimeout.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.numericUpDownOptInTimeout.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownOptInTimeout.Name = "numericUpDownOptInTimeout";
            this.numericUpDownOptInTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // panel5
            // 
            this.panel5.AccessibleDescription = null;
            this.panel5.AccessibleName = null;
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel5.Controls.Add(this.textBoxRFBPassword);
            this.panel5.Controls.Add(this.amT_LableRFBPassword);
            this.panel5.Font = null;
            this.panel5.Name = "panel5";
            // 
            // textBoxRFBPassword
            // 
            this.textBoxRFBPassword.AccessibleDescription = null;
            this.textBoxRFBPassword.AccessibleName = null;
            resources.ApplyResources(this.textBoxRFBPassword, "textBoxRFBPassword");
            this.textBoxRFBPassword.BackgroundImage = null;
            this.textBoxRFBPassword.Font = null;
            this.textBoxRFBPassword.Name = "textBoxRFBPassword";
            this.textBoxRFBPassword.UseSystemPasswordChar = true;
            // 
            // amT_LableRFBPassword
            // 
            this.amT_LableRFBPassword.AccessibleDescription = null;
            this.amT_LableRFBPassword.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRFBPassword, "amT_LableRFBPassword");
            this.amT_LableRFBPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableRFBPassword.Font = null;
            this.amT_LableRFBPassword.Name = "amT_LableRFBPassword";
            // 
            // panel6
            // 
            this.panel6.AccessibleDescription = null;
            this.panel6.AccessibleName = null;
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel6.Controls.Add(this.amT_LableVisibleScreen);
            this.panel6.Controls.Add(this.amT_RadioButtonDefaultUserScreen);
            this.panel6.Controls.Add(this.amT_RadioButtonExternalScreen);
            this.panel6.Font = null;
            this.panel6.Name = "panel6";
            // 
            // amT_LableVisibleScreen
            // 
            this.amT_LableVisibleScreen.AccessibleDescription = null;
            this.amT_LableVisibleScreen.AccessibleName = null;
            resources.ApplyResources(this.amT_LableVisibleScreen, "amT_LableVisibleScreen");
            this.amT_LableVisibleScreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableVisibleScreen.Font = null;
            this.amT_LableVisibleScreen.Name = "amT_LableVisibleScreen";
            // 
            // amT_RadioButtonDefaultUserScreen
            // 
            this.amT_RadioButtonDefaultUserScreen.AccessibleDescription = null;
            this.amT_RadioButtonDefaultUserScreen.AccessibleName = null;
            resources.ApplyResources(this.amT_RadioButtonDefaultUserScreen, "amT_RadioButtonDefaultUserScreen");
            this.amT_RadioButtonDefaultUserScreen.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonDefaultUserScreen.Font = null;
            this.amT_RadioButtonDefaultUserScreen.Name = "amT_RadioButtonDefaultUserScreen";
            this.amT_RadioButtonDefaultUserScreen.TabStop = true;
            this.amT_RadioButtonDefaultUserScreen.UseVisualStyleBackColor = true;
            // 
            // amT_RadioButtonExternalScreen
            // 
            this.amT_RadioButtonExternalScreen.AccessibleDescription = null;
            this.amT_RadioButtonExternalScreen.AccessibleName = null;
            resources.ApplyResources(this.amT_RadioButtonExternalScreen, "amT_RadioButtonExternalScreen");
            this.amT_RadioButtonExternalScreen.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonExternalScreen.Font = null;
            this.amT_RadioButtonExternalScreen.Name = "amT_RadioButtonExternalScreen";
            this.amT_RadioButtonExternalScreen.TabStop = true;
            this.amT_RadioButtonExternalScreen.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = null;
            this.panel1.AccessibleName = null;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.panel1.Controls.Add(this.amT_LableTCPSessionMinutes);
            this.panel1.Controls.Add(this.numericUpDownTCPSessionTimeout);
            this.panel1.Controls.Add(this.amT_LableAdvancedOptions);
            this.panel1.Font = null;
            this.panel1.Name = "panel1";
            // 
            // amT_LableTCPSessionMinutes
            // 
            this.amT_LableTCPSessionMinutes.AccessibleDescription = null;
            this.amT_LableTCPSessionMinutes.AccessibleName = null;
            resources.ApplyResources(this.amT_LableTCPSessionMinutes, "amT_LableTCPSessionMinutes");
            this.amT_LableTCPSessionMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableTCPSessionMinutes.Font = null;
            this.amT_LableTCPSessionMinutes.Name = "amT_LableTCPSessionMinutes";
            this.amT_LableTCPSessionMinutes.Click += new System.EventHandler(this.amT_LableTCPSessionMinutes_Click);
            // 
            // numericUpDownTCPSessionTimeout
            // 
            this.numericUpDownTCPSessionTimeout.AccessibleDescription = null;
            this.numericUpDownTCPSessionTimeout.AccessibleName = null;
            resources.ApplyResources(this.numericUpDownTCPSessionTimeout, "numericUpDownTCPSessionTimeout");
            this.numericUpDownTCPSessionTimeout.Font = null;
            this.numericUpDownTCPSessionTimeout.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownTCPSessionTimeout.Name = "numericUpDownTCPSessionTimeout";
            this.numericUpDownTCPSessionTimeout.ValueChanged += new System.EventHandler(this.numericUpDownTCPSessionTimeout_ValueChanged);
            // 
            // amT_LableAdvancedOptions
            // 
            this.amT_LableAdvancedOptions.AccessibleDescription = null;
            this.amT_LableAdvancedOptions.AccessibleName = null;
            resources.ApplyResources(this.amT_LableAdvancedOptions, "amT_LableAdvancedOptions");
            this.amT_LableAdvancedOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableAdvancedOptions.Font = null;
            this.amT_LableAdvancedOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.amT_LableAdvancedOptions.Name = "amT_LableAdvancedOptions";
            this.amT_LableAdvancedOptions.Click += new System.EventHandler(this.amT_LableAdvancedOptions_Click);
            // 
            // amT_OuterButtonApply
            // 
            this.amT_OuterButtonApply.AccessibleDescription = null;
            this.amT_OuterButtonApply.AccessibleName = null;
            resources.ApplyResources(this.amT_OuterButtonApply, "amT_OuterButtonApply");
            this.amT_OuterButtonApply.BackColor = System.Drawing.Color.Transparent;
            this.amT_OuterButtonApply.FlatAppearance.BorderSize = 0;
            this.amT_OuterButtonApply.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_OuterButtonApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_OuterButtonApply.Font = null;
            this.amT_OuterButtonApply.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(59)))), ((int)(((byte)(108)))));
            this.amT_OuterButtonApply.Name = "amT_OuterButtonApply";
            this.amT_OuterButtonApply.UseVisualStyleBackColor = true;
            this.amT_OuterButtonApply.Click += new System.EventHandler(this.amT_OuterButtonApply_Click);
            // 
            // wSMANSettingsBindingSource
            // 
            this.wSMANSettingsBindingSource.DataSource = typeof(Intel.Manageability.KVM.Configuration.WSMANSettings);
            // 
            // AdditionalOptionsForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.Controls.Add(this.amT_OuterButtonApply);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.amT_ButtonCancel);
            this.Controls.Add(this.amT_ButtonOK);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.pictureBoxAppIdentifier);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "AdditionalOptionsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOptInTimeout)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPSessionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wSMANSettingsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource wSMANSettingsBindingSource;
        private AMT_SW_GUI.InnerPane innerPane1;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonCancel;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonOK;
        private System.Windows.Forms.PictureBox pictureBoxAppIdentifier;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel4;
        private AMT_SW_GUI.AMT_CheckBox amT_CheckBoxEnableOptIn;
        private AMT_SW_GUI.AMT_Lable amT_LableOptInMinutes;
        private AMT_SW_GUI.AMT_Lable amT_LableOptInTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDownOptInTimeout;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox textBoxRFBPassword;
        private AMT_SW_GUI.AMT_Lable amT_LableRFBPassword;
        private System.Windows.Forms.Panel panel6;
        private AMT_SW_GUI.AMT_Lable amT_LableVisibleScreen;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonDefaultUserScreen;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonExternalScreen;
        private System.Windows.Forms.Panel panel1;
        private AMT_SW_GUI.AMT_Lable amT_LableTCPSessionMinutes;
        private System.Windows.Forms.NumericUpDown numericUpDownTCPSessionTimeout;
        private AMT_SW_GUI.AMT_Lable amT_LableAdvancedOptions;
        private AMT_SW_GUI.AMT_Lable amT_Lable1;
        private System.Windows.Forms.ComboBox comboBoxKVMState;
        private AMT_SW_GUI.AMT_OuterButton amT_OuterButtonApply;
    }
}
