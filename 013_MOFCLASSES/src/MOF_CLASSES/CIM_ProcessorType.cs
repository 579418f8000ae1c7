/*
 * Maps a processor instance keyed by DeviceID with its status, clock speeds, family, role, unique
 * ID and upgrade method. Every field except the key is paired with a Specified flag, so the
 * serializer writes only the fields a caller has marked. On reading, those flags tell a real 0 or
 * empty value apart from an element that was absent.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of CIM_Processor: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Processor")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_Processor", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Processor", IsNullable = false)]
    public class CIM_ProcessorType
    {
        [CimKeyAttribute()]
        public string DeviceID;

        public ushort CPUStatus;

        /// <summary>
        /// The same pattern holds for each Specified field below: it is excluded from the XML
        /// itself, it decides whether the field just above it is written, and after deserialization
        /// it is true only if that element appeared in the response.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CPUStatusSpecified;

        public uint CurrentClockSpeed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrentClockSpeedSpecified;

        public ushort Family;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilySpecified;

        public uint MaxClockSpeed;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxClockSpeedSpecified;

        public string Role;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified;

        public string UniqueID;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UniqueIDSpecified;

        public ushort UpgradeMethod;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpgradeMethodSpecified;
    }
}
