/*
 * Holds one CIM_ConcreteDependency instance for XmlSerializer as a pair of endpoint references,
 * Antecedent and Dependent, both marked CimKeyAttribute and written whenever non-null.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ConcreteDependency")]
    [System.Xml.Serialization.XmlRoot("CIM_ConcreteDependency", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ConcreteDependency",IsNullable=false)]
    public partial class CIM_ConcreteDependencyType
    {
        [CimKeyAttribute()]
        public EndpointReferenceType Antecedent;
        [CimKeyAttribute()]
        public EndpointReferenceType Dependent;
    }
}
