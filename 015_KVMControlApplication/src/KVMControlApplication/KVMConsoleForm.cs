/*
 * Collects the settings for a remote session, either to start it or to edit the remote machine's
 * details, and stores them in the shared Configuration instance. Text boxes and check boxes are
 * data-bound to Configuration's Basic section, and the combo boxes and handlers write port mode,
 * colour level and authentication choice straight into it. updatePanels decides which panels are
 * shown from the checked radio button, the configured port mode and the Advanced button's text.
 * HideOrShowPanels resizes the form to match. Before closing with OK or opening the details
 * dialog, the inputs are checked through ErrorProvider icons. The details dialog runs through an
 * asynchronous delegate call, and cursor and button updates are marshalled back to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using AMT_SW_GUI;
using Intel.Manageability.KVM;
using System.Threading;

namespace KVMControlApplication
{
    public partial class KVMConsoleForm : Form
    {
        /// <summary>
        /// These captions and messages are not const because BindConfigurationToUI overwrites them
        /// with zh-CN text when the UI culture matches; the const button texts below are instead
        /// picked at each use by checking the culture again.
        /// </summary>
        private string CAPTURE_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE = "Communication Error";
        private string TXT_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE = "Can't communicate with the remote machine";
        /// <summary>
        /// The Advanced button's Show/Hide text doubles as the expanded state of
        /// panelAdvancedOptionsSettings: updatePanels shows that panel whenever the text differs
        /// from the Show text of the current culture.
        /// </summary>
        private const string ShowDeatailsButtonText = "Show";
        private const string HideDeatailsButtonText = "Hide";
        private const string ShowDeatailsButtonTextCHS = "显示";
        private const string HideDeatailsButtonTextCHS = "隐藏";
        /// <summary>
        /// The Start button shows this text on the main screen; any other start type relabels it
        /// with OKButtonText.
        /// </summary>
        private const string StartSessionButtonText = "Start Session";
        private const string StartSessionButtonTextCHS = "启动会话";
        private const string OKButtonText = "OK";
        private string HOST_SETTINGS_MISSING = "Hostname/IP must be provided";
        private string RFB_PASSWORD_SETTINGS_MISSING = "RFB password must be provided";
        private string AUTHENTICATION_SETTINGS_USERNAME_MISSING = "Username must be provided";
        private string AUTHENTICATION_SETTINGS_PASSWORD_MISSING = "Password must be provided";
        private string TLS_SETTINGS_MISSING = "TLS certificates settings is missing";
        private string CIRA_SETTINGS_MISSING = "CIRA host must be provided";
        private string TXT_MSGBOX_ERROR_CONNECTION = "Can't communicate with the remote machine";
        private string CAPTION_MSGBOX_ERROR_CONNECTION = "Connection Error";

        /// <summary>
        /// Indicates whether the form was started with the main screen or the Edit screen.
        /// Used at the form Load to indicate which panels need to be Visible/Hidden
        /// </summary>
        public enum FormStartType
        {
            /// <summary>
            /// MainScreen fills both combo boxes and checks the start-session radio button; any
            /// other value, such as SignIn, only relabels the Start button.
            /// </summary>
            MainScreen,
            SignIn
        }

        /// <summary>
        /// An empty string means no value was passed. When all three are non-empty they are copied
        /// into Configuration, and the port mode is forced to the "Redirection Ports" entry.
        /// </summary>
        string samtIP = "";
        string samtUsername = "";
        string samtPassword = "";
        /// <summary>
        /// "0" makes the Help button open the local compiled help file; any other value opens the
        /// online help page.
        /// </summary>
        string shelptype = "0";
        /// <summary>
        /// The values are stored before InitializeComponent because InitComboxKVMConfigurations
        /// reads them. Configuration is updated before BindConfigurationToUI so the bound text
        /// boxes show the passed host and credentials.
        /// </summary>
        public KVMConsoleForm(FormStartType startType, string sip, string sname, string spass, string helptype)
        {
            samtIP = sip;
            samtUsername = sname;
            samtPassword = spass;
            shelptype = helptype;
            InitializeComponent();
            
            // Only a complete set is applied. InitComboxKVMConfigurations tests for all three
            // being empty instead, so a partial set such as an IP with empty username and password
            // leaves the host unchanged but still selects redirection ports.
            if ((samtIP != "") && (samtUsername != "") && (samtPassword != ""))
            {
                Configuration.GetInstance().Basic.AmtHost = samtIP;
                Configuration.GetInstance().Basic.AmtUsername = samtUsername;
                Configuration.GetInstance().Basic.AmtPassword = samtPassword;
            }

            InitDefaultControls(startType);
            BindConfigurationToUI();
            // This must follow InitializeComponent, which is where innerPaneMain is created.
            innerPaneMain.SetTopLeftImage(Properties.Resources.inner_pane_top_left_kvm_purple);
        }

        /// <summary>
        /// Data binds UI elements to Configuration module's corresponding values.
        /// </summary>
        private void BindConfigurationToUI()
        {
            // The culture name is compared as an exact string, so only "zh-CN" switches the
            // messages; every other culture keeps the English text.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                CAPTURE_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE = "通讯错误";
                TXT_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE = "无法与远程 AMT 计算机通信";
                HOST_SETTINGS_MISSING = "必须提供主机名/IP";
                RFB_PASSWORD_SETTINGS_MISSING = "必须提供 RFB 密码";
                AUTHENTICATION_SETTINGS_USERNAME_MISSING = "必须提供用户";
                AUTHENTICATION_SETTINGS_PASSWORD_MISSING = "必须提供密码";
                TLS_SETTINGS_MISSING = "TLS 证书设置丢失";
                CIRA_SETTINGS_MISSING = "必须提供 CIRA 主机";
                TXT_MSGBOX_ERROR_CONNECTION = "无法与远程 AMT 计算机通信";
                CAPTION_MSGBOX_ERROR_CONNECTION = "连接错误";
            }

            // These Bindings use the default update mode, so each Configuration property receives
            // the control's value when that control validates, and later changes to the property
            // show up in the control.
            textBoxHostname.DataBindings.Add(
                new Binding("Text", Configuration.GetInstance().Basic, "AmtHost"));

            textBoxRFBPassword.DataBindings.Add(
                new Binding("Text", Configuration.GetInstance().Basic, "RFBPassword"));

            textBoxUsername.DataBindings.Add(
                new Binding("Text", Configuration.GetInstance().Basic, "AmtUsername"));

            textBoxPassword.DataBindings.Add(
                new Binding("Text", Configuration.GetInstance().Basic, "AmtPassword"));

            // The check boxes bind Checked, which ValidateTLS and ValidateCIRA then read together
            // with the certificate and proxy settings.
            this.amT_CheckBoxTLS.DataBindings.Add(
                new Binding("Checked", Configuration.GetInstance().Basic, "TlsEnable"));

            this.amT_CheckBoxCIRA.DataBindings.Add(
                new Binding("Checked", Configuration.GetInstance().Basic, "CIRAEnable"));
        }

        /// <summary>
        /// Initializes controls panel and UI elements' default values.
        /// </summary>
        /// <param name="startType"></param>
        private void InitDefaultControls(FormStartType startType)
        {
            //If the form was started with the main screen or the add screen (not the edit screen), indicate that StartSession can be pressed
            if (startType == FormStartType.MainScreen)
            {
                // The combo boxes are only filled on the main screen; in other start types they
                // stay empty.
                InitComboxKVMConfigurations();
                InitComboxBoxColorLevel();

                // The edit-details CheckedChanged handler is attached only in Load, so this does
                // not run updatePanels here; Load calls it explicitly.
                amT_RadioButtonStartKVMSession.Checked = true;


                if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    amT_ButtonAdvanced.Text = ShowDeatailsButtonTextCHS;
                    amT_ButtonStartSession.Text = StartSessionButtonTextCHS;
                }
                else
                {
                    amT_ButtonAdvanced.Text = ShowDeatailsButtonText;
                    amT_ButtonStartSession.Text = StartSessionButtonText;
                }
            }
            else
            {
                amT_ButtonStartSession.Text = OKButtonText;
            }

            // The Kerberos radio's CheckedChanged is wired in the designer, so this assignment
            // already enables or disables the credential boxes and writes WindowsAuthentication
            // back. Checking Digest with the opposite value leaves exactly one of the two
            // selected.
            amT_RadioButtonKerberosAuth.Checked = Configuration.GetInstance().Basic.WindowsAuthentication;
            //The only visible panel that can't be changed is the panelAuthentication
            //Which should read the current Configuration value for either KVMConsoleForm or active KVMSession.
            amT_RadioButtonDigestAuth.Checked = !amT_RadioButtonKerberosAuth.Checked;
        }

        /// <summary>
        /// Adds one EnumObject per KVM_PORT_MODE in enumeration order and picks the item to
        /// preselect. With no credentials passed, the first item whose value equals the configured
        /// PortMode is chosen. Otherwise the item whose display text is "Redirection Ports" is
        /// chosen, and its value is written to Configuration.
        /// </summary>
        private void InitComboxKVMConfigurations()
        {
            EnumObject<Configuration.KVM_PORT_MODE> portMode_DEFAULT = null;

            foreach (Configuration.KVM_PORT_MODE i in
                EnumObject<Configuration.KVM_PORT_MODE>.Enumerate())
            {
                EnumObject<Configuration.KVM_PORT_MODE> current =
                    new EnumObject<Configuration.KVM_PORT_MODE>(i);
                comboBoxKVMConfigurations.Items.Add(current);

                if ((samtIP == "") && (samtUsername == "") && (samtPassword == ""))
                {
                    if (null == portMode_DEFAULT && Configuration.GetInstance().Basic.PortMode == i)
                    {
                        portMode_DEFAULT = current;
                    }
                }
                else if (current.ToString() == "Redirection Ports")
                {
                    portMode_DEFAULT = current;
                    Configuration.GetInstance().Basic.PortMode = current.Value;
                }
                
            }

            // SelectedIndexChanged is attached only in Load, so this assignment neither writes
            // PortMode nor refreshes the panels.
            comboBoxKVMConfigurations.SelectedItem = portMode_DEFAULT;

                // The panels are refreshed at once when redirection ports is preselected, so the
                // authentication panel replaces the RFB password panel.
                if (portMode_DEFAULT.ToString() == "Redirection Ports")
                {
                    updatePanels();
                }

        }

        /// <summary>
        /// Preselects the first colour level equal to RFB.ColorLevel. If none matches, SelectedItem
        /// is set to null and nothing is selected.
        /// </summary>
        private void InitComboxBoxColorLevel()
        {
            EnumObject<Configuration.COLOR_LEVEL> format_DEFAULT = null;

            foreach (Configuration.COLOR_LEVEL i in
                EnumObject<Configuration.COLOR_LEVEL>.Enumerate())
            {
                EnumObject<Configuration.COLOR_LEVEL> current =
                    new EnumObject<Configuration.COLOR_LEVEL>(i);
                comboBoxColorLevel.Items.Add(current);

                if (null == format_DEFAULT && Configuration.GetInstance().RFB.ColorLevel == i)
                {
                    format_DEFAULT = current;
                }
            }

            comboBoxColorLevel.SelectedItem = format_DEFAULT;
        }

        #region Event Handlers

        /// <summary>
        /// The checks short-circuit in order, so only the first failing input gets an error icon.
        /// For example, an empty hostname stops the chain before the RFB password is examined.
        /// Hidden or disabled fields always pass.
        /// </summary>
        private void amT_ButtonStartSession_Click(object sender, EventArgs e)
        {
            // return if there's any invalid input!!!
            if (!ValidateName(textBoxHostname, HOST_SETTINGS_MISSING)
                || !ValidateName(textBoxRFBPassword, RFB_PASSWORD_SETTINGS_MISSING)
                || !ValidateName(textBoxUsername, AUTHENTICATION_SETTINGS_USERNAME_MISSING)
                || !ValidateName(textBoxPassword, AUTHENTICATION_SETTINGS_PASSWORD_MISSING)
                || !ValidateTLS()
                || !ValidateCIRA()) {
                return;
            }

            // DialogResult is set before closing so a caller using ShowDialog receives OK. The
            // Cancel path closes without it.
            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Grows or shrinks the form by the panel's height so the flow layout's contents fit. The
        /// early return keeps the height from drifting: hiding an already hidden 40-pixel panel
        /// would otherwise shrink the form by another 40.
        /// </summary>
        private void HideOrShowPanels(Panel panel, bool visible)
        {
            if (panel.Visible == visible)
                // Skip state-not-changed calls.
                return;

            // Correct form's height.
            Height += (visible ? panel.Height : -panel.Height);

            panel.Visible = visible;
        }

        /// <summary>
        /// The handlers are attached after the first updatePanels so that the selections made
        /// during construction do not write PortMode or run updatePanels again.
        /// </summary>
        private void KVMTestForm_Load(object sender, EventArgs e)
        {
            updatePanels();
            this.amT_RadioButtonEditMachineDetails.CheckedChanged += new EventHandler(amT_RadioButtonEditMachineDetails_CheckedChanged);
            comboBoxKVMConfigurations.SelectedIndexChanged += new EventHandler(comboBoxKVMConfigurations_SelectedIndexChanged);
        }

        private void amT_RadioButtonEditMachineDetails_CheckedChanged(object sender, EventArgs e)
        {
            updatePanels();
        }

        /// <summary>
        /// Flips the button between the Show and Hide text of the current culture, then lets
        /// updatePanels read that text. For example, Show becomes Hide and the advanced settings
        /// panel appears.
        /// </summary>
        private void amT_ButtonAdvanced_Click(object sender, EventArgs e)
        {
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                if (amT_ButtonAdvanced.Text == ShowDeatailsButtonTextCHS)
                {
                    amT_ButtonAdvanced.Text = HideDeatailsButtonTextCHS;
                }
                else
                {
                    amT_ButtonAdvanced.Text = ShowDeatailsButtonTextCHS;
                }
            }
            else
            {
                if (amT_ButtonAdvanced.Text == ShowDeatailsButtonText)
                {

                    amT_ButtonAdvanced.Text = HideDeatailsButtonText;

                }
                else
                {
                    amT_ButtonAdvanced.Text = ShowDeatailsButtonText;
                }
            }
            updatePanels();
        }

        /// <summary>
        /// Updates Panels visibility according to the radio buttons  selection.
        /// </summary>
        private void updatePanels()
        {
            // Layout is suspended while several panels change visibility and the form height is
            // adjusted, and is resumed once at the end.
            SuspendLayout();

            // There are three layouts: start session, edit machine details, and a fallback when
            // neither radio button is checked. The fallback applies on non-main start types,
            // because InitDefaultControls checks no radio button there.
            if (amT_RadioButtonStartKVMSession.Checked)
            {
                // Following panels should always appear.
                HideOrShowPanels(panelHostname, true);
                HideOrShowPanels(panelOperationSetttings, true);

                // The RFB password panel appears only in the default port mode and the
                // authentication panel only in redirection mode. Both read PortMode from
                // Configuration, which the combo handler updates before calling here.
                HideOrShowPanels(panelRFBPassword,
                                 (Configuration.GetInstance().Basic.PortMode ==
                                  Configuration.KVM_PORT_MODE.KVM_PORT_MODE_DEFAULT));

                HideOrShowPanels(panelAuthentication,
                                 (Configuration.GetInstance().Basic.PortMode ==
                                  Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION));

                HideOrShowPanels(panelCIRA, true);

                // Following panels should not appear
                HideOrShowPanels(panelRemoteMachineSettings, false);

                // Following panels state depends on user interaction.
                HideOrShowPanels(panelAdvancedOptions, true);

                // Any text other than Show counts as expanded, so the settings panel is visible
                // while the button reads Hide.
                if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    HideOrShowPanels(panelAdvancedOptionsSettings, amT_ButtonAdvanced.Text != ShowDeatailsButtonTextCHS);
                }
                else
                {
                    HideOrShowPanels(panelAdvancedOptionsSettings, amT_ButtonAdvanced.Text != ShowDeatailsButtonText);
                }

                comboBoxKVMConfigurations.Enabled = true;
                amT_ButtonStartSession.Enabled = true;
            }
            else if (amT_RadioButtonEditMachineDetails.Checked)
            {
                // Following panels should always appear.
                HideOrShowPanels(panelHostname, true);
                HideOrShowPanels(panelOperationSetttings, true);
                HideOrShowPanels(panelRFBPassword, false);
                HideOrShowPanels(panelAuthentication, true);
                HideOrShowPanels(panelCIRA, true);

                // Remote machine settings appear, advanced options do not
                HideOrShowPanels(panelRemoteMachineSettings, true);
                HideOrShowPanels(panelAdvancedOptions, false);
                HideOrShowPanels(panelAdvancedOptionsSettings, false);

                // In edit mode the port selection is locked and Start is disabled; work proceeds
                // through the Edit Machine Details button instead.
                comboBoxKVMConfigurations.Enabled = false;
                amT_ButtonStartSession.Enabled = false;
            }
            else
            {
                // Only the authentication panel appears.
                HideOrShowPanels(panelOperationSetttings, false);
                HideOrShowPanels(panelHostname, false);
                HideOrShowPanels(panelAuthentication, true);
                HideOrShowPanels(panelRFBPassword, false);
                HideOrShowPanels(panelCIRA, false);

                // Following panels should not appear
                HideOrShowPanels(panelRemoteMachineSettings, false);
                HideOrShowPanels(panelAdvancedOptions, false);
                HideOrShowPanels(panelAdvancedOptionsSettings, false);

                comboBoxKVMConfigurations.Enabled = false;
                // The fallback keeps Start enabled because on non-main start types it acts as the
                // OK button.
                amT_ButtonStartSession.Enabled = true;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Closes without setting DialogResult, so a modal caller gets Cancel.
        /// </summary>
        private void amT_ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Revalidates only after OK, so the TLS error icon is set or cleared to match the root
        /// certificate the dialog may have stored.
        /// </summary>
        private void amT_InnerButtonConnectionSettings_Click(object sender, EventArgs e)
        {
            TLSConnectionSettings connectionSettings = new TLSConnectionSettings();
            if (connectionSettings.ShowDialog(this) == DialogResult.OK)
            {
                // validate
                ValidateTLS();
            }
        }

        /// <summary>
        /// Applies the same input checks as Start. It then shows the wait cursor and disables the
        /// button to block a second click while showAdvancedSettings runs via BeginInvoke, with
        /// endInv as the completion callback.
        /// </summary>
        private void amT_ButtonEditMachineDetails_Click(object sender, EventArgs e)
        {
            if (!ValidateName(textBoxHostname, HOST_SETTINGS_MISSING)
                || !ValidateName(textBoxRFBPassword, RFB_PASSWORD_SETTINGS_MISSING)
                || !ValidateName(textBoxUsername, AUTHENTICATION_SETTINGS_USERNAME_MISSING)
                || !ValidateName(textBoxPassword, AUTHENTICATION_SETTINGS_PASSWORD_MISSING)
                || !ValidateTLS()
                || !ValidateCIRA()) {
                return;
            }

            changeMouse(Cursors.WaitCursor);
            amT_ButtonEditMachineDetails.Enabled = false;
            new showAdvancedSettings_D(showAdvancedSettings).BeginInvoke(new AsyncCallback(endInv), this);
        }

        /// <summary>
        /// Runs when the asynchronous call completes. It takes the original delegate from the
        /// AsyncResult so EndInvoke can finish the call, then restores the cursor through
        /// changeMouse.
        /// </summary>
        void endInv(IAsyncResult o)
        {
            showAdvancedSettings_D other = (showAdvancedSettings_D)((System.Runtime.Remoting.Messaging.AsyncResult)o).AsyncDelegate;
            other.EndInvoke(o);
            changeMouse(Cursors.Default);
        }

        private delegate void changeMouse_D(Cursor state);
        /// <summary>
        /// May be called from the callback thread. InvokeRequired detects this and re-enters itself
        /// on the UI thread through Invoke before touching Cursor.
        /// </summary>
        private void changeMouse(Cursor state)
        {
            if (this.InvokeRequired)
            {
                changeMouse_D d = new changeMouse_D(changeMouse);
                this.Invoke(d, new object[] { state });
            }
            else
            {
                this.Cursor = state;
            }
        }

        private delegate void showAdvancedSettings_D();
        /// <summary>
        /// Runs away from the UI thread. A TryUpdateFields result of 0 shows the details dialog;
        /// any other result shows an error box with failReason appended on a new line and a
        /// culture-specific prefix. In both cases the Edit button is re-enabled afterwards.
        /// </summary>
        private void showAdvancedSettings()
        {
            string failReason = string.Empty;
            AdditionalOptionsForm vff = new AdditionalOptionsForm();
            if (vff.TryUpdateFields(ref failReason) == 0)
            {
                vff.ShowDialog();
            }
            else
            {
                string reason = "\nReason: "+failReason;

                if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
                {
                    reason = "\n 原因： " + failReason;
                }

                MessageBox.Show(TXT_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE + reason,
                    CAPTURE_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            enableRemoteMachineDetails();
        }

        private delegate void enableRemoteMachineDetails_D();
        /// <summary>
        /// Uses the same InvokeRequired/Invoke pattern as changeMouse, because the Edit button must
        /// be changed on the UI thread.
        /// </summary>
        private void enableRemoteMachineDetails()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new enableRemoteMachineDetails_D(enableRemoteMachineDetails));
            }
            else
            {
                amT_ButtonEditMachineDetails.Enabled = true;
            }
        }

        /// <summary>
        /// The credential boxes are enabled only while Digest is checked. Their error icons are
        /// cleared under Kerberos because ValidateName skips disabled boxes and would otherwise
        /// leave stale icons.
        /// </summary>
        private void amT_RadioButtonKerberosAuth_CheckedChanged(object sender, EventArgs e)
        {
            textBoxUsername.Enabled = textBoxPassword.Enabled = amT_RadioButtonDigestAuth.Checked;
            // clear possible errors
            if (amT_RadioButtonKerberosAuth.Checked)
            {
                errorProviderValidateFields.SetError(textBoxUsername, string.Empty);
                errorProviderValidateFields.SetError(textBoxPassword, string.Empty);
            }

            Configuration.GetInstance().Basic.WindowsAuthentication = amT_RadioButtonKerberosAuth.Checked;
        }

        /// <summary>
        /// The cast expects every item in the sending combo box to be an EnumObject of
        /// ENCODING_TYPE.
        /// </summary>
        private void comboBoxPrefferdEncoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This code is called if the combo box is enabled.
            Configuration.GetInstance().RFB.Encoding = ((EnumObject<Configuration.ENCODING_TYPE>)((ComboBox)sender).SelectedItem).Value;
        }

        /// <summary>
        /// Writes the chosen colour level straight into the RFB section of Configuration.
        /// </summary>
        private void comboBoxColorLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            Configuration.GetInstance().RFB.ColorLevel = ((EnumObject<Configuration.COLOR_LEVEL>)((ComboBox)sender).SelectedItem).Value;
        }

        /// <summary>
        /// PortMode is written before updatePanels because that method reads the port mode from
        /// Configuration, not from the combo box.
        /// </summary>
        private void comboBoxKVMConfigurations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This code is called if the combo box is enabled.
            Configuration.GetInstance().Basic.PortMode = ((EnumObject<Configuration.KVM_PORT_MODE>)((ComboBox)sender).SelectedItem).Value;
            updatePanels();
        }

        /// <summary>
        /// Fails only for a visible, enabled box whose text is exactly empty. Visible is false when
        /// a parent panel is hidden, so fields on hidden panels pass. A single space also passes. A
        /// passing box has its error icon cleared.
        /// </summary>
        private bool ValidateName(TextBox textbox, string err)
        {
            bool fReturn = true;
            if ((textbox.Visible && textbox.Enabled) && (textbox.Text == string.Empty))
            {
                errorProviderValidateFields.SetError(textbox, err);
                fReturn = false;
            }
            else
                errorProviderValidateFields.SetError(textbox, string.Empty);
            return fReturn;
        }

        /// <summary>
        /// Fails when the CIRA box is visible, enabled and checked and either the HTTP or the SOCKS
        /// proxy host is empty. For example, an HTTP host set with an empty SOCKS host still fails.
        /// Both cases use the same message.
        /// </summary>
        private bool ValidateCIRA()
        {
            bool fReturn = true;
            if ((amT_CheckBoxCIRA.Visible && amT_CheckBoxCIRA.Enabled && amT_CheckBoxCIRA.Checked)
                && (Configuration.GetInstance().Proxy.ProxyHostHttp == string.Empty))
            {
                errorProviderValidateFields.SetError(amT_CheckBoxCIRA, CIRA_SETTINGS_MISSING);
                fReturn = false;
            }
            else if ((amT_CheckBoxCIRA.Visible && amT_CheckBoxCIRA.Enabled && amT_CheckBoxCIRA.Checked)
                && (Configuration.GetInstance().Proxy.ProxyHostSocks == string.Empty))
            {
                errorProviderValidateFields.SetError(amT_CheckBoxCIRA, CIRA_SETTINGS_MISSING);
                fReturn = false;
            }
            else
                errorProviderValidateFields.SetError(amT_CheckBoxCIRA, string.Empty);

            return fReturn;
        }

        /// <summary>
        /// Fails when TLS is visible, enabled and checked while no root certificate is configured;
        /// otherwise the icon is cleared.
        /// </summary>
        private bool ValidateTLS()
        {
            bool fReturn = true;
            if ((amT_CheckBoxTLS.Visible && amT_CheckBoxTLS.Enabled && amT_CheckBoxTLS.Checked)
                && (Configuration.GetInstance().Certificate.RootCertificate == string.Empty))
            {
                errorProviderValidateFields.SetError(amT_CheckBoxTLS, TLS_SETTINGS_MISSING);
                fReturn = false;
            }
            else
                errorProviderValidateFields.SetError(amT_CheckBoxTLS, string.Empty);

            return fReturn;
        }
        
        #region Validation
        /// <summary>
        /// These handlers only set or clear error icons and never set e.Cancel, so focus can still
        /// leave an empty field.
        /// </summary>
        private void textBoxHostname_Validating(object sender, CancelEventArgs e)
        {
            ValidateName(textBoxHostname, HOST_SETTINGS_MISSING);
        }

        private void textBoxRFBPassword_Validating(object sender, CancelEventArgs e)
        {
            ValidateName(textBoxRFBPassword, RFB_PASSWORD_SETTINGS_MISSING);
        }

        private void textBoxUsername_Validating(object sender, CancelEventArgs e)
        {
            ValidateName(textBoxUsername, AUTHENTICATION_SETTINGS_USERNAME_MISSING);
        }

        private void textBoxPassword_Validating(object sender, CancelEventArgs e)
        {
            ValidateName(textBoxPassword, AUTHENTICATION_SETTINGS_PASSWORD_MISSING);
        }

        private void amT_CheckBoxTLS_Validating(object sender, CancelEventArgs e)
        {
            ValidateTLS();
        }

        private void amT_CheckBoxCIRA_Validating(object sender, CancelEventArgs e)
        {
            ValidateCIRA();
        }
        #endregion Validation

        /// <summary>
        /// Opens the About box modally, owned by this form.
        /// </summary>
        private void linkLabelHelpKVM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AboutBoxKVM aboutKVM = new AboutBoxKVM();
            aboutKVM.ShowDialog(this);
        }

        /// <summary>
        /// Revalidates only after OK, so the CIRA error icon reflects the proxy hosts the dialog
        /// may have stored.
        /// </summary>
        private void amT_InnerButtonCIRASettings_Click(object sender, EventArgs e)
        {
                CIRAConnectionSettings ciraConSettings = new CIRAConnectionSettings();
                if (ciraConSettings.ShowDialog(this) == DialogResult.OK)
                {
                    // validate
                    ValidateCIRA();
                }
        }
        #endregion Event handlers

        /// <summary>
        /// The help location depends on both the culture and shelptype. Only the exact "en-US"
        /// culture uses the English file; every other culture gets the other file.
        /// </summary>
        private void amT_ButtonHelp_Click(object sender, EventArgs e)
        {
            string strStartPath = System.Windows.Forms.Application.StartupPath;
            // Help files are looked up in the parent of the startup folder.
            strStartPath = System.IO.Path.GetDirectoryName(strStartPath);

            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "en-US")
            {
                if (shelptype == "0")
                {
                    string strpath = strStartPath + "\\DorbeBexDMHandbookENU.chm";
                    // The substring after the last backslash is the help file's name, and
                    // prefixing it to the "::/" path addresses the topic inside that file.
                    Help.ShowHelp(this, strpath, strpath.Substring(strpath.LastIndexOf("\\") + 1) + "::/DorbeBexDMHandbookENU/outline_149.htm");
                }
                else
                {
                    string Url = "http://help.vendor.example/knowledgewise/WikiBookView.aspx";
                    string sWikibook = "AssetWise_DM30_UserGuide";
                    // The online topic is built from the form's CompanyName and Name joined by a
                    // dot.
                    string sTopic = this.CompanyName + "." + this.Name;
                    string Url_New = string.Format("{0}?wikibook={1}&topic={2}", Url, sWikibook, sTopic);
                    Help.ShowHelp(this, Url_New);
                }
            }
            else
            {
                if (shelptype == "0")
                {
                    string strpath = strStartPath + "\\DorbeBexDMHandbook.chm";
                    Help.ShowHelp(this, strpath, strpath.Substring(strpath.LastIndexOf("\\") + 1) + "::/DorbeBexDMHandbook/outline_149.htm");
                }
                else
                {
                    string Url = "http://help.vendor.example/knowledgewise/WikiBookView.aspx";
                    string sWikibook = "AssetWise_DM30_UserGuide";
                    string sTopic = this.CompanyName + "." + this.Name;
                    string Url_New = string.Format("{0}?wikibook={1}&topic={2}", Url, sWikibook, sTopic);
                    Help.ShowHelp(this, Url_New);
                }
            }
        }
    }
}
