// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class MpsAddressType {
        /// <summary>
        /// Item holds either an IpAddressType, written as element IP, or a string, written as
        /// element FQDN. XmlSerializer picks the element name from the runtime type, so any other
        /// type fails at serialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IP", typeof(IpAddressType))]
        [System.Xml.Serialization.XmlElementAttribute("FQDN", typeof(string))]
        public object Item;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class IpAddressType {
        public NodeAddressType Ip;

        public string CN;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class AuthType {
        /// <summary>
        /// Item holds a UserNamePwdType, written as element UserNamePwd, or a MutualAuthType,
        /// written as element MutualAuth. Which element is sent depends on the object assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserNamePwd", typeof(UserNamePwdType))]
        [System.Xml.Serialization.XmlElementAttribute("MutualAuth", typeof(MutualAuthType))]
        public object Item;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class UserNamePwdType {
        public string UserName;

        /// <summary>
        /// Serialized as plain element text beside UserName.
        /// </summary>
        public string Password;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/RemoteAccessAdmin/2006/01")]
    public class MutualAuthType {
        /// <summary>
        /// A value type with no matching Specified member, so XmlSerializer always writes it, even
        /// when it is zero.
        /// </summary>
        public uint TlsCertHandle;
    }
}
