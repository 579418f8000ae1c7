/*
 * Describes, for XmlSerializer, a CIM instance keyed by InstanceID with two optional string
 * fields.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_MPSUsernamePassword: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MPSUsernamePassword")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_MPSUsernamePassword", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_MPSUsernamePassword", IsNullable = false)]
    public class AMT_MPSUsernamePasswordType
    {
        [CimKeyAttribute()]
        public string InstanceID;

        public string RemoteID;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemoteIDSpecified;

        /// <summary>
        /// Written only when SecretSpecified is true, even if Secret is non-null; RemoteID and its
        /// flag follow the same rule.
        /// </summary>
        public string Secret;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SecretSpecified;
    }
}
