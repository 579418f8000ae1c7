/*
 * Plain data classes that XmlSerializer maps to and from CIM and AMT instance XML; each class is
 * bound to one resource namespace URI by its XmlRoot and XmlType attributes. There are no methods,
 * so the fields alone set the XML shape. Fields are written as elements in declaration order, and
 * arrays marked with XmlElementAttribute become repeated sibling elements. Each bool field ending
 * in Specified is hidden from the XML by XmlIgnore; it decides whether its partner field is
 * written and is set when that partner is read. The fields tagged with CimKeyAttribute never have
 * such a flag.
 */
namespace MOF_CLASSES {
    /// <summary>
    /// XmlRoot gives the element name and namespace used when an instance is the document root.
    /// XmlType gives the namespace used when the same class appears nested inside another
    /// serialized object. Serializable affects only runtime formatters; XmlSerializer does not need
    /// it.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("CIM_RegisteredProfile", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RegisteredProfile", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RegisteredProfile")]
    public class CIM_RegisteredProfileType {
        /// <summary>
        /// Each string in the array becomes its own AdvertiseTypeDescriptions element directly
        /// under the parent, with no wrapping element. A null array writes nothing, and reading
        /// three such elements yields a three-item array. Nothing in the class ties this array's
        /// length to AdvertiseTypes below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdvertiseTypeDescriptions")]
        public string[] AdvertiseTypeDescriptions;
        [System.Xml.Serialization.XmlElementAttribute("AdvertiseTypes")]
        public ushort[] AdvertiseTypes;
        /// <summary>
        /// Setting Caption alone does not emit it, because XmlSerializer writes Caption only while
        /// CaptionSpecified is true and sets the flag when a Caption element is read. For example,
        /// Caption = "x" with the flag left false produces no Caption element, so both must be set
        /// together.
        /// </summary>
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        public string ElementName;
        [System.Xml.Serialization.XmlIgnore]
        public bool ElementNameSpecified;
        /// <summary>
        /// InstanceID has no Specified partner, so it is written whenever it is not null.
        /// </summary>
        [CimKeyAttribute()]
        public string InstanceID;
        public string OtherRegisteredOrganization;
        [System.Xml.Serialization.XmlIgnore]
        public bool OtherRegisteredOrganizationSpecified;
        /// <summary>
        /// These three have no Specified flags. RegisteredOrganization is a ushort, so it is always
        /// written, and a new instance emits 0. The two strings are written whenever they are not
        /// null, and a missing element reads back as null.
        /// </summary>
        public string RegisteredName;
        public ushort RegisteredOrganization;
        public string RegisteredVersion;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AssignedIdentity")]
    [System.Xml.Serialization.XmlRoot("CIM_AssignedIdentity", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AssignedIdentity", IsNullable=false)]
    public class CIM_AssignedIdentityType {
        /// <summary>
        /// Both fields are EndpointReferenceType references tagged with CimKeyAttribute, and
        /// neither has a Specified flag. A null reference is left out of the output rather than
        /// written empty.
        /// </summary>
        [CimKeyAttribute()]
        public EndpointReferenceType IdentityInfo;
        [CimKeyAttribute()]
        public EndpointReferenceType ManagedElement;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_TLSProtocolEndpoint", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_TLSProtocolEndpoint", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_TLSProtocolEndpoint")]
    public class AMT_TLSProtocolEndpointType {
        /// <summary>
        /// The flag pattern matters most for the value-type fields below, because a ushort or byte
        /// cannot be null.
        /// </summary>
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        /// <summary>
        /// CommunicationStatus = 0 with CommunicationStatusSpecified true writes an element holding
        /// 0. The same value with the flag false writes nothing, and only the flag tells a reader
        /// that the element was absent.
        /// </summary>
        public ushort CommunicationStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool CommunicationStatusSpecified;
        /// <summary>
        /// This field, Name, SystemCreationClassName and SystemName are the ones tagged with
        /// CimKeyAttribute in this class, and none of them carries a Specified flag.
        /// </summary>
        [CimKeyAttribute()]
        public string CreationClassName;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        public ushort DetailedStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool DetailedStatusSpecified;
        public string ElementName;
        [System.Xml.Serialization.XmlIgnore]
        public bool ElementNameSpecified;
        public ushort EnabledDefault;
        [System.Xml.Serialization.XmlIgnore]
        public bool EnabledDefaultSpecified;
        public ushort EnabledState;
        [System.Xml.Serialization.XmlIgnore]
        public bool EnabledStateSpecified;
        public ushort HealthState;
        [System.Xml.Serialization.XmlIgnore]
        public bool HealthStateSpecified;
        /// <summary>
        /// InstallDate and TimeOfLastStateChange are plain strings, so their text passes through
        /// unparsed and unchecked as a date.
        /// </summary>
        public string InstallDate;
        [System.Xml.Serialization.XmlIgnore]
        public bool InstallDateSpecified;
        [CimKeyAttribute()]
        public string Name;
        public string NameFormat;
        [System.Xml.Serialization.XmlIgnore]
        public bool NameFormatSpecified;
        public ushort OperatingStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool OperatingStatusSpecified;
        /// <summary>
        /// Each value becomes its own OperationalStatus element. For example, { 1, 2 } writes two
        /// sibling OperationalStatus elements, and reading them back rebuilds the two-item array in
        /// the same order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        public string OtherEnabledState;
        [System.Xml.Serialization.XmlIgnore]
        public bool OtherEnabledStateSpecified;
        public string OtherTypeDescription;
        [System.Xml.Serialization.XmlIgnore]
        public bool OtherTypeDescriptionSpecified;
        public ushort PrimaryStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool PrimaryStatusSpecified;
        public ushort ProtocolIFType;
        [System.Xml.Serialization.XmlIgnore]
        public bool ProtocolIFTypeSpecified;
        public ushort ProtocolType;
        [System.Xml.Serialization.XmlIgnore]
        public bool ProtocolTypeSpecified;
        public ushort RequestedState;
        [System.Xml.Serialization.XmlIgnore]
        public bool RequestedStateSpecified;
        /// <summary>
        /// Role is a byte, so XML text outside 0 to 255 makes deserialization fail instead of being
        /// truncated.
        /// </summary>
        public byte Role;
        [System.Xml.Serialization.XmlIgnore]
        public bool RoleSpecified;
        public string Status;
        [System.Xml.Serialization.XmlIgnore]
        public bool StatusSpecified;
        /// <summary>
        /// Like OperationalStatus, each description is written as its own sibling element, and a
        /// null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;
        /// <summary>
        /// Both system key fields have no Specified flag, so they are written whenever non-null.
        /// </summary>
        [CimKeyAttribute()]
        public string SystemCreationClassName;
        [CimKeyAttribute()]
        public string SystemName;
        public string TimeOfLastStateChange;
        [System.Xml.Serialization.XmlIgnore]
        public bool TimeOfLastStateChangeSpecified;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_NetworkPortSystemDefenseCapabilities", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkPortSystemDefenseCapabilities", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkPortSystemDefenseCapabilities")]
    public class AMT_NetworkPortSystemDefenseCapabilitiesType {
        /// <summary>
        /// Every field here except InstanceID has a Specified partner, so a capabilities object
        /// built in code writes only InstanceID until flags are set.
        /// </summary>
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        public string ElementName;
        [System.Xml.Serialization.XmlIgnore]
        public bool ElementNameSpecified;
        /// <summary>
        /// For bool fields, false with the flag true writes an explicit false element, while the
        /// flag left false omits the element entirely.
        /// </summary>
        public bool IPv4_AntiSpoofingCapable;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv4_AntiSpoofingCapableSpecified;
        /// <summary>
        /// The counter and filter limits are ushort values, so each holds 0 to 65535. A larger
        /// number in the XML fails to deserialize.
        /// </summary>
        public ushort IPv4_MaxRxCounters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv4_MaxRxCountersSpecified;
        public ushort IPv4_MaxRxFilters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv4_MaxRxFiltersSpecified;
        public ushort IPv4_MaxTxCounters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv4_MaxTxCountersSpecified;
        public ushort IPv4_MaxTxFilters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv4_MaxTxFiltersSpecified;
        public bool IPv6_AntiSpoofingCapable;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_AntiSpoofingCapableSpecified;
        public ushort IPv6_MaxRxCounters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_MaxRxCountersSpecified;
        public ushort IPv6_MaxRxFilters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_MaxRxFiltersSpecified;
        public ushort IPv6_MaxTxCounters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_MaxTxCountersSpecified;
        public ushort IPv6_MaxTxFilters;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_MaxTxFiltersSpecified;
        /// <summary>
        /// The ratio is stored as a single ushort and is not derived here from the IPv6 and IPv4
        /// counts above.
        /// </summary>
        public ushort IPv6_to_IPv4_Ratio;
        [System.Xml.Serialization.XmlIgnore]
        public bool IPv6_to_IPv4_RatioSpecified;
        /// <summary>
        /// InstanceID, the only field tagged with CimKeyAttribute in this class, has no flag and is
        /// written whenever non-null.
        /// </summary>
        [CimKeyAttribute()]
        public string InstanceID;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_EventLogEntry", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventLogEntry", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventLogEntry")]
    public class AMT_EventLogEntryType {
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        /// <summary>
        /// CreationTimeStamp is kept as text and is not parsed into a date type.
        /// </summary>
        public string CreationTimeStamp;
        [System.Xml.Serialization.XmlIgnore]
        public bool CreationTimeStampSpecified;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        /// <summary>
        /// The byte fields in this class each hold 0 to 255 and use their Specified flags to mark
        /// absence. DeviceAddress = 0 is written only if DeviceAddressSpecified is true.
        /// </summary>
        public byte DeviceAddress;
        [System.Xml.Serialization.XmlIgnore]
        public bool DeviceAddressSpecified;
        public string ElementName;
        [System.Xml.Serialization.XmlIgnore]
        public bool ElementNameSpecified;
        public byte Entity;
        [System.Xml.Serialization.XmlIgnore]
        public bool EntitySpecified;
        public byte EntityInstance;
        [System.Xml.Serialization.XmlIgnore]
        public bool EntityInstanceSpecified;
        /// <summary>
        /// EventData has no Specified flag, unlike the single byte fields around it. A null array
        /// writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EventData")]
        public byte[] EventData;
        public byte EventOffset;
        [System.Xml.Serialization.XmlIgnore]
        public bool EventOffsetSpecified;
        public byte EventSensorType;
        [System.Xml.Serialization.XmlIgnore]
        public bool EventSensorTypeSpecified;
        public byte EventSeverity;
        [System.Xml.Serialization.XmlIgnore]
        public bool EventSeveritySpecified;
        public byte EventSourceType;
        [System.Xml.Serialization.XmlIgnore]
        public bool EventSourceTypeSpecified;
        public byte EventType;
        [System.Xml.Serialization.XmlIgnore]
        public bool EventTypeSpecified;
        [CimKeyAttribute()]
        public string InstanceID;
        public string Locale;
        [System.Xml.Serialization.XmlIgnore]
        public bool LocaleSpecified;
        public string LogInstanceID;
        [System.Xml.Serialization.XmlIgnore]
        public bool LogInstanceIDSpecified;
        public string LogName;
        [System.Xml.Serialization.XmlIgnore]
        public bool LogNameSpecified;
        /// <summary>
        /// RecordData and RecordFormat are independent strings, and nothing here parses one
        /// according to the other.
        /// </summary>
        public string RecordData;
        [System.Xml.Serialization.XmlIgnore]
        public bool RecordDataSpecified;
        public string RecordFormat;
        [System.Xml.Serialization.XmlIgnore]
        public bool RecordFormatSpecified;
        public string RecordID;
        [System.Xml.Serialization.XmlIgnore]
        public bool RecordIDSpecified;
        public byte SensorNumber;
        [System.Xml.Serialization.XmlIgnore]
        public bool SensorNumberSpecified;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_CRL", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_CRL", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_CRL")]
    public class AMT_CRLType {
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        /// <summary>
        /// ElementName has no Specified partner here, unlike Caption and Description, so it is
        /// written whenever it is not null.
        /// </summary>
        public string ElementName;
        [CimKeyAttribute()]
        public string InstanceID;
        /// <summary>
        /// Each serial number becomes its own SerialNumbers element, and an empty or null array
        /// writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SerialNumbers")]
        public string[] SerialNumbers;
        /// <summary>
        /// Url is held as a plain string with its own flag, and its format is not checked.
        /// </summary>
        public string Url;
        [System.Xml.Serialization.XmlIgnore]
        public bool UrlSpecified;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_BootSettingData")]
    [System.Xml.Serialization.XmlRoot("AMT_BootSettingData", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_BootSettingData", IsNullable=false)]
    public class AMT_BootSettingDataType {
        /// <summary>
        /// None of the bool, byte or ushort fields in this class has a Specified flag, so every one
        /// of them is written on each serialization. A freshly built instance sends false or 0 for
        /// all of them, and an element missing from the input reads back as that default.
        /// </summary>
        public bool BIOSPause;
        public bool BIOSSetup;
        public ushort BootMediaIndex;
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        public bool ConfigurationDataReset;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        /// <summary>
        /// ElementName has no flag here, so it is written whenever it is non-null.
        /// </summary>
        public string ElementName;
        public byte FirmwareVerbosity;
        public bool ForcedProgressEvents;
        public byte IDERBootDevice;
        [CimKeyAttribute()]
        public string InstanceID;
        public bool LockKeyboard;
        public bool LockPowerButton;
        public bool LockResetButton;
        public bool LockSleepButton;
        /// <summary>
        /// OwningEntity is the only field besides Caption and Description whose output is gated by
        /// a flag.
        /// </summary>
        public string OwningEntity;
        [System.Xml.Serialization.XmlIgnore]
        public bool OwningEntitySpecified;
        public bool ReflashBIOS;
        public bool UseIDER;
        public bool UseSOL;
        public bool UseSafeMode;
        public bool UserPasswordBypass;
    }
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_AgentPresenceService", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceService", IsNullable=false)]
    [System.Xml.Serialization.XmlType(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceService")]
    public class AMT_AgentPresenceServiceType {
        /// <summary>
        /// The field pattern here matches the protocol endpoint class above, adding owner, start
        /// mode and started fields.
        /// </summary>
        public string Caption;
        [System.Xml.Serialization.XmlIgnore]
        public bool CaptionSpecified;
        public ushort CommunicationStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool CommunicationStatusSpecified;
        [CimKeyAttribute()]
        public string CreationClassName;
        public string Description;
        [System.Xml.Serialization.XmlIgnore]
        public bool DescriptionSpecified;
        public ushort DetailedStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool DetailedStatusSpecified;
        public string ElementName;
        [System.Xml.Serialization.XmlIgnore]
        public bool ElementNameSpecified;
        public ushort EnabledDefault;
        [System.Xml.Serialization.XmlIgnore]
        public bool EnabledDefaultSpecified;
        public ushort EnabledState;
        [System.Xml.Serialization.XmlIgnore]
        public bool EnabledStateSpecified;
        public ushort HealthState;
        [System.Xml.Serialization.XmlIgnore]
        public bool HealthStateSpecified;
        public string InstallDate;
        [System.Xml.Serialization.XmlIgnore]
        public bool InstallDateSpecified;
        [CimKeyAttribute()]
        public string Name;
        public ushort OperatingStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool OperatingStatusSpecified;
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        public string OtherEnabledState;
        [System.Xml.Serialization.XmlIgnore]
        public bool OtherEnabledStateSpecified;
        /// <summary>
        /// The two owner strings are gated by their own flags, so setting one does not emit the
        /// other.
        /// </summary>
        public string PrimaryOwnerContact;
        [System.Xml.Serialization.XmlIgnore]
        public bool PrimaryOwnerContactSpecified;
        public string PrimaryOwnerName;
        [System.Xml.Serialization.XmlIgnore]
        public bool PrimaryOwnerNameSpecified;
        public ushort PrimaryStatus;
        [System.Xml.Serialization.XmlIgnore]
        public bool PrimaryStatusSpecified;
        public ushort RequestedState;
        [System.Xml.Serialization.XmlIgnore]
        public bool RequestedStateSpecified;
        /// <summary>
        /// StartMode is free text with a flag, and its value is not checked against any list.
        /// </summary>
        public string StartMode;
        [System.Xml.Serialization.XmlIgnore]
        public bool StartModeSpecified;
        /// <summary>
        /// Started = false with StartedSpecified true writes an explicit false. With the flag false
        /// nothing is written, so false and absent stay distinct only through the flag.
        /// </summary>
        public bool Started;
        [System.Xml.Serialization.XmlIgnore]
        public bool StartedSpecified;
        public string Status;
        [System.Xml.Serialization.XmlIgnore]
        public bool StatusSpecified;
        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;
        /// <summary>
        /// Together with CreationClassName and Name, these are this class's fields tagged with
        /// CimKeyAttribute, and none of them has a flag.
        /// </summary>
        [CimKeyAttribute()]
        public string SystemCreationClassName;
        [CimKeyAttribute()]
        public string SystemName;
        /// <summary>
        /// TimeOfLastStateChange is stored as unparsed text behind its flag, as in the endpoint
        /// class.
        /// </summary>
        public string TimeOfLastStateChange;
        [System.Xml.Serialization.XmlIgnore]
        public bool TimeOfLastStateChangeSpecified;
    }
}
