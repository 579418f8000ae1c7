namespace MOF_CLASSES
{
	using System.Xml.Serialization;


	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=@"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessPolicyRule")]
	[System.Xml.Serialization.XmlRootAttribute("AMT_RemoteAccessPolicyRule", Namespace=@"http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessPolicyRule", IsNullable=false)]
	public class AMT_RemoteAccessPolicyRuleType {
    
		/// <remarks/>
		public string Caption;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CaptionSpecified;

		/// <remarks/>
		public string CommonName;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CommonNameSpecified;

		/// <remarks/>
		public ushort ConditionListType;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ConditionListTypeSpecified;

		/// <remarks/>
		[CimKey]
		public string CreationClassName;

		/// <remarks/>
		public string Description;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescriptionSpecified;

		/// <remarks/>
		public string ElementName;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ElementNameSpecified;

		/// <remarks/>
		public ushort Enabled;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EnabledSpecified;

		/// <remarks/>
		public ushort ExecutionStrategy;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExecutionStrategySpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ExtendedData", DataType="base64Binary")]
		public byte[] ExtendedData;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExtendedDataSpecified;

		/// <remarks/>
		public bool Mandatory;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MandatorySpecified;

		/// <remarks/>
		public ushort PolicyDecisionStrategy;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PolicyDecisionStrategySpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("PolicyKeywords")]
		public string[] PolicyKeywords;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("PolicyRoles")]
		public string[] PolicyRoles;

		/// <remarks/>
		[CimKey]
		public string PolicyRuleName;

		/// <remarks/>
		public ushort Priority;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool PrioritySpecified;

		/// <remarks/>
		public string RuleUsage;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RuleUsageSpecified;

		/// <remarks/>
		public ushort SequencedActions;

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SequencedActionsSpecified;

		/// <remarks/>
		[CimKey]
		public string SystemCreationClassName;

		/// <remarks/>
		[CimKey]
		public string SystemName;

		/// <remarks/>
		public ushort Trigger;

		/// <remarks/>
		public uint TunnelLifeTime;
	}
}
