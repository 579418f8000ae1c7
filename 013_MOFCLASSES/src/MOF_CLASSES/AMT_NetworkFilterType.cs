/*
 * Holds one network-filter instance for XmlSerializer, mapping each field to an element under the
 * AMT_NetworkFilter root. Optional scalars and strings are gated by XmlIgnore'd Specified flags,
 * while the CimKey-tagged fields have none.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkFilter")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_NetworkFilter", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_NetworkFilter", IsNullable = false)]
    public class AMT_NetworkFilterType
    {
        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        [CimKey]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        /// <summary>
        /// IsNegatedSpecified false means the element was absent, and IsNegated then keeps its
        /// default false.
        /// </summary>
        public bool IsNegated;

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsNegatedSpecified;

        [CimKey]
        public string Name;

        /// <summary>
        /// Written as repeated OperationalStatus elements without a wrapper, and a null array
        /// writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        /// <summary>
        /// A uint key with no Specified flag, so it is always written, and 0 is sent when it was
        /// never assigned.
        /// </summary>
        [CimKey()]
        public uint OwnerID;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;
    }
}
