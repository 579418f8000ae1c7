/*
 * Maps the setup and configuration service instance, and five nested X_INPUT and X_OUTPUT pairs,
 * onto XML for XmlSerializer. Each pair member has its own root element in the service namespace.
 * Every OUTPUT class holds a uint ReturnValue with no Specified flag, so a reply without that
 * element leaves it at 0. Optional members pair with a bool XSpecified that XmlSerializer checks
 * before writing and sets on reading. Nothing here holds logic or shared state.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_SetupAndConfigurationService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_SetupAndConfigurationService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
    public class AMT_SetupAndConfigurationServiceType
    {
        /// <summary>
        /// Name is the class's only CimKeyAttribute field and is written whenever it is non-null.
        /// </summary>
        [CimKeyAttribute()]
        public string Name;

        /// <summary>
        /// ProvisioningMode is a ushort with no Specified flag, so it is always written (0 if
        /// unset) and ranges from 0 to 65535.
        /// </summary>
        public ushort ProvisioningMode;

        /// <summary>
        /// This value is written only when ZeroTouchConfigurationEnabledSpecified is true. Setting
        /// it to true without also setting the flag sends nothing, and reading the element sets the
        /// flag.
        /// </summary>
        public bool ZeroTouchConfigurationEnabled;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZeroTouchConfigurationEnabledSpecified;

        /// <summary>
        /// CommitChanges_INPUT, PartialUnprovision_INPUT and ResetFlashWearOutProtection_INPUT have
        /// no fields, so each serializes to an empty root element bearing its own name.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CommitChanges_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class CommitChanges_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("CommitChanges_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class CommitChanges_OUTPUT
        {
            /// <summary>
            /// A reply missing ReturnValue leaves 0 here, which can't be told apart from an
            /// explicit 0.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PartialUnprovision_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class PartialUnprovision_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("PartialUnprovision_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class PartialUnprovision_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ResetFlashWearOutProtection_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class ResetFlashWearOutProtection_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("ResetFlashWearOutProtection_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class ResetFlashWearOutProtection_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetTLSPSK_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetTLSPSK_INPUT
        {
            /// <summary>
            /// PID is sent as base64 text, so 16 bytes become 24 characters. It is sent only when
            /// PIDSpecified is true and the array is non-null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] PID;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PIDSpecified;

            /// <summary>
            /// PPS has its own flag, so PID and PPS can be sent independently. Setting only
            /// PPSSpecified sends PPS alone.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] PPS;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PPSSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetTLSPSK_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetTLSPSK_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("Unprovision_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class Unprovision_INPUT
        {
            /// <summary>
            /// ProvisioningMode here is a uint, 0 to 4294967295, and is written only when
            /// ProvisioningModeSpecified is true. With the flag false, the request is an empty
            /// Unprovision_INPUT element.
            /// </summary>
            public uint ProvisioningMode;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ProvisioningModeSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("Unprovision_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SetupAndConfigurationService", IsNullable = false)]
        [SerializableAttribute()]
        public class Unprovision_OUTPUT
        {
            public uint ReturnValue;
        }
    }
}
