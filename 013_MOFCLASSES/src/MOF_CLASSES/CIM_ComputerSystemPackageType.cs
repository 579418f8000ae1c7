/*
 * Links the package and the computer system it holds through two key references and carries the
 * platform GUID as raw bytes.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_ComputerSystemPackage: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ComputerSystemPackage")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_ComputerSystemPackage", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ComputerSystemPackage", IsNullable = false)]
    public class CIM_ComputerSystemPackageType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType Antecedent;

        [CimKeyAttribute()]
        public EndpointReferenceType Dependent;

        /// <summary>
        /// Written and read as base64 text in the XML; the serializer converts between that text
        /// and the raw bytes, and a null array writes no element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PlatformGUID;
    }
}
