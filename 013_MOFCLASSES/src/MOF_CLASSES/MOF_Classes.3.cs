/*
 * Declares plain data classes that XmlSerializer reads and writes, one per CIM_ or AMT_ schema
 * class. Each class's XmlType and XmlRoot bind it to its own namespace URI, so an instance
 * serializes as one root element of that name with one child element per public field. The classes
 * hold no logic, so data moves only through the serializer. Most scalar fields are paired with an
 * XmlIgnore'd bool ending in Specified, which the serializer checks on write and sets on read.
 * AMT_SystemDefensePolicyType also nests _INPUT and _OUTPUT classes for GetTimeout, SetTimeout and
 * UpdateStatistics.
 */
namespace MOF_CLASSES {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiPort")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_WiFiPort", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiPort", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_WiFiPortType {
        
        /// <summary>
        /// The serializer writes this value only when ActiveMaximumTransmissionUnitSpecified is
        /// true. For example, setting it to 1500 with the flag left false produces no element at
        /// all. On read, the flag becomes true whenever the element is present. Fields are emitted
        /// in the order they are declared, so the alphabetical order here is the element order in
        /// the XML.
        /// </summary>
        public ulong ActiveMaximumTransmissionUnit;

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. The serializer pairs it with its field
        /// only by the name suffix Specified, so renaming either member silently breaks the pairing
        /// and the field is then always written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveMaximumTransmissionUnitSpecified;

        /// <summary>
        /// XmlElement on an array writes one AdditionalAvailability element per item, with no
        /// wrapper element. For example, { 3, 4 } gives two sibling elements. A null array writes
        /// nothing. Arrays have no Specified flag, so presence is carried by null versus non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalAvailability")]
        public ushort[] AdditionalAvailability;

        /// <summary>
        /// The flag lets a reader tell an explicit false from an absent value. AutoSense = false is
        /// written only when AutoSenseSpecified is true. If the element is missing on read, the
        /// field stays false with the flag false.
        /// </summary>
        public bool AutoSense;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoSenseSpecified;

        public ushort Availability;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;

        /// <summary>
        /// The Specified convention also applies to reference types. A non-null Caption is still
        /// dropped on write unless CaptionSpecified is true, so setting the string alone is not
        /// enough.
        /// </summary>
        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// The CimKey fields in this class (CreationClassName, DeviceID, SystemCreationClassName
        /// and SystemName) have no Specified companion. Each is written whenever it is non-null and
        /// omitted when null.
        /// </summary>
        [CimKey()]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        [CimKey()]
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

        public bool ErrorCleared;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorClearedSpecified;

        public string ErrorDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDescriptionSpecified;

