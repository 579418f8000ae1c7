namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_BootSourceSetting: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootSourceSetting")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_BootSourceSetting", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootSourceSetting", IsNullable = false)]
    public class CIM_BootSourceSettingType
    {
        [CimKeyAttribute()]
        public string InstanceID;
    }
}
