// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/EndpointAccessControlAdmin/2006/01")]
    public class PostureUpdateType {
    }
}
