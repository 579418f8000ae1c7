/*
 * Holds one CIM_PhysicalMemory instance as a plain data class that XmlSerializer reads and writes;
 * it has no methods or logic. Most values come paired with an XmlIgnore bool named after them plus
 * Specified, which the serializer uses to decide whether that element appears. The key fields and
 * the arrays have no such flag. Elements are written in field declaration order, so reordering
 * fields changes the XML layout.
 */
namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// The root element is named CIM_PhysicalMemory rather than after the class, and it must be in
    /// this schema namespace; the serializer rejects a root with any other name or namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PhysicalMemory")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PhysicalMemory", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PhysicalMemory", IsNullable=false)]
    [Serializable]
    public class CIM_PhysicalMemoryType {

        /// <summary>
        /// When writing, BankLabel is emitted only if BankLabelSpecified is true: BankLabel =
        /// "DIMM0" with the flag left false produces no element. When reading, the serializer sets
        /// the flag to true if the element is present.
        /// </summary>
        public string BankLabel;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BankLabelSpecified;

        public bool CanBeFRUed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanBeFRUedSpecified;

        /// <summary>
        /// Capacity is a value type, so after reading, an absent element and an explicit 0 both
        /// leave it at 0, and only CapacitySpecified tells them apart. A caller that sets Capacity
        /// must also set the flag, or nothing is written.
        /// </summary>
        public ulong Capacity;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapacitySpecified;

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        /// <summary>
        /// There is no Specified flag here, so CreationClassName is written whenever it is non-null
        /// and omitted when it is null.
        /// </summary>
        [CimKey()]
        public string CreationClassName;

        public ushort DataWidth;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataWidthSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort FormFactor;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FormFactorSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        public bool HotSwappable;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HotSwappableSpecified;

        /// <summary>
        /// Dates are kept as plain strings, so their text is passed through as is, with no date
        /// parsing or checking.
        /// </summary>
        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        public uint InterleavePosition;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InterleavePositionSpecified;

        public string ManufactureDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManufactureDateSpecified;

        public string Manufacturer;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManufacturerSpecified;

        public ushort MemoryType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MemoryTypeSpecified;

        public string Model;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModelSpecified;

        public string Name;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified;

        /// <summary>
        /// Each array item becomes its own OperationalStatus element, with no wrapper element
        /// around them. A null array writes nothing, and on read every matching element is
        /// collected into the array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherIdentifyingInfo;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherIdentifyingInfoSpecified;

        public string PartNumber;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartNumberSpecified;

        public uint PositionInRow;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PositionInRowSpecified;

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

        public string SKU;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SKUSpecified;

        public string SerialNumber;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SerialNumberSpecified;

        public uint Speed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        /// <summary>
        /// Like CreationClassName, Tag has no Specified flag and is written whenever it is
        /// non-null.
        /// </summary>
        [CimKey()]
        public string Tag;

        public ushort TotalWidth;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalWidthSpecified;

        public string UserTracking;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserTrackingSpecified;

        public string VendorEquipmentType;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VendorEquipmentTypeSpecified;

        public string Version;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified;
    }
}
