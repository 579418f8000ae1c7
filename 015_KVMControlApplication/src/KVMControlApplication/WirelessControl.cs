/*
 * Connects the wireless control flow to the shared WirelessConfigurationState through one lazily
 * created instance. Start builds a WirelessControlFlow over the WsmanClient from WsmanOperation,
 * subscribes to its preference and state events, and starts it; BeginStart and BeginStop run Start
 * and Stop asynchronously through delegate BeginInvoke. Flow events are turned into writes of
 * control state, link preference and message on WirelessConfigurationState, which the
 * configuration form observes. Opening and closing of the connection are also reported through
 * OnStateChanged, and SetPreference marks an operation in progress before forwarding the request
 * to the flow.
 */
using System;

namespace KVMControlApplication
{
    //Wireless control Singleton class
    // user will use this class to update the Wireless configuration form UI
    public class WirelessControl
    {
        private delegate void Start_D();

        private delegate void Stop_D();

        // construct private
        private WirelessControl()
        {
        }

        // singleton instance construction
        private static WirelessControl _instance = null;

        // singleton instance
        public static WirelessControl GetInstance()
        {
            // Locking on the type object makes the null check and the creation atomic, so callers
            // arriving at the same time still share one instance.
            lock (typeof(WirelessControl))
            {
                if (_instance == null)
                    _instance = new WirelessControl();
            }
            return _instance;
        }

        public enum WirelessControlState
        {
            Connected = 0,
            Ended,
        }

        //starts the wireless control flow using async mode
        private bool _isStarted = false;
        /// <summary>
        /// Runs Start on a thread-pool thread through asynchronous delegate invocation and calls
        /// callback when it finishes; null is passed as the async state.
        /// </summary>
        public IAsyncResult BeginStart(AsyncCallback callback)
        {
            Start_D initWirelessControlAnswerMessages = new Start_D(Start);
            return initWirelessControlAnswerMessages.BeginInvoke(callback, null);
        }

        // delegate to call in async operation
        public delegate void StateChanged(WirelessControlState state);

        // async state change call back
        public StateChanged OnStateChanged;

        private IWirelessControlFlow _wirelessFlow;
        
        // implementation of start 
        public void Start()
        {
            _wirelessFlow = new WirelessControlFlow(WsmanOperation.GetInstance().WsmanClient);
            _wirelessFlow.OnPreferenceChange += new EventHandler<PreferenceChangeEventArgs>(_wirelessFlow_OnPreferenceChange);
            _wirelessFlow.OnStateChange += new EventHandler<ConnectionStateEventArgs>(_wirelessFlow_OnStateChange);

            // Handlers are attached before the flow starts so no early event is missed. _isStarted
            // is set only after StartWirelessControlFlow returns, so if that call throws, Stop
            // does nothing.
            _wirelessFlow.StartWirelessControlFlow();
            _isStarted = true;
        }

        // async stop 
        public IAsyncResult BeginStop(AsyncCallback callback)
        {
            Stop_D initWirelessControlAnswerMessages = new Stop_D(Stop);
            return initWirelessControlAnswerMessages.BeginInvoke(callback, null);
        }

        /// <summary>
        /// Stop acts only after a completed Start and clears the flag, so repeated calls stop the
        /// flow once.
        /// </summary>
        public void Stop()
        {
            if (_isStarted)
            {
                _wirelessFlow.StopWirelessControlFlow();
                _isStarted = false;
            }
        }

        // set preference for connection
        public void SetPreference(LINK_PREFERENCE preference)
        {
            // Requires Start to have run, since it uses the flow created there. The state is set
            // first so the form locks its buttons and shows progress before the request goes out;
            // _wirelessFlow_OnPreferenceChange later sets ENABLE again.
            WirelessConfigurationState.GetInstance().WirelessControlState = WirelessConfigurationState.WIRELESS_CONTROL_STATE.OPERATION_IN_PROGRESS;
            _wirelessFlow.SetLinkPreference(preference);
        }

