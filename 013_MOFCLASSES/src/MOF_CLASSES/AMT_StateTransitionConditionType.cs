/*
 * Data shape, carried as XML in the AMT_StateTransitionCondition namespace, for a policy condition
 * holding an old and a new state value alongside naming and key properties. Six string fields
 * tagged as CIM keys identify an instance, and the optional scalars are each paired with an
 * ignored Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{
    [Serializable()]
    [XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_StateTransitionCondition")]
    [XmlRoot("AMT_StateTransitionCondition", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_StateTransitionCondition", IsNullable = false)]
    public class AMT_StateTransitionConditionType
    {
        public string Caption;

        [XmlIgnore]
        public bool CaptionSpecified;

        public string CommonName;

        [XmlIgnore]
        public bool CommonNameSpecified;

        [CimKey]
        public string CreationClassName;

        public string Description;

        [XmlIgnore]
        public bool DescriptionSpecified;

        public string ElementName;

        [XmlIgnore]
        public bool ElementNameSpecified;

        /// <summary>
        /// XmlSerializer writes NewState only when NewStateSpecified is true, so a state of zero
        /// must be flagged to be sent; on read the flag is set when the element is present.
        /// </summary>
        public UInt16 NewState;

        [XmlIgnore]
        public bool NewStateSpecified;

        public UInt16 OldState;

        [XmlIgnore]
        public bool OldStateSpecified;

        [CimKey]
        public string PolicyConditionName;

        [XmlElement("PolicyKeywords")]
        public string[] PolicyKeywords;

        [CimKey]
        public string PolicyRuleCreationClassName;

        [CimKey]
        public string PolicyRuleName;

        public string StateSpace;

        [XmlIgnore]
        public bool StateSpaceSpecified;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;
    }
}
