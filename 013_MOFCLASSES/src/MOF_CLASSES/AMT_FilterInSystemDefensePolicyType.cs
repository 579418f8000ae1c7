/*
 * XML-serializable association that pairs two endpoint references, Antecedent and Dependent, both
 * tagged as CIM keys; the type holds only these two fields and has no behaviour.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{
    [Serializable()]
    [XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_FilterInSystemDefensePolicy")]
    [XmlRoot("AMT_FilterInSystemDefensePolicy", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_FilterInSystemDefensePolicy", IsNullable = false)]
    public class AMT_FilterInSystemDefensePolicyType
    {
        [CimKey]
        public EndpointReferenceType Antecedent;

        [CimKey]
        public EndpointReferenceType Dependent;
    }
}
