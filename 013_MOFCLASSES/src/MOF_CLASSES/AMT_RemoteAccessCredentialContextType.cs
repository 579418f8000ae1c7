namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_RemoteAccessCredentialContext: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessCredentialContext")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_RemoteAccessCredentialContext", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessCredentialContext", IsNullable = false)]
    public class AMT_RemoteAccessCredentialContextType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType ElementInContext;

        [CimKeyAttribute()]
        public EndpointReferenceType ElementProvidingContext;
    }
}
