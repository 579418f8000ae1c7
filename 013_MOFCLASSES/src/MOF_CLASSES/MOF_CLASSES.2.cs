/*
 * Defines plain XmlSerializer data classes that map CIM and AMT resources, plus the request and
 * response bodies of two methods, to XML elements in per-class namespaces. None of the classes
 * contains logic. A caller fills the public fields and passes the instance to XmlSerializer, or
 * receives a populated instance back from deserialization. Most optional scalars are paired with
 * an XmlIgnore'd bool whose name ends in Specified; XmlSerializer reads that flag before writing
 * the value and sets it after reading one, so callers must keep each value and its flag in step.
 * Array members use XmlElement, so each entry becomes its own repeated element with no wrapper,
 * and every CimKey field is written whenever it is non-null.
 */
namespace MOF_CLASSES {
    using System;
    using System.Xml;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ServiceAffectsElement")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ServiceAffectsElement", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ServiceAffectsEleme" +
        "nt", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_ServiceAffectsElementType {
        
        /// <summary>
        /// Both references in this class are CimKey fields with no Specified companion.
        /// XmlSerializer writes each one whenever it is non-null and omits it when null, so null is
        /// the only way to leave a key out.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType AffectedElement;
        
        /// <summary>
        /// Same rule as AffectedElement: written whenever it is non-null. The class does not
        /// require both keys to be set before serialization.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType AffectingElement;
        
        /// <summary>
        /// Because XmlElement is applied to an array, entries are written as sibling elements
        /// rather than inside a wrapper. For example, {2, 5} produces two ElementEffects elements
        /// with the texts 2 and 5, while a null or empty array produces none. Reading gathers the
        /// siblings back into the array in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ElementEffects")]
        public ushort[] ElementEffects;
        
        /// <summary>
        /// Also written as repeated sibling elements. Nothing in the class ties its length or order
        /// to ElementEffects, so any pairing between the two arrays is up to the code that fills
        /// them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OtherElementEffectsDescriptions")]
        public string[] OtherElementEffectsDescriptions;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PolicyRuleInSystem")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PolicyRuleInSystem", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PolicyRuleInSystem", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_PolicyRuleInSystemType {
        
        /// <summary>
        /// The two references are the only CimKey fields here, and Priority is the only optional
        /// member. An instance therefore always serializes as the non-null keys plus, at most, one
        /// Priority element.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Antecedent;
        
        /// <summary>
        /// Written whenever it is non-null, like Antecedent.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType Dependent;
        
        /// <summary>
        /// As a value type, Priority cannot be null, so 0 alone does not show whether the element
        /// was present. After deserialization Priority stays 0 when the element is missing; check
        /// PrioritySpecified to tell a real 0 from an absent value.
        /// </summary>
        public ushort Priority;
        
        /// <summary>
        /// XmlSerializer writes Priority only while this flag is true. Setting Priority and leaving
        /// the flag false silently drops the value from the output, and setting the flag with
        /// Priority still 0 writes an explicit 0. Deserialization sets the flag to true when the
        /// element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrioritySpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Memory")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Memory", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Memory", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_MemoryType {
        
        /// <summary>
        /// Every optional scalar in this class follows the same value-plus-Specified pattern as
        /// Access. Writing a value therefore needs both assignments, and reading one needs the flag
        /// checked before the value is trusted.
        /// </summary>
        public ushort Access;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("AdditionalAvailability")]
        public ushort[] AdditionalAvailability;
        
        /// <summary>
        /// With DataType base64Binary the whole byte array becomes one element holding base64 text
        /// rather than one element per byte. For example, {1, 2, 3} is written as AQID. This
        /// differs from the ushort arrays in the class, which repeat an element for each entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalErrorData", DataType="base64Binary")]
        public byte[] AdditionalErrorData;
        
        /// <summary>
        /// Even when AdditionalErrorData is non-null, it is written only if this flag is true. A
        /// null array writes nothing whatever the flag says.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdditionalErrorDataSpecified;
        
        public ushort Availability;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;
        
        /// <summary>
        /// The ulong is written as decimal text and must parse back within 0 to
        /// 18446744073709551615, or deserialization fails. It reaches the output only when
        /// BlockSizeSpecified is true.
        /// </summary>
        public ulong BlockSize;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlockSizeSpecified;
        
        public string Caption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        
        public ushort CommunicationStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;
        
        public ulong ConsumableBlocks;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConsumableBlocksSpecified;
        
