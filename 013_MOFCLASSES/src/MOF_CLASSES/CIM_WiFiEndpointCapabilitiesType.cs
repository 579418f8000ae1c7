/*
 * Holds one CIM_WiFiEndpointCapabilities instance for XmlSerializer, listing supported
 * authentication, encryption and requested-state values as arrays. Optional values are written
 * only when their Specified flag is true.
 */
namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiEndpointCapabilities")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_WiFiEndpointCapabilities", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiEndpointCapabilities", IsNullable=false)]
    [Serializable]
    public class CIM_WiFiEndpointCapabilitiesType {

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        /// <summary>
        /// Unlike the fields around it, ElementName has no Specified flag, so it is written
        /// whenever it is non-null.
        /// </summary>
        public string ElementName;

        public bool ElementNameEditSupported;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameEditSupportedSpecified;

        public string ElementNameMask;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameMaskSpecified;

        /// <summary>
        /// InstanceID has no Specified flag, so it is written whenever it is non-null.
        /// </summary>
        [CimKey()]
        public string InstanceID;

        public ushort MaxElementNameLen;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxElementNameLenSpecified;

        /// <summary>
        /// Each of these arrays is written as repeated elements with the given name and no wrapper
        /// element. A null array writes nothing, and on read every matching element is collected
        /// into the array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OtherSupportedAuthenticationMethods")]
        public string[] OtherSupportedAuthenticationMethods;

        [System.Xml.Serialization.XmlElementAttribute("OtherSupportedEncryptionMethods")]
        public string[] OtherSupportedEncryptionMethods;

        [System.Xml.Serialization.XmlElementAttribute("RequestedStatesSupported")]
        public ushort[] RequestedStatesSupported;

        [System.Xml.Serialization.XmlElementAttribute("SupportedAuthenticationMethods")]
        public ushort[] SupportedAuthenticationMethods;

        [System.Xml.Serialization.XmlElementAttribute("SupportedEncryptionMethods")]
        public ushort[] SupportedEncryptionMethods;
    }
}
