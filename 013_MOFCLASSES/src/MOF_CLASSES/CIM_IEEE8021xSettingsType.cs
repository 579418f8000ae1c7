namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_IEEE8021xSettings: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_IEEE8021xSettings")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_IEEE8021xSettings", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_IEEE8021xSettings", IsNullable = false)]
    public class CIM_IEEE8021xSettingsType
    {
        [CimKeyAttribute()]
        public string InstanceID;
    }
}
