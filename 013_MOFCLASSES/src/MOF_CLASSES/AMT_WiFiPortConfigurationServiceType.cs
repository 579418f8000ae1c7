/*
 * Holds one AMT_WiFiPortConfigurationService instance for XmlSerializer, along with input and
 * output bodies for AddWiFiSettings and UpdateWiFiSettings. Service fields follow the
 * Specified-flag pattern. The nested types mix unflagged and flagged parts. The endpoint reference
 * and the WiFi settings object have no flag and are written whenever non-null. The 802.1X settings
 * and both credential references are sent only when their flags are true. Each nested type is an
 * anonymous XML type whose root element takes its class name in the service namespace.
 */
using System;

namespace MOF_CLASSES
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService")]
    [System.Xml.Serialization.XmlRoot("AMT_WiFiPortConfigurationService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService",IsNullable=false)]
    public partial class AMT_WiFiPortConfigurationServiceType
    {
        public System.String Caption;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CaptionSpecified;
        public System.UInt16 CommunicationStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommunicationStatusSpecified;
        /// <summary>
        /// CreationClassName, Name, SystemCreationClassName and SystemName are the four key fields.
        /// Having no flag, each is written whenever non-null.
        /// </summary>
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
        [CimKeyAttribute()]
        public System.String Name;
        public System.UInt16 OperatingStatus;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingStatusSpecified;
        /// <summary>
        /// OperationalStatus is written as one element per item. A null array and an empty array
        /// both produce no elements.
        /// </summary>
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
        /// StartedSpecified separates a reported false from an element that never arrived.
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

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService",IsNullable=false)]
        public partial class AddWiFiSettings_INPUT
        {
            /// <summary>
            /// WiFiEndpoint has no flag, so a null reference simply leaves the element out, and a
            /// non-null one is always sent.
            /// </summary>
            public EndpointReferenceType WiFiEndpoint;
            /// <summary>
            /// The settings object is sent whenever non-null. Its own fields then follow whatever
            /// flags its type defines.
            /// </summary>
            public CIM_WiFiEndpointSettingsType WiFiEndpointSettingsInput;
            /// <summary>
            /// The 802.1X settings are dropped unless IEEE8021xSettingsInputSpecified is true, even
            /// if the object is filled in.
            /// </summary>
            public CIM_IEEE8021xSettingsType IEEE8021xSettingsInput;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool IEEE8021xSettingsInputSpecified;
            /// <summary>
            /// ClientCredential and CACredential each need their own flag set. Setting one flag
            /// does not send the other reference.
            /// </summary>
            public EndpointReferenceType ClientCredential;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ClientCredentialSpecified;
            public EndpointReferenceType CACredential;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool CACredentialSpecified;
        }

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService",IsNullable=false)]
        public partial class AddWiFiSettings_OUTPUT
        {
            /// <summary>
            /// The element name is taken from the field name as spelled, so changing this spelling
            /// changes which element is read.
            /// </summary>
            public EndpointReferenceType WiFiEndpoitnSettings;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool WiFiEndpoitnSettingsSpecified;
            public EndpointReferenceType IEEE8021xSettings;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool IEEE8021xSettingsSpecified;
            /// <summary>
            /// Always written, with no flag. A missing element reads back as 0.
            /// </summary>
            public System.UInt32 ReturnValue;
        }

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService",IsNullable=false)]
        public partial class UpdateWiFiSettings_INPUT
        {
            /// <summary>
            /// In the update body, the settings reference takes the place that WiFiEndpoint holds
            /// in the add body, and likewise has no flag.
            /// </summary>
            public EndpointReferenceType WiFiEndpointSettings;
            public CIM_WiFiEndpointSettingsType WiFiEndpointSettingsInput;
            public CIM_IEEE8021xSettingsType IEEE8021xSettingsInput;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool IEEE8021xSettingsInputSpecified;
            public EndpointReferenceType ClientCredential;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ClientCredentialSpecified;
            public EndpointReferenceType CACredential;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool CACredentialSpecified;
        }

        [Serializable()]
        [System.Xml.Serialization.XmlType(AnonymousType=true)]
        [System.Xml.Serialization.XmlRoot(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_WiFiPortConfigurationService",IsNullable=false)]
        public partial class UpdateWiFiSettings_OUTPUT
        {
            /// <summary>
            /// The update reply carries only the 802.1X reference and ReturnValue, and the
            /// reference is present only when IEEE8021xSettingsSpecified is true.
            /// </summary>
            public EndpointReferenceType IEEE8021xSettings;
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool IEEE8021xSettingsSpecified;
            public System.UInt32 ReturnValue;
        }
    }
}
