namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_ElementSettingData: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ElementSettingData")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ElementSettingData", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ElementSettingData", IsNullable = false)]
    public class CIM_ElementSettingDataType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType ManagedElement;

        [CimKeyAttribute()]
        public EndpointReferenceType SettingData;

        public ushort IsCurrent;
    }
}
