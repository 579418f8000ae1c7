/*
 * Declares the XML-serializable form of a CIM_SystemBIOS association: two endpoint references,
 * GroupComponent and PartComponent, each marked with the CimKey attribute.
 */
namespace MOF_CLASSES
{
	using System;
	using System.Xml.Serialization;
	
	
	[System.Xml.Serialization.XmlRootAttribute("CIM_SystemBIOS", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SystemBIOS", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SystemBIOS")]
    [Serializable()]
	public class CIM_SystemBIOSType
	{
		[CimKey()]
		public EndpointReferenceType GroupComponent;
		
		[CimKey()]
		public EndpointReferenceType PartComponent;
	}
}
