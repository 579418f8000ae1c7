/*
 * Holds one system-defense service instance for XmlSerializer under the AMT_SystemDefenseService
 * root, whose namespace is built from two literal pieces joined at compile time. Fields follow the
 * value-plus-Specified pattern. The CimKey-tagged strings and the OperationalStatus and
 * StatusDescriptions arrays are written whenever they are non-null.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefenseService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_SystemDefenseService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefe" +
        "nseService", IsNullable = false)]
    public class AMT_SystemDefenseServiceType
    {
        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunicationStatusSpecified;

        [CimKey]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledDefaultSpecified;

        /// <summary>
        /// EnabledState and RequestedState are separate ushorts, each with its own flag, so one can
        /// be sent without the other.
        /// </summary>
        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        /// <summary>
        /// Name, CreationClassName, SystemCreationClassName and SystemName are the CimKey-tagged
        /// fields here, and none has a Specified flag.
        /// </summary>
        [CimKey]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherEnabledStateSpecified;

        /// <summary>
        /// PrimaryOwnerContact and PrimaryOwnerName are optional strings, each gated by its own
        /// flag.
        /// </summary>
        public string PrimaryOwnerContact;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerContactSpecified;

        public string PrimaryOwnerName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerNameSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RequestedStateSpecified;

        /// <summary>
        /// StartMode is a free string, and nothing here checks it against Started.
        /// </summary>
        public string StartMode;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StartModeSpecified;

        /// <summary>
        /// StartedSpecified must be set for Started to be sent, and a false Started with the flag
        /// set writes an explicit false element.
        /// </summary>
        public bool Started;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StartedSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        /// <summary>
        /// Each description becomes its own StatusDescriptions element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        /// <summary>
        /// Kept as a string, so any timestamp text is stored as received, with no parsing.
        /// </summary>
        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
