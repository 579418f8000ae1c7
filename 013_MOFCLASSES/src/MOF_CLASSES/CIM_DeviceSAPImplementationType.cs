/*
 * Maps the CIM_DeviceSAPImplementation XML element to two CimKey endpoint references, Antecedent
 * and Dependent. Neither has a Specified flag, so XmlSerializer writes each one whenever it is
 * non-null.
 */
namespace MOF_CLASSES
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_DeviceSAPImplementation")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_DeviceSAPImplementation", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_DeviceSAPImplementation", IsNullable=false)]
    public class CIM_DeviceSAPImplementationType {
        
        [CimKey]
        public EndpointReferenceType Antecedent;
        
        [CimKey]
        public EndpointReferenceType Dependent;
    }
}
