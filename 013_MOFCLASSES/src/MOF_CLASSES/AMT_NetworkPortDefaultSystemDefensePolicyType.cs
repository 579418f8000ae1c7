/*
 * XmlSerializer data class for the AMT_NetworkPortDefaultSystemDefensePolicy element, which pairs
 * two endpoint references.
 */
namespace MOF_CLASSES
{
	using System.Xml.Serialization;


	/// <summary>
	/// Active is written only when ActiveSpecified is true. Antecedent and Dependent have no flag,
	/// so they are written whenever they are non-null.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkPortDefaultSystemDefensePolicy")]
	[System.Xml.Serialization.XmlRootAttribute("AMT_NetworkPortDefaultSystemDefensePolicy", Namespace = @"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkPortDefaultSystemDefensePolicy", IsNullable = false)]
	public class AMT_NetworkPortDefaultSystemDefensePolicyType {
		/// <remarks/>
		public bool Active;
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnore]
		public bool ActiveSpecified;

		/// <remarks/>
		[CimKey]
		public EndpointReferenceType Antecedent;

		/// <remarks/>
		[CimKey]
		public EndpointReferenceType Dependent;
	}

}
