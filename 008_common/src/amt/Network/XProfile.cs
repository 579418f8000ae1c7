/*
 * Defines plain classes that XmlSerializer reads and writes as XML for a network profile and for
 * setting or reading an interface's configuration. Their public fields become child elements, and
 * each XmlType attribute places the type's elements in the given XML namespace.
 */
using System.Xml.Serialization;

namespace common.amt.Network
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/XProfiles/2006/01")]
	public class XProfileType {
		/// <summary>
		/// Item holds one of seven profile types; when writing, the serializer picks the element
		/// name from Item's runtime type, and when reading it creates the type mapped to the
		/// element it finds.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("EAPFAST_GTC", typeof(XProfileEAPFAST_GTCType))]
		[System.Xml.Serialization.XmlElementAttribute("EAPFAST_MSCHAPv2", typeof(XProfileEAPFAST_MSCHAPv2Type))]
		[System.Xml.Serialization.XmlElementAttribute("EAPFAST_TLS", typeof(XProfileEAPFAST_TLSType))]
		[System.Xml.Serialization.XmlElementAttribute("TLS", typeof(XProfileTLSType))]
		[System.Xml.Serialization.XmlElementAttribute("PEAP_MSCHAPv2", typeof(XProfilePEAP_MSCHAPv2Type))]
		[System.Xml.Serialization.XmlElementAttribute("TTLS_MSCHAPv2", typeof(XProfileTTLS_MSCHAPv2Type))]
		[System.Xml.Serialization.XmlElementAttribute("EAP_GTC", typeof(XProfileEAP_GTCType))]
		public object Item;
	}
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
	public class InterfaceDescriptorSetType {
		public InterfaceModeType InterfaceMode;

		public byte LinkPolicy;

		public IPv4ParametersType IPv4Parameters;
	}
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
	public class IPv4ParametersType {
		/// <summary>
		/// Addresses and the mask are held as unsigned 32-bit numbers, not dotted strings.
		/// </summary>
		public uint LocalAddress;

		public uint SubnetMask;

		public uint DefaultGatewayAddress;

		public uint PrimaryDnsAddress;

		public uint SecondaryDnsAddress;
	}
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/NetworkAdministration/2004/01")]
	public class InterfaceDescriptorGetType {
		/// <summary>
		/// Compared with InterfaceDescriptorSetType, this type also carries the hardware
		/// description, MAC address and DHCP flag.
		/// </summary>
		public string HardwareAddressDescription;

		public string MACAddress;

		public InterfaceModeType InterfaceMode;

		public byte LinkPolicy;

		public bool DhcpEnabled;

		public IPv4ParametersType IPv4Parameters;
	}
}
