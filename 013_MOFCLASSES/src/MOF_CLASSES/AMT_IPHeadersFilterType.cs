/*
 * Data classes that XmlSerializer maps to and from the AMT_IPHeadersFilter XML element in its own
 * namespace, holding one IP header filter as plain public fields. For value fields that have a
 * companion bool marked XmlIgnore, XmlSerializer writes the field only while that bool is true,
 * and sets the bool when it reads the element. Fields with no companion, such as
 * ActionEventOnMatch, FilterDirection and FilterProfile, are always written, as 0 or false if
 * never assigned.
 */
namespace MOF_CLASSES
{
	using System.Xml.Serialization;


	/// <summary>
	/// Each byte[][] field marked hexBinary turns into repeated sibling elements with no wrapper,
	/// one per inner array, written as hex text. For example, two source addresses give two
	/// HdrSrcAddress elements. A null array writes nothing and a missing element reads back as
	/// null. The OperationalStatus, StatusDescriptions, TCPFlagsOn and TCPFlagsOff arrays repeat
	/// their element in the same way. Callers that set a port, IP version or protocol ID must also
	/// set its Specified flag, or XmlSerializer leaves that value out of the XML.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_IPHeadersFilter")]
	[System.Xml.Serialization.XmlRootAttribute("AMT_IPHeadersFilter", Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_IPHeadersFilter", IsNullable = false)]
	public class AMT_IPHeadersFilterType {
		/// <remarks/>
		public bool ActionEventOnMatch;

		/// <remarks/>
		public string Caption;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool CaptionSpecified;

		/// <remarks/>
		[CimKey]
		public string CreationClassName;

		/// <remarks/>
		public string Description;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool DescriptionSpecified;

		/// <remarks/>
		public string ElementName;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool ElementNameSpecified;

		/// <remarks/>
		public ushort FilterDirection;

		/// <remarks/>
		public ushort FilterProfile;

		/// <remarks/>
		public uint FilterProfileData;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool FilterProfileDataSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrDSCP")]
		public byte[] HdrDSCP;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrDestAddress", DataType = "hexBinary")]
		public byte[][] HdrDestAddress;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrDestAddressEndOfRange", DataType = "hexBinary")]
		public byte[][] HdrDestAddressEndOfRange;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrDestMask", DataType = "hexBinary")]
		public byte[][] HdrDestMask;

		/// <remarks/>
		public ushort HdrDestPortEnd;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrDestPortEndSpecified;

		/// <remarks/>
		public ushort HdrDestPortStart;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrDestPortStartSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrFlowLabel", DataType = "hexBinary")]
		public byte[][] HdrFlowLabel;

		/// <remarks/>
		public byte HdrIPVersion;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrIPVersionSpecified;

		/// <remarks/>
		public byte HdrProtocolID;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrProtocolIDSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrSrcAddress", DataType = "hexBinary")]
		public byte[][] HdrSrcAddress;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrSrcAddressEndOfRange", DataType = "hexBinary")]
		public byte[][] HdrSrcAddressEndOfRange;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("HdrSrcMask", DataType = "hexBinary")]
		public byte[][] HdrSrcMask;

		/// <remarks/>
		public ushort HdrSrcPortEnd;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrSrcPortEndSpecified;

		/// <remarks/>
		public ushort HdrSrcPortStart;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HdrSrcPortStartSpecified;

		/// <remarks/>
		public ushort HealthState;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool HealthStateSpecified;

		/// <remarks/>
		public string InstallDate;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool InstallDateSpecified;

		/// <remarks/>
		[CimKey]
		public uint InstanceID;

		/// <remarks/>
		public bool IsNegated;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsNegatedSpecified;

		/// <remarks/>
		[CimKey]
		public string Name;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
		public ushort[] OperationalStatus;

		/// <remarks/>
		public string Status;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool StatusSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
		public string[] StatusDescriptions;

		/// <remarks/>
		[CimKey]
		public string SystemCreationClassName;

		/// <remarks/>
		[CimKey]
		public string SystemName;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("TCPFlagsOff")]
		public ushort[] TCPFlagsOff;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("TCPFlagsOn")]
		public ushort[] TCPFlagsOn;
	}

}
