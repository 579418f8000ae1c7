/*
 * Holds a chip keyed by Tag, whose Manufacturer and Version are each written only when their
 * Specified flag is set.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_Chip: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Chip")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Chip", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Chip", IsNullable = false)]
    public class CIM_ChipType
    {
        [CimKeyAttribute()]
        public string Tag;

        public string Manufacturer;

        /// <summary>
        /// Although Manufacturer is a reference type, the serializer still obeys this flag: the
        /// string is omitted while the flag is false, even when it is not null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManufacturerSpecified;

        public string Version;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified;
    }
}
