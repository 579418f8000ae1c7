/*
 * Maps the CIM_PolicySetAppliesToElement XML element to two CimKey endpoint references,
 * ManagedElement and PolicySet. Neither has a Specified flag, so XmlSerializer writes each one
 * whenever it is non-null.
 */
namespace MOF_CLASSES
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PolicySetAppliesToElement")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PolicySetAppliesToElement", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PolicySetAppliesToElement", IsNullable=false)]
    public class CIM_PolicySetAppliesToElementType {
        
        [CimKey]
        public EndpointReferenceType ManagedElement;
        
        [CimKey]
        public EndpointReferenceType PolicySet;
    }
}
