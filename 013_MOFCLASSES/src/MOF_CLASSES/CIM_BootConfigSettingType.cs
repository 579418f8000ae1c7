/*
 * Maps a boot configuration setting, keyed by InstanceID, together with the request and response
 * bodies of its ChangeBootOrder method. The request carries an ordered list of references to boot
 * sources, and the response carries only a status number.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_BootConfigSetting: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootConfigSetting")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_BootConfigSetting", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootConfigSetting", IsNullable = false)]
    public class CIM_BootConfigSettingType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ChangeBootOrder_INPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootConfigSetting", IsNullable = false)]
        [SerializableAttribute()]
        public class ChangeBootOrder_INPUT
        {
            /// <summary>
            /// Each array entry becomes its own repeated source element directly under
            /// ChangeBootOrder_INPUT, with no wrapping array element. The array order is the order
            /// written, and a null array writes no source elements.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("source")]
            public EndpointReferenceType[] source;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ChangeBootOrder_OUTPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BootConfigSetting", IsNullable = false)]
        [SerializableAttribute()]
        public class ChangeBootOrder_OUTPUT
        {
            /// <summary>
            /// A status number that callers cast to AmtCallStatus, where 0 means success.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
