/*
 * Maps an XML element named CIM_Card, in the schema namespace set by the class attributes, to a
 * plain class whose public fields the .NET XmlSerializer reads and writes. Every scalar field
 * except the two CimKey strings is paired with an ignored bool ending in Specified. The serializer
 * checks that bool before writing its field and sets it to true when the field's element is read.
 * There are no methods: callers fill the fields, set the matching flags, and hand the object to a
 * serializer.
 */
namespace MOF_CLASSES
{
    using System.Xml.Serialization;

    /// <summary>
    /// SerializableAttribute only allows runtime serialization. The XML names come from the next
    /// two attributes, and IsNullable=false means a null root is not written with xsi:nil.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Card")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Card", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Card", IsNullable=false)]
    public class CIM_CardType {
        
        /// <summary>
        /// CanBeFRUed defaults to false, so a reader cannot tell false from absent without the flag
        /// below. If CanBeFRUedSpecified is not set to true, the element is omitted.
        /// </summary>
        public bool CanBeFRUed;

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. After deserializing, the flag is true
        /// only when a CanBeFRUed element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanBeFRUedSpecified;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        /// <summary>
        /// Key strings have no Specified flag, so CreationClassName is written whenever it is
        /// non-null and left out when it is null.
        /// </summary>
        [CimKey]
        public string CreationClassName;

        /// <summary>
        /// Depth, like Height, Weight and Width, is written as an XML double. For example, Depth =
        /// 2.5 with DepthSpecified false is dropped entirely and reads back as 0.
        /// </summary>
        public double Depth;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        /// <summary>
        /// HealthState is a raw ushort code. Nothing here limits it below the type's 0 to 65535
        /// range.
        /// </summary>
        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        public double Height;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified;

        public bool HostingBoard;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostingBoardSpecified;

        public bool HotSwappable;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HotSwappableSpecified;

        /// <summary>
        /// Dates are kept as plain strings, and nothing here parses or checks their format.
        /// </summary>
        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        public string ManufactureDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManufactureDateSpecified;

        public string Manufacturer;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManufacturerSpecified;

        public string Model;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModelSpecified;

        public string Name;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;

        /// <summary>
        /// XmlElement with the field's own name makes each array item a separate sibling
        /// OperatingVoltages element with no wrapper. A null or empty array writes no elements, and
        /// absent elements leave the array null on reading.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OperatingVoltages")]
        public short[] OperatingVoltages;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherIdentifyingInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherIdentifyingInfoSpecified;

        public string OtherPackageType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherPackageTypeSpecified;

        /// <summary>
        /// PackageType and OtherPackageType each carry their own Specified flag, so either can be
        /// sent without the other.
        /// </summary>
        public ushort PackageType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackageTypeSpecified;

        public string PartNumber;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartNumberSpecified;

        public bool PoweredOn;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PoweredOnSpecified;

        public bool Removable;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemovableSpecified;

        public ushort RemovalConditions;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemovalConditionsSpecified;

        public bool Replaceable;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplaceableSpecified;

        public string RequirementsDescription;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequirementsDescriptionSpecified;

        public bool RequiresDaughterBoard;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequiresDaughterBoardSpecified;

        public string SKU;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SKUSpecified;

        public string SerialNumber;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified;

        public string SlotLayout;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlotLayoutSpecified;

        public bool SpecialRequirements;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecialRequirementsSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        /// <summary>
        /// Like the other arrays, StatusDescriptions needs no Specified flag, because leaving it
        /// null is enough to omit it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        /// <summary>
        /// Tag is the second CimKey field. Like CreationClassName, it is emitted whenever it is
        /// non-null, so a null Tag drops it from the element.
        /// </summary>
        [CimKey]
        public string Tag;

        public string UserTracking;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserTrackingSpecified;

        [System.Xml.Serialization.XmlElementAttribute("VendorCompatibilityStrings")]
        public string[] VendorCompatibilityStrings;

        public string VendorEquipmentType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VendorEquipmentTypeSpecified;

        public string Version;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified;

        /// <summary>
        /// Weight keeps its value even when WeightSpecified is false. The flag only decides whether
        /// the value is written.
        /// </summary>
        public double Weight;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeightSpecified;

        public double Width;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified;
    }
}
