/*
 * Holds one CIM_PowerManagementService instance for XmlSerializer, together with the argument and
 * result shapes of its RequestPowerStateChange method, nested as two classes. Optional values use
 * the same pairing of a value field with an XmlIgnore Specified flag, and the serializer writes a
 * value only when its flag is true. The four key fields and the two arrays have no flag and are
 * written whenever they are non-null. Nothing here sends the request; the nested classes only give
 * it its XML form.
 */
namespace MOF_CLASSES 
{
    using System;
    using System.Xml.Serialization;


    /// <summary>
    /// The root element is CIM_PowerManagementService in this schema namespace, and the nested
    /// INPUT and OUTPUT classes reuse the same namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementService")]
    [System.Xml.Serialization.XmlRootAttribute("CIM_PowerManagementService", Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementService", IsNullable=false)]
    [Serializable]
    public class CIM_PowerManagementServiceType {

        public string Caption;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;

        /// <summary>
        /// Status codes such as CommunicationStatus are ushort, so a value of 0 reaches the XML
        /// only when the matching Specified flag is true.
        /// </summary>
        public ushort CommunicationStatus;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;

        /// <summary>
        /// CreationClassName, Name, SystemCreationClassName and SystemName carry no Specified flag,
        /// so each is written whenever it is non-null.
        /// </summary>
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

        [System.Xml.Serialization.XmlElementAttribute("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey()]
        public string SystemCreationClassName;

        [CimKey()]
        public string SystemName;

        public string TimeOfLastStateChange;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeOfLastStateChangeSpecified;
        
        /// <summary>
        /// AnonymousType gives this class no named schema type. Because the XmlRoot sets no element
        /// name, a serialized input is rooted at an element named RequestPowerStateChange_INPUT in
        /// the service namespace.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementService", IsNullable=false)]
        [Serializable()]
        public class RequestPowerStateChange_INPUT {

            /// <summary>
            /// PowerState is written only if PowerStateSpecified is true; a request built without
            /// setting the flag omits the target state entirely.
            /// </summary>
            public ushort PowerState;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PowerStateSpecified;

            /// <summary>
            /// ManagedElement is a reference-typed field with its own Specified flag, so it is
            /// emitted only when it is non-null and the flag is true.
            /// </summary>
            public EndpointReferenceType ManagedElement;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ManagedElementSpecified;

            public string Time;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TimeSpecified;

            public string TimeoutPeriod;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TimeoutPeriodSpecified;
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_PowerManagementService", IsNullable=false)]
        [Serializable()]
        public class RequestPowerStateChange_OUTPUT {

            /// <summary>
            /// Job has a Specified flag: after reading, JobSpecified is true only if the result
            /// contained a Job element.
            /// </summary>
            public EndpointReferenceType Job;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool JobSpecified;

            /// <summary>
            /// ReturnValue has no Specified flag, so it is always written, as 0 if never set. After
            /// reading it is 0 both when the element said 0 and when the element was absent.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
