/*
 * Holds one process-wide wireless configuration state: link preference, control state and a status
 * message, each raising its own event whenever it is assigned. Consumers get the shared object
 * from GetInstance and subscribe to its events. Every setter stores the value first and then
 * notifies, so handlers that read the property see the new value.
 */
using Intel.Manageability.KVM;

namespace KVMControlApplication
{
    public class WirelessConfigurationState
    {
        public enum WIRELESS_CONTROL_STATE
        {
            /// <summary>
            /// DISABLE is 0, so implicit numbering makes ENABLE 1 and OPERATION_IN_PROGRESS 2.
            /// </summary>
            DISABLE=0, ENABLE, OPERATION_IN_PROGRESS
        }
        public delegate void LinkPreferenceChanged(LINK_PREFERENCE linkPreference);
        public delegate void StateChange(WIRELESS_CONTROL_STATE state);
        public delegate void MessageChange(string message);

        public event LinkPreferenceChanged OnPreferenceChanged;
        public event StateChange OnStateChanged;
        public event MessageChange OnMessageChanged;

        private static WirelessConfigurationState _instance = null;

        /// <summary>
        /// Private, so instances come only from GetInstance; these initial assignments fire no
        /// handlers because nothing can have subscribed yet.
        /// </summary>
        private WirelessConfigurationState()
        {
            LinkPreference = LINK_PREFERENCE.None;
            Message = string.Empty;
            WirelessControlState = WIRELESS_CONTROL_STATE.DISABLE;
        }

        public static WirelessConfigurationState GetInstance()
        {
            // Locking on the type object means concurrent first callers create only one instance.
            lock (typeof(WirelessConfigurationState))
            {
                if (_instance == null) _instance = new WirelessConfigurationState();
            }
            return _instance;
        }

        public WIRELESS_CONTROL_STATE WirelessControlState
        {
            get
            {
                return _wirelessControlState;
            }
            set
            {
                _wirelessControlState = value;
                // Assigning an unchanged value still raises the event; if a handler throws, the
                // exception leaves the setter with the value already stored.
                if (OnStateChanged != null)
                {
                    OnStateChanged(WirelessControlState);
                }

            }
        }

        public LINK_PREFERENCE LinkPreference
        {
            get
            {
                return _linkPreference;
            }
            set
            {
                _linkPreference = value;
                if (OnPreferenceChanged != null)
                {
                    OnPreferenceChanged(_linkPreference);
                }

            }
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                if (OnMessageChanged != null)
                {
                    OnMessageChanged(_message);
                }
            }
        }

        private WIRELESS_CONTROL_STATE _wirelessControlState;
        private LINK_PREFERENCE _linkPreference;
        private string _message;


    }
}
