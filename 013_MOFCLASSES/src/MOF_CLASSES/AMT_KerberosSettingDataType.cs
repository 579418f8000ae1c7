/*
 * Describes, for XmlSerializer, a CIM instance keyed by InstanceID with its settings; it has no
 * method bodies, and no field has a Specified flag.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_KerberosSettingData: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_KerberosSettingData")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_KerberosSettingData", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_KerberosSettingData", IsNullable = false)]
    public class AMT_KerberosSettingDataType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        public uint KeyVersion;

        /// <summary>
        /// Written as base64 text of the raw bytes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] MasterKey;

        public uint MaximumClockTolerance;

        public string RealmName;

        /// <summary>
        /// Written as one ServicePrincipalName element per item, with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ServicePrincipalName")]
        public string[] ServicePrincipalName;
    }
}
