/*
 * Carries the user-initiated connection service and its RequestStateChange method through
 * XmlSerializer. The outer class is one instance, and its Name key becomes a selector when a
 * reference to it is built. The two nested classes are the method's request and response bodies,
 * serialized as RequestStateChange_INPUT and RequestStateChange_OUTPUT in the class's own
 * namespace.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_UserInitiatedConnectionService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_UserInitiatedConnectionService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_UserInitiatedConnectionService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_UserInitiatedConnectionService", IsNullable = false)]
    public class AMT_UserInitiatedConnectionServiceType
    {
        [CimKeyAttribute()]
        public string Name;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RequestStateChange_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_UserInitiatedConnectionService", IsNullable = false)]
        [SerializableAttribute()]
        public class RequestStateChange_INPUT
        {
            public ushort RequestedState;

            /// <summary>
            /// XmlSerializer writes RequestedState only while this flag is true, so a caller must
            /// set it along with the value or the request goes out with no state at all.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RequestedStateSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RequestStateChange_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_UserInitiatedConnectionService", IsNullable = false)]
        [SerializableAttribute()]
        public class RequestStateChange_OUTPUT
        {
            /// <summary>
            /// Callers cast this uint to AmtCallStatus, where 0 is success.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
