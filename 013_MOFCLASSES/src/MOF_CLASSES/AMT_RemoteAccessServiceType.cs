/*
 * Gives XmlSerializer the XML shape of the remote access service instance and of three nested
 * X_INPUT and X_OUTPUT pairs. Each of these classes has its own root element in the service
 * namespace, so any one of them can be written or read on its own. Optional members come with a
 * bool XSpecified companion: XmlSerializer checks it before writing X and sets it to true when it
 * reads X. The classes hold only public fields and no logic, so they share no state and need no
 * call order.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_RemoteAccessService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_RemoteAccessService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
    public class AMT_RemoteAccessServiceType
    {
        /// <summary>
        /// Name is the only field tagged CimKeyAttribute in this class. It has no Specified flag,
        /// so it is written whenever it is non-null.
        /// </summary>
        [CimKeyAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddMpServer_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddMpServer_INPUT
        {
            /// <summary>
            /// None of these four fields has a Specified flag. AccessInfo is left out only when it
            /// is null, while InfoFormat, Port and AuthMethod are always written, as 0 if never
            /// set, and each must lie between 0 and 65535.
            /// </summary>
            public string AccessInfo;

            public ushort InfoFormat;

            public ushort Port;

            public ushort AuthMethod;

            public EndpointReferenceType Certificate;

            /// <summary>
            /// While this flag is false, Certificate stays out of the XML even when the field holds
            /// a value.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool CertificateSpecified;

            /// <summary>
            /// Username, Password and CN are each written only when the value is non-null and its
            /// own Specified flag is true.
            /// </summary>
            public string Username;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool UsernameSpecified;

            public string Password;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PasswordSpecified;

            public string CN;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool CNSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddMpServer_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddMpServer_OUTPUT
        {
            public EndpointReferenceType MpServer;

            /// <summary>
            /// ReturnValue has no Specified flag, so a reply without it leaves 0 here, the same as
            /// an explicit 0.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddRemoteAccessPolicyRule_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddRemoteAccessPolicyRule_INPUT
        {
            public ushort Trigger;

            public uint TunnelLifeTime;

            /// <summary>
            /// XmlSerializer writes these bytes as base64 text, so 3 bytes become 4 characters and
            /// 16 bytes become 24.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] ExtendedData;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ExtendedDataSpecified;

            /// <summary>
            /// Each item becomes its own MpServer element with no wrapper, so two references give
            /// two sibling elements. A null or empty array writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("MpServer")]
            public EndpointReferenceType[] MpServer;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddRemoteAccessPolicyRule_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddRemoteAccessPolicyRule_OUTPUT
        {
            public EndpointReferenceType PolicyRule;

            public uint ReturnValue;
        }

        /// <summary>
        /// This class has no fields, so it serializes to an empty CloseRemoteAccessConnection_INPUT
        /// root element.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CloseRemoteAccessConnection_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class CloseRemoteAccessConnection_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CloseRemoteAccessConnection_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessService", IsNullable = false)]
        [SerializableAttribute()]
        public class CloseRemoteAccessConnection_OUTPUT
        {
            public uint ReturnValue;
        }
    }
}
