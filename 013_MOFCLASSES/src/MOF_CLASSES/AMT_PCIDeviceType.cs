/*
 * Holds one AMT_PCIDevice instance in the form XmlSerializer reads and writes, in the namespace
 * given on the type. Each scalar field is paired with a bool Specified flag. XmlSerializer checks
 * that flag: when it is false the value is left out on write, and on read it is set true only when
 * the element was present. The flag itself is marked XmlIgnore, so it never appears as an element.
 * Array fields are written as repeated sibling elements with no wrapper. Fields marked
 * CimKeyAttribute carry no flag, so they are written whenever they are non-null.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PCIDevice")]
    [System.Xml.Serialization.XmlRoot("AMT_PCIDevice", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PCIDevice",IsNullable=false)]
    public partial class AMT_PCIDeviceType
    {
        /// <summary>
        /// Written as one AdditionalAvailability element per array item, with no wrapping list
        /// element. A null array writes nothing, and arrays have no Specified flag, so their
        /// presence depends on the array alone.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AdditionalAvailability")]
        public System.UInt16[] AdditionalAvailability;
        /// <summary>
        /// The default 0 cannot be told apart from a missing element, so readers must check
        /// AvailabilitySpecified. Writers must set the flag to true, or the value is dropped.
        /// </summary>
        public System.UInt16 Availability;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;
        /// <summary>
        /// Each UInt32 item becomes its own BaseAddress element, in array order; for example, an
        /// array of three items yields three sibling elements.
        /// </summary>
        [System.Xml.Serialization.XmlElement("BaseAddress")]
        public System.UInt32[] BaseAddress;
        /// <summary>
        /// Byte fields such as CacheLineSize hold only 0 to 255 and are written as decimal text.
        /// </summary>
        public System.Byte CacheLineSize;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CacheLineSizeSpecified;
        [System.Xml.Serialization.XmlElement("Capabilities")]
        public System.UInt16[] Capabilities;
        [System.Xml.Serialization.XmlElement("CapabilityDescriptions")]
        public System.String[] CapabilityDescriptions;
        /// <summary>
        /// The Specified pattern also gates reference fields: a non-null Caption is still left out
        /// unless CaptionSpecified is true.
        /// </summary>
        public System.String Caption;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        public System.Byte ClassCode;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClassCodeSpecified;
        public System.UInt16 CommandRegister;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommandRegisterSpecified;
        public System.UInt16 CommunicationStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;
        /// <summary>
        /// This is one of the four key fields, with DeviceID, SystemCreationClassName and
        /// SystemName. Having no flag, each is written whenever non-null and omitted when null.
        /// </summary>
        [CimKeyAttribute()]
        public System.String CreationClassName;
        public System.String Description;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        public System.UInt16 DetailedStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;
        [CimKeyAttribute()]
        public System.String DeviceID;
        public System.UInt16 DeviceLocation;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeviceLocationSpecified;
        public System.UInt16 DeviceSelectTiming;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeviceSelectTimingSpecified;
        public System.String ElementName;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;
        public System.UInt16 EnabledDefault;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;
        public System.UInt16 EnabledState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;
        /// <summary>
        /// Without ErrorClearedSpecified, a false value and a missing element look the same after
        /// reading.
        /// </summary>
        public Boolean ErrorCleared;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorClearedSpecified;
        public System.String ErrorDescription;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDescriptionSpecified;
        public System.UInt32 ExpansionROMBaseAddress;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpansionROMBaseAddressSpecified;
        public System.UInt16 HealthState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;
        [System.Xml.Serialization.XmlElement("IdentifyingDescriptions")]
        public System.String[] IdentifyingDescriptions;
        /// <summary>
        /// Date and time values such as InstallDate are kept as plain strings, so XmlSerializer
        /// neither parses nor checks their format.
        /// </summary>
        public System.String InstallDate;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        public System.UInt16 InterruptPin;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InterruptPinSpecified;
        public System.UInt32 LastErrorCode;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;
        public System.Byte LatencyTimer;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LatencyTimerSpecified;
        public System.Byte MaxLatency;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxLatencySpecified;
        public System.UInt32 MaxNumberControlled;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxNumberControlledSpecified;
        /// <summary>
        /// UInt64 lets the full unsigned 64-bit range round-trip as decimal text.
        /// </summary>
        public System.UInt64 MaxQuiesceTime;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxQuiesceTimeSpecified;
        public System.Byte MinGrantTime;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinGrantTimeSpecified;
        public System.String Name;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;
        public System.UInt16 OperatingStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        /// <summary>
        /// Unlike the scalar OperatingStatus above, this is a multi-valued field written as
        /// repeated OperationalStatus elements.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public System.UInt16[] OperationalStatus;
        public System.String OtherEnabledState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;
        [System.Xml.Serialization.XmlElement("OtherIdentifyingInfo")]
        public System.String[] OtherIdentifyingInfo;
        [System.Xml.Serialization.XmlElement("PowerManagementCapabilities")]
        public System.UInt16[] PowerManagementCapabilities;
        public Boolean PowerManagementSupported;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerManagementSupportedSpecified;
        /// <summary>
        /// PowerOnHours and TotalPowerOnHours are separate 64-bit fields, each with its own flag,
        /// so either one can be sent without the other.
        /// </summary>
        public System.UInt64 PowerOnHours;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerOnHoursSpecified;
        public System.UInt16 PrimaryStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;
        public System.Byte ProgIf;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProgIfSpecified;
        public System.String ProtocolDescription;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtocolDescriptionSpecified;
        public System.UInt16 ProtocolSupported;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtocolSupportedSpecified;
        public System.UInt16 RequestedState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        public System.Byte RevisionID;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RevisionIDSpecified;
        public Boolean SelfTestEnabled;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelfTestEnabledSpecified;
        public System.String Status;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;
        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public System.String[] StatusDescriptions;
        public System.UInt16 StatusInfo;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified;
        public System.Byte Subclass;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubclassSpecified;
        public System.UInt16 SubsystemID;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubsystemIDSpecified;
        public System.UInt16 SubsystemVendorID;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubsystemVendorIDSpecified;
        /// <summary>
        /// The field name is also the XML element name, so renaming any field here changes what is
        /// read and written.
        /// </summary>
        [CimKeyAttribute()]
        public System.String SystemCreationClassName;
        [CimKeyAttribute()]
        public System.String SystemName;
        public System.String TimeOfLastReset;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastResetSpecified;
        public System.String TimeOfLastStateChange;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
        public System.UInt64 TotalPowerOnHours;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;
        /// <summary>
        /// As with the other flagged fields, VendorIDSpecified must be set to true before
        /// serializing, or the VendorID element is omitted.
        /// </summary>
        public System.UInt16 VendorID;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VendorIDSpecified;
    }
}
