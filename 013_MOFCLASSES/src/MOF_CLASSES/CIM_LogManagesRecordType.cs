/*
 * XML-serializable association tying a Log endpoint reference to a Record endpoint reference, both
 * tagged as CIM keys, with no other state.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_LogManagesRecord")]
    [XmlRoot("CIM_LogManagesRecord", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_LogManagesRecord", IsNullable = false)]
    public class CIM_LogManagesRecordType
    {
        [CimKey]
        public EndpointReferenceType Log;

        [CimKey]
        public EndpointReferenceType Record;
    }
}
