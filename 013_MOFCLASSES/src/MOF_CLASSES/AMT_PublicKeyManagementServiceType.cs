/*
 * Describes, for XmlSerializer, a CIM class keyed by Name and the request and response bodies of
 * three of its methods. Each request carries one byte array as base64 text, and each response
 * returns a reference to the created item along with ReturnValue. Each body is written as its own
 * root element in the class namespace.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_PublicKeyManagementService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_PublicKeyManagementService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
    public class AMT_PublicKeyManagementServiceType
    {
        [CimKeyAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddCertificate_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddCertificate_INPUT
        {
            /// <summary>
            /// Sent as base64 text of the bytes, so {1, 2, 3} becomes AQID; a null array leaves the
            /// element out.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] CertificateBlob;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddCertificate_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddCertificate_OUTPUT
        {
            /// <summary>
            /// Read as a nested EndpointReferenceType element rather than a plain value; it stays
            /// null if the reply has no such element, so check it before use.
            /// </summary>
            public EndpointReferenceType CreatedCertificate;

            /// <summary>
            /// Has no Specified flag, so a reply without ReturnValue leaves it at 0,
            /// indistinguishable from a sent 0.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddKey_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddKey_INPUT
        {
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] KeyBlob;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddKey_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddKey_OUTPUT
        {
            /// <summary>
            /// Like CreatedCertificate above, this is null when the reply carries no CreatedKey
            /// element.
            /// </summary>
            public EndpointReferenceType CreatedKey;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddTrustedRootCertificate_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddTrustedRootCertificate_INPUT
        {
            /// <summary>
            /// Uses the same base64 encoding as AddCertificate_INPUT.CertificateBlob.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] CertificateBlob;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddTrustedRootCertificate_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyManagementService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddTrustedRootCertificate_OUTPUT
        {
            public EndpointReferenceType CreatedCertificate;

            public uint ReturnValue;
        }
    }
}
