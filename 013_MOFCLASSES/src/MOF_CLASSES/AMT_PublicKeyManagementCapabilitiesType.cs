/*
 * Describes, for XmlSerializer, a CIM instance keyed by InstanceID that holds size and count
 * limits as uints; each is always written, and a missing one reads as 0.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_PublicKeyManagementCapabilities: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementCapabilities")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_PublicKeyManagementCapabilities", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementCapabilities", IsNullable = false)]
    public class AMT_PublicKeyManagementCapabilitiesType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        public uint CertChainMaxSize;

        public uint CommonNameMaxCount;

        public uint CommonNameMaxSize;

        public uint MaximumCRLSize;

        public uint RootCertMaxCount;

        public uint RootCertMaxSize;

        /// <summary>
        /// Written as one SupportedKeyLengths element per item with no wrapper, so {1024, 2048}
        /// appears as two sibling elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SupportedKeyLengths")]
        public uint[] SupportedKeyLengths;
    }
}
