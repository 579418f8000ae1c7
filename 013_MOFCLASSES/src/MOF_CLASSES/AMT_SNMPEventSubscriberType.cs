/*
 * Holds one SNMP event-subscriber instance for XmlSerializer under the AMT_SNMPEventSubscriber
 * root. Most fields come in value and Specified pairs: the XmlIgnore'd flag decides whether the
 * element is written and, on read, records whether it was present. AccessInfo, PolicyID, the
 * CimKey-tagged strings and the arrays have no flag. Strings and arrays are left out when null,
 * while the byte PolicyID is always written.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SNMPEventSubscriber")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_SNMPEventSubscriber", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SNMPEventS" +
        "ubscriber", IsNullable = false)]
    public class AMT_SNMPEventSubscriberType
    {
        /// <summary>
        /// Has no Specified flag, so a null AccessInfo is omitted and any non-null value, even an
        /// empty one, is written.
        /// </summary>
        public string AccessInfo;

        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        ///This is the community string that should be used when sending a response to a query.  This is only used if Security Policy is password only.
        ///</summary>
        public string CommunityString;

        /// <summary>
        /// CommunityString goes out only when this flag is true, so setting the string alone is not
        /// enough.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunityStringSpecified;

        [CimKey]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        /// <summary>
        /// InfoFormat and OtherInfoFormatDescription are independent fields, and nothing in this
        /// class ties one to the other.
        /// </summary>
        public ushort InfoFormat;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InfoFormatSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        [CimKey]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OperatingStatusSpecified;

        /// <summary>
        /// Written as one OperationalStatus element per array item.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherEnabledStateSpecified;

        public string OtherInfoFormatDescription;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherInfoFormatDescriptionSpecified;

        public string OtherProtocolDescription;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherProtocolDescriptionSpecified;

        /// <summary>
        /// A byte with no Specified flag, so it is always serialized and an unset PolicyID is sent
        /// as 0. Text above 255 fails to deserialize.
        /// </summary>
        public byte PolicyID;

        /// <summary>
        ///This is the port or path to the consumer.
        ///</summary>
        public string PortInfo;

        /// <summary>
        /// Gates PortInfo on write, and after a read it tells whether the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool PortInfoSpecified;

        /// <summary>
        ///This is the destination protocol that will be used to send the event.
        ///</summary>
        public ushort PortProtocol;

        /// <summary>
        /// Gates PortProtocol the same way: with the flag false the ushort value is dropped. For
        /// example, PortProtocol = 5 with PortProtocolSpecified false writes no PortProtocol
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool PortProtocolSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RequestedStateSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
