/*
 * Declares plain data classes that XmlSerializer maps to and from WS-Management resource XML. Each
 * class fixes its root element name and namespace with XmlRoot and XmlType, and every value is a
 * public field. Most scalar and string values have a companion bool flag ending in Specified,
 * repeated values are flat arrays, and key fields carry the CimKey attribute from
 * ManageabilityStack. WsManCore passes a Type like these to its client's Get or Enumerate calls
 * and caches the result in hashtables keyed by that Type. Every class name here begins with CIM_
 * or AMT_ and ends with Type, which is the pattern FetchAllCacheEx filters on when it walks an
 * assembly's types.
 */
namespace MOF_CLASSES
{
	using System.Xml.Serialization;

	using ManageabilityStack;
	/// <summary>
	/// Comments from original WSDL file:
	/// 
	/// The SoftwareIdentity class may be used to identify Software and Firmware entities. When this class is used to describe a Software entity, it aggregates Software executables, files or other resources to implement the identified Software. Software entities may also be related to their Hardware environments using SoftwareElement class. SoftwareVersion information should not be captured in the Version property of SoftwareIdentity. Version should be a numeric property encoded at 4 digit intervals for each sub-version. Use SoftwareVersion for any extended property associated with a Software release. For example, MajorVersion overrides this Version property and is an integer encoded in the same manner. Note that the case wherein the SoftwareIdentity class is used to identify a Service is disallowed, as described below. To identify a Service, the ServiceSoftwareIdentity class must be used. Patches can be identified by instantiating this class. The patch property when set to true signifies that the SoftwareIdentity class instance defines a patch. Patchspecific information can then be stored in the PatchItem class. If this element defines a patch, then instantiate PatchItem and associate it with this instance of SoftwareIdentity using the through the associated instance of ElementSoftwareIdentity class that is instantiated based on ElementSoftwareIdentity association.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SoftwareIdentity")]
	[System.Xml.Serialization.XmlRootAttribute("CIM_SoftwareIdentity", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SoftwareIdentity", IsNullable=false)]
	public class CIM_SoftwareIdentityType
	{
		/// <summary>
		/// XmlSerializer pairs a public field with a bool member named after it plus Specified. On
		/// write, the element is emitted only while the flag is true; on read, the flag is set to
		/// true when the element appears. This pairing is needed because a ushort cannot be null,
		/// so a BuildNumber of 0 would otherwise look the same as a missing value.
		/// </summary>
		public ushort  BuildNumber;

		/// <summary>
		/// XmlIgnore keeps the flag itself out of the XML, so its only role is to decide whether
		/// BuildNumber is written.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BuildNumberSpecified;


		/// <summary>
		/// String fields follow the same rule, so a non-null Caption is still left out of the
		/// output until CaptionSpecified is set to true.
		/// </summary>
		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		/// <summary>
		/// XmlElement on an array writes one element per item with no wrapping parent element. For
		/// example, an array holding x and y becomes two ClassificationDescriptions elements side
		/// by side, and a null array writes nothing.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("ClassificationDescriptions")]
		public string []ClassificationDescriptions;

		/// <summary>
		/// Classifications and ClassificationDescriptions are separate arrays, and nothing in this
		/// class keeps their lengths or order aligned. Callers that treat them as pairs must fill
		/// both consistently.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Classifications")]
		public ushort []Classifications;

		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		public string ElementName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;


		public ushort  ExtendedResourceType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExtendedResourceTypeSpecified;


		public ushort  HealthState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HealthStateSpecified;


		/// <summary>
		/// IdentityInfoType and IdentityInfoValue are likewise independent arrays, with no length
		/// check between them.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("IdentityInfoType")]
		public string []IdentityInfoType;

		[System.Xml.Serialization.XmlElementAttribute("IdentityInfoValue")]
		public string []IdentityInfoValue;

		/// <summary>
		/// Date and time values in this class are kept as strings, so no parsing or format check
		/// happens during serialization and the text passes through exactly as given.
		/// </summary>
		public string InstallDate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool InstallDateSpecified;


		/// <summary>
		/// InstanceID has no Specified flag, so it is written whenever it is non-null and omitted
		/// when it is null.
		/// </summary>
		[CimKey()]
		public string InstanceID;

		/// <summary>
		/// IsEntity defaults to false, so IsEntitySpecified is what separates a real false from a
		/// value that was never sent.
		/// </summary>
		public bool IsEntity;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsEntitySpecified;


		[System.Xml.Serialization.XmlElementAttribute("Languages")]
		public string []Languages;

		/// <summary>
		/// For example, setting MajorVersion to 3 alone produces no MajorVersion element. Setting
		/// MajorVersionSpecified to true as well writes the element with the value 3.
		/// </summary>
		public ushort  MajorVersion;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MajorVersionSpecified;


		public string Manufacturer;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ManufacturerSpecified;


		public ushort  MinExtendedResourceTypeBuildNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinExtendedResourceTypeBuildNumberSpecified;


		public ushort  MinExtendedResourceTypeMajorVersion;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinExtendedResourceTypeMajorVersionSpecified;


		public ushort  MinExtendedResourceTypeMinorVersion;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinExtendedResourceTypeMinorVersionSpecified;


		public ushort  MinExtendedResourceTypeRevisionNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinExtendedResourceTypeRevisionNumberSpecified;


		public ushort  MinorVersion;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MinorVersionSpecified;


		public string Name;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NameSpecified;


		[System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
		public ushort []OperationalStatus;

		public string OtherExtendedResourceTypeDescription;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OtherExtendedResourceTypeDescriptionSpecified;


		public string ReleaseDate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ReleaseDateSpecified;


		public ushort  RevisionNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RevisionNumberSpecified;


		public string SerialNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SerialNumberSpecified;


		public string Status;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StatusSpecified;


		[System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
		public string []StatusDescriptions;

		[System.Xml.Serialization.XmlElementAttribute("TargetOSTypes")]
		public ushort []TargetOSTypes;

		[System.Xml.Serialization.XmlElementAttribute("TargetOperatingSystems")]
		public string []TargetOperatingSystems;

		[System.Xml.Serialization.XmlElementAttribute("TargetTypes")]
		public string []TargetTypes;

		public string VersionString;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VersionStringSpecified;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. A new instance has null strings
		/// and arrays and every Specified flag false, so it serializes to an empty root element
		/// until the caller fills in fields.
		/// </summary>
		public CIM_SoftwareIdentityType()
		{
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RemoteAccessAvailableToElement" +
		"")]
	[System.Xml.Serialization.XmlRootAttribute("CIM_RemoteAccessAvailableToElement", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RemoteAccessAvailableToElement" +
		"", IsNullable=false)]
	public class CIM_RemoteAccessAvailableToElementType
	{
		/// <summary>
		/// Both ends of this association carry CimKey. Because they are reference-typed fields
		/// without Specified flags, each one is written whenever it is non-null.
		/// </summary>
		[CimKey]
		public EndpointReferenceType Antecedent;

		[CimKey]
		public EndpointReferenceType Dependent;

		/// <summary>
		/// IsDefault defaults to false, so IsDefaultSpecified is what distinguishes a real false
		/// from a missing value.
		/// </summary>
		public bool IsDefault;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsDefaultSpecified;

		/// <summary>
		/// OrderOfAccess is sent only when OrderOfAccessSpecified is true; otherwise its default of
		/// 0 is never written.
		/// </summary>
		public ushort  OrderOfAccess;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OrderOfAccessSpecified;

		public CIM_RemoteAccessAvailableToElementType()
		{
		}
	}

	/// <summary>
	/// This type represents the CIM_Identity abstract class defined in the cim.xml CIM Schema file generated by DMTFs XMLPy tool.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Identity")]
	[System.Xml.Serialization.XmlRootAttribute("CIM_Identity", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Identity", IsNullable=false)]
	public class CIM_IdentityType
	{
		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		/// <summary>
		/// CurrentlyAuthenticated reads back as false both when the element says false and when the
		/// element is absent. Check CurrentlyAuthenticatedSpecified to tell the two cases apart.
		/// </summary>
		public bool CurrentlyAuthenticated;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CurrentlyAuthenticatedSpecified;


		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		public string ElementName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;


		/// <summary>
		/// As in the other single-key classes here, InstanceID is the only CimKey field and has no
		/// Specified flag.
		/// </summary>
		[CimKey()]
		public string InstanceID;

		public CIM_IdentityType()
		{
		}
	}

	/// <summary>
	/// Comments from original WSDL file:
	/// 
	/// Represents a named collection of packet filters used for intrusion detection.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_FilterCollection")]
	[System.Xml.Serialization.XmlRootAttribute("CIM_FilterCollection", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_FilterCollection", IsNullable=false)]
	public class CIM_FilterCollectionType
	{
		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		public string CollectionName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CollectionNameSpecified;


		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		public string ElementName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;


		[CimKey()]
		public string InstanceID;

		public CIM_FilterCollectionType()
		{
		}
	}

	/// <summary>
	/// This object type was not present in the Intel AMT schemas, but defined by locally by Intel.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute("CIM_ConcreteJob", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ConcreteJob", IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ConcreteJob")]
	public class CIM_ConcreteJobType
	{
		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		public bool DeleteOnCompletion;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DeleteOnCompletionSpecified;


		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		/// <summary>
		/// ElapsedTime, like the other time values in this class, is a string, so any interval or
		/// timestamp format is carried through unchanged.
		/// </summary>
		public string ElapsedTime;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElapsedTimeSpecified;


		public string ElementName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;


		public ushort  ErrorCode;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ErrorCodeSpecified;


		public string ErrorDescription;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ErrorDescriptionSpecified;


		public ushort  HealthState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HealthStateSpecified;


		public string InstallDate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool InstallDateSpecified;


		[CimKey()]
		public string InstanceID;

		/// <summary>
		/// JobRunTimes and Priority are uint rather than ushort, so they can hold values up to
		/// 4294967295.
		/// </summary>
		public uint JobRunTimes;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool JobRunTimesSpecified;


		public ushort  JobState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool JobStateSpecified;


		public string JobStatus;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool JobStatusSpecified;


		public ushort  LocalOrUtcTime;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool LocalOrUtcTimeSpecified;


		/// <summary>
		/// Name, and TimeBeforeRemoval further down, have no Specified flag, so each is written
		/// whenever it is non-null.
		/// </summary>
		public string Name;

		public string Notify;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NotifySpecified;


		[System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
		public ushort []OperationalStatus;

		public string OtherRecoveryAction;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OtherRecoveryActionSpecified;


		public string Owner;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OwnerSpecified;


		/// <summary>
		/// Nothing here restricts PercentComplete to the range 0 to 100. Any ushort value up to
		/// 65535 is serialized as set.
		/// </summary>
		public ushort  PercentComplete;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PercentCompleteSpecified;


		public uint Priority;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PrioritySpecified;


		public ushort  RecoveryAction;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RecoveryActionSpecified;


		/// <summary>
		/// RunDay and RunDayOfWeek are signed bytes, so they accept -128 to 127, and negative
		/// values are written with a minus sign. RunMonth below is unsigned, with a range of 0 to
		/// 255.
		/// </summary>
		public sbyte  RunDay;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RunDaySpecified;


		public sbyte  RunDayOfWeek;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RunDayOfWeekSpecified;


		public byte RunMonth;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RunMonthSpecified;


		public string RunStartInterval;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RunStartIntervalSpecified;


		public string ScheduledStartTime;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ScheduledStartTimeSpecified;


		public string StartTime;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StartTimeSpecified;


		public string Status;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StatusSpecified;


		/// <summary>
		/// StatusDescriptions is written as repeated flat elements, and nothing links its entries
		/// to OperationalStatus or Status.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
		public string []StatusDescriptions;

		public string TimeBeforeRemoval;

		public string TimeOfLastStateChange;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeOfLastStateChangeSpecified;


		public string TimeSubmitted;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeSubmittedSpecified;


		public string UntilTime;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UntilTimeSpecified;

		/// <summary>
		/// All flags start false here too, so a new job object sends none of its optional values
		/// until the caller sets each Specified flag alongside its value.
		/// </summary>
		public CIM_ConcreteJobType()
		{
		}
	}

	/// <summary>
	/// Comments from original WSDL file:
	/// 
	/// AdminDomain is a subtype of System that establishes a local collection of ManagedSystemElements that define a division of total management responsibility and that may be administered as a unit.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AdminDomain")]
	[System.Xml.Serialization.XmlRootAttribute("CIM_AdminDomain", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AdminDomain", IsNullable=false)]
	public class CIM_AdminDomainType
	{
		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		public ushort  CommunicationStatus;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CommunicationStatusSpecified;


		/// <summary>
		/// This class has two CimKey fields, CreationClassName and Name, while the other
		/// non-association classes here mark only InstanceID.
		/// </summary>
		[CimKey()]
		public string CreationClassName;

		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		public ushort  DetailedStatus;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DetailedStatusSpecified;


		public string ElementName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;


		public ushort  EnabledDefault;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnabledDefaultSpecified;


		public ushort  EnabledState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnabledStateSpecified;


		public ushort  HealthState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HealthStateSpecified;


		public string InstallDate;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool InstallDateSpecified;


		/// <summary>
		/// Name is a key and has no Specified flag, so it is written whenever it is non-null.
		/// </summary>
		[CimKey()]
		public string Name;

		public string NameFormat;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NameFormatSpecified;


		public ushort  OperatingStatus;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OperatingStatusSpecified;


		/// <summary>
		/// OperationalStatus repeats as flat ushort elements, one per array entry. A null array
		/// writes no element at all.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
		public ushort []OperationalStatus;

		public string OtherEnabledState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OtherEnabledStateSpecified;


		public string PrimaryOwnerContact;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PrimaryOwnerContactSpecified;


		public string PrimaryOwnerName;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PrimaryOwnerNameSpecified;


		public ushort  PrimaryStatus;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PrimaryStatusSpecified;


		public ushort  RequestedState;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RequestedStateSpecified;


		/// <summary>
		/// Roles becomes one Roles element per string, in array order.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Roles")]
		public string []Roles;

		public string Status;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StatusSpecified;


		[System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
		public string []StatusDescriptions;

		public string TimeOfLastStateChange;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeOfLastStateChangeSpecified;


		public CIM_AdminDomainType()
		{
		}
	}

	/// <summary>
	/// This type represents the AMT_PETCapabilities class defined in the Intel AMT schema file generated by DMTFs XMLPy tool.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PETCapabilities")]
	[System.Xml.Serialization.XmlRootAttribute("AMT_PETCapabilities", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PETCapabilities", IsNullable=false)]
	public class AMT_PETCapabilitiesType
	{
		/// <summary>
		/// AssertionEvent and DeassertionEvent are separate bools with separate flags, so either
		/// one can be sent or left out on its own.
		/// </summary>
		public bool AssertionEvent;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AssertionEventSpecified;


		public string Caption;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;


		public bool DeassertionEvent;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DeassertionEventSpecified;


		public string Description;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;


		/// <summary>
		/// The byte fields in this class cap each value at 255. A larger int needs an explicit cast
		/// to be assigned, and the cast wraps it; for example, 300 cast to byte becomes 44.
		/// </summary>
		public byte DeviceAddress;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DeviceAddressSpecified;


		/// <summary>
		/// ElementName has no Specified flag in this class, unlike in the other classes, so it is
		/// written whenever it is non-null.
		/// </summary>
		public string ElementName;

		public byte Entity;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EntitySpecified;


		public byte EntityInstance;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EntityInstanceSpecified;


		public byte EventOffset;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EventOffsetSpecified;


		public byte EventSensorType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EventSensorTypeSpecified;


		public byte EventSeverity;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EventSeveritySpecified;


		public byte EventSourceType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EventSourceTypeSpecified;


		public byte EventType;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EventTypeSpecified;


		/// <summary>
		/// Index, like SensorNumber below, is written only when its flag is true, so an index of 0
		/// must be flagged to be sent.
		/// </summary>
		public byte Index;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IndexSpecified;


		[CimKey()]
		public string InstanceID;

		public bool IsLegacySensor;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsLegacySensorSpecified;


		public byte SensorNumber;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SensorNumberSpecified;

		public AMT_PETCapabilitiesType()
		{
		}
	}

	/// <summary>
	/// This type represents the AMT_EnvironmentDetectionInterfacePolicy class defined in the Intel AMT schema file generated by DMTFs XMLPy tool.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute("AMT_EnvironmentDetectionInterfacePolicy", Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionInterfacePolicy" +
		"", IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionInterfacePolicy" +
		"")]
	public class AMT_EnvironmentDetectionInterfacePolicyType
	{
		/// <summary>
		/// Active and Enabled each have their own Specified flag, so either one can be sent or
		/// omitted independently of the other.
		/// </summary>
		public bool Active;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ActiveSpecified;


		/// <summary>
		/// The two endpoint references are the CimKey fields, so this association carries no
		/// InstanceID of its own.
		/// </summary>
		[CimKey()]
		public EndpointReferenceType Antecedent;

		[CimKey()]
		public EndpointReferenceType Dependent;

		public bool Enabled;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnabledSpecified;

		/// <summary>
		/// As with the other classes, a new instance has both flags false and both references null,
		/// so it serializes to an empty root element.
		/// </summary>
		public AMT_EnvironmentDetectionInterfacePolicyType()
		{
		}
	}
}
