/*
 * Shows the remote machine's KVM settings in a dialog, lets the user edit them and writes them
 * back. TryUpdateFields first disables every settings control by passing null to each set* helper
 * and shows a processing icon. It then reads the capabilities through WsmanOperation, refills the
 * controls and swaps in a connected or disconnected icon. OK and Apply both turn the controls into
 * a KVMCapabilities with extractSettingsFromUI and start InvokeSetCapabilities through a
 * delegate's BeginInvoke. The completion callback, runBgSetCapabilities, runs on a thread-pool
 * thread, re-reads the device and reports the result, which is why each set* helper marshals
 * itself onto the UI thread before touching controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using static Intel.Manageability.KVM.Configuration;
using System.Threading;
using KVMControlApplication.Properties;

namespace KVMControlApplication
{
    /// <summary>
    /// This form provides some additional settings use case
    /// </summary>
    public partial class AdditionalOptionsForm : Form
    {
        private const string CAPTURE_MSGBOX_WARNING_DISABLE_OPT_IN
            = @"Opt-In Disable";

        private const string CAPTURE_MSGBOX_ERROR_SETTINGS
            = @"Settings Error";

        private const string CAPTURE_MSGBOX_SUCCESS_SETTINGS
            = @"Settings Saved";

        private const string CAPTURE_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE
            = @"Communication Error";

        private const string TXT_MSGBOX_ERROR_CONNECT_REMOTE_MACHINE
            = @"Can't communicate with the remote machine";

        private const string TXT_MSGBOX_ERROR_SETTINGS
            = @"Can't set the current settings";

        private const string TXT_MSGBOX_QUESTION_DISABLE_OPT_IN
            = @"Are you sure you want to disable Opt-In ?";

        private const string TXT_MSGBOX_SUCCESS_SETTINGS
            = @"Configured remote machine settings";

        private const string KVM_STATUS_ENABLED
            = @"Enabled";

        private const string KVM_STATUS_DISABLED
            = @"Disabled";

        private const string MSG_KVM_ENABLED
            = @"KVM is Enabled";

        private const string MSG_KVM_DISABLED
            = @"KVM is Disabled";

        /// <summary>
        /// These four strings are both the combo box text and the keys that setKVMStateLabel and
        /// extractSettingsFromUI compare against. Editing one constant keeps both directions
        /// consistent because both go through the constant.
        /// </summary>
        private const string KVM_STATE_ENABLED_ALL_PORTS
            = @"Enabled - all ports";

        private const string KVM_STATE_ENABLED_REDIRECTION_PORT_ONLY
            = @"Enabled - redirection ports";

        private const string KVM_STATE_ENABLED_DEFAULT_PORT_ONLY
            = @"Enabled - default port";

        private const string KVM_STATE_DISABLED
            = @"Disabled";

        /// <summary>
        /// Constructs the form
        /// </summary>
        public AdditionalOptionsForm()
        {
            // InitializeComponent must run first because it creates comboBoxKVMState and the other
            // controls that the following calls use.
            InitializeComponent();
            // The items must exist before setKVMStateLabel assigns SelectedItem, or that selection
            // would match nothing.
            InitComboBoxKVMStates();
            defaultControlsState();
            innerPane1.SetTopLeftImage(Properties.Resources.inner_pane_top_left_kvm_purple);
         }

        private void InitComboBoxKVMStates()
        {
            // Insertion order fixes the list order: all ports, redirection ports, default port,
            // disabled.
            comboBoxKVMState.Items.Add(KVM_STATE_ENABLED_ALL_PORTS);
            comboBoxKVMState.Items.Add(KVM_STATE_ENABLED_REDIRECTION_PORT_ONLY);
            comboBoxKVMState.Items.Add(KVM_STATE_ENABLED_DEFAULT_PORT_ONLY);
            comboBoxKVMState.Items.Add(KVM_STATE_DISABLED);
        }

        /// <summary>
        /// Sets visible screen in on the form
        /// Control update from different thread
        /// </summary>
        /// <param name="visibleScreen"></param>
        private void setVisibleScreen(VISIBLE_SCREEN? visibleScreen)
        {
            // When called from the callback thread, Invoke re-enters this same method on the UI
            // thread and blocks the caller until it finishes.
            if (InvokeRequired)
            {
                setVisibleScreen_D d = new setVisibleScreen_D(setVisibleScreen);
                this.Invoke(d, visibleScreen);
            }
            else
            {
                // Null means the value is unknown: both radio buttons are disabled and their
                // checked state is left as it was.
                bool enable = visibleScreen != null;
                amT_RadioButtonDefaultUserScreen.Enabled = amT_RadioButtonExternalScreen.Enabled = enable;

                if (enable)
                {
                    amT_RadioButtonDefaultUserScreen.Checked =  (visibleScreen == VISIBLE_SCREEN.VISIBLE_SCREEN_DEFAULT_SCREEN);
                    // External is always the inverse of default, so any value other than the
                    // default screen selects external.
                    amT_RadioButtonExternalScreen.Checked = !amT_RadioButtonDefaultUserScreen.Checked;
                }
            }
        }

        /// <summary>
        /// Same marshal-then-apply pattern as setVisibleScreen; null disables the combo box and
        /// keeps its current selection.
        /// </summary>
        private void setKVMStateLabel(KVM_STATE? state)
        {
            if (InvokeRequired)
            {
                setKVMStateLabel_D d = new setKVMStateLabel_D(setKVMStateLabel);
                this.Invoke(d, state);
            }
            else
            {
                bool enable = state != null;

                this.comboBoxKVMState.Enabled = enable;

                if (enable)
                {
                    if (state == KVM_STATE.KVM_STATE_ENABLE)
                    {
                        this.comboBoxKVMState.SelectedItem = KVM_STATE_ENABLED_ALL_PORTS;
                    } else if (state == KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY)
                    {
                        this.comboBoxKVMState.SelectedItem = KVM_STATE_ENABLED_REDIRECTION_PORT_ONLY;
                    } else if (state == KVM_STATE.KVM_DEFAULT_PORT_ENABLE_ONLY) {
                        this.comboBoxKVMState.SelectedItem = KVM_STATE_ENABLED_DEFAULT_PORT_ONLY;
                    } else {
                         // Any state other than the three enabled ones, including
                         // KVM_STATE_DISABLED, shows as "Disabled".
                         this.comboBoxKVMState.SelectedItem = KVM_STATE_DISABLED;
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Sets OptIn checkbox checked is there is an OptIn
        /// Control update from different thread
        /// </summary>
        /// <param name="optInState"></param>
        private void setOptIn(bool? optInState)
        {
            if (InvokeRequired)
            {
                setOptIn_D d = new setOptIn_D(setOptIn);
                Invoke(d, optInState);
            }
            else
            {
                bool enable = optInState != null;

                amT_CheckBoxEnableOptIn.Enabled = enable;

                if (enable)
                {
                    // The cast cannot fail here because enable guarantees a value. If this changes
                    // Checked, the CheckedChanged handler also sets whether the timeout box is
                    // enabled.
                    amT_CheckBoxEnableOptIn.Checked = (bool)optInState;
                }
            }
        }

        /// <summary>
        /// Sets Optin Timeout according to the device configuration
        /// </summary>
        /// <param name="sessionTimeout"></param>
        private void setOptInTimeout(uint? sessionTimeout)
        {
            if (InvokeRequired)
            {
                setOptInTimeout_D d = new setOptInTimeout_D(setOptInTimeout);
                Invoke(d, sessionTimeout);
            }
            else
            {
                bool enable = sessionTimeout != null;

                numericUpDownOptInTimeout.Enabled = enable;

                if (enable)
                {
                    // The designer limits this box to 10 through 4095 minutes. A device value
                    // outside that range, such as 5, makes the Value setter throw
                    // ArgumentOutOfRangeException.
                    numericUpDownOptInTimeout.Value = (uint) sessionTimeout;
                }
            }
        }

        /// <summary>
        /// Sets TCP Session timeout according to the device configuration
        /// </summary>
        /// <param name="sessionTimeout"></param>
        private void setTCPSessionTimeout(uint? sessionTimeout)
        {
            if (InvokeRequired)
            {
                setTCPSessionTimeout_D d = new setTCPSessionTimeout_D(setTCPSessionTimeout);
                Invoke(d, sessionTimeout);
            }
            else
            {
                bool enable = sessionTimeout != null;

                numericUpDownTCPSessionTimeout.Enabled = enable;

                if (enable)
                {
                    // The designer range here is 0 through 255, since Minimum keeps its default of
                    // 0. Values above 255 make the setter throw.
                    numericUpDownTCPSessionTimeout.Value = (uint)sessionTimeout;
                }
            }
        }

        /// <summary>
        /// Enables and clears the RFB Password field
        /// </summary>
        /// <param name="rfbPassword"></param>
        private void setRFBPassword(string rfbPassword)
        {
            if (InvokeRequired)
            {
                setRFBPassword_D d = new setRFBPassword_D(setRFBPassword);
                Invoke(d, rfbPassword);
            }
            else
            {
                bool enable = rfbPassword != null;

                textBoxRFBPassword.Enabled = enable;

                if (enable)
                {
                    // The current password is never displayed. Any non-null argument, even a
                    // non-empty one, only enables the box and clears it.
                    textBoxRFBPassword.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Updates the form icon
        /// </summary>
        /// <param name="icon"></param>
        private void changeFormIcon(IntPtr icon)
        {
            if (InvokeRequired)
            {
                changeFormIcon_D d = new changeFormIcon_D(changeFormIcon);
                Invoke(d, icon);
            }
            else
            {
                // Wraps the native icon handle that the caller created with GetHicon.
                Icon = Icon.FromHandle(icon);
            }
        }


        /// <summary>
        /// Gets Capabilities and updates the screen accordingly
        /// Also updated the status icon
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        public int TryUpdateFields(ref string err)
        {
            int ret = 0;

            // Disabling every control first keeps stale values from being edited while the remote
            // read is in progress.
            setVisibleScreen(null);
            setKVMStateLabel(null);
            setOptIn(null);
            setOptInTimeout(null);
            setTCPSessionTimeout(null);
            setRFBPassword(null);
            changeFormIcon(Resources.processing2.GetHicon());

            Intel.Manageability.KVM.Configuration.KVMCapabilities capabilities;

            // Zero means success. The same code is returned unchanged to the caller, and err is
            // passed through to the operation.
            if (0 == (ret = WsmanOperation.InvokeGetCapabilities(out capabilities, ref err)))
            {
                changeFormIcon(Resources.scs_connectionstatus_on.GetHicon());

                setVisibleScreen(capabilities.visibleScreen);
                setKVMStateLabel(capabilities.kvmState);
                setOptIn(capabilities.optInPolicyEnable);
                // When the policy is off, the timeout is not pushed. The box keeps its old value,
                // and unchecking opt-in disables it through CheckedChanged.
                if (capabilities.optInPolicyEnable) 
                    setOptInTimeout(capabilities.optInPolicyTimeout);
                setTCPSessionTimeout(capabilities.tcpSessionTimeout);
                // Passing an empty string rather than null enables the password box and clears it.
                setRFBPassword(string.Empty);                
            }
            else
            {
                changeFormIcon(Resources.scs_connectionstatus_off.GetHicon());
            }

            return ret;
        }

        /// <summary>
        /// Defines controls default state on startup
        /// </summary>
        private void defaultControlsState()
        {
            // These are the startup choices shown before any device read. TryUpdateFields later
            // overwrites them when the read succeeds.
            amT_RadioButtonDefaultUserScreen.Checked = true;
            amT_CheckBoxEnableOptIn.Checked = true;          
        }

        /// <summary>
        /// Convert controls state to internal data object
        /// </summary>
        /// <returns></returns>
        private KVMCapabilities extractSettingsFromUI()
        {
            KVMCapabilities newCapabilities = new KVMCapabilities();

            KVM_STATE kvmState;
            // With nothing selected, "as string" gives null, no comparison matches, and the result
            // falls through to KVM_STATE_DISABLED.
            if (comboBoxKVMState.SelectedItem as string == KVM_STATE_ENABLED_ALL_PORTS)
            {
                kvmState = KVM_STATE.KVM_STATE_ENABLE;
            } else if (comboBoxKVMState.SelectedItem as string == KVM_STATE_ENABLED_REDIRECTION_PORT_ONLY)
            {
                kvmState = KVM_STATE.KVM_REDIRECTION_ENABLE_ONLY;
            } else if (comboBoxKVMState.SelectedItem as string == KVM_STATE_ENABLED_DEFAULT_PORT_ONLY)
            {
                kvmState = KVM_STATE.KVM_DEFAULT_PORT_ENABLE_ONLY;
            } else
            {
                kvmState = KVM_STATE.KVM_STATE_DISABLED;
            }

            newCapabilities.kvmState = kvmState;
            newCapabilities.optInPolicyEnable = amT_CheckBoxEnableOptIn.Checked;

            // When opt-in is unchecked, optInPolicyTimeout is not assigned on the new object.
            if (newCapabilities.optInPolicyEnable)
            {
                // The decimal-to-uint cast cannot overflow because the box is limited to 10
                // through 4095.
                newCapabilities.optInPolicyTimeout = (uint)numericUpDownOptInTimeout.Value;
            }

            // The password is sent exactly as typed. It is an empty string if the box was cleared
            // by setRFBPassword and left untouched.
            newCapabilities.rfbPassword = textBoxRFBPassword.Text;
            newCapabilities.visibleScreen = amT_RadioButtonDefaultUserScreen.Checked ?
                    VISIBLE_SCREEN.VISIBLE_SCREEN_DEFAULT_SCREEN : VISIBLE_SCREEN.VISIBLE_SCREEN_EXTERNAL_SCREEN;
            // The value is an integer from 0 to 255, as set by the designer range.
            newCapabilities.tcpSessionTimeout = (uint)numericUpDownTCPSessionTimeout.Value;

            return newCapabilities;
        }

        /// <summary>
        /// Gets and invokes Set capabilities with controls status
        /// </summary>
        /// <param name="o"></param>
        private void runBgSetCapabilities(IAsyncResult o)
        {
            string err = string.Empty;
            // Reasons are appended to this string and never reset. If both steps fail, the second
            // message box repeats the first reason followed by the second.
            string extendedErr = "\nReason: ";

            bool isSuccess = true;

            // The delegate that BeginInvoke ran is recovered from the remoting AsyncResult so that
            // EndInvoke can collect its return code and error text.
            WsmanOperation.InvokeSetCapabilities_D f = (WsmanOperation.InvokeSetCapabilities_D)((System.Runtime.Remoting.Messaging.AsyncResult)o).AsyncDelegate;

            if (0 != (f.EndInvoke(ref err, o)))
            {
                isSuccess = false;
                extendedErr += err;

                System.Windows.Forms.MessageBox.Show(TXT_MSGBOX_ERROR_SETTINGS + extendedErr,
                        CAPTURE_MSGBOX_ERROR_SETTINGS, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The device is re-read even after a failed set, so the controls show the settings
            // actually in effect. This call happens on the callback thread.
            if (0 != (TryUpdateFields(ref err)))
            {
                isSuccess = false;

                extendedErr += err;

                System.Windows.Forms.MessageBox.Show(TXT_MSGBOX_ERROR_SETTINGS + extendedErr,
                        CAPTURE_MSGBOX_ERROR_SETTINGS, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The success box appears only when both the set and the re-read returned zero and the
            // form is still visible.
            if (isSuccess && Visible)
            {
                System.Windows.Forms.MessageBox.Show(TXT_MSGBOX_SUCCESS_SETTINGS,
                        CAPTURE_MSGBOX_SUCCESS_SETTINGS, MessageBoxButtons.OK, MessageBoxIcon.Information);            

            }            
        }

        /// <summary>
        /// OK button event
        /// Invokes Set capabilities with on screen values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void amT_ButtonOK_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.OK, so when the form is shown with
            // ShowDialog it closes as soon as the call starts. The callback then finds Visible
            // false and skips the success message, though error boxes still appear.
            KVMCapabilities capabilities =
                extractSettingsFromUI();

            string retMsg = string.Empty;
            // BeginInvoke returns at once, so the UI thread is not blocked. retMsg is not read
            // afterwards; the outcome reaches runBgSetCapabilities through EndInvoke.
            new WsmanOperation.InvokeSetCapabilities_D(WsmanOperation.InvokeSetCapabilities).
                BeginInvoke(capabilities, ref retMsg, new AsyncCallback(runBgSetCapabilities), null);           
        }

        /// <summary>
        /// Click event opt-in
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void amT_CheckBoxEnableOptIn_CheckedChanged(object sender, EventArgs e)
        {
            // The timeout box is usable only while opt-in is checked. This also fires when
            // setOptIn or defaultControlsState changes Checked in code.
            numericUpDownOptInTimeout.Enabled = amT_CheckBoxEnableOptIn.Checked;
        }

        /// <summary>
        /// Performs the same set as OK, but the button has no DialogResult, so the form stays open
        /// and the success message can be shown.
        /// </summary>
        private void amT_OuterButtonApply_Click(object sender, EventArgs e)
        {
            KVMCapabilities capabilities =
                extractSettingsFromUI();

            string retMsg = string.Empty;
            new WsmanOperation.InvokeSetCapabilities_D(WsmanOperation.InvokeSetCapabilities).
                BeginInvoke(capabilities, ref retMsg, new AsyncCallback(runBgSetCapabilities), null);  
        }

        /// <summary>
        /// This handler and the two below it are wired in the designer, so removing one also
        /// requires removing its += line there.
        /// </summary>
        private void amT_LableAdvancedOptions_Click(object sender, EventArgs e)
        {

        }

        private void numericUpDownTCPSessionTimeout_ValueChanged(object sender, EventArgs e)
        {

        }

        private void amT_LableTCPSessionMinutes_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each delegate matches the signature of the set* helper it re-invokes on the UI thread
        /// through Control.Invoke.
        /// </summary>
        private delegate void changeFormIcon_D(IntPtr icon);

        private delegate void setKVMStateLabel_D(KVM_STATE? state);

        private delegate void setOptInTimeout_D(uint? sessionTimeout);

        private delegate void setOptIn_D(bool? optInState);

        private delegate void setRFBPassword_D(string rfbPassword);

        private delegate void setTCPSessionTimeout_D(uint? sessionTimeout);

        private delegate void setVisibleScreen_D(VISIBLE_SCREEN? visibleScreen);
    }
}
