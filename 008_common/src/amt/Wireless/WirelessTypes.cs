// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace common.amt.Wireless {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public enum FeatureType {
        /// <summary>
        /// Enum member names cannot begin with a digit or contain dots, so each XmlEnum gives the
        /// text written and read on the wire, e.g. Item80211a travels as "802.11a".
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("802.11a")]
        Item80211a,

        [System.Xml.Serialization.XmlEnumAttribute("802.11b")]
        Item80211b,

        [System.Xml.Serialization.XmlEnumAttribute("802.11g")]
        Item80211g,

        [System.Xml.Serialization.XmlEnumAttribute("802.11n")]
        Item80211n,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class WirelessSettingsType {
        /// <summary>
        /// Being public fields, RadioOn and ActiveProfile serialize as child elements in
        /// declaration order.
        /// </summary>
        public bool RadioOn;

        public string ActiveProfile;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class ProfileSecuritySettingWPAType {
        /// <summary>
        /// DataEncryption holds either a DataEncryptionTKIPType or a DataEncryptionCCMPType, and
        /// its runtime type picks the element name, TKIP or CCMP; reading picks the type from that
        /// name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TKIP", typeof(DataEncryptionTKIPType))]
        [System.Xml.Serialization.XmlElementAttribute("CCMP", typeof(DataEncryptionCCMPType))]
        public object DataEncryption;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WirelessConfiguration/2006/01")]
    public class DataEncryptionTKIPType {
        /// <summary>
        /// Item's runtime type picks the element: a string becomes Passphrase, a byte array becomes
        /// RawKey written as base64, and an XProfileType becomes XProfile.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Passphrase", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("RawKey", typeof(byte[]), DataType="base64Binary")]
        [System.Xml.Serialization.XmlElementAttribute("XProfile", typeof(common.amt.Network.XProfileType))]
        public object Item;
    }
}
