/*
 * Holds one general-settings record for XmlSerializer. Each public field becomes a child element
 * of the AMT_GeneralSettings root, in the namespace set by the attributes. Each optional field has
 * an XmlIgnore bool named after it plus Specified, which decides whether the field is written and
 * is set true when the field is read.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_GeneralSettings")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_GeneralSettings", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_GeneralSetti" +
        "ngs", IsNullable = false)]
    public class AMT_GeneralSettingsType
    {
        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public string DigestRealm;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DigestRealmSpecified;

        public string DomainName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DomainNameSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public string HostName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HostNameSpecified;

        /// <summary>
        /// Reading XML without this element leaves the value 0 and IdleWakeTimeoutSpecified false,
        /// so a caller can tell an absent value from a real 0.
        /// </summary>
        public uint IdleWakeTimeout;

        [System.Xml.Serialization.XmlIgnore()]
        public bool IdleWakeTimeoutSpecified;

        /// <summary>
        /// Tagged CimKey and has no Specified partner, so a null value is simply left out of the
        /// output.
        /// </summary>
        [CimKey]
        public string InstanceID;

        public bool NetworkInterfaceEnabled;

        [System.Xml.Serialization.XmlIgnore()]
        public bool NetworkInterfaceEnabledSpecified;

        public bool PingResponseEnabled;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PingResponseEnabledSpecified;

        public bool WsmanOnlyMode;

        [System.Xml.Serialization.XmlIgnore()]
        public bool WsmanOnlyModeSpecified;
    }
}