        public bool CorrectableError;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CorrectableErrorSpecified;
        
        /// <summary>
        /// This CimKey string has no Specified flag, so it is written whenever it is non-null. It
        /// is one of four key fields in this class, together with DeviceID, SystemCreationClassName
        /// and SystemName.
        /// </summary>
        [CimKey()]
        public string CreationClassName;
        
        public ushort DataOrganization;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataOrganizationSpecified;
        
        public ushort DataRedundancy;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataRedundancySpecified;
        
        /// <summary>
        /// Unlike the byte[] fields, a single byte is written as a plain number from 0 to 255, not
        /// as base64. It is subject to DeltaReservationSpecified like the other scalars.
        /// </summary>
        public byte DeltaReservation;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeltaReservationSpecified;
        
        public string Description;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        
        public ushort DetailedStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;
        
        /// <summary>
        /// This key string is written whenever it is non-null and has no flag to suppress it.
        /// </summary>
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
        
        /// <summary>
        /// Each address field has its own Specified flag, so EndingAddress can be sent without
        /// StartingAddress, and the reverse. The class does not relate the two values.
        /// </summary>
        public ulong EndingAddress;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndingAddressSpecified;
        
        public ushort ErrorAccess;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorAccessSpecified;
        
        public ulong ErrorAddress;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorAddressSpecified;
        
        public bool ErrorCleared;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorClearedSpecified;
        
        /// <summary>
        /// Encoded as base64 in one element, like AdditionalErrorData. It is governed by its own
        /// ErrorDataSpecified flag, independent of the other error fields.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ErrorData", DataType="base64Binary")]
        public byte[] ErrorData;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDataSpecified;
        
        public ushort ErrorDataOrder;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDataOrderSpecified;
        
        public string ErrorDescription;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorDescriptionSpecified;
        
        public ushort ErrorInfo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorInfoSpecified;
        
        public string ErrorMethodology;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorMethodologySpecified;
        
        public ulong ErrorResolution;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorResolutionSpecified;
        
        /// <summary>
        /// Time values are held as strings, so XmlSerializer copies the text through verbatim with
        /// no date parsing or validation. Whatever format the caller supplies is what goes on the
        /// wire.
        /// </summary>
        public string ErrorTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorTimeSpecified;
        
        /// <summary>
        /// This field is a uint, limited to 0 through 4294967295, while most size and count fields
        /// in this class are ulong.
        /// </summary>
        public uint ErrorTransferSize;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ErrorTransferSizeSpecified;
        
        /// <summary>
        /// This array is written as repeated ExtentStatus elements. It has no Specified flag, so
        /// null or empty is the only way to omit it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtentStatus")]
        public ushort[] ExtentStatus;
        
