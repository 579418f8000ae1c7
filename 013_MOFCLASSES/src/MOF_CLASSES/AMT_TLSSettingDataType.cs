/*
 * Maps a TLS setting instance onto XML for XmlSerializer. InstanceID is its CimKeyAttribute field,
 * Enabled is always written, and MutualAuthentication is written only when its Specified flag is
 * true.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_TLSSettingData: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_TLSSettingData")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_TLSSettingData", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_TLSSettingData", IsNullable = false)]
    public class AMT_TLSSettingDataType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        public bool Enabled;

        public bool MutualAuthentication;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MutualAuthenticationSpecified;

        /// <summary>
        /// Each name becomes its own TrustedCN element, so three names give three siblings. A null
        /// or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TrustedCN")]
        public string[] TrustedCN;
    }
}