        public bool FullDuplex;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FullDuplexSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("IdentifyingDescriptions")]
        public string[] IdentifyingDescriptions;

        /// <summary>
        /// The date is kept as a string, so the serializer neither parses nor reformats it.
        /// Whatever text is assigned passes through unchanged in both directions.
        /// </summary>
        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        public uint LastErrorCode;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;

        public ushort LinkTechnology;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LinkTechnologySpecified;

        public ulong MaxQuiesceTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxQuiesceTimeSpecified;

        public ulong MaxSpeed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxSpeedSpecified;

        public string Name;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;

        /// <summary>
        /// Each address becomes its own NetworkAddresses element, in array order. An empty array
        /// and a null array both write no elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NetworkAddresses")]
        public string[] NetworkAddresses;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        /// <summary>
        /// OperationalStatus is a repeated element and carries no flag. Single-valued
        /// OperatingStatus, by contrast, is gated by OperatingStatusSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OtherIdentifyingInfo")]
        public string[] OtherIdentifyingInfo;

        public string OtherLinkTechnology;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherLinkTechnologySpecified;

        public string OtherNetworkPortType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherNetworkPortTypeSpecified;

        public string OtherPortType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherPortTypeSpecified;

        public string PermanentAddress;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PermanentAddressSpecified;

        public ushort PortNumber;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortNumberSpecified;

        public ushort PortType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortTypeSpecified;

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

        public ulong RequestedSpeed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedSpeedSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        /// <summary>
        /// Speed, MaxSpeed and RequestedSpeed are independent ulong fields, each gated by its own
        /// flag. Nothing here relates or compares them.
        /// </summary>
        public ulong Speed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        public ushort StatusInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified;

        public ulong SupportedMaximumTransmissionUnit;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportedMaximumTransmissionUnitSpecified;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        /// <summary>
        /// The timestamp is held as a string and is not parsed or checked here.
        /// </summary>
        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        public ulong TotalPowerOnHours;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;

        public ushort UsageRestriction;

        /// <summary>
        /// UsageRestriction is the last member, so its element, when flagged, closes the
        /// CIM_WiFiPort root.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsageRestrictionSpecified;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ReferencedProfile")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ReferencedProfile", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ReferencedProfile", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_ReferencedProfileType {

        /// <summary>
        /// This association holds only the two key references and has no Specified flags. Each
        /// EndpointReferenceType is written when non-null, Antecedent before Dependent.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Antecedent;

        /// <summary>
        /// Swapping the values of Antecedent and Dependent changes the XML. The element names, not
        /// the field order, identify each end.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Dependent;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PhysicalElementLocation")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PhysicalElementLocation", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PhysicalElementLocation", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_PhysicalElementLocationType {

        /// <summary>
        /// Element and PhysicalLocation are both keys with no flags. The XML of this class is just
        /// these two references, in this order.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Element;

        [CimKey()]
        public EndpointReferenceType PhysicalLocation;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_MediaAccessDevice")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_MediaAccessDevice", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_MediaAccessDevice", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_MediaAccessDeviceType {

        /// <summary>
        /// This class follows the same pattern as CIM_WiFiPortType: repeated elements for arrays
        /// and a Specified flag for each optional scalar.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalAvailability")]
        public ushort[] AdditionalAvailability;

        public ushort Availability;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;

        /// <summary>
        /// Capabilities and CapabilityDescriptions serialize as two separate runs of elements.
        /// Nothing here keeps their lengths equal or pairs their items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Capabilities")]
        public ushort[] Capabilities;

        [System.Xml.Serialization.XmlElementAttribute("CapabilityDescriptions")]
        public string[] CapabilityDescriptions;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// CompressionMethod is free text, gated by CompressionMethodSpecified like the other
        /// optional strings.
        /// </summary>
        public string CompressionMethod;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CompressionMethodSpecified;

        [CimKey()]
        public string CreationClassName;

        /// <summary>
        /// DefaultBlockSize, MaxBlockSize and MinBlockSize are separate ulong values with separate
        /// flags. No ordering between them is enforced.
        /// </summary>
        public ulong DefaultBlockSize;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultBlockSizeSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        [CimKey()]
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

        public bool ErrorCleared;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorClearedSpecified;

        public string ErrorDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDescriptionSpecified;

        public string ErrorMethodology;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorMethodologySpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("IdentifyingDescriptions")]
        public string[] IdentifyingDescriptions;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        /// <summary>
        /// The last-cleaned value is kept as text, with no date handling.
        /// </summary>
        public string LastCleaned;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastCleanedSpecified;

        public uint LastErrorCode;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;

        public ulong LoadTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LoadTimeSpecified;

        public ulong MaxAccessTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxAccessTimeSpecified;

        public ulong MaxBlockSize;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxBlockSizeSpecified;

        public ulong MaxMediaSize;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxMediaSizeSpecified;

        public ulong MaxQuiesceTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxQuiesceTimeSpecified;

        /// <summary>
        /// MaxUnitsBeforeCleaning, UnitsUsed and NeedsCleaning are stored independently. Nothing
        /// here derives NeedsCleaning from the other two.
        /// </summary>
        public ulong MaxUnitsBeforeCleaning;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxUnitsBeforeCleaningSpecified;

        public bool MediaIsLocked;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MediaIsLockedSpecified;

        public ulong MinBlockSize;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinBlockSizeSpecified;

        public ulong MountCount;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MountCountSpecified;

        public string Name;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;

        public bool NeedsCleaning;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeedsCleaningSpecified;

        /// <summary>
        /// The uint range is 0 to 4294967295. The value is written only when
        /// NumberOfMediaSupportedSpecified is true.
        /// </summary>
        public uint NumberOfMediaSupported;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfMediaSupportedSpecified;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OtherIdentifyingInfo")]
        public string[] OtherIdentifyingInfo;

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
        /// Security is a ushort code with its own flag. The meaning of its values is not defined in
        /// this class.
        /// </summary>
        public ushort Security;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SecuritySpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        public ushort StatusInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        public string TimeOfLastMount;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastMountSpecified;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        public ulong TotalMountTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalMountTimeSpecified;

        public ulong TotalPowerOnHours;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;

        /// <summary>
        /// UncompressedDataRate is a uint, unlike the ulong counters around it, so it cannot hold
        /// values above 4294967295.
        /// </summary>
        public uint UncompressedDataRate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UncompressedDataRateSpecified;

        public string UnitsDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsDescriptionSpecified;

        public ulong UnitsUsed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsUsedSpecified;

        /// <summary>
        /// UnloadTime is the final member of this class. Both it and LoadTime are plain ulong
        /// values with no unit conversion here.
        /// </summary>
        public ulong UnloadTime;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnloadTimeSpecified;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_IEEE8021xCapabilities")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_IEEE8021xCapabilities", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_IEEE8021xCapabilities", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_IEEE8021xCapabilitiesType {

        /// <summary>
        /// These are capability data keyed by the single CimKey field InstanceID. There are no
        /// system or creation-class keys.
        /// </summary>
        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        /// <summary>
        /// Unlike the other classes here, ElementName has no Specified companion. It is written
        /// whenever it is non-null.
        /// </summary>
        public string ElementName;

        public bool ElementNameEditSupported;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameEditSupportedSpecified;

        /// <summary>
        /// The mask is held as a string. Nothing here applies it to ElementName.
        /// </summary>
        public string ElementNameMask;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameMaskSpecified;

        public bool FastRoamingSupported;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FastRoamingSupportedSpecified;

        [CimKey()]
        public string InstanceID;

        /// <summary>
        /// MaxElementNameLen is a ushort, from 0 to 65535. Nothing here checks ElementName's length
        /// against it.
        /// </summary>
        public ushort MaxElementNameLen;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxElementNameLenSpecified;

        [System.Xml.Serialization.XmlElementAttribute("RequestedStatesSupported")]
        public ushort[] RequestedStatesSupported;

        /// <summary>
        /// Each supported protocol code becomes one SupportedAuthenticationProtocols element. A
        /// null array omits them all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SupportedAuthenticationProtocols")]
        public ushort[] SupportedAuthenticationProtocols;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ElementSoftwareIdentity")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ElementSoftwareIdentity", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ElementSoftwareIdentity", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_ElementSoftwareIdentityType {

        /// <summary>
        /// Both references are keys with no flags, and each is written when non-null.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Antecedent;

        [CimKey()]
        public EndpointReferenceType Dependent;

        /// <summary>
        /// The status codes repeat as sibling ElementSoftwareStatus elements with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ElementSoftwareStatus")]
        public ushort[] ElementSoftwareStatus;

        public string OtherUpgradeCondition;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherUpgradeConditionSpecified;

        /// <summary>
        /// UpgradeCondition is written only with UpgradeConditionSpecified set.
        /// OtherUpgradeCondition has its own separate flag, so either can appear without the other.
        /// </summary>
        public ushort UpgradeCondition;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpgradeConditionSpecified;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Account")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Account", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Account", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class CIM_AccountType {

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// Each enforced rule code becomes a separate ComplexPasswordRulesEnforced element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ComplexPasswordRulesEnforced")]
        public ushort[] ComplexPasswordRulesEnforced;

        /// <summary>
        /// Four CimKey fields identify an account: CreationClassName, Name, SystemCreationClassName
        /// and SystemName. None of them has a Specified flag.
        /// </summary>
        [CimKey()]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        [System.Xml.Serialization.XmlElementAttribute("Descriptions")]
        public string[] Descriptions;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        /// <summary>
        /// Host, LocalityName, OU, ObjectClass, OrganizationName and SeeAlso are all string arrays
        /// written as repeated elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Host")]
        public string[] Host;

        /// <summary>
        /// The timeout is carried as a string, so no duration parsing happens here.
        /// </summary>
        public string InactivityTimeout;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InactivityTimeoutSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        public string LastLogin;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastLoginSpecified;

        [System.Xml.Serialization.XmlElementAttribute("LocalityName")]
        public string[] LocalityName;

        /// <summary>
        /// The limit is a ushort, from 0 to 65535, and is written only when its flag is set.
        /// Nothing here counts failures.
        /// </summary>
        public ushort MaximumSuccessiveLoginFailures;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumSuccessiveLoginFailuresSpecified;

        [CimKey()]
        public string Name;

        [System.Xml.Serialization.XmlElementAttribute("OU")]
        public string[] OU;

        [System.Xml.Serialization.XmlElementAttribute("ObjectClass")]
        public string[] ObjectClass;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        [System.Xml.Serialization.XmlElementAttribute("OrganizationName")]
        public string[] OrganizationName;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        public string OtherUserPasswordEncryptionAlgorithm;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherUserPasswordEncryptionAlgorithmSpecified;

        public string PasswordExpiration;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordExpirationSpecified;

        /// <summary>
        /// PasswordHistoryDepth is a ushort with a flag. No history is stored in this class.
        /// </summary>
        public ushort PasswordHistoryDepth;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordHistoryDepthSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        [System.Xml.Serialization.XmlElementAttribute("SeeAlso")]
        public string[] SeeAlso;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        /// <summary>
        /// With DataType hexBinary, each inner byte array becomes one UserCertificate element
        /// holding hex text. For example, { 0x0A, 0xFF } is written as 0AFF. An outer array of
        /// three arrays yields three elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserCertificate", DataType="hexBinary")]
        public byte[][] UserCertificate;

        public string UserID;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserIDSpecified;

        /// <summary>
        /// UserPassword uses the same hexBinary mapping: one element per inner array. Its bytes are
        /// written as given, with no transformation here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserPassword", DataType="hexBinary")]
        public byte[][] UserPassword;

        /// <summary>
        /// UserPasswordEncryptionAlgorithm is a ushort code with a flag.
        /// OtherUserPasswordEncryptionAlgorithm carries free text under its own flag.
        /// </summary>
        public ushort UserPasswordEncryptionAlgorithm;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserPasswordEncryptionAlgorithmSpecified;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_SystemDefensePolicy", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class AMT_SystemDefensePolicyType {

        /// <summary>
        /// AntiSpoofingSupport is a uint gated by AntiSpoofingSupportSpecified.
        /// </summary>
        public uint AntiSpoofingSupport;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AntiSpoofingSupportSpecified;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        /// <summary>
        /// Each handle becomes its own FilterCreationHandles element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FilterCreationHandles")]
        public uint[] FilterCreationHandles;

        [CimKey()]
        public string InstanceID;

        public string PolicyName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PolicyNameSpecified;

        /// <summary>
        /// PolicyPrecedence has no Specified flag, so it is always written, even when it is 0. A
        /// missing element on read leaves it 0.
        /// </summary>
        public uint PolicyPrecedence;

        /// <summary>
        /// The six Rx/Tx bools have no flags, so every serialization emits all six, with false
        /// written explicitly. A missing element on read leaves its field false.
        /// </summary>
        public bool RxDefaultCount;

        public bool RxDefaultDrop;

        public bool RxDefaultMatchEvent;

        public bool TxDefaultCount;

        public bool TxDefaultDrop;

        public bool TxDefaultMatchEvent;

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class GetTimeout_INPUT {
        }

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class GetTimeout_OUTPUT {

            /// <summary>
            /// The nested classes use AnonymousType and an XmlRoot with no element name, so each
            /// root element takes the class name (here GetTimeout_OUTPUT) in the policy namespace.
            /// GetTimeout_INPUT has no fields and therefore serializes as an empty element. Timeout
            /// appears only with TimeoutSpecified.
            /// </summary>
            public uint Timeout;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TimeoutSpecified;

            /// <summary>
            /// ReturnValue has no flag, so it is always written, 0 included.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class SetTimeout_INPUT {

            /// <summary>
            /// SetTimeout_INPUT.Timeout has no flag, so every serialized request carries a Timeout
            /// element, even when it is 0.
            /// </summary>
            public uint Timeout;
        }

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class SetTimeout_OUTPUT {

            /// <summary>
            /// ReturnValue is always present in the reply element.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class UpdateStatistics_INPUT {

            /// <summary>
            /// NetworkInterface is written when non-null. ResetOnRead, a bool with no flag, is
            /// always written.
            /// </summary>
            public EndpointReferenceType NetworkInterface;

            public bool ResetOnRead;
        }

        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemDefensePolicy", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.SerializableAttribute()]
        public partial class UpdateStatistics_OUTPUT {

            /// <summary>
            /// UpdateStatistics_OUTPUT carries only ReturnValue, which is always written.
            /// </summary>
            public uint ReturnValue;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SOAPEventSubscriber")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_SOAPEventSubscriber", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SOAPEventSubscriber", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class AMT_SOAPEventSubscriberType {

        /// <summary>
        /// AccessContext is a uint code with a flag. OtherAccessContext holds free text under its
        /// own flag.
        /// </summary>
        public uint AccessContext;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessContextSpecified;

        /// <summary>
        /// AccessInfo has no Specified companion, so it is written whenever it is non-null.
        /// </summary>
        public string AccessInfo;

        [System.Xml.Serialization.XmlElementAttribute("AlertAuthenticationOptions")]
        public ushort[] AlertAuthenticationOptions;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        [CimKey()]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        public ushort InfoFormat;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InfoFormatSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        /// <summary>
        /// Name is one of four CimKey fields here, along with CreationClassName,
        /// SystemCreationClassName and SystemName.
        /// </summary>
        [CimKey()]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherAccessContext;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherAccessContextSpecified;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        public string OtherInfoFormatDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherInfoFormatDescriptionSpecified;

        public string OtherProtocolDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherProtocolDescriptionSpecified;

        /// <summary>
        /// Password is a plain string gated by PasswordSpecified. When flagged, it is written as
        /// ordinary element text.
        /// </summary>
        public string Password;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PasswordSpecified;

        /// <summary>
        /// PolicyID is a byte, from 0 to 255, with no flag, so it is always written, 0 included.
        /// </summary>
        public byte PolicyID;

        public string PortInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortInfoSpecified;

        /// <summary>
        /// PortProtocol is a ushort code. OtherProtocolDescription has its own separate flag.
        /// </summary>
        public ushort PortProtocol;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PortProtocolSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        /// <summary>
        /// UserName is the last member, so when flagged its element closes the
        /// AMT_SOAPEventSubscriber root.
        /// </summary>
        public string UserName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserNameSpecified;
    }
}
