/*
 * Describes, for XmlSerializer, one CIM class and the request and response bodies of three of its
 * methods. The outer type holds the instance key, and each nested _INPUT or _OUTPUT type is
 * written as its own root element in the class's namespace. No field has a Specified flag, so
 * every numeric field is always written, and a numeric element missing from a reply reads as 0.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_AgentPresenceWatchdog: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_AgentPresenceWatchdog", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
    public class AMT_AgentPresenceWatchdogType
    {
        [CimKeyAttribute()]
        public string DeviceID;

        /// <summary>
        /// AnonymousType keeps the nested type from being named as a schema type of its own; the
        /// XmlRoot name alone identifies the element.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AssertPresence_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class AssertPresence_INPUT
        {
            public uint SequenceNumber;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AssertPresence_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class AssertPresence_OUTPUT
        {
            /// <summary>
            /// A reply without a ReturnValue element leaves this at 0, the same as a reply that
            /// sent 0.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AssertShutdown_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class AssertShutdown_INPUT
        {
            public uint SequenceNumber;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AssertShutdown_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class AssertShutdown_OUTPUT
        {
            public uint ReturnValue;
        }

        /// <summary>
        /// Has no fields, so it serializes to an empty RegisterAgent_INPUT element.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RegisterAgent_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class RegisterAgent_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RegisterAgent_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AgentPresenceWatchdog", IsNullable = false)]
        [SerializableAttribute()]
        public class RegisterAgent_OUTPUT
        {
            public uint SessionSequenceNumber;

            /// <summary>
            /// A ushort, so it holds 0 to 65535; a larger number in a reply makes deserialization
            /// fail.
            /// </summary>
            public ushort TimeoutInterval;

            public uint ReturnValue;
        }
    }
}
