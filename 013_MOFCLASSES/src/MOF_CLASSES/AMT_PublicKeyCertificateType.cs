/*
 * Holds one AMT_PublicKeyCertificate instance for XmlSerializer, with each optional field gated by
 * a bool Specified flag that is never written as an element. InstanceID is the only field marked
 * CimKeyAttribute and the only one without a flag.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyCertificate")]
    [System.Xml.Serialization.XmlRoot("AMT_PublicKeyCertificate", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicKeyCertificate",IsNullable=false)]
    public partial class AMT_PublicKeyCertificateType
    {
        public System.String Caption;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        public System.String Description;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        public System.String ElementName;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;
        /// <summary>
        /// Expires and Issued are kept as strings, so no date parsing or checking happens here.
        /// </summary>
        public System.String Expires;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiresSpecified;
        [CimKeyAttribute()]
        public System.String InstanceID;
        public System.String Issued;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssuedSpecified;
        public System.String Issuer;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssuerSpecified;
        public System.String Subject;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubjectSpecified;
        public Boolean TrustedRootCertficate;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrustedRootCertficateSpecified;
        /// <summary>
        /// The certificate bytes are written as base64 text in a single X509Certificate element.
        /// They are left out unless X509CertificateSpecified is true, even when the array is
        /// non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("X509Certificate", DataType = "base64Binary")]
        public System.Byte[] X509Certificate;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool X509CertificateSpecified;
    }
}
