namespace KVMControlApplication
{
    partial class ConnectionDataForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionDataForm));
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.amT_ButtonOK = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.pictureBoxAppIdentifier = new System.Windows.Forms.PictureBox();
            this.amT_LableScaling = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableLastUseEncoding = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableRequestedEncoding = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableRemoteMachine = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableAuthentication = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableEncryption = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableRemoteMachineValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableAuthenticationValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableEncryptionValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableScalingValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableRequestedEncodingValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableLastUseEncodingValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableColorLevelValue = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_LableColorLevel = new AMT_SW_GUI.AMT_Lable(this.components);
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
            // amT_LableScaling
            // 
            this.amT_LableScaling.AccessibleDescription = null;
            this.amT_LableScaling.AccessibleName = null;
            resources.ApplyResources(this.amT_LableScaling, "amT_LableScaling");
            this.amT_LableScaling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableScaling.Font = null;
            this.amT_LableScaling.Name = "amT_LableScaling";
            // 
            // amT_LableLastUseEncoding
            // 
            this.amT_LableLastUseEncoding.AccessibleDescription = null;
            this.amT_LableLastUseEncoding.AccessibleName = null;
            resources.ApplyResources(this.amT_LableLastUseEncoding, "amT_LableLastUseEncoding");
            this.amT_LableLastUseEncoding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableLastUseEncoding.Font = null;
            this.amT_LableLastUseEncoding.Name = "amT_LableLastUseEncoding";
            // 
            // amT_LableRequestedEncoding
            // 
            this.amT_LableRequestedEncoding.AccessibleDescription = null;
            this.amT_LableRequestedEncoding.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRequestedEncoding, "amT_LableRequestedEncoding");
            this.amT_LableRequestedEncoding.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableRequestedEncoding.Font = null;
            this.amT_LableRequestedEncoding.Name = "amT_LableRequestedEncoding";
            // 
            // amT_LableRemoteMachine
            // 
            this.amT_LableRemoteMachine.AccessibleDescription = null;
            this.amT_LableRemoteMachine.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRemoteMachine, "amT_LableRemoteMachine");
            this.amT_LableRemoteMachine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableRemoteMachine.Name = "amT_LableRemoteMachine";
            // 
            // amT_LableAuthentication
            // 
            this.amT_LableAuthentication.AccessibleDescription = null;
            this.amT_LableAuthentication.AccessibleName = null;
            resources.ApplyResources(this.amT_LableAuthentication, "amT_LableAuthentication");
            this.amT_LableAuthentication.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableAuthentication.Font = null;
            this.amT_LableAuthentication.Name = "amT_LableAuthentication";
            // 
            // amT_LableEncryption
            // 
            this.amT_LableEncryption.AccessibleDescription = null;
            this.amT_LableEncryption.AccessibleName = null;
            resources.ApplyResources(this.amT_LableEncryption, "amT_LableEncryption");
            this.amT_LableEncryption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableEncryption.Font = null;
            this.amT_LableEncryption.Name = "amT_LableEncryption";
            // 
            // amT_LableRemoteMachineValue
            // 
            this.amT_LableRemoteMachineValue.AccessibleDescription = null;
            this.amT_LableRemoteMachineValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRemoteMachineValue, "amT_LableRemoteMachineValue");
            this.amT_LableRemoteMachineValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableRemoteMachineValue.Font = null;
            this.amT_LableRemoteMachineValue.Name = "amT_LableRemoteMachineValue";
            // 
            // amT_LableAuthenticationValue
            // 
            this.amT_LableAuthenticationValue.AccessibleDescription = null;
            this.amT_LableAuthenticationValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableAuthenticationValue, "amT_LableAuthenticationValue");
            this.amT_LableAuthenticationValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableAuthenticationValue.Font = null;
            this.amT_LableAuthenticationValue.Name = "amT_LableAuthenticationValue";
            // 
            // amT_LableEncryptionValue
            // 
            this.amT_LableEncryptionValue.AccessibleDescription = null;
            this.amT_LableEncryptionValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableEncryptionValue, "amT_LableEncryptionValue");
            this.amT_LableEncryptionValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableEncryptionValue.Font = null;
            this.amT_LableEncryptionValue.Name = "amT_LableEncryptionValue";
            // 
            // amT_LableScalingValue
            // 
            this.amT_LableScalingValue.AccessibleDescription = null;
            this.amT_LableScalingValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableScalingValue, "amT_LableScalingValue");
            this.amT_LableScalingValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableScalingValue.Font = null;
            this.amT_LableScalingValue.Name = "amT_LableScalingValue";
            // 
            // amT_LableRequestedEncodingValue
            // 
            this.amT_LableRequestedEncodingValue.AccessibleDescription = null;
            this.amT_LableRequestedEncodingValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableRequestedEncodingValue, "amT_LableRequestedEncodingValue");
            this.amT_LableRequestedEncodingValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableRequestedEncodingValue.Font = null;
            this.amT_LableRequestedEncodingValue.Name = "amT_LableRequestedEncodingValue";
            // 
            // amT_LableLastUseEncodingValue
            // 
            this.amT_LableLastUseEncodingValue.AccessibleDescription = null;
            this.amT_LableLastUseEncodingValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableLastUseEncodingValue, "amT_LableLastUseEncodingValue");
            this.amT_LableLastUseEncodingValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableLastUseEncodingValue.Font = null;
            this.amT_LableLastUseEncodingValue.Name = "amT_LableLastUseEncodingValue";
            // 
            // amT_LableColorLevelValue
            // 
            this.amT_LableColorLevelValue.AccessibleDescription = null;
            this.amT_LableColorLevelValue.AccessibleName = null;
            resources.ApplyResources(this.amT_LableColorLevelValue, "amT_LableColorLevelValue");
            this.amT_LableColorLevelValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableColorLevelValue.Font = null;
            this.amT_LableColorLevelValue.Name = "amT_LableColorLevelValue";
            // 
            // amT_LableColorLevel
            // 
            this.amT_LableColorLevel.AccessibleDescription = null;
            this.amT_LableColorLevel.AccessibleName = null;
            resources.ApplyResources(this.amT_LableColorLevel, "amT_LableColorLevel");
            this.amT_LableColorLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.amT_LableColorLevel.Font = null;
            this.amT_LableColorLevel.Name = "amT_LableColorLevel";
            // 
            // ConnectionDataForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::KVMControlApplication.Properties.Resources.background;
            this.Controls.Add(this.amT_LableColorLevelValue);
            this.Controls.Add(this.amT_LableColorLevel);
            this.Controls.Add(this.amT_LableLastUseEncodingValue);
            this.Controls.Add(this.amT_LableRequestedEncodingValue);
            this.Controls.Add(this.amT_LableScalingValue);
            this.Controls.Add(this.amT_LableEncryptionValue);
            this.Controls.Add(this.amT_LableAuthenticationValue);
            this.Controls.Add(this.amT_LableRemoteMachineValue);
            this.Controls.Add(this.amT_LableEncryption);
            this.Controls.Add(this.amT_LableAuthentication);
            this.Controls.Add(this.amT_LableRemoteMachine);
            this.Controls.Add(this.amT_LableRequestedEncoding);
            this.Controls.Add(this.amT_LableLastUseEncoding);
            this.Controls.Add(this.amT_LableScaling);
            this.Controls.Add(this.amT_ButtonOK);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.pictureBoxAppIdentifier);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "ConnectionDataForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AMT_SW_GUI.AMT_OuterButton amT_ButtonOK;
        private AMT_SW_GUI.InnerPane innerPane1;
        private System.Windows.Forms.PictureBox pictureBoxAppIdentifier;
        private AMT_SW_GUI.AMT_Lable amT_LableScaling;
        private AMT_SW_GUI.AMT_Lable amT_LableLastUseEncoding;
        private AMT_SW_GUI.AMT_Lable amT_LableRequestedEncoding;
        private AMT_SW_GUI.AMT_Lable amT_LableRemoteMachine;
        private AMT_SW_GUI.AMT_Lable amT_LableAuthentication;
        private AMT_SW_GUI.AMT_Lable amT_LableEncryption;
        private AMT_SW_GUI.AMT_Lable amT_LableRemoteMachineValue;
        private AMT_SW_GUI.AMT_Lable amT_LableAuthenticationValue;
        private AMT_SW_GUI.AMT_Lable amT_LableEncryptionValue;
        private AMT_SW_GUI.AMT_Lable amT_LableScalingValue;
        private AMT_SW_GUI.AMT_Lable amT_LableRequestedEncodingValue;
        private AMT_SW_GUI.AMT_Lable amT_LableLastUseEncodingValue;
        private AMT_SW_GUI.AMT_Lable amT_LableColorLevelValue;
        private AMT_SW_GUI.AMT_Lable amT_LableColorLevel;

    }
}
