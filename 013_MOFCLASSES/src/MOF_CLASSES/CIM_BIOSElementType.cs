/*
 * Maps a CIM_BIOSElement XML element onto plain fields for XmlSerializer, with Name as the only
 * key field.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_BIOSElement: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BIOSElement")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_BIOSElement", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BIOSElement", IsNullable = false)]
    public class CIM_BIOSElementType
    {
        [CimKeyAttribute()]
        public string Name;

        public string Manufacturer;

        public string Version;

        public string ReleaseDate;

        /// <summary>
        /// XmlSerializer's Specified pattern: while this is false, ReleaseDate is not written, and
        /// reading sets it true only when that element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReleaseDateSpecified;
    }
}
