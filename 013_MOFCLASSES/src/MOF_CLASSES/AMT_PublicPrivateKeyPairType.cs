namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_PublicPrivateKeyPair: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicPrivateKeyPair")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_PublicPrivateKeyPair", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_PublicPrivateKeyPair", IsNullable = false)]
    public class AMT_PublicPrivateKeyPairType
    {
        [CimKeyAttribute()]
        public string InstanceID;
    }
}
