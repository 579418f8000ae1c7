using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace KVMControlApplication
{
    public delegate void PreferenceChangeEventHandler(object sender, PreferenceChangeEventArgs e);

    /// <summary>
    /// Carries which preference changed to PreferenceChangeEventHandler subscribers; the value is
    /// fixed at construction.
    /// </summary>
    public class PreferenceChangeEventArgs : EventArgs
    {
        private PreferenceChangeEvents _preferenceChangeEvent;

        /// <summary>
        /// constructor taking one argument to set the preference
        /// </summary>
        public PreferenceChangeEventArgs(PreferenceChangeEvents preferenceChangeEvent)
        {
            _preferenceChangeEvent = preferenceChangeEvent;
        }

        /// <summary>
        /// Returns the preference event passed to the constructor.
        /// </summary>
        public PreferenceChangeEvents LinkPreferenceEvent
        {
            get
            {
                return _preferenceChangeEvent;
            }
        }
    }

    /// <summary>
    /// the delegate used to announce a change in connection state 
    /// </summary>
    public delegate void ConnectionStateEventHandler(object sender, ConnectionStateEventArgs e);

    /// <summary>
    /// the EventArgs object used to handle the connection state changed event
    /// </summary>
    public class ConnectionStateEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are set once in the constructor and exposed read-only, so handlers see the
        /// state and link preference as they were when the event was raised.
        /// </summary>
        private ConnectionStateEvents _connectionStateEvent;
        private LINK_PREFERENCE _linkPreference;

        public ConnectionStateEventArgs(ConnectionStateEvents connectionStateEvent, LINK_PREFERENCE linkPreference)
        {
            _connectionStateEvent = connectionStateEvent;
            _linkPreference = linkPreference;
        }

        public ConnectionStateEvents ConnectionState
        {
            get
            {
                return _connectionStateEvent;
            }
        }

        public LINK_PREFERENCE LinkPreference
        {
            get
            {
                return _linkPreference;
            }
        }
        }

}
