/*
 * Holds one power-management association, with the service and the element using it kept as
 * endpoint references that form the two keys, plus the power state that links them.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_AssociatedPowerManagementService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AssociatedPowerManagementService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_AssociatedPowerManagementService", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_AssociatedPowerManagementService", IsNullable = false)]
    public class CIM_AssociatedPowerManagementServiceType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType ServiceProvided;

        [CimKeyAttribute()]
        public EndpointReferenceType UserOfService;

        public ushort PowerState;

        /// <summary>
        /// PowerState is written only while this is true, and after reading it tells whether the
        /// element was present, since a missing PowerState leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowerStateSpecified;
    }
}
