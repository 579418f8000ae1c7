/*
 * Maps the AMT_SystemPowerScheme element for XmlSerializer, along with the input and output bodies
 * of a SetPowerScheme call.
 */
namespace MOF_CLASSES
{
	using System.Xml.Serialization;


	/// <summary>
	/// Caption and Description are written only when their Specified flags are true. ElementName
	/// has no flag, so it is written whenever it is non-null. SchemeGUID is carried as base64 text.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemPowerScheme")]
	[System.Xml.Serialization.XmlRootAttribute("AMT_SystemPowerScheme", Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemPowerScheme", IsNullable = false)]
	public class AMT_SystemPowerSchemeType
	{
		/// <remarks/>
		public string Caption;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool CaptionSpecified;

		/// <remarks/>
		public string Description;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool DescriptionSpecified;

		/// <remarks/>
		public string ElementName;


		/// <remarks/>
		[CimKey]
		public string InstanceID;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SchemeGUID", DataType = "base64Binary")]
		[CimKey]
		public byte[] SchemeGUID;

		/// <summary>
		/// The input body has no fields, so it serializes as an empty element in the class
		/// namespace. AnonymousType keeps it from being a named schema type. The output body
		/// returns a single uint ReturnValue.
		/// </summary>
		[System.SerializableAttribute()]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemPowerScheme", IsNullable = false)]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class SetPowerScheme_INPUT
		{
		}

		/// <remarks/>
		[System.SerializableAttribute()]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemPowerScheme", IsNullable = false)]
		public class SetPowerScheme_OUTPUT
		{
			/// <remarks/>
			public uint ReturnValue;

		}
	}

}
