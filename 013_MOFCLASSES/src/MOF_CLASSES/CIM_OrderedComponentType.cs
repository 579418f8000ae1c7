/*
 * Holds one CIM_OrderedComponent instance for XmlSerializer: two endpoint references marked
 * CimKeyAttribute, written whenever non-null, plus an optional AssignedSequence.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_OrderedComponent")]
    [System.Xml.Serialization.XmlRoot("CIM_OrderedComponent", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_OrderedComponent",IsNullable=false)]
    public partial class CIM_OrderedComponentType
    {
        /// <summary>
        /// AssignedSequence is written only when AssignedSequenceSpecified is true. Without the
        /// flag, its default 0 reads the same as a missing element.
        /// </summary>
        public System.UInt64 AssignedSequence;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AssignedSequenceSpecified;
        [CimKeyAttribute()]
        public EndpointReferenceType GroupComponent;
        [CimKeyAttribute()]
        public EndpointReferenceType PartComponent;
    }
}
