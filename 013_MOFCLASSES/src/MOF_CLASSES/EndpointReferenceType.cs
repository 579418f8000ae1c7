using System;
using System.Xml;

namespace MOF_CLASSES
{
    /// <summary>
    /// WS-Addressing endpoint reference, as a CIM reference field is carried in WS-Management:
    /// the Address of the service and, in ReferenceParameters, the wsman:ResourceURI and the
    /// wsman:SelectorSet of the referenced instance.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    [System.Xml.Serialization.XmlRoot("EndpointReference", Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing", IsNullable = false)]
    public class EndpointReferenceType
    {
        public AttributedURI Address;
        public ReferenceParametersType ReferenceParameters;
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    public class AttributedURI
    {
        [System.Xml.Serialization.XmlText(DataType = "anyURI")]
        public string Value;
    }

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.xmlsoap.org/ws/2004/08/addressing")]
    public class ReferenceParametersType
    {
        [System.Xml.Serialization.XmlAnyElement()]
        public XmlElement[] Any;
    }
}
