/*
 * Holds one CIM_WiFiPortCapabilities instance for XmlSerializer. Scalar fields carry a bool
 * Specified flag that decides whether they are written. List-valued fields are arrays written as
 * repeated sibling elements, one per item, with nothing written for a null array. InstanceID,
 * marked CimKeyAttribute, and ElementName are the only scalars without a flag.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiPortCapabilities")]
    [System.Xml.Serialization.XmlRoot("CIM_WiFiPortCapabilities", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiPortCapabilities",IsNullable=false)]
    public partial class CIM_WiFiPortCapabilitiesType
    {
        public Boolean AutoSenseSpeedConfigurable;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoSenseSpeedConfigurableSpecified;
        public System.String Caption;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        public System.String Description;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        /// <summary>
        /// ElementName has no flag, so it is written whenever non-null, unlike the flagged
        /// ElementNameMask and MaxElementNameLen next to it.
        /// </summary>
        public System.String ElementName;
        public Boolean ElementNameEditSupported;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameEditSupportedSpecified;
        public System.String ElementNameMask;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameMaskSpecified;
        [CimKeyAttribute()]
        public System.String InstanceID;
        [System.Xml.Serialization.XmlElement("LinkTechnologiesSupported")]
        public System.UInt16[] LinkTechnologiesSupported;
        public System.UInt16 MaxElementNameLen;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxElementNameLenSpecified;
        public Boolean NetworkIDsConfigurable;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NetworkIDsConfigurableSpecified;
        public System.UInt16 NetworkIDsFormat;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NetworkIDsFormatSpecified;
        [System.Xml.Serialization.XmlElement("OtherSupportedPortTypes")]
        public System.String[] OtherSupportedPortTypes;
        /// <summary>
        /// PortSpeedsSupported and RequestedSpeedsSupported hold UInt64 values, one element per
        /// speed. An empty array and a null array both produce no elements.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PortSpeedsSupported")]
        public System.UInt64[] PortSpeedsSupported;
        [System.Xml.Serialization.XmlElement("RequestedSpeedsSupported")]
        public System.UInt64[] RequestedSpeedsSupported;
        [System.Xml.Serialization.XmlElement("RequestedStatesSupported")]
        public System.UInt16[] RequestedStatesSupported;
        public Boolean SpeedConfigurable;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedConfigurableSpecified;
        /// <summary>
        /// SupportedPortTypes holds numeric entries, while OtherSupportedPortTypes holds free-text
        /// ones. The two arrays are written independently.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SupportedPortTypes")]
        public System.UInt16[] SupportedPortTypes;
    }
}
