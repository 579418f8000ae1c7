// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/AuditLog/2006/01")]
    public class AuditLogRecordType {
        public uint TimeStamp;

        public ushort AuditAppID;

        public ushort EventID;

        public uint InitiatorType;

        public string Username;

        public string KerberosDomain;

        public string KerberosUser;

        public string Address;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ExtendedData;
    }
}
