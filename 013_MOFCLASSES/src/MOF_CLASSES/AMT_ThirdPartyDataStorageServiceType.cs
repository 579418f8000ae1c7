namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_ThirdPartyDataStorageService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_ThirdPartyDataStorageService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageService", IsNullable = false)]
    public class AMT_ThirdPartyDataStorageServiceType
    {
        [CimKeyAttribute()]
        public string Name;
    }
}