        // handler function for state change : CLOSED or ESTABLISHED
        private void _wirelessFlow_OnStateChange(object sender, ConnectionStateEventArgs e)
        {
            // Only ConnectionClosed and ConnectionEstablished are handled; any other
            // ConnectionState leaves the shared state as it is.
            if (e.ConnectionState == ConnectionStateEvents.ConnectionClosed)
            {
                WirelessConfigurationState.GetInstance().WirelessControlState = WirelessConfigurationState.WIRELESS_CONTROL_STATE.DISABLE;
                WirelessConfigurationState.GetInstance().Message = String.Empty;

                // OnStateChanged is a public delegate field, so the null check covers the case
                // where no listener has been assigned.
                if (OnStateChanged != null) OnStateChanged(WirelessControlState.Ended);

            }
            else if (e.ConnectionState == ConnectionStateEvents.ConnectionEstablished)
            {
                WirelessConfigurationState.GetInstance().WirelessControlState = WirelessConfigurationState.WIRELESS_CONTROL_STATE.ENABLE;
                // The preference reported with the new connection becomes the shared one, and the
                // form turns it into its radio button checks.
                WirelessConfigurationState.GetInstance().LinkPreference = e.LinkPreference;

                if (OnStateChanged != null) OnStateChanged(WirelessControlState.Connected);
            }
        }

        // handler function for preference event: USER, EXTERNAL, NO CHANGE
        private void _wirelessFlow_OnPreferenceChange(object sender, PreferenceChangeEventArgs e)
        {
            // ENABLE is set for every preference event, which ends the OPERATION_IN_PROGRESS state
            // started by SetPreference even when the request could not be met.
            WirelessConfigurationState.GetInstance().WirelessControlState = WirelessConfigurationState.WIRELESS_CONTROL_STATE.ENABLE;
            if (e.LinkPreferenceEvent == PreferenceChangeEvents.NoChange)
            {
                WirelessConfigurationState.GetInstance().Message = "requested wireless connection mode is not available because of a configuration or a network error";
                // The preference is written back unchanged, so the form keeps showing the mode
                // that was active before the request.
                WirelessConfigurationState.GetInstance().LinkPreference = WirelessConfigurationState.GetInstance().LinkPreference;             
            }
            else if (e.LinkPreferenceEvent == PreferenceChangeEvents.PreferenceChangedToHostByUser)
            {
                // User and external changes differ only in the message wording; the time stamp
                // uses the local short time format.
                WirelessConfigurationState.GetInstance().Message = "wireless connection mode changed by user at " + DateTime.Now.ToShortTimeString();
                WirelessConfigurationState.GetInstance().LinkPreference = LINK_PREFERENCE.Host;
            }
            else if (e.LinkPreferenceEvent == PreferenceChangeEvents.PreferenceChangedToHostExternally)
            {
                WirelessConfigurationState.GetInstance().Message = "wireless connection mode changed externally at " + DateTime.Now.ToShortTimeString();
                WirelessConfigurationState.GetInstance().LinkPreference = LINK_PREFERENCE.Host;
            }
            else if (e.LinkPreferenceEvent == PreferenceChangeEvents.PreferenceChangedToMEByUser)
            {
                WirelessConfigurationState.GetInstance().Message = "wireless connection mode changed by user at " + DateTime.Now.ToShortTimeString();
                WirelessConfigurationState.GetInstance().LinkPreference = LINK_PREFERENCE.ME;
            }
            else if (e.LinkPreferenceEvent == PreferenceChangeEvents.PreferenceChangedToMEExternally)
            {
                WirelessConfigurationState.GetInstance().Message = "wireless connection mode changed externally at " + DateTime.Now.ToShortTimeString();
                WirelessConfigurationState.GetInstance().LinkPreference = LINK_PREFERENCE.ME;
            }
        }
    }
}
