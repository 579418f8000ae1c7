namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// Association object whose two key references, taken together, identify one instance.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ServiceAvailableToElement")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ServiceAvailableToElement", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ServiceAvailableToElement", IsNullable=false)]
    [Serializable]
    public class CIM_ServiceAvailableToElementType {

        [CimKey()]
        public EndpointReferenceType ServiceProvided;

        [CimKey()]
        public EndpointReferenceType UserOfService;
    }
}
