/*
 * XML data shape for a role-based authorization service instance, keyed by CreationClassName,
 * Name, SystemCreationClassName and SystemName, with status, enablement and ownership properties.
 * The nested AssignRoles_INPUT and AssignRoles_OUTPUT classes are the request and response bodies
 * for role assignment: an identity reference and role references go in, and a numeric return value
 * comes back. Optional scalars follow the ignored Specified-flag pattern.
 */
using System;
using System.Xml.Serialization;

namespace MOF_CLASSES
{

    [Serializable()]
    [XmlType(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedAuthorizationService")]
    [XmlRoot("CIM_RoleBasedAuthorizationService", Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedAuthorizationService", IsNullable = false)]
    public class CIM_RoleBasedAuthorizationServiceType
    {
        public string Caption;

        [XmlIgnore]
        public bool CaptionSpecified;

        /// <summary>
        /// Like the other UInt16 status fields here, this is omitted from the XML unless
        /// CommunicationStatusSpecified is true, so a real value of zero needs the flag set.
        /// </summary>
        public UInt16 CommunicationStatus;

        [XmlIgnore]
        public bool CommunicationStatusSpecified;

        [CimKey]
        public string CreationClassName;

        public string Description;

        [XmlIgnore]
        public bool DescriptionSpecified;

        public UInt16 DetailedStatus;

        [XmlIgnore]
        public bool DetailedStatusSpecified;

        public string ElementName;

        [XmlIgnore]
        public bool ElementNameSpecified;

        public UInt16 EnabledDefault;

        [XmlIgnore]
        public bool EnabledDefaultSpecified;

        public UInt16 EnabledState;

        [XmlIgnore]
        public bool EnabledStateSpecified;

        public UInt16 HealthState;

        [XmlIgnore]
        public bool HealthStateSpecified;

        public string InstallDate;

        [XmlIgnore]
        public bool InstallDateSpecified;

        [CimKey]
        public string Name;

        public UInt16 OperatingStatus;

        [XmlIgnore]
        public bool OperatingStatusSpecified;

        /// <summary>
        /// Written as one unwrapped OperationalStatus element per entry; it has no Specified flag,
        /// and a null array is simply omitted.
        /// </summary>
        [XmlElement("OperationalStatus")]
        public UInt16[] OperationalStatus;

        public string OtherEnabledState;

        [XmlIgnore]
        public bool OtherEnabledStateSpecified;

        public string PrimaryOwnerContact;

        [XmlIgnore]
        public bool PrimaryOwnerContactSpecified;

        public string PrimaryOwnerName;

        [XmlIgnore]
        public bool PrimaryOwnerNameSpecified;

        public UInt16 PrimaryStatus;

        [XmlIgnore]
        public bool PrimaryStatusSpecified;

        public UInt16 RequestedState;

        [XmlIgnore]
        public bool RequestedStateSpecified;

        public string StartMode;

        [XmlIgnore]
        public bool StartModeSpecified;

        public bool Started;

        [XmlIgnore]
        public bool StartedSpecified;

        public string Status;

        [XmlIgnore]
        public bool StatusSpecified;

        [XmlElement("StatusDescriptions")]
        public string[] StatusDescriptions;

        [CimKey]
        public string SystemCreationClassName;

        [CimKey]
        public string SystemName;

        public string TimeOfLastStateChange;

        [XmlIgnore]
        public bool TimeOfLastStateChangeSpecified;

        /// <summary>
        /// AnonymousType keeps this class out of the schema as a named type, and because XmlRoot
        /// gives no element name, the root element takes the class name in the service namespace.
        /// </summary>
        [Serializable()]
        [XmlType(AnonymousType = true)]
        [XmlRoot(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedAuthorizationService", IsNullable = false)]
        public class AssignRoles_INPUT
        {
            public EndpointReferenceType Identity;

            [XmlElement("Roles")]
            public EndpointReferenceType[] Roles;
        }

        [Serializable()]
        [XmlType(AnonymousType = true)]
        [XmlRoot(Namespace = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_RoleBasedAuthorizationService", IsNullable = false)]
        public class AssignRoles_OUTPUT
        {
            /// <summary>
            /// Always serialized because it has no Specified flag, and it reads as zero when the
            /// element is absent.
            /// </summary>
            public UInt32 ReturnValue;
        }
    }
}
