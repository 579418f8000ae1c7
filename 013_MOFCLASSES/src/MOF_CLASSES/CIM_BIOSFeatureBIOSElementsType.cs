/*
 * Pairs two endpoint references, GroupComponent and PartComponent, both CimKey-tagged, as child
 * elements of the CIM_BIOSFeatureBIOSElements root for XmlSerializer. Either one is omitted when
 * null.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_BIOSFeatureBIOSElements")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_BIOSFeatureBIOSElements", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/C" +
        "IM_BIOSFeatureBIOSElements", IsNullable = false)]
    public class CIM_BIOSFeatureBIOSElementsType
    {
        [CimKey]
        public EndpointReferenceType GroupComponent;

        [CimKey]
        public EndpointReferenceType PartComponent;
    }
}
