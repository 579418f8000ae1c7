// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace WOX_STRUCTS {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class CapabilityType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class AgentCapabilityType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class DocumentBufferType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class NetAddressType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class StunInfoType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class AgentStatusType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class FilterStatusType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class GeneratorStatusType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class PacketInfoType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class CredentialDataType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class SipResponseInfoType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class SipResponseDocumentType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class SipRegisterInfoType {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/WakeOnEvent/2008/01")]
    public class UpnpRootDeviceType {
    }
}
