/*
 * Enumerations shared by the wireless control flow: link preference, connection state events, and
 * link preference changes with their source.
 */
namespace KVMControlApplication
{
    public enum LINK_PREFERENCE
    {
        None=0,
        ME=1,
        /// <summary>
        /// Host takes the value 2, following ME=1.
        /// </summary>
        Host
    }

    public enum ConnectionStateEvents
    {
        ConnectionEstablished,
        ConnectionClosed
    }

    public enum PreferenceChangeEvents
    {
        None,
        NoChange,
        PreferenceChangedToHostExternally,
        PreferenceChangedToMEExternally,
        PreferenceChangedToHostByUser,
        PreferenceChangedToMEByUser
    }
}
