// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class EventFilterType {
        /// <summary>
        /// XmlSerializer writes each public field of these classes as a child element named after
        /// the field, in declaration order, so reordering or renaming fields changes the XML that
        /// is sent and expected.
        /// </summary>
        public byte FilterConfiguration;

        public byte FilterAction;

        public byte AlertSubscriptionPolicyID;

        public byte DeviceAddress;

        public byte EventSensorType;

        public byte EventType;

        public byte EventOffset;

        public byte EventSourceType;

        public byte EventSeverity;

        public byte SensorNumber;

        public byte Entity;

        public byte EntityInstance;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class AlertSubscriptionType {
        public byte AlertSubscriptionPolicyID;

        public uint DestinationAddress;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class AlertSubscriptionGeneralType {
        public byte PolicyID;

        /// <summary>
        /// XmlSerializer picks the element name from the runtime type: an AlertSubscriptionSNMPType
        /// instance goes out as SNMP and an AlertSubscriptionSoapType instance as SOAP. A null Item
        /// writes no element, and an object of any other type makes serialization throw. On read,
        /// the element name decides which of the two types is created.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SNMP", typeof(AlertSubscriptionSNMPType))]
        [System.Xml.Serialization.XmlElementAttribute("SOAP", typeof(AlertSubscriptionSoapType))]
        public object Item;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class AlertSubscriptionSNMPType {
        public NodeAddressType Address;

        public string CommunityString;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class AlertSubscriptionSoapType {
        public NodeAddressType Address;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class NodeAddressType {
        /// <summary>
        /// The three choices are all strings, so the type cannot tell them apart; the serializer
        /// uses ItemElementName to choose the element name. Set it together with Item, or the
        /// default HostName is used.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("HostName", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("IPv4Address", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("IPv6Address", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;

        /// <summary>
        /// XmlIgnore keeps this field off the wire; the serializer fills it on read from the
        /// element it found.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public EventItemChoiceType ItemElementName;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public enum EventItemChoiceType {
        /// <summary>
        /// The member names must match the element names exactly, because the serializer maps each
        /// value to the element of the same name. HostName is value 0, the default of a new
        /// NodeAddressType.
        /// </summary>
        HostName,

        IPv4Address,

        IPv6Address,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class EventLogRecordType {
        public uint TimeStamp;

        public byte DeviceAddress;

        public byte EventSensorType;

        public byte EventType;

        public byte EventOffset;

        public byte EventSourceType;

        public byte EventSeverity;

        public byte SensorNumber;

        public byte Entity;

        public byte EntityInstance;

        /// <summary>
        /// The bytes travel as base64 text inside one element, and a null array leaves the element
        /// out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] EventData;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EventManager/2004/01")]
    public class SensorAttributesType {
        /// <summary>
        /// A bool is written as the XML Schema text true or false.
        /// </summary>
        public bool IsLegacySensor;

        public byte Zone;

        public byte EventLogEntryType;

        public byte SensorType;

        public byte EventReadingType;

        public byte EntityId;

        public byte EntityInstance;
    }
}
