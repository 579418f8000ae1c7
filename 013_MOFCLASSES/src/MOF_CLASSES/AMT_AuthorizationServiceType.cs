/*
 * Describes, for XmlSerializer, one CIM class keyed by Name and the request and response bodies of
 * seven of its methods. Optional members come in pairs with a bool XSpecified field: on writing, X
 * is emitted only if its flag is true, and on reading, the flag turns true only if the element was
 * present. Byte arrays travel as base64 text, and uint arrays travel as repeated elements with no
 * wrapper.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_AuthorizationService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_AuthorizationService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
    public class AMT_AuthorizationServiceType
    {
        [CimKeyAttribute()]
        public string Name;

        /// <summary>
        /// Like every nested type here, this is written as a root element of its own, named by
        /// XmlRoot in the class namespace; AnonymousType keeps it from becoming a named schema
        /// type.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddUserAclEntryEx_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddUserAclEntryEx_INPUT
        {
            /// <summary>
            /// A name set here while DigestUsernameSpecified is left false is not written at all;
            /// both must be set for the element to go out.
            /// </summary>
            public string DigestUsername;

            /// <summary>
            /// XmlIgnore keeps the flag itself out of the XML; XmlSerializer reads and writes it
            /// only through the XSpecified naming rule.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestUsernameSpecified;

            /// <summary>
            /// Written as base64 text of the bytes, so {1, 2, 3} goes out as AQID.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] DigestPassword;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestPasswordSpecified;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] KerberosUserSid;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool KerberosUserSidSpecified;

            /// <summary>
            /// Has no Specified flag, so it is always written, including when left at 0.
            /// </summary>
            public uint AccessPermission;

            /// <summary>
            /// Each item becomes a sibling Realms element with no wrapper: {3, 5} writes two Realms
            /// elements, 3 then 5, and a null array writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Realms")]
            public uint[] Realms;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddUserAclEntryEx_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddUserAclEntryEx_OUTPUT
        {
            public uint Handle;

            /// <summary>
            /// After reading, false means the reply had no Handle element and Handle is still 0.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool HandleSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateUserAclEntries_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateUserAclEntries_INPUT
        {
            /// <summary>
            /// Always written; if the caller sets nothing, the default 0 is sent.
            /// </summary>
            public uint StartIndex;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateUserAclEntries_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateUserAclEntries_OUTPUT
        {
            /// <summary>
            /// Both counts are read with Specified flags, so a reply missing TotalCount or
            /// HandlesCount can be told apart from one that sent 0.
            /// </summary>
            public uint TotalCount;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TotalCountSpecified;

            public uint HandlesCount;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool HandlesCountSpecified;

            /// <summary>
            /// Nothing here ties HandlesCount to the length of Handles; both are taken as the reply
            /// sent them.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Handles")]
            public uint[] Handles;

            public uint ReturnValue;
        }

        /// <summary>
        /// Has no fields, so the request body is an empty GetAdminAclEntry_INPUT element.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetAdminAclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetAdminAclEntry_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetAdminAclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetAdminAclEntry_OUTPUT
        {
            public string Username;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool UsernameSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetUserAclEntryEx_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetUserAclEntryEx_INPUT
        {
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetUserAclEntryEx_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetUserAclEntryEx_OUTPUT
        {
            /// <summary>
            /// Uses the same optional trio as the AddUserAclEntryEx request; on reading, each
            /// Specified flag shows which of username, password and SID the reply carried.
            /// </summary>
            public string DigestUsername;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestUsernameSpecified;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] DigestPassword;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestPasswordSpecified;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] KerberosUserSid;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool KerberosUserSidSpecified;

            public uint AccessPermission;

            [System.Xml.Serialization.XmlElementAttribute("Realms")]
            public uint[] Realms;

            /// <summary>
            /// Unlike the optional fields above, a missing ReturnValue reads as 0, and nothing
            /// tells it apart from a sent 0.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveUserAclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveUserAclEntry_INPUT
        {
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveUserAclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveUserAclEntry_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetAdminAclEntryEx_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetAdminAclEntryEx_INPUT
        {
            /// <summary>
            /// Neither field has a Specified flag; a null Username or DigestPassword is left out,
            /// and any non-null value is always written.
            /// </summary>
            public string Username;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] DigestPassword;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetAdminAclEntryEx_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetAdminAclEntryEx_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("UpdateUserAclEntryEx_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class UpdateUserAclEntryEx_INPUT
        {
            /// <summary>
            /// Always written, as are AccessPermission and the Realms items; the three optional
            /// members between them go out only when their Specified flags are set.
            /// </summary>
            public uint Handle;

            public string DigestUsername;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestUsernameSpecified;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] DigestPassword;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool DigestPasswordSpecified;

            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] KerberosUserSid;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool KerberosUserSidSpecified;

            public uint AccessPermission;

            [System.Xml.Serialization.XmlElementAttribute("Realms")]
            public uint[] Realms;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("UpdateUserAclEntryEx_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_AuthorizationService", IsNullable = false)]
        [SerializableAttribute()]
        public class UpdateUserAclEntryEx_OUTPUT
        {
            public uint ReturnValue;
        }
    }
}
