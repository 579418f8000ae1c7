/*
 * Holds a CIM_PowerManagementCapabilities instance as read and written by XmlSerializer, keyed by
 * InstanceID, with its list of power change capability codes.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_PowerManagementCapabilities: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementCapabilities")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PowerManagementCapabilities", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementCapabilities", IsNullable = false)]
    public class CIM_PowerManagementCapabilitiesType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        /// <summary>
        /// XmlElement on an array writes each value as its own repeated PowerChangeCapabilities
        /// element, with no wrapper element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PowerChangeCapabilities")]
        public ushort[] PowerChangeCapabilities;
    }
}
