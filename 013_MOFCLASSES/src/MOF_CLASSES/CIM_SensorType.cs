/*
 * Maps an XML element named CIM_Sensor to a field-only class that the .NET XmlSerializer reads and
 * writes. Every scalar field except the four CimKey strings has an ignored companion bool ending
 * in Specified, which gates writing and is set to true on reading. The seven array fields instead
 * rely on null to mean absent. Callers must set both a value and its flag for the value to appear
 * in the output.
 */
namespace MOF_CLASSES
{
    using System.Xml.Serialization;

    /// <summary>
    /// The root and type attributes fix the element name and namespace. Changing them alters the
    /// XML that readers of this type expect.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Sensor")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Sensor", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Sensor", IsNullable=false)]
    public class CIM_SensorType {
        
        /// <summary>
        /// Each AdditionalAvailability item is written as its own repeated element with no wrapper.
        /// A null array writes nothing and reads back as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalAvailability")]
        public ushort[] AdditionalAvailability;

        /// <summary>
        /// Availability is a ushort that defaults to 0. Without AvailabilitySpecified set to true,
        /// it is never written, so 0 and absent stay distinct only through the flag.
        /// </summary>
        public ushort Availability;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// The four CimKey strings have no Specified flag. Each is written whenever it is non-null.
        /// </summary>
        [CimKey]
        public string CreationClassName;

        /// <summary>
        /// CurrentState and PossibleStates are independent strings, and nothing here checks that
        /// the current state appears in the list.
        /// </summary>
        public string CurrentState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrentStateSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        [CimKey]
        public string DeviceID;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;

        /// <summary>
        /// ErrorCleared is a bool defaulting to false. A reader sees false both when the element
        /// said false and when it was missing, unless it checks ErrorClearedSpecified.
        /// </summary>
        public bool ErrorCleared;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorClearedSpecified;

        public string ErrorDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDescriptionSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("IdentifyingDescriptions")]
        public string[] IdentifyingDescriptions;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        /// <summary>
        /// LastErrorCode is a uint, so XML values outside 0 to 4294967295 fail deserialization
        /// rather than being clipped.
        /// </summary>
        public uint LastErrorCode;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;

        /// <summary>
        /// MaxQuiesceTime, PollingInterval, PowerOnHours and TotalPowerOnHours are ulong. Nothing
        /// here records their units.
        /// </summary>
        public ulong MaxQuiesceTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxQuiesceTimeSpecified;

        public string Name;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        /// <summary>
        /// OtherIdentifyingInfo is a string array here, so each entry becomes a separate
        /// OtherIdentifyingInfo element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OtherIdentifyingInfo")]
        public string[] OtherIdentifyingInfo;

        public string OtherSensorTypeDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherSensorTypeDescriptionSpecified;

        public ulong PollingInterval;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PollingIntervalSpecified;

        /// <summary>
        /// PossibleStates is written as repeated elements in array order, and an empty array writes
        /// nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PossibleStates")]
        public string[] PossibleStates;

        [System.Xml.Serialization.XmlElementAttribute("PowerManagementCapabilities")]
        public ushort[] PowerManagementCapabilities;

        public bool PowerManagementSupported;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerManagementSupportedSpecified;

        public ulong PowerOnHours;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerOnHoursSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        /// <summary>
        /// SensorType is a raw numeric code. OtherSensorTypeDescription is a separate optional
        /// string with its own flag.
        /// </summary>
        public ushort SensorType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SensorTypeSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        public ushort StatusInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified;

        /// <summary>
        /// SystemCreationClassName and SystemName are CimKey strings like DeviceID and
        /// CreationClassName. Leaving either null removes it from the written element.
        /// </summary>
        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        /// <summary>
        /// TimeOfLastStateChange is a plain string, and no date format is enforced here.
        /// </summary>
        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        public ulong TotalPowerOnHours;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;
    }
}
