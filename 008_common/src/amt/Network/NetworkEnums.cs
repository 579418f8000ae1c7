// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace common.amt.Network {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
    public enum InterfaceModeType {
        SEPARATE_MAC_ADDRESS,

        SHARED_MAC_ADDRESS,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
    public enum CertNameOptionsType {
        FullName,

        DomainSuffix,
    }
}
