namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_WiFiEndpointSettings: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiEndpointSettings")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_WiFiEndpointSettings", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_WiFiEndpointSettings", IsNullable = false)]
    public class CIM_WiFiEndpointSettingsType
    {
        [CimKeyAttribute()]
        public string InstanceID;
    }
}
