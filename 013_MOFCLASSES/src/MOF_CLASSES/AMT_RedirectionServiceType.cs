/*
 * Holds one AMT_RedirectionService instance for XmlSerializer, together with the input and output
 * bodies for RequestStateChange. The outer type follows the Specified-flag pattern, writing a
 * scalar field only when its flag is true. The two nested types use AnonymousType and an XmlRoot
 * with no element name. Each is therefore read and written as a root element named after its
 * class, in the same namespace as the service.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RedirectionService")]
    [System.Xml.Serialization.XmlRoot("AMT_RedirectionService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RedirectionService",IsNullable=false)]
    public partial class AMT_RedirectionServiceType
    {
        /// <summary>
        /// Each log entry is one AccessLog element. The array has no flag, so a null array writes
        /// nothing and a non-null array writes every item.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AccessLog")]
        public System.String[] AccessLog;
        public System.String Caption;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        public System.UInt16 CommunicationStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;
        [CimKeyAttribute()]
        public System.String CreationClassName;
        public System.String Description;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescriptionSpecified;
        public System.UInt16 DetailedStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetailedStatusSpecified;
        public System.String ElementName;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElementNameSpecified;
        public System.UInt16 EnabledDefault;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledDefaultSpecified;
        public System.UInt16 EnabledState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledStateSpecified;
        public System.UInt16 HealthState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HealthStateSpecified;
        public System.String InstallDate;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InstallDateSpecified;
        public Boolean ListenerEnabled;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ListenerEnabledSpecified;
        /// <summary>
        /// Here Name is a key field with no flag and is written whenever non-null.
        /// </summary>
        [CimKeyAttribute()]
        public System.String Name;
        public System.UInt16 OperatingStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        [System.Xml.Serialization.XmlElement("OperationalStatus")]
        public System.UInt16[] OperationalStatus;
        public System.String OtherEnabledState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherEnabledStateSpecified;
        public System.String PrimaryOwnerContact;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerContactSpecified;
        public System.String PrimaryOwnerName;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryOwnerNameSpecified;
        public System.UInt16 PrimaryStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryStatusSpecified;
        public System.UInt16 RequestedState;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedStateSpecified;
        public System.String StartMode;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartModeSpecified;
        /// <summary>
        /// Started and ListenerEnabled are bools, and their flags are the only way to tell a
        /// reported false from a missing element.
        /// </summary>
        public Boolean Started;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartedSpecified;
        public System.String Status;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;
        [System.Xml.Serialization.XmlElement("StatusDescriptions")]
        public System.String[] StatusDescriptions;
        [CimKeyAttribute()]
        public System.String SystemCreationClassName;
        [CimKeyAttribute()]
        public System.String SystemName;
        public System.String TimeOfLastStateChange;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;

        #region Function Parameters

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RedirectionService",IsNullable=false)]
        public partial class RequestStateChange_INPUT
        {
            /// <summary>
            /// With RequestedStateSpecified false, the RequestedState element is not sent at all,
            /// rather than being sent as 0.
            /// </summary>
            public System.UInt16 RequestedState;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RequestedStateSpecified;
            /// <summary>
            /// TimeoutPeriod is a plain string, so nothing here checks its format.
            /// </summary>
            public System.String TimeoutPeriod;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TimeoutPeriodSpecified;
        }

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_RedirectionService",IsNullable=false)]
        public partial class RequestStateChange_OUTPUT
        {
            /// <summary>
            /// Job is gated by JobSpecified, so after reading a reply, check the flag before using
            /// the reference.
            /// </summary>
            public EndpointReferenceType Job;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool JobSpecified;
            /// <summary>
            /// ReturnValue has no flag, so it is always written. If the element is missing on read,
            /// it stays at 0, which cannot be told from a returned 0.
            /// </summary>
            public System.UInt32 ReturnValue;
        }

        #endregion Function Parameters
    }
}
