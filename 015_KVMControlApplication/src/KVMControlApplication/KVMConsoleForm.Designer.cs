namespace KVMControlApplication
{
    partial class KVMConsoleForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KVMConsoleForm));
            this.innerPaneMain = new AMT_SW_GUI.InnerPane();
            this.pictureBoxAppIdetifier = new System.Windows.Forms.PictureBox();
            this.panelAuthentication = new System.Windows.Forms.Panel();
            this.amT_LableAuthType = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_InnerButtonConnectionSettings = new AMT_SW_GUI.AMT_InnerButton(this.components);
            this.amT_CheckBoxTLS = new AMT_SW_GUI.AMT_CheckBox(this.components);
            this.amT_LableConnectivitySettings = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LablePassword = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableUsername = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_RadioButtonDigestAuth = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.amT_RadioButtonKerberosAuth = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.panelRFBPassword = new System.Windows.Forms.Panel();
            this.textBoxRFBPassword = new System.Windows.Forms.TextBox();
            this.amT_LableRFBPassword = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panelHostname = new System.Windows.Forms.Panel();
            this.textBoxHostname = new System.Windows.Forms.TextBox();
            this.amT_LableHostname = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panelOperationSetttings = new System.Windows.Forms.Panel();
            this.comboBoxKVMConfigurations = new System.Windows.Forms.ComboBox();
            this.amT_RadioButtonEditMachineDetails = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.amT_RadioButtonStartKVMSession = new AMT_SW_GUI.AMT_RadioButton(this.components);
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panelCIRA = new System.Windows.Forms.Panel();
            this.amT_InnerButtonCIRASettings = new AMT_SW_GUI.AMT_InnerButton(this.components);
            this.amT_CheckBoxCIRA = new AMT_SW_GUI.AMT_CheckBox(this.components);
            this.amT_Lable1 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.panelRemoteMachineSettings = new System.Windows.Forms.Panel();
            this.amT_LableMachineDetails = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_ButtonEditMachineDetails = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.panelAdvancedOptions = new System.Windows.Forms.Panel();
            this.amT_LableSeperator2 = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableAdvancedOptions = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_ButtonAdvanced = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.panelAdvancedOptionsSettings = new System.Windows.Forms.Panel();
            this.amT_LableColorLevel = new AMT_SW_GUI.AMT_Lable(this.components);
            this.comboBoxColorLevel = new System.Windows.Forms.ComboBox();
            this.linkLabelHelpKVM = new System.Windows.Forms.LinkLabel();
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.amT_ButtonStartSession = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_ButtonCancel = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.errorProviderValidateFields = new System.Windows.Forms.ErrorProvider(this.components);
            this.amT_ButtonHelp = new AMT_SW_GUI.AMT_OuterButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdetifier)).BeginInit();
            this.panelAuthentication.SuspendLayout();
            this.panelRFBPassword.SuspendLayout();
            this.panelHostname.SuspendLayout();
            this.panelOperationSetttings.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.panelCIRA.SuspendLayout();
            this.panelRemoteMachineSettings.SuspendLayout();
            this.panelAdvancedOptions.SuspendLayout();
            this.panelAdvancedOptionsSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderValidateFields)).BeginInit();
            this.SuspendLayout();
            // 
            // innerPaneMain
            // 
            resources.ApplyResources(this.innerPaneMain, "innerPaneMain");
            this.innerPaneMain.BackColor = System.Drawing.Color.Transparent;
            this.innerPaneMain.Name = "innerPaneMain";
            // 
            // pictureBoxAppIdetifier
            // 
            this.pictureBoxAppIdetifier.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBoxAppIdetifier, "pictureBoxAppIdetifier");
            this.pictureBoxAppIdetifier.Name = "pictureBoxAppIdetifier";
            this.pictureBoxAppIdetifier.TabStop = false;
            // 
            // panelAuthentication
            // 
            resources.ApplyResources(this.panelAuthentication, "panelAuthentication");
            this.panelAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.panelAuthentication.Controls.Add(this.amT_LableAuthType);
            this.panelAuthentication.Controls.Add(this.amT_InnerButtonConnectionSettings);
            this.panelAuthentication.Controls.Add(this.amT_CheckBoxTLS);
            this.panelAuthentication.Controls.Add(this.amT_LableConnectivitySettings);
            this.panelAuthentication.Controls.Add(this.amT_LablePassword);
            this.panelAuthentication.Controls.Add(this.amT_LableUsername);
            this.panelAuthentication.Controls.Add(this.amT_RadioButtonDigestAuth);
            this.panelAuthentication.Controls.Add(this.amT_RadioButtonKerberosAuth);
            this.panelAuthentication.Controls.Add(this.textBoxUsername);
            this.panelAuthentication.Controls.Add(this.textBoxPassword);
            this.panelAuthentication.Name = "panelAuthentication";
            // 
            // amT_LableAuthType
            // 
            resources.ApplyResources(this.amT_LableAuthType, "amT_LableAuthType");
            this.amT_LableAuthType.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_LableAuthType.Name = "amT_LableAuthType";
            // 
            // amT_InnerButtonConnectionSettings
            // 
            this.amT_InnerButtonConnectionSettings.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.amT_InnerButtonConnectionSettings, "amT_InnerButtonConnectionSettings");
            this.amT_InnerButtonConnectionSettings.FlatAppearance.BorderSize = 0;
            this.amT_InnerButtonConnectionSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.amT_InnerButtonConnectionSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.amT_InnerButtonConnectionSettings.ForeColor = System.Drawing.Color.FromArgb(0, 59, 108);
            this.amT_InnerButtonConnectionSettings.Name = "amT_InnerButtonConnectionSettings";
            this.amT_InnerButtonConnectionSettings.UseVisualStyleBackColor = false;
            this.amT_InnerButtonConnectionSettings.Click += new System.EventHandler(this.amT_InnerButtonConnectionSettings_Click);
            // 
            // amT_CheckBoxTLS
            // 
            resources.ApplyResources(this.amT_CheckBoxTLS, "amT_CheckBoxTLS");
            this.amT_CheckBoxTLS.BackColor = System.Drawing.Color.White;
            this.errorProviderValidateFields.SetIconAlignment(this.amT_CheckBoxTLS, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("amT_CheckBoxTLS.IconAlignment"))));
            this.amT_CheckBoxTLS.Name = "amT_CheckBoxTLS";
            this.amT_CheckBoxTLS.UseVisualStyleBackColor = false;
            this.amT_CheckBoxTLS.Validating += new System.ComponentModel.CancelEventHandler(this.amT_CheckBoxTLS_Validating);
            // 
            // amT_LableConnectivitySettings
            // 
            resources.ApplyResources(this.amT_LableConnectivitySettings, "amT_LableConnectivitySettings");
            this.amT_LableConnectivitySettings.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_LableConnectivitySettings.Name = "amT_LableConnectivitySettings";
            // 
            // amT_LablePassword
            // 
            resources.ApplyResources(this.amT_LablePassword, "amT_LablePassword");
            this.amT_LablePassword.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_LablePassword.Name = "amT_LablePassword";
            // 
            // amT_LableUsername
            // 
            resources.ApplyResources(this.amT_LableUsername, "amT_LableUsername");
            this.amT_LableUsername.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_LableUsername.Name = "amT_LableUsername";
            // 
            // amT_RadioButtonDigestAuth
            // 
            resources.ApplyResources(this.amT_RadioButtonDigestAuth, "amT_RadioButtonDigestAuth");
            this.amT_RadioButtonDigestAuth.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonDigestAuth.Name = "amT_RadioButtonDigestAuth";
            this.amT_RadioButtonDigestAuth.UseVisualStyleBackColor = false;
            // 
            // amT_RadioButtonKerberosAuth
            // 
            resources.ApplyResources(this.amT_RadioButtonKerberosAuth, "amT_RadioButtonKerberosAuth");
            this.amT_RadioButtonKerberosAuth.BackColor = System.Drawing.Color.White;
            this.amT_RadioButtonKerberosAuth.Name = "amT_RadioButtonKerberosAuth";
            this.amT_RadioButtonKerberosAuth.UseVisualStyleBackColor = false;
            this.amT_RadioButtonKerberosAuth.CheckedChanged += new System.EventHandler(this.amT_RadioButtonKerberosAuth_CheckedChanged);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxUsername_Validating);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxPassword_Validating);
            // 
            // panelRFBPassword
            // 
            resources.ApplyResources(this.panelRFBPassword, "panelRFBPassword");
            this.panelRFBPassword.Controls.Add(this.textBoxRFBPassword);
            this.panelRFBPassword.Controls.Add(this.amT_LableRFBPassword);
            // 
            // textBoxRFBPassword
            // 
            resources.ApplyResources(this.textBoxRFBPassword, "textBoxRFBPassword");
            this.textBoxRFBPassword.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRFBPassword_Validating);
            // 
            // amT_LableRFBPassword
            // 
            resources.ApplyResources(this.amT_LableRFBPassword, "amT_LableRFBPassword");
            // 
            // panelHostname
            // 
            resources.ApplyResources(this.panelHostname, "panelHostname");
            this.panelHostname.Controls.Add(this.textBoxHostname);
            this.panelHostname.Controls.Add(this.amT_LableHostname);
            // 
            // textBoxHostname
            // 
            resources.ApplyResources(this.textBoxHostname, "textBoxHostname");
            this.textBoxHostname.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHostname_Validating);
            // 
            // amT_LableHostname
            // 
            resources.ApplyResources(this.amT_LableHostname, "amT_LableHostname");
            // 
            // panelOperationSetttings
            // 
            resources.ApplyResources(this.panelOperationSetttings, "panelOperationSetttings");
            this.panelOperationSetttings.Controls.Add(this.comboBoxKVMConfigurations);
            this.panelOperationSetttings.Controls.Add(this.amT_RadioButtonEditMachineDetails);
            this.panelOperationSetttings.Controls.Add(this.amT_RadioButtonStartKVMSession);
            // 
            // comboBoxKVMConfigurations
            // 
            resources.ApplyResources(this.comboBoxKVMConfigurations, "comboBoxKVMConfigurations");
            // 
            // amT_RadioButtonEditMachineDetails
            // 
            resources.ApplyResources(this.amT_RadioButtonEditMachineDetails, "amT_RadioButtonEditMachineDetails");
            // 
            // amT_RadioButtonStartKVMSession
            // 
            resources.ApplyResources(this.amT_RadioButtonStartKVMSession, "amT_RadioButtonStartKVMSession");
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.BackgroundImage = global::KVMControlApplication.Properties.Resources.inner_pane_center;
            this.flowLayoutPanel.Controls.Add(this.panelOperationSetttings);
            this.flowLayoutPanel.Controls.Add(this.panelHostname);
            this.flowLayoutPanel.Controls.Add(this.panelRFBPassword);
            this.flowLayoutPanel.Controls.Add(this.panelAuthentication);
            this.flowLayoutPanel.Controls.Add(this.panelCIRA);
            this.flowLayoutPanel.Controls.Add(this.panelRemoteMachineSettings);
            this.flowLayoutPanel.Controls.Add(this.panelAdvancedOptions);
            this.flowLayoutPanel.Controls.Add(this.panelAdvancedOptionsSettings);
            // 
            // panelCIRA
            // 
            resources.ApplyResources(this.panelCIRA, "panelCIRA");
            this.panelCIRA.Controls.Add(this.amT_InnerButtonCIRASettings);
            this.panelCIRA.Controls.Add(this.amT_CheckBoxCIRA);
            this.panelCIRA.Controls.Add(this.amT_Lable1);
            // 
            // amT_InnerButtonCIRASettings
            // 
            resources.ApplyResources(this.amT_InnerButtonCIRASettings, "amT_InnerButtonCIRASettings");
            this.amT_InnerButtonCIRASettings.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_InnerButtonCIRASettings.FlatAppearance.BorderSize")));
            this.amT_InnerButtonCIRASettings.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_InnerButtonCIRASettings.FlatAppearance.MouseDownBackColor")));
            this.amT_InnerButtonCIRASettings.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_InnerButtonCIRASettings.FlatAppearance.MouseOverBackColor")));
            this.amT_InnerButtonCIRASettings.Click += new System.EventHandler(this.amT_InnerButtonCIRASettings_Click);
            // 
            // amT_CheckBoxCIRA
            // 
            resources.ApplyResources(this.amT_CheckBoxCIRA, "amT_CheckBoxCIRA");
            this.errorProviderValidateFields.SetIconAlignment(this.amT_CheckBoxCIRA, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("amT_CheckBoxCIRA.IconAlignment"))));
            // 
            // amT_Lable1
            // 
            resources.ApplyResources(this.amT_Lable1, "amT_Lable1");
            // 
            // panelRemoteMachineSettings
            // 
            resources.ApplyResources(this.panelRemoteMachineSettings, "panelRemoteMachineSettings");
            this.panelRemoteMachineSettings.Controls.Add(this.amT_LableMachineDetails);
            this.panelRemoteMachineSettings.Controls.Add(this.amT_ButtonEditMachineDetails);
            // 
            // amT_LableMachineDetails
            // 
            resources.ApplyResources(this.amT_LableMachineDetails, "amT_LableMachineDetails");
            // 
            // amT_ButtonEditMachineDetails
            // 
            resources.ApplyResources(this.amT_ButtonEditMachineDetails, "amT_ButtonEditMachineDetails");
            this.amT_ButtonEditMachineDetails.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_ButtonEditMachineDetails.FlatAppearance.BorderSize")));
            this.amT_ButtonEditMachineDetails.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonEditMachineDetails.FlatAppearance.MouseDownBackColor")));
            this.amT_ButtonEditMachineDetails.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonEditMachineDetails.FlatAppearance.MouseOverBackColor")));
            this.amT_ButtonEditMachineDetails.Click += new System.EventHandler(this.amT_ButtonEditMachineDetails_Click);
            // 
            // panelAdvancedOptions
            // 
            resources.ApplyResources(this.panelAdvancedOptions, "panelAdvancedOptions");
            this.panelAdvancedOptions.Controls.Add(this.amT_LableSeperator2);
            this.panelAdvancedOptions.Controls.Add(this.amT_LableAdvancedOptions);
            this.panelAdvancedOptions.Controls.Add(this.amT_ButtonAdvanced);
            // 
            // amT_LableSeperator2
            // 
            resources.ApplyResources(this.amT_LableSeperator2, "amT_LableSeperator2");
            // 
            // amT_LableAdvancedOptions
            // 
            resources.ApplyResources(this.amT_LableAdvancedOptions, "amT_LableAdvancedOptions");
            // 
            // amT_ButtonAdvanced
            // 
            resources.ApplyResources(this.amT_ButtonAdvanced, "amT_ButtonAdvanced");
            this.amT_ButtonAdvanced.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_ButtonAdvanced.FlatAppearance.BorderSize")));
            this.amT_ButtonAdvanced.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonAdvanced.FlatAppearance.MouseDownBackColor")));
            this.amT_ButtonAdvanced.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonAdvanced.FlatAppearance.MouseOverBackColor")));
            this.amT_ButtonAdvanced.Click += new System.EventHandler(this.amT_ButtonAdvanced_Click);
            // 
            // panelAdvancedOptionsSettings
            // 
            resources.ApplyResources(this.panelAdvancedOptionsSettings, "panelAdvancedOptionsSettings");
            this.panelAdvancedOptionsSettings.Controls.Add(this.amT_LableColorLevel);
            this.panelAdvancedOptionsSettings.Controls.Add(this.comboBoxColorLevel);
            // 
            // amT_LableColorLevel
            // 
            resources.ApplyResources(this.amT_LableColorLevel, "amT_LableColorLevel");
            // 
            // comboBoxColorLevel
            // 
            resources.ApplyResources(this.comboBoxColorLevel, "comboBoxColorLevel");
            // 
            // linkLabelHelpKVM
            // 
            resources.ApplyResources(this.linkLabelHelpKVM, "linkLabelHelpKVM");
            this.linkLabelHelpKVM.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHelpKVM_LinkClicked);
            // 
            // pictureBoxInfo
            // 
            resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
            this.pictureBoxInfo.Image = global::KVMControlApplication.Properties.Resources.info;
            // 
            // amT_ButtonStartSession
            // 
            resources.ApplyResources(this.amT_ButtonStartSession, "amT_ButtonStartSession");
            this.amT_ButtonStartSession.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_ButtonStartSession.FlatAppearance.BorderSize")));
            this.amT_ButtonStartSession.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonStartSession.FlatAppearance.MouseDownBackColor")));
            this.amT_ButtonStartSession.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonStartSession.FlatAppearance.MouseOverBackColor")));
            this.amT_ButtonStartSession.Click += new System.EventHandler(this.amT_ButtonStartSession_Click);
            // 
            // amT_ButtonCancel
            // 
            resources.ApplyResources(this.amT_ButtonCancel, "amT_ButtonCancel");
            this.amT_ButtonCancel.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_ButtonCancel.FlatAppearance.BorderSize")));
            this.amT_ButtonCancel.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonCancel.FlatAppearance.MouseDownBackColor")));
            this.amT_ButtonCancel.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonCancel.FlatAppearance.MouseOverBackColor")));
            this.amT_ButtonCancel.Click += new System.EventHandler(this.amT_ButtonCancel_Click);
            // 
            // errorProviderValidateFields
            // 
            this.errorProviderValidateFields.ContainerControl = this;
            // 
            // amT_ButtonHelp
            // 
            resources.ApplyResources(this.amT_ButtonHelp, "amT_ButtonHelp");
            this.amT_ButtonHelp.FlatAppearance.BorderSize = ((int)(resources.GetObject("amT_ButtonHelp.FlatAppearance.BorderSize")));
            this.amT_ButtonHelp.FlatAppearance.MouseDownBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonHelp.FlatAppearance.MouseDownBackColor")));
            this.amT_ButtonHelp.FlatAppearance.MouseOverBackColor = ((System.Drawing.Color)(resources.GetObject("amT_ButtonHelp.FlatAppearance.MouseOverBackColor")));
            this.amT_ButtonHelp.Click += new System.EventHandler(this.amT_ButtonHelp_Click);
            // 
            // KVMConsoleForm
            // 
            this.AcceptButton = this.amT_ButtonStartSession;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.CancelButton = this.amT_ButtonCancel;
            this.Controls.Add(this.amT_ButtonHelp);
            this.Controls.Add(this.linkLabelHelpKVM);
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.amT_ButtonStartSession);
            this.Controls.Add(this.amT_ButtonCancel);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.innerPaneMain);
            this.Controls.Add(this.pictureBoxAppIdetifier);
            this.Load += new System.EventHandler(this.KVMTestForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdetifier)).EndInit();
            this.panelAuthentication.ResumeLayout(false);
            this.panelAuthentication.PerformLayout();
            this.panelRFBPassword.ResumeLayout(false);
            this.panelRFBPassword.PerformLayout();
            this.panelHostname.ResumeLayout(false);
            this.panelHostname.PerformLayout();
            this.panelOperationSetttings.ResumeLayout(false);
            this.panelOperationSetttings.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.panelCIRA.ResumeLayout(false);
            this.panelCIRA.PerformLayout();
            this.panelRemoteMachineSettings.ResumeLayout(false);
            this.panelRemoteMachineSettings.PerformLayout();
            this.panelAdvancedOptions.ResumeLayout(false);
            this.panelAdvancedOptions.PerformLayout();
            this.panelAdvancedOptionsSettings.ResumeLayout(false);
            this.panelAdvancedOptionsSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderValidateFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AMT_SW_GUI.InnerPane innerPaneMain;
        private System.Windows.Forms.PictureBox pictureBoxAppIdetifier;
        private System.Windows.Forms.Panel panelAuthentication;
        private AMT_SW_GUI.AMT_Lable amT_LableAuthType;
        private AMT_SW_GUI.AMT_InnerButton amT_InnerButtonConnectionSettings;
        private AMT_SW_GUI.AMT_CheckBox amT_CheckBoxTLS;
        private AMT_SW_GUI.AMT_Lable amT_LableConnectivitySettings;
        private AMT_SW_GUI.AMT_Lable amT_LablePassword;
        private AMT_SW_GUI.AMT_Lable amT_LableUsername;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonDigestAuth;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonKerberosAuth;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Panel panelRFBPassword;
        private System.Windows.Forms.TextBox textBoxRFBPassword;
        private AMT_SW_GUI.AMT_Lable amT_LableRFBPassword;
        private System.Windows.Forms.Panel panelHostname;
        private System.Windows.Forms.TextBox textBoxHostname;
        private AMT_SW_GUI.AMT_Lable amT_LableHostname;
        private System.Windows.Forms.Panel panelOperationSetttings;
        private System.Windows.Forms.ComboBox comboBoxKVMConfigurations;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonEditMachineDetails;
        private AMT_SW_GUI.AMT_RadioButton amT_RadioButtonStartKVMSession;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.LinkLabel linkLabelHelpKVM;
        private System.Windows.Forms.PictureBox pictureBoxInfo;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonStartSession;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonCancel;
        private System.Windows.Forms.ErrorProvider errorProviderValidateFields;
        private System.Windows.Forms.Panel panelCIRA;
        private AMT_SW_GUI.AMT_Lable amT_Lable1;
        private System.Windows.Forms.Panel panelRemoteMachineSettings;
        private AMT_SW_GUI.AMT_Lable amT_LableMachineDetails;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonEditMachineDetails;
        private System.Windows.Forms.Panel panelAdvancedOptions;
        private AMT_SW_GUI.AMT_Lable amT_LableSeperator2;
        private AMT_SW_GUI.AMT_Lable amT_LableAdvancedOptions;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonAdvanced;
        private System.Windows.Forms.Panel panelAdvancedOptionsSettings;
        private AMT_SW_GUI.AMT_Lable amT_LableColorLevel;
        private System.Windows.Forms.ComboBox comboBoxColorLevel;
        private AMT_SW_GUI.AMT_CheckBox amT_CheckBoxCIRA;
        private AMT_SW_GUI.AMT_InnerButton amT_InnerButtonCIRASettings;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonHelp;
    }
}
