namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_RemoteAccessPolicyAppliesToMPS: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessPolicyAppliesToMPS")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_RemoteAccessPolicyAppliesToMPS", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RemoteAccessPolicyAppliesToMPS", IsNullable = false)]
    public class AMT_RemoteAccessPolicyAppliesToMPSType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType ManagedElement;

        [CimKeyAttribute()]
        public EndpointReferenceType PolicySet;
    }
}
