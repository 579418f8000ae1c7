/*
 * Maps a CIM_SystemDevice XML element to two endpoint-reference key fields with no Specified
 * flags, so each is written whenever it is non-null.
 */
namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SystemDevice")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_SystemDevice", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SystemDevice", IsNullable=false)]
    [Serializable]
    public class CIM_SystemDeviceType {

        [CimKey()]
        public EndpointReferenceType GroupComponent;

        [CimKey()]
        public EndpointReferenceType PartComponent;
    }
}
