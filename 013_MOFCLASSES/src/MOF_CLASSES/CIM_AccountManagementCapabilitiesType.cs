/*
 * XML data shape for an account management capabilities instance, keyed by InstanceID alone,
 * describing element-name editing limits, supported operations and requested states, and password
 * encryption algorithms and salt. Every scalar other than the key and ElementName carries an
 * ignored Specified flag that decides whether it is serialized.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementCapabilities")]
    [XmlRoot("CIM_AccountManagementCapabilities", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AccountManagementCapabilities", IsNullable = false)]
    public class CIM_AccountManagementCapabilitiesType
    {
        public string Caption;

        [XmlIgnore]
        public bool CaptionSpecified;

        public string Description;

        [XmlIgnore]
        public bool DescriptionSpecified;

        public string ElementName;

        /// <summary>
        /// Unless ElementNameEditSupportedSpecified is true, this flag is left out of the XML
        /// whether it is true or false.
        /// </summary>
        public bool ElementNameEditSupported;

        [XmlIgnore]
        public bool ElementNameEditSupportedSpecified;

        public string ElementNameMask;

        [XmlIgnore]
        public bool ElementNameMaskSpecified;

        [CimKey]
        public string InstanceID;

        public UInt16 MaxElementNameLen;

        [XmlIgnore]
        public bool MaxElementNameLenSpecified;

        /// <summary>
        /// Each number becomes its own repeated OperationsSupported element with no wrapping
        /// element, and a null array writes nothing.
        /// </summary>
        [XmlElement("OperationsSupported")]
        public UInt16[] OperationsSupported;

        [XmlElement("OtherSupportedUserPasswordEncryptionAlgorithms")]
        public string[] OtherSupportedUserPasswordEncryptionAlgorithms;

        [XmlElement("RequestedStatesSupported")]
        public UInt16[] RequestedStatesSupported;

        [XmlElement("SupportedUserPasswordEncryptionAlgorithms")]
        public UInt16[] SupportedUserPasswordEncryptionAlgorithms;

        public string UserPasswordEncryptionSalt;

        [XmlIgnore]
        public bool UserPasswordEncryptionSaltSpecified;
    }
}
