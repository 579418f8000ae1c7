/*
 * Holds one indication-service instance for XmlSerializer under the CIM_IndicationService root.
 * Besides the status and state fields, it carries delivery-retry and subscription-removal settings
 * and a filter-creation switch. Each is a value with an XmlIgnore'd Specified flag that gates
 * writing and records presence on reading. The CimKey-tagged key strings and the status arrays are
 * written whenever they are non-null.
 */
namespace MOF_CLASSES
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_IndicationService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_IndicationService", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_Indicati" +
        "onService", IsNullable = false)]
    public class CIM_IndicationServiceType
    {
        public string Caption;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CaptionSpecified;

        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool CommunicationStatusSpecified;

        [CimKey]
        public string CreationClassName;

        /// <summary>
        /// A ushort, so 0 to 65535; with DeliveryRetryAttemptsSpecified false it is not sent at
        /// all.
        /// </summary>
        public ushort DeliveryRetryAttempts;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DeliveryRetryAttemptsSpecified;

        /// <summary>
        /// A ulong that the class stores as is, with no unit attached and no conversion.
        /// </summary>
        public ulong DeliveryRetryInterval;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DeliveryRetryIntervalSpecified;

        public string Description;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DescriptionSpecified;

        public ushort DetailedStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool ElementNameSpecified;

        public ushort EnabledDefault;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledDefaultSpecified;

        public ushort EnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool EnabledStateSpecified;

        /// <summary>
        /// If FilterCreationEnabledSpecified is false after reading, the element was absent; it
        /// does not mean filter creation is off, and FilterCreationEnabled is just the default
        /// false.
        /// </summary>
        public bool FilterCreationEnabled;

        [System.Xml.Serialization.XmlIgnore()]
        public bool FilterCreationEnabledSpecified;

        public ushort HealthState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool HealthStateSpecified;

        public string InstallDate;

        [System.Xml.Serialization.XmlIgnore()]
        public bool InstallDateSpecified;

        [CimKey]
        public string Name;

        public ushort OperatingStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OperatingStatusSpecified;

        /// <summary>
        /// Written as one OperationalStatus element per item, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public ushort[] OperationalStatus;

        public string OtherEnabledState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool OtherEnabledStateSpecified;

        public string PrimaryOwnerContact;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerContactSpecified;

        public string PrimaryOwnerName;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryOwnerNameSpecified;

        public ushort PrimaryStatus;

        [System.Xml.Serialization.XmlIgnore()]
        public bool PrimaryStatusSpecified;

        public ushort RequestedState;

        [System.Xml.Serialization.XmlIgnore()]
        public bool RequestedStateSpecified;

        public string StartMode;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StartModeSpecified;

        /// <summary>
        /// Started and StartMode are independent, and each needs its own flag set to be written.
        /// </summary>
        public bool Started;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StartedSpecified;

        public string Status;

        [System.Xml.Serialization.XmlIgnore()]
        public bool StatusSpecified;

        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        /// <summary>
        /// SubscriptionRemovalAction and SubscriptionRemovalTimeInterval are separate optional
        /// fields, so setting one flag does not send the other.
        /// </summary>
        public ushort SubscriptionRemovalAction;

        [System.Xml.Serialization.XmlIgnore()]
        public bool SubscriptionRemovalActionSpecified;

        /// <summary>
        /// A ulong stored without conversion, so negative text or text above 18446744073709551615
        /// fails to deserialize.
        /// </summary>
        public ulong SubscriptionRemovalTimeInterval;

        [System.Xml.Serialization.XmlIgnore()]
        public bool SubscriptionRemovalTimeIntervalSpecified;

        /// <summary>
        /// SystemCreationClassName and SystemName are CimKey-tagged with no flag, so null leaves
        /// them out.
        /// </summary>
        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnore()]
        public bool TimeOfLastStateChangeSpecified;
    }
}
