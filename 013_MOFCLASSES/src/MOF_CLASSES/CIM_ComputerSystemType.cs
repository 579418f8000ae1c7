/*
 * Holds one computer-system instance for XmlSerializer under the CIM_ComputerSystem root;
 * attribute order on the class does not matter, so XmlRoot before XmlType works the same. Scalars
 * and strings use XmlIgnore'd Specified flags to gate output and mark presence on input. The key
 * strings and the several arrays are written when non-null.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ComputerSystem", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Computer" +
        "System", IsNullable = false)]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ComputerSystem")]
    public class CIM_ComputerSystemType
    {
        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// CreationClassName and Name carry CimKey and no flag, so null leaves them out.
        /// </summary>
        [CimKey]
        public string CreationClassName;

        /// <summary>
        /// An array of two values produces two sibling Dedicated elements with no wrapper, and null
        /// produces none.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Dedicated")]
        public ushort[] Dedicated;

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

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        [CimKey]
        public string Name;

        /// <summary>
        /// NameFormat is an optional string, separate from the key Name and gated by its own flag.
        /// </summary>
        public string NameFormat;

        [System.Xml.Serialization.XmlIgnore()]
        public bool NameFormatSpecified;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        /// <summary>
        /// Stored independently of Dedicated, and nothing here keeps the two arrays' lengths in
        /// step.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OtherDedicatedDescriptions")]
        public string[] OtherDedicatedDescriptions;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherEnabledStateSpecified;

        /// <summary>
        /// Uses the same unwrapped form as Dedicated. An empty array writes no elements, so it
        /// reads back as null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PowerManagementCapabilities")]
        public ushort[] PowerManagementCapabilities;

        public string PrimaryOwnerContact;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerContactSpecified;

        public string PrimaryOwnerName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerNameSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryStatusSpecified;

        /// <summary>
        /// RequestedState is written only when its flag is set, so its default 0 never appears in
        /// the output otherwise.
        /// </summary>
        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RequestedStateSpecified;

        /// <summary>
        /// ResetCapability is written only when ResetCapabilitySpecified is true; without the flag,
        /// the value is lost on write.
        /// </summary>
        public ushort ResetCapability;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ResetCapabilitySpecified;

        /// <summary>
        /// Roles are plain strings, written as one element per entry.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Roles")]
        public string[] Roles;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
