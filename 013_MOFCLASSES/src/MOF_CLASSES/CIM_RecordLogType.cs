/*
 * Maps a record log keyed by InstanceID along with the request and response bodies of its ClearLog
 * method.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_RecordLog: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RecordLog")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_RecordLog", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RecordLog", IsNullable = false)]
    public class CIM_RecordLogType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        /// <summary>
        /// The class has no fields because ClearLog takes no arguments, so the request body
        /// serializes as an empty ClearLog_INPUT element in the log's namespace.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ClearLog_INPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RecordLog", IsNullable = false)]
        [SerializableAttribute()]
        public class ClearLog_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ClearLog_OUTPUT", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RecordLog", IsNullable = false)]
        [SerializableAttribute()]
        public class ClearLog_OUTPUT
        {
            /// <summary>
            /// The only output, cast by callers to AmtCallStatus, where 0 means the log was
            /// cleared.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
