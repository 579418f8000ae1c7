/*
 * Defines plain data classes whose public fields XmlSerializer maps to and from XML elements in
 * two schema namespaces; none has methods, so every value is set and read directly. Attributes
 * decide the wire shape. Byte arrays travel as Base64 text, some arrays are flattened into
 * repeated sibling elements while others are wrapped, and an XmlIgnore bool ending in Specified
 * switches its partner field on or off. Types nest through fields: KeyPairType holds an
 * RSAKeyPairType, KerberosOptionsType holds KerberosSpnType entries, and UserAclEntryExType holds
 * one of two user entry types.
 */
namespace common.amt.Security {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// XmlSerializer writes the public fields as child elements in declaration order, qualified by
    /// the SecurityAdministration namespace. Username and Password are plain strings carried as
    /// element text.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class AdminAclEntryType {
        
        public string Username;
        
        public string Password;
    }
    
    /// <summary>
    /// This type and KeyPairType use the CertStore namespace rather than the SecurityAdministration
    /// one used by the rest of the file, so their elements are qualified differently.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/CertStore/2006/01")]
    public class RSAKeyPairType {
        
        /// <summary>
        /// base64Binary makes XmlSerializer write the bytes as Base64 text and read them back into
        /// a byte array; a null array leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DERKey;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/CertStore/2006/01")]
    public class KeyPairType {
        
        /// <summary>
        /// The field is named Item in C# but travels as an RSAKeyPair element, so the XML name and
        /// the field name differ.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RSAKeyPair")]
        public RSAKeyPairType Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class GlobalPowerPolicyType {
        
        public uint IdleWakeTimeout;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class EnvironmentDetectionType {
        
        [System.Xml.Serialization.XmlArrayItemAttribute("values", IsNullable=false)]
        public string[] LocalDomains;
        
        public uint ExternalCircuitBreakerPolicy;
        
        /// <summary>
        /// Under XmlSerializer's Specified convention, ExternalCircuitBreakerPolicy is written only
        /// while this is true, and the flag is set true when the element is read. Leaving it false
        /// drops the policy from the XML even when the value is non-zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExternalCircuitBreakerPolicySpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class ProvisioningAuditRecordType {
        
        public byte ProvisioningTLSMode;
        
        public bool SecureDNS;
        
        public bool HostInitiated;
        
        public string ProvServerFQDN;
        
        public byte SelectedHashType;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] SelectedHashData;
        
        /// <summary>
        /// Each inner byte array becomes its own CaCertSerials element with Base64 text and no
        /// wrapper, so two serials produce two sibling CaCertSerials elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CaCertSerials", DataType="base64Binary")]
        public byte[][] CaCertSerials;
        
        public bool AdditionalCaSerialNums;
        
        /// <summary>
        /// Controls whether AdditionalCaSerialNums is written, following the same Specified
        /// convention as ExternalCircuitBreakerPolicySpecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdditionalCaSerialNumsSpecified;
        
        public bool IsOemDefault;
        
        public bool IsTimeValid;

        public uint ProvServerIP;

        public uint TlsStartTime;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class CertHashEntryType {
        
        public bool Default;
        
        public bool Active;
        
        public byte HashType;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Hash;
        
        public string FriendlyName;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class PkiCapsType {
        
        public uint CrlStoreSize;
        
        public uint RootCertMaxSize;
        
        public uint RootCertMaxInstances;
        
        public uint FqdnSuffixMaxEntries;
        
        public uint FqdnSuffixMaxEntryLength;
        
        public uint CertChainMaxSize;
        
        /// <summary>
        /// With XmlElement and no array wrapper, each key length becomes a separate
        /// SupportedKeyLengths element directly under the parent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SupportedKeyLengths")]
        public uint[] SupportedKeyLengths;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class CrlType {
        
        public string CrlUrl;
        
        [System.Xml.Serialization.XmlElementAttribute("SerialNumber", DataType="base64Binary")]
        public byte[][] SerialNumber;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class CertificateType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] X509cert;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class TlsOptionsType {
        
        public InterfaceType Interface;
        
        public TlsAthenticationType TlsAuthentication;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class KerberosSpnType {
        
        public KerberosSpnProtocolType SpnProtocolIndex;
        
        public string SpnString;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class KerberosOptionsType {
        
        public string KerberosRealmName;
        
        /// <summary>
        /// Each KerberosSpnType becomes a repeated KerberosSpn element directly under the options
        /// element, with no enclosing list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KerberosSpn")]
        public KerberosSpnType[] KerberosSpn;
        
        public uint KerberosKeyVersion;
        
        public KerberosEncryptionType KerberosEncryption;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] KerberosMasterKey;
        
        public uint KerberosMaximumClockTolerance;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class AdminAclEntryExType {
        
        public string Username;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DigestPassword;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class UserEntryKerberosType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Sid;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class UserEntryDigestType {
        
        public string Username;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] DigestPassword;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class UserAclEntryExType {
        
        /// <summary>
        /// The element name picks the runtime type: KerberosUser reads into UserEntryKerberosType
        /// and DigestUser into UserEntryDigestType. On writing, the object's type picks the name,
        /// and any other type in Item makes serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KerberosUser", typeof(UserEntryKerberosType))]
        [System.Xml.Serialization.XmlElementAttribute("DigestUser", typeof(UserEntryDigestType))]
        public object Item;
        
        public AccessPermissionType AccessPermission;
        
        /// <summary>
        /// XmlArrayItem wraps the numbers in a Realms element with one Realm child per value;
        /// IsNullable=false keeps xsi:nil items out.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Realm", IsNullable=false)]
        public uint[] Realms;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class UpdateCoreUrlKeyType {
        
        public uint KeyLength;
        
        public uint KeyAlgorithm;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] KeyData;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class AmtVersion {
        
        /// <summary>
        /// major and minor must fit a byte (0–255) and micro a ushort (0–65535); larger values in
        /// the XML fail to deserialize.
        /// </summary>
        public byte major;
        
        public byte minor;
        
        public ushort micro;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class CertificateChainType {
        
        public uint Encoding;
        
        /// <summary>
        /// Length is not computed from Value, so whoever fills the object sets both, and nothing
        /// here keeps them in step.
        /// </summary>
        public uint Length;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Value;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class RsaKeyType {
        
        public uint Encoding;
        
        /// <summary>
        /// As in CertificateChainType, Length and Value are set independently.
        /// </summary>
        public uint Length;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Value;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class RngKeyType {
        
        public uint Type;
        
        public uint Length;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Data;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public class UserAclEntryType {
        
        public string Username;
        
        public string Password;
        
        /// <summary>
        /// Same Realms layout as UserAclEntryExType, but the user is given by Username and Password
        /// strings instead of a Kerberos or digest entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Realm", IsNullable=false)]
        public uint[] Realms;
    }
}
