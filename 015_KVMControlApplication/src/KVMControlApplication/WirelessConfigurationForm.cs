/*
 * Shows the wireless link preference (Host or ME) and lets the user change it, driven by events
 * from the shared WirelessConfigurationState singleton. The constructor subscribes to its state,
 * preference and message events, removes them again on FormClosed, and then replays the current
 * values so the UI starts in step with the shared state. These events may arrive on threads other
 * than the UI thread, so each method that touches controls first re-posts itself through
 * BeginInvoke. Clicking an unchecked radio button asks for confirmation and passes the new
 * preference to WirelessControl, which sets OPERATION_IN_PROGRESS; a timer then cycles the
 * progress bar until an ENABLE or DISABLE state stops it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Timers;

namespace KVMControlApplication
{
    // Wireless configuration Form.
    public partial class WirelessConfigurationForm : Form
    {
        /// <summary>
        /// Delegate types that match the signatures of the methods below, used to re-post those
        /// methods to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void WirelessConfigurationForm_OnStateChanged_D(WirelessConfigurationState.WIRELESS_CONTROL_STATE state);

        private delegate void _advanceProgressBar_Elapsed_D(object sender, ElapsedEventArgs e);

        private delegate void enableDisableForm_d(bool? enableMEPreference, bool? enableHostPreference);

        private delegate void updateTextMessage_D(string message);

        private const String CAPTION_MSG_CHANGE_PREFERENCE_SELECTION = "Link Preference Change";

        private const String TXT_MSG_CHANGE_PREFERENCE_SELECTION = "In some cases, changing connection modes may cause\ntemporary disconnections - In this case reconnect.\nAre you sure you want to continue?";

        // timer which advances the progress bar while an operation is in progress
        private System.Timers.Timer _advanceProgressBar;

        public WirelessConfigurationForm()
        {
            InitializeComponent();

            innerPane1.SetTopLeftImage((Image)Properties.Resources.inner_pane_top_left_kvm_purple);

            // initialize progress bar and timer with all parameters required
            progressBarLinkPreferenceChange.Step = 1;
            progressBarLinkPreferenceChange.Minimum = 0;
            // With Minimum 0, Maximum 20 and a 100 ms timer adding 1 per tick, one pass across the
            // bar takes about two seconds before it wraps.
            progressBarLinkPreferenceChange.Maximum = 20;
            progressBarLinkPreferenceChange.Value = progressBarLinkPreferenceChange.Minimum;

            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so
            // the handler must marshal itself through BeginInvoke. AutoReset keeps it ticking
            // until Stop is called.
            this._advanceProgressBar = new System.Timers.Timer(100);
            this._advanceProgressBar.AutoReset = true;
            this._advanceProgressBar.Elapsed += new ElapsedEventHandler(_advanceProgressBar_Elapsed);


            //register to state change events
            WirelessConfigurationState.GetInstance().OnStateChanged += new WirelessConfigurationState.StateChange(WirelessConfigurationForm_OnStateChanged);
            WirelessConfigurationState.GetInstance().OnPreferenceChanged += new WirelessConfigurationState.LinkPreferenceChanged(WirelessConfigurationForm_OnPreferenceChanged);
            WirelessConfigurationState.GetInstance().OnMessageChanged += new WirelessConfigurationState.MessageChange(WirelessConfigurationForm_OnMessageChanged);
            // Removing a handler needs a delegate equal to the one added, and a new delegate over
            // the same method and instance is equal to it. Without this, the singleton keeps the
            // closed form reachable and keeps calling its handlers.
            this.FormClosed += delegate
            {
                WirelessConfigurationState.GetInstance().OnStateChanged -= new WirelessConfigurationState.StateChange(WirelessConfigurationForm_OnStateChanged);
                WirelessConfigurationState.GetInstance().OnPreferenceChanged -= new WirelessConfigurationState.LinkPreferenceChanged(WirelessConfigurationForm_OnPreferenceChanged);
                WirelessConfigurationState.GetInstance().OnMessageChanged -= new WirelessConfigurationState.MessageChange(WirelessConfigurationForm_OnMessageChanged);
            };

            //initing UI data with current state values
            WirelessConfigurationState.GetInstance().WirelessControlState = WirelessConfigurationState.GetInstance().WirelessControlState;
            // Preference is replayed before state so the state handler decides last. It disables
            // both buttons for DISABLE or OPERATION_IN_PROGRESS, and for ENABLE it recomputes the
            // checks from LinkPreference.
            WirelessConfigurationForm_OnPreferenceChanged(WirelessConfigurationState.GetInstance().LinkPreference);
            WirelessConfigurationForm_OnStateChanged(WirelessConfigurationState.GetInstance().WirelessControlState);

            //adding the message which user should see according to the wireless state
            WirelessConfigurationForm_OnMessageChanged(WirelessConfigurationState.GetInstance().Message);
        }
        // handler function for update message change
        void WirelessConfigurationForm_OnMessageChanged(string message)
        {
            updateTextMessage(message);
        }
        // update the message displayed in the form
        private void updateTextMessage(string message)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the event
            // source never waits for the text box update.
            if (this.InvokeRequired)
            {
                updateTextMessage_D method = new updateTextMessage_D(this.updateTextMessage);
                this.BeginInvoke(method,new object[]{message});
            }
            else
            {
                this.textBoxDescription.Text = message;
            }
        }
        // handler function for connection preference change
        void WirelessConfigurationForm_OnPreferenceChanged(LINK_PREFERENCE linkPreference)
        {
            // Both branches pass values rather than null, so both buttons end up enabled with
            // exactly one checked. A preference that is neither Host nor ME changes nothing.
            if (linkPreference == LINK_PREFERENCE.Host)
            {
                enableDisableForm(false, true);
            }
            else if (linkPreference == LINK_PREFERENCE.ME)
            {
                enableDisableForm(true, false);
            }
        }

        //handler function for wireless control state change
        void WirelessConfigurationForm_OnStateChanged(WirelessConfigurationState.WIRELESS_CONTROL_STATE state)
        {
            // The same method is posted back to the UI thread, where InvokeRequired is false and
            // the else branch runs.
            if (this.InvokeRequired)
            {
                WirelessConfigurationForm_OnStateChanged_D stateChange = new WirelessConfigurationForm_OnStateChanged_D(this.WirelessConfigurationForm_OnStateChanged);
                this.BeginInvoke(stateChange,new object[]{state});
            }
            else
            {
                // DISABLE and ENABLE both stop the timer, then reset and hide the progress bar.
                // They differ only in whether the radio buttons can be used.
                if (state == WirelessConfigurationState.WIRELESS_CONTROL_STATE.DISABLE)
                {
                    enableDisableForm(null, null);
                    this._advanceProgressBar.Stop();
                    lock (this.progressBarLinkPreferenceChange)
                    {
                        this.progressBarLinkPreferenceChange.Value = this.progressBarLinkPreferenceChange.Minimum;
                        this.progressBarLinkPreferenceChange.Visible = false;
                    }
                }
                else if (state == WirelessConfigurationState.WIRELESS_CONTROL_STATE.ENABLE)
                {
                    // Each flag is true only for its own mode. For example, LinkPreference ME
                    // gives (true, false): ME is enabled and checked, and Host is enabled and
                    // unchecked.
                    bool enableMEPreference = WirelessConfigurationState.GetInstance().LinkPreference == LINK_PREFERENCE.ME;
                    bool enableHostPreference = WirelessConfigurationState.GetInstance().LinkPreference == LINK_PREFERENCE.Host;
                    enableDisableForm(enableMEPreference, enableHostPreference);
                    this._advanceProgressBar.Stop();
                    lock (this.progressBarLinkPreferenceChange)
                    {
                        this.progressBarLinkPreferenceChange.Value = this.progressBarLinkPreferenceChange.Minimum;
                        this.progressBarLinkPreferenceChange.Visible = false;
                    }
                }
                else if (state == WirelessConfigurationState.WIRELESS_CONTROL_STATE.OPERATION_IN_PROGRESS)
                {
                    // Passing null disables both buttons while keeping their checked state, so no
                    // second change can be requested until the flow reports back.
                    enableDisableForm(null, null);
                    this.progressBarLinkPreferenceChange.Visible = true;
                    this._advanceProgressBar.Start();
                }
            }
        }

        ~WirelessConfigurationForm()
        {
            this._advanceProgressBar.Stop();
        }

        /// <summary>
        /// A null argument disables its radio button and leaves Checked untouched; a value enables
        /// the button and sets Checked to that value. Each button is handled on its own, so mixed
        /// arguments are accepted.
        /// </summary>
        private void enableDisableForm(bool? enableMEPreference, bool? enableHostPreference)
        {
            if (this.InvokeRequired)
            {
                enableDisableForm_d method = new enableDisableForm_d(this.enableDisableForm);
                this.BeginInvoke(method, new object[]{enableMEPreference,enableHostPreference});
            }
            else
            {
                if(!enableMEPreference.HasValue)
                {
                    this.amT_RadioButtonMEPreference.Enabled = false;
                }
                else
                {
                    this.amT_RadioButtonMEPreference.Enabled = true;
                    this.amT_RadioButtonMEPreference.Checked = enableMEPreference.Value;
                }

                if(!enableHostPreference.HasValue)
                {
                    this.amT_RadioButtonHostPreference.Enabled = false;
                }
                else
                {
                    this.amT_RadioButtonHostPreference.Enabled = true;
                    this.amT_RadioButtonHostPreference.Checked = enableHostPreference.Value;
                }
            }
        }

        void _advanceProgressBar_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                _advanceProgressBar_Elapsed_D method = new _advanceProgressBar_Elapsed_D(this._advanceProgressBar_Elapsed);
                this.BeginInvoke(method, new object[]{sender,e});
            }
            else
            {
                // Trace: value 19 becomes 20 on one tick. On the next tick it equals Maximum, so
                // it is reset to 0 and raised to 1, and the bar loops without going past Maximum.
                if (this.progressBarLinkPreferenceChange.Maximum == this.progressBarLinkPreferenceChange.Value)
                {
                    this.progressBarLinkPreferenceChange.Value = this.progressBarLinkPreferenceChange.Minimum;
                }
                this.progressBarLinkPreferenceChange.Value += 1;
            }
        }

        /// <summary>
        /// The radio buttons have AutoCheck off, so a click does not toggle them and this handler
        /// sets the checks itself.
        /// </summary>
        private void amT_RadioButtonHostPreference_Click(object sender, EventArgs e)
        {
            // Clicking the mode that is already selected does nothing. Only a switch asks for
            // confirmation, and Cancel leaves both buttons as they were.
            if (this.amT_RadioButtonHostPreference.Checked == false)
            {
                DialogResult dialogResult = MessageBox.Show(this, TXT_MSG_CHANGE_PREFERENCE_SELECTION, CAPTION_MSG_CHANGE_PREFERENCE_SELECTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.OK)
                {
                    this.amT_RadioButtonMEPreference.Checked = false;
                    this.amT_RadioButtonHostPreference.Checked = true;
                    // SetPreference sets the state to OPERATION_IN_PROGRESS before sending the
                    // request, which disables both buttons and starts the progress bar through the
                    // state event.
                    WirelessControl.GetInstance().SetPreference(LINK_PREFERENCE.Host);
                }
            }
        }

        /// <summary>
        /// Mirrors the Host handler with the roles of the two buttons swapped.
        /// </summary>
        private void amT_RadioButtonMEPreference_Click(object sender, EventArgs e)
        {
            if (this.amT_RadioButtonMEPreference.Checked == false)
            {
                DialogResult dialogResult = MessageBox.Show(this, TXT_MSG_CHANGE_PREFERENCE_SELECTION, CAPTION_MSG_CHANGE_PREFERENCE_SELECTION, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.OK)
                {
                    this.amT_RadioButtonMEPreference.Checked = true;
                    this.amT_RadioButtonHostPreference.Checked = false;
                    WirelessControl.GetInstance().SetPreference(LINK_PREFERENCE.ME);
                }
            }
        }
    }
}
