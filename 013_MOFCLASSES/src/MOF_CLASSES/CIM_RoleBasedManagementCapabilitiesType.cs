/*
 * XML data shape for role-based management capabilities, keyed by InstanceID, listing supported
 * activities, qualifiers, qualifier formats and methods as repeated unwrapped elements, plus
 * whether privileges may be shared.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{

    [Serializable()]
    [XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedManagementCapabilities")]
    [XmlRoot("CIM_RoleBasedManagementCapabilities", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedManagementCapabilities", IsNullable = false)]
    public class CIM_RoleBasedManagementCapabilitiesType
    {
        [XmlElement("ActivitiesSupported")]
        public UInt16[] ActivitiesSupported;

        [XmlElement("ActivityQualifiersSupported")]
        public string[] ActivityQualifiersSupported;

        public string Caption;

        [XmlIgnore]
        public bool CaptionSpecified;

        public string Description;

        [XmlIgnore]
        public bool DescriptionSpecified;

        /// <summary>
        /// ElementName has no Specified flag, so it is written whenever it is non-null.
        /// </summary>
        public string ElementName;

        [CimKey]
        public string InstanceID;

        [XmlElement("QualifierFormatsSupported")]
        public UInt16[] QualifierFormatsSupported;

        /// <summary>
        /// Left out of the XML unless SharedPrivilegeSupportedSpecified is true, whatever its
        /// value.
        /// </summary>
        public bool SharedPrivilegeSupported;

        [XmlIgnore]
        public bool SharedPrivilegeSupportedSpecified;

        [XmlElement("SupportedMethods")]
        public UInt16[] SupportedMethods;
    }
}
