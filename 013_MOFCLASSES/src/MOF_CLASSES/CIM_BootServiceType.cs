/*
 * Maps the boot service instance, keyed by Name, and the bodies of its SetBootConfigRole method.
 * The request names a boot configuration setting by reference and gives the role to assign it.
 * Both request fields are optional in the XML and are controlled by their Specified flags.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_BootService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_BootService", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootService", IsNullable = false)]
    public class CIM_BootServiceType
    {
        [CimKeyAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetBootConfigRole_INPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetBootConfigRole_INPUT
        {
            public EndpointReferenceType BootConfigSetting;

            /// <summary>
            /// XmlSerializer writes BootConfigSetting only while this is true, so setting the
            /// reference without raising this flag sends a request with no setting named.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool BootConfigSettingSpecified;

            public ushort Role;

            /// <summary>
            /// Role is a value type, so without this flag there would be no way to leave it out;
            /// the serializer emits Role only when this is true.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RoleSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetBootConfigRole_OUTPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetBootConfigRole_OUTPUT
        {
            public uint ReturnValue;
        }
    }
}
