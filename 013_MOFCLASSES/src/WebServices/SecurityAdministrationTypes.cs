// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum EnabledInterfacesType {
        WebUI,

        SerialOverLAN,

        IdeRedirection,
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/SecurityAdministration/2004/01")]
    public enum PowerStateType {
        PowerStateS0,

        PowerStateS1,

        PowerStateS2,

        PowerStateS3,

        PowerStateS4,

        PowerStateS5,
    }
}
