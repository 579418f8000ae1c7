// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace common.amt.Security {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum InterfaceType {
        NetworkInterface,

        LocalHostInterface,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum TlsAthenticationType {
        NoAuth,

        ServerAuth,

        MutualAuth,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum AccessPermissionType {
        LocalAccessPermission,

        NetworkAccessPermission,

        AnyAccessPermission,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum KerberosSpnProtocolType {
        HTTP,

        HTTPS,

        SOL_IDER,

        SOL_IDER_SSL,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum KerberosEncryptionType {
        HMAC_RC4,
    }
}
