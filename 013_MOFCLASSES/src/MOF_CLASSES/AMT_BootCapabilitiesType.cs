/*
 * Describes, for XmlSerializer, a CIM instance keyed by InstanceID followed by a flat list of bool
 * capabilities. Every capability is paired with an XmlIgnore'd XSpecified flag, so each one is
 * optional on the wire in both directions.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_BootCapabilities: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_BootCapabilities")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_BootCapabilities", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_BootCapabilities", IsNullable = false)]
    public class AMT_BootCapabilitiesType
    {
        /// <summary>
        /// Has no Specified flag; a null value is left out of the XML.
        /// </summary>
        [CimKeyAttribute()]
        public string InstanceID;

        /// <summary>
        /// On writing, setting BIOSPause to true without BIOSPauseSpecified leaves the element out,
        /// and a false value is written only when its flag is true.
        /// </summary>
        public bool BIOSPause;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BIOSPauseSpecified;

        public bool BIOSReflash;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BIOSReflashSpecified;

        public bool BIOSSetup;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BIOSSetupSpecified;

        public bool ConfigurationDataReset;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfigurationDataResetSpecified;

        public bool ForceCDorDVDBoot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceCDorDVDBootSpecified;

        public bool ForceDiagnosticBoot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceDiagnosticBootSpecified;

        public bool ForceHardDriveBoot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceHardDriveBootSpecified;

        public bool ForceHardDriveSafeModeBoot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceHardDriveSafeModeBootSpecified;

        public bool ForcePXEBoot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForcePXEBootSpecified;

        public bool ForcedProgressEvents;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForcedProgressEventsSpecified;

        public bool IDER;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IDERSpecified;

        public bool KeyboardLock;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KeyboardLockSpecified;

        public bool PowerButtonLock;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerButtonLockSpecified;

        public bool ResetButtonLock;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResetButtonLockSpecified;

        /// <summary>
        /// Reading a reply that holds only SOL set to true leaves SOL and SOLSpecified true and
        /// every other pair false and false. A false value therefore needs its flag checked: false
        /// with the flag false means the element was absent, and false with the flag true means the
        /// reply sent false.
        /// </summary>
        public bool SOL;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SOLSpecified;

        public bool SleepButtonLock;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SleepButtonLockSpecified;

        public bool UserPasswordBypass;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserPasswordBypassSpecified;

        /// <summary>
        /// The three verbosity settings are separate pairs, and nothing here keeps more than one
        /// from being true.
        /// </summary>
        public bool VerbosityQuiet;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerbosityQuietSpecified;

        public bool VerbosityScreenBlank;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerbosityScreenBlankSpecified;

        public bool VerbosityVerbose;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerbosityVerboseSpecified;
    }
}
