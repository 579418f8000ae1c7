using System;

namespace KVMControlApplication
{
	/// <summary>
	/// Contract for the wireless link control flow, which reports link preference changes and
	/// connection changes through events.
	/// </summary>
	public interface IWirelessControlFlow
	{
		/// <summary>
		/// start the iCore control flow
		/// </summary>
       
        void StartWirelessControlFlow();
       
		/// <summary>
		///stop the iCore control flow
		/// </summary>
       
        void StopWirelessControlFlow();
       
		/// <summary>
		/// set the iCore link preference
		/// </summary>
		/// <param name="preference">ME preference / Host preference</param>
        void SetLinkPreference(LINK_PREFERENCE preference);

		/// <summary>
		/// Indicate the last link preference which was performed last/recently
		/// </summary>
        LINK_PREFERENCE LastLinkPreference
        {
            // Read-only; it changes through SetLinkPreference or outside changes reported by
            // OnPreferenceChange.
            get;
        }

		/// <summary>
		/// Event - This event will notify the control application when the link preference changes
		/// </summary>
        event EventHandler<PreferenceChangeEventArgs> OnPreferenceChange;

		/// <summary>
		/// Event - This event will notify client (control application) if connection was established or disconnected
		/// </summary>
        event EventHandler<ConnectionStateEventArgs> OnStateChange;
    }
}
