/*
 * Holds one CIM_SoftwareInstallationService instance for XmlSerializer, rooted at
 * CIM_SoftwareInstallationService in its own schema namespace. It has the same fields as the power
 * management service class but no nested method classes. Each optional value is written only when
 * its Specified flag is true, while keys and arrays are written whenever they are non-null.
 */
namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SoftwareInstallationService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_SoftwareInstallationService", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_SoftwareInstallationService", IsNullable=false)]
    [Serializable]
    public class CIM_SoftwareInstallationServiceType {

        /// <summary>
        /// Caption is emitted only when CaptionSpecified is true, even if the string is set. When
        /// reading, the flag becomes true only if a Caption element was present.
        /// </summary>
        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        [CimKey()]
        public string CreationClassName;

        public string Description;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;

        /// <summary>
        /// Name is a key with no Specified flag, so it is written whenever it is non-null.
        /// </summary>
        [CimKey()]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;

        [System.Xml.Serialization.XmlElementAttribute("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;

        public string PrimaryOwnerContact;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerContactSpecified;

        public string PrimaryOwnerName;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerNameSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;

        public string StartMode;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartModeSpecified;

        public bool Started;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartedSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;

        /// <summary>
        /// StatusDescriptions becomes one repeated StatusDescriptions element per string, with no
        /// wrapper; a null array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        /// <summary>
        /// The time of the last state change is a plain string, passed through with no parsing.
        /// </summary>
        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