        public ushort HealthState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("IdentifyingDescriptions")]
        public string[] IdentifyingDescriptions;
        
        /// <summary>
        /// Like ErrorTime, this is raw text with no date handling in the class.
        /// </summary>
        public string InstallDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        
        public bool IsBasedOnUnderlyingRedundancy;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsBasedOnUnderlyingRedundancySpecified;
        
        /// <summary>
        /// Written as an unsignedInt only when LastErrorCodeSpecified is true. A missing element
        /// leaves 0 with the flag false.
        /// </summary>
        public uint LastErrorCode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;
        
        public ulong MaxQuiesceTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxQuiesceTimeSpecified;
        
        public string Name;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;
        
        public ushort NameFormat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameFormatSpecified;
        
        public ushort NameNamespace;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameNamespaceSpecified;
        
        public bool NoSinglePointOfFailure;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoSinglePointOfFailureSpecified;

        public ulong NumberOfBlocks;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBlocksSpecified;
        
        public ushort OperatingStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        
        /// <summary>
        /// Repeated elements with one element per status code. StatusDescriptions is a separate
        /// array, and nothing here keeps the two aligned by index.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        
        public string OtherEnabledState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;
        
        public string OtherErrorDescription;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherErrorDescriptionSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("OtherIdentifyingInfo")]
        public string[] OtherIdentifyingInfo;
        
        public string OtherNameFormat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherNameFormatSpecified;
        
        public string OtherNameNamespace;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherNameNamespaceSpecified;
        
        public ushort PackageRedundancy;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackageRedundancySpecified;
        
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
        
        public bool Primordial;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimordialSpecified;
        
        public string Purpose;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeSpecified;
        
        public ushort RequestedState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        
        public bool SequentialAccess;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SequentialAccessSpecified;
        
        /// <summary>
        /// Paired with EndingAddress only by convention. Each address is written or skipped
        /// according to its own flag.
        /// </summary>
        public ulong StartingAddress;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartingAddressSpecified;
        
        public string Status;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;
        
        /// <summary>
        /// Written as repeated StatusDescriptions elements and kept independent of the
        /// OperationalStatus array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;
        
        public ushort StatusInfo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified;
        
        /// <summary>
        /// This key string has no flag and is written whenever it is non-null.
        /// </summary>
        [CimKey()]
        public string SystemCreationClassName;
        
        public bool SystemLevelAddress;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemLevelAddressSpecified;
        
        /// <summary>
        /// This is the last of the four key fields in this class. Leaving it null omits the element
        /// entirely.
        /// </summary>
        [CimKey()]
        public string SystemName;
        
        public string TimeOfLastStateChange;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
        
        public ulong TotalPowerOnHours;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;
        
        /// <summary>
        /// For bool fields the flag separates false from absent: Volatile stays false after reading
        /// a document without the element, and only VolatileSpecified shows which case applied.
        /// </summary>
        public bool Volatile;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolatileSpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Location")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Location", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Location", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_LocationType {
        
        /// <summary>
        /// Most members here are optional strings gated by their Specified flags. Name and
        /// PhysicalPosition are the exceptions and are written whenever non-null.
        /// </summary>
        public string Address;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddressSpecified;
        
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
        /// Name and PhysicalPosition are the only key fields in this class. Both are plain strings
        /// with no Specified companion.
        /// </summary>
        [CimKey()]
        public string Name;
        
        [CimKey()]
        public string PhysicalPosition;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ListenerDestinationWSManagement")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ListenerDestinationWSManagement", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ListenerDestinationWSManag" +
        "ement", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_ListenerDestinationWSManagementType {
        
        public string Caption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        
        /// <summary>
        /// An optional string, written only when ContentEncodingSpecified is true and the value is
        /// non-null.
        /// </summary>
        public string ContentEncoding;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContentEncodingSpecified;
        
        [CimKey()]
        public string CreationClassName;
        
        public string DeliveryAuth;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryAuthSpecified;
        
        public ushort DeliveryMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryModeSpecified;
        
        public string Description;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        
        /// <summary>
        /// Destination is the one non-key field in this class without a Specified flag. It is
        /// written whenever it is non-null, so setting it to null is the only way to omit it.
        /// </summary>
        public string Destination;
        
        public string DestinationEndTo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DestinationEndToSpecified;
        
        public string ElementName;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;
        
        /// <summary>
        /// This ulong is written as decimal text only when HeartbeatSpecified is true.
        /// </summary>
        public ulong Heartbeat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeartbeatSpecified;
        
        public string Locale;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocaleSpecified;
        
        public ulong MaxTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxTimeSpecified;
        
        [CimKey()]
        public string Name;
        
        public string OtherPersistenceType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherPersistenceTypeSpecified;
        
        public string OtherProtocol;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherProtocolSpecified;
        
        /// <summary>
        /// PersistenceType and OtherPersistenceType each have their own flag. The class does not
        /// make the string depend on the numeric code, so either can be sent alone.
        /// </summary>
        public ushort PersistenceType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PersistenceTypeSpecified;
        
        /// <summary>
        /// Written only when PolyMorphismModeSpecified is true, and left at 0 with the flag false
        /// when the element is missing on read.
        /// </summary>
        public ushort PolyMorphismMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PolyMorphismModeSpecified;
        
        /// <summary>
        /// Protocol and OtherProtocol are independent fields with separate flags, following the
        /// same pattern as PersistenceType.
        /// </summary>
        public ushort Protocol;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtocolSpecified;
        
        /// <summary>
        /// Without SendBookmarkSpecified, false and absent cannot be told apart after reading.
        /// </summary>
        public bool SendBookmark;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SendBookmarkSpecified;
        
        [CimKey()]
        public string SystemCreationClassName;
        
        [CimKey()]
        public string SystemName;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_EthernetPort")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_EthernetPort", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_EthernetPort", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_EthernetPortType {
        
        /// <summary>
        /// ActiveMaximumTransmissionUnit and SupportedMaximumTransmissionUnit are independent ulong
        /// fields, each with its own flag. The class does not compare them.
        /// </summary>
        public ulong ActiveMaximumTransmissionUnit;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActiveMaximumTransmissionUnitSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("AdditionalAvailability")]
        public ushort[] AdditionalAvailability;
        
        public bool AutoSense;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoSenseSpecified;
        
        public ushort Availability;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailabilitySpecified;
        
        /// <summary>
        /// Capabilities and CapabilityDescriptions are separate repeated-element arrays. Neither is
        /// checked against the other for length.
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
        
        /// <summary>
        /// This array is written as repeated EnabledCapabilities elements. A null or empty array
        /// writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EnabledCapabilities")]
        public ushort[] EnabledCapabilities;
        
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
        
        /// <summary>
        /// A bool with a flag: FullDuplexSpecified false means the element is absent, whatever
        /// FullDuplex holds.
        /// </summary>
        public bool FullDuplex;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FullDuplexSpecified;
        
        public ushort HealthState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("IdentifyingDescriptions")]
        public string[] IdentifyingDescriptions;
        
        public string InstallDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        
        public uint LastErrorCode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastErrorCodeSpecified;
        
        public ushort LinkTechnology;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LinkTechnologySpecified;
        
        /// <summary>
        /// MaxDataSize is a uint (0 to 4294967295), whereas the speed fields in this class are
        /// ulong. Values above that range cannot be stored here.
        /// </summary>
        public uint MaxDataSize;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxDataSizeSpecified;
        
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
        /// Each address becomes its own NetworkAddresses element. The strings are written verbatim
        /// with no format check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NetworkAddresses")]
        public string[] NetworkAddresses;
        
        public ushort OperatingStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        
        [System.Xml.Serialization.XmlElementAttribute("OtherEnabledCapabilities")]
        public string[] OtherEnabledCapabilities;
        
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
        
        /// <summary>
        /// Plain text written verbatim when PermanentAddressSpecified is true. Its format is not
        /// validated.
        /// </summary>
        public string PermanentAddress;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PermanentAddressSpecified;
        
        /// <summary>
        /// As a ushort, PortNumber ranges from 0 to 65535. It is written only with
        /// PortNumberSpecified set.
        /// </summary>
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
        
        /// <summary>
        /// RequestedSpeed and Speed are separate ulong fields with separate flags. Setting one does
        /// not change the other.
        /// </summary>
        public ulong RequestedSpeed;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedSpeedSpecified;
        
        public ushort RequestedState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        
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
        
        /// <summary>
        /// Written only when SupportedMaximumTransmissionUnitSpecified is true.
        /// </summary>
        public ulong SupportedMaximumTransmissionUnit;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportedMaximumTransmissionUnitSpecified;
        
        [CimKey()]
        public string SystemCreationClassName;
        
        /// <summary>
        /// SystemName and SystemCreationClassName, together with CreationClassName and DeviceID,
        /// are the four key fields of this class. All four are written whenever non-null.
        /// </summary>
        [CimKey()]
        public string SystemName;
        
        public string TimeOfLastStateChange;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
        
        public ulong TotalPowerOnHours;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPowerOnHoursSpecified;
        
        public ushort UsageRestriction;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsageRestrictionSpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_CredentialContext")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_CredentialContext", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_CredentialContext", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_CredentialContextType {
        
        /// <summary>
        /// This class holds only two key references and no other data. A serialized instance is
        /// just these two elements, each present when non-null.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType ElementInContext;
        
        [CimKey()]
        public EndpointReferenceType ElementProvidingContext;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountOnSystem")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_AccountOnSystem", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountOnSystem", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_AccountOnSystemType {
        
        /// <summary>
        /// Same two-reference shape as CIM_CredentialContextType: both fields are keys, and there
        /// are no optional members.
        /// </summary>
        [CimKey()]
        public EndpointReferenceType GroupComponent;
        
        [CimKey()]
        public EndpointReferenceType PartComponent;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_AccountManagementService", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementServ" +
        "ice", IsNullable=false)]
    [System.SerializableAttribute()]
    public class CIM_AccountManagementServiceType {
        
        /// <summary>
        /// The resource fields follow the usual value-plus-Specified pattern. The nested
        /// CreateAccount classes describe the request and response bodies, which serialize under
        /// this class's namespace.
        /// </summary>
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
        
        public string InstallDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        
        [CimKey()]
        public string Name;
        
        public ushort OperatingStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        
        public string OtherEnabledState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;
        
        public string PrimaryOwnerContact;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerContactSpecified;
        
        public string PrimaryOwnerName;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerNameSpecified;
        
        public ushort PrimaryStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;
        
        public ushort RequestedState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        
        /// <summary>
        /// StartMode is a string here, unlike the numeric state codes, and is written verbatim when
        /// StartModeSpecified is true.
        /// </summary>
        public string StartMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartModeSpecified;
        
        /// <summary>
        /// Started stays false with StartedSpecified false when the element is missing, so check
        /// the flag before relying on the value.
        /// </summary>
        public bool Started;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartedSpecified;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementService", IsNullable=false)]
        [System.SerializableAttribute()]
        public class CreateAccount_INPUT {
            
            /// <summary>
            /// The XmlRoot here names no element, so XmlSerializer uses the class name
            /// CreateAccount_INPUT as the root element, in the outer class's namespace.
            /// AnonymousType keeps it from becoming a named schema type. System has no flag and is
            /// written when non-null.
            /// </summary>
            public EndpointReferenceType System;
            
            /// <summary>
            /// AccountTemplate is serialized as a nested AccountTemplate element using
            /// CIM_AccountType's own mapping. It is omitted when null.
            /// </summary>
            public CIM_AccountType AccountTemplate;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementService", IsNullable=false)]
        [System.SerializableAttribute()]
        public class CreateAccount_OUTPUT {
            
            /// <summary>
            /// Account is a reference that also has a Specified flag. When writing, it is dropped
            /// unless AccountSpecified is true even if it is non-null; when reading, the flag is
            /// true only if an Account element was present.
            /// </summary>
            public EndpointReferenceType Account;
            
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool AccountSpecified;
            
            /// <summary>
            /// Each identity is written as its own Identities element. A null or empty array writes
            /// none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Identities")]
            public EndpointReferenceType[] Identities;
            
            /// <summary>
            /// ReturnValue has no Specified flag, so it is always written, even when it is 0. On
            /// read it stays 0 if the element is missing, so a missing value and a zero value look
            /// the same here.
            /// </summary>
            public uint ReturnValue;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventManagerService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_EventManagerService", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventManagerService", IsNullable=false)]
    [System.SerializableAttribute()]
    public class AMT_EventManagerServiceType {
        
        /// <summary>
        /// This class carries the same members as CIM_AccountManagementServiceType plus
        /// DefaultCommunityString, but under its own namespace. Its nested classes model
        /// RequestStateChange instead of CreateAccount.
        /// </summary>
        public string Caption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        
        public ushort CommunicationStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;
        
        [CimKey()]
        public string CreationClassName;
        
        /// <summary>
        /// This string is written only when DefaultCommunityStringSpecified is true and the value
        /// is non-null. Its text is copied through unchanged.
        /// </summary>
        public string DefaultCommunityString;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultCommunityStringSpecified;
        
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
        
        public string InstallDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        
        [CimKey()]
        public string Name;
        
        public ushort OperatingStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;
        
        public string OtherEnabledState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;
        
        public string PrimaryOwnerContact;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerContactSpecified;
        
        public string PrimaryOwnerName;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerNameSpecified;
        
        public ushort PrimaryStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;
        
        /// <summary>
        /// This is the resource's RequestedState field. It is separate from
        /// RequestStateChange_INPUT.RequestedState, and setting one does not affect the other.
        /// </summary>
        public ushort RequestedState;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        
        public string StartMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartModeSpecified;
        
        public bool Started;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartedSpecified;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventManagerService", IsNullable=false)]
        [System.SerializableAttribute()]
        public class RequestStateChange_INPUT {
            
            /// <summary>
            /// The root element is named RequestStateChange_INPUT in the outer namespace. If
            /// RequestedStateSpecified is left false, the body is sent without any RequestedState
            /// element, even when this field is non-zero.
            /// </summary>
            public ushort RequestedState;
            
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RequestedStateSpecified;
            
            /// <summary>
            /// TimeoutPeriod is sent as raw text when TimeoutPeriodSpecified is true. No interval
            /// parsing happens in this class.
            /// </summary>
            public string TimeoutPeriod;
            
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TimeoutPeriodSpecified;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EventManagerService", IsNullable=false)]
        [System.SerializableAttribute()]
        public class RequestStateChange_OUTPUT {
            
            /// <summary>
            /// Job is written only when JobSpecified is true. When reading, JobSpecified shows
            /// whether a Job element arrived.
            /// </summary>
            public EndpointReferenceType Job;
            
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool JobSpecified;
            
            /// <summary>
            /// ReturnValue has no flag, so it is always serialized. A response that lacks it
            /// deserializes with ReturnValue set to 0.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
