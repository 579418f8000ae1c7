namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_Chassis: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Chassis")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Chassis", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Chassis", IsNullable = false)]
    public class CIM_ChassisType
    {
        [CimKeyAttribute()]
        public string Tag;

        public string Manufacturer;

        public string Model;

        public string SerialNumber;

        public string Version;
    }
}
