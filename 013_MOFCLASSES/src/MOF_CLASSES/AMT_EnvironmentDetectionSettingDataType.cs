/*
 * Describes, for XmlSerializer, a CIM instance keyed by InstanceID with a list of detection
 * strings, plus the request and response bodies of one method, each written as its own root
 * element in the class namespace.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_EnvironmentDetectionSettingData: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionSettingData")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_EnvironmentDetectionSettingData", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionSettingData", IsNullable = false)]
    public class AMT_EnvironmentDetectionSettingDataType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        /// <summary>
        /// Written as repeated DetectionStrings elements with no wrapper, one per item in array
        /// order; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DetectionStrings")]
        public string[] DetectionStrings;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnableVpnRouting_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionSettingData", IsNullable = false)]
        [SerializableAttribute()]
        public class EnableVpnRouting_INPUT
        {
            /// <summary>
            /// Has no Specified flag, so it is always sent; leaving it unset sends false.
            /// </summary>
            public bool Enable;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnableVpnRouting_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_EnvironmentDetectionSettingData", IsNullable = false)]
        [SerializableAttribute()]
        public class EnableVpnRouting_OUTPUT
        {
            public uint ReturnValue;
        }
    }
}
