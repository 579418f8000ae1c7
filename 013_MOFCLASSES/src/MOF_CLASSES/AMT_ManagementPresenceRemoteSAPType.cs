/*
 * Maps an AMT_ManagementPresenceRemoteSAP instance to and from XML through XmlSerializer, with one
 * public field per element. Most fields come paired with an XmlIgnore'd ...Specified flag. When
 * writing, the value is emitted only if its flag is true. When reading, the serializer sets the
 * flag when the element is present. The four CimKey fields, Port and the two arrays have no flag.
 */
using System;

namespace MOF_CLASSES
{
    [System.Serializable]
    [System.Xml.Serialization.XmlRoot("AMT_ManagementPresenceRemoteSAP", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ManagementPresenceRemoteSAP", IsNullable = false)]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ManagementPresenceRemoteSAP")]

    public class AMT_ManagementPresenceRemoteSAPType
    {
        /// <summary>
        /// Setting AccessInfo alone is not enough to send it: AccessInfoSpecified must also be
        /// true, or the element is left out even when the string is non-null.
        /// </summary>
        public string AccessInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessInfoSpecified;

        public string CN;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CNSpecified;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        /// <summary>
        /// A ushort defaults to 0, so after reading, only CommunicationStatusSpecified tells a
        /// missing element apart from a real 0.
        /// </summary>
        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// Has no Specified flag, so it is written whenever it is non-null; a null string produces
        /// no element.
        /// </summary>
        [CimKey]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        public ushort InfoFormat;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InfoFormatSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        [CimKey]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        /// <summary>
        /// Each entry is written as its own repeated OperationalStatus element, with no wrapping
        /// element; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        public string OtherInfoFormatDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherInfoFormatDescriptionSpecified;

        /// <summary>
        /// Has no Specified flag, so it is always written, even when 0, and a missing element
        /// leaves it at 0 after reading.
        /// </summary>
        public ushort Port;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        /// <summary>
        /// Repeated StatusDescriptions elements, like OperationalStatus, are collected into this
        /// array on reading.
        /// </summary>
        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
