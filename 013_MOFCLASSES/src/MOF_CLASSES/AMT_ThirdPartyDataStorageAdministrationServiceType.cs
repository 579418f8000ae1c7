/*
 * Lays out, for XmlSerializer, the third-party data storage administration service: an instance
 * carrying only its CimKeyAttribute Name, plus nested X_INPUT and X_OUTPUT pairs that each have
 * their own root element in the service namespace. Entries are named by uint values. The Handle
 * returned by both Add outputs and the uint arrays returned by the enumerate and
 * registered-applications outputs have the same type as the Handle taken by the Get, Remove,
 * Update, AdminGetApplicationAttributes and AdminRemoveApplication inputs, so a value read from a
 * reply fits a later request unchanged. Every OUTPUT class ends with a uint ReturnValue that has
 * no Specified flag.
 */
namespace MOF_CLASSES
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// WS-Management shape of AMT_ThirdPartyDataStorageAdministrationService: the fields and method bodies that the stack uses.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlType(Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService")]
    [System.Xml.Serialization.XmlRootAttribute("AMT_ThirdPartyDataStorageAdministrationService", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
    public class AMT_ThirdPartyDataStorageAdministrationServiceType
    {
        /// <summary>
        /// Name is the instance's only field and the only field in this file tagged
        /// CimKeyAttribute. It is written whenever it is non-null.
        /// </summary>
        [CimKeyAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddStorageEaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddStorageEaclEntry_INPUT
        {
            /// <summary>
            /// EnterpriseName has no Specified flag, so the request carries it whenever it is
            /// non-null. When it is null, the request is an empty AddStorageEaclEntry_INPUT
            /// element.
            /// </summary>
            public string EnterpriseName;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddStorageEaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddStorageEaclEntry_OUTPUT
        {
            /// <summary>
            /// Handle travels together with HandleSpecified. A reply without a Handle element
            /// leaves Handle at 0 and the flag false, so check the flag before reusing Handle in a
            /// later request.
            /// </summary>
            public uint Handle;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool HandleSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddStorageFpaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddStorageFpaclEntry_INPUT
        {
            /// <summary>
            /// None of these five fields has a Specified flag. AttrType, IsPartner and
            /// TotalAllocationSize are always written (IsPartner as false when unset), while
            /// ApplicationName and VendorName are left out only when null.
            /// </summary>
            public uint AttrType;

            public string ApplicationName;

            public string VendorName;

            public bool IsPartner;

            /// <summary>
            /// TotalAllocationSize is a uint, so the size sent can range from 0 to 4294967295, and
            /// an unset field sends 0.
            /// </summary>
            public uint TotalAllocationSize;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AddStorageFpaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AddStorageFpaclEntry_OUTPUT
        {
            /// <summary>
            /// This follows the same optional pattern as the Eacl Add reply: test HandleSpecified
            /// before trusting Handle, since 0 is also what a missing element leaves.
            /// </summary>
            public uint Handle;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool HandleSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminGetApplicationAttributes_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminGetApplicationAttributes_INPUT
        {
            /// <summary>
            /// Handle is always written, so a request built without setting it sends 0.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminGetApplicationAttributes_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminGetApplicationAttributes_OUTPUT
        {
            /// <summary>
            /// Every member of this reply except ReturnValue is optional. After deserialization
            /// each XSpecified flag is true only for elements the reply contained, so a false flag
            /// means the field holds its default rather than received data.
            /// </summary>
            public uint AttrType;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool AttrTypeSpecified;

            /// <summary>
            /// UUID is carried as base64 text, for instance 16 bytes as 24 characters, and
            /// UUIDSpecified guards it like the other optional members.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
            public byte[] UUID;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool UUIDSpecified;

            public string VendorName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool VendorNameSpecified;

            public string ApplicationName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ApplicationNameSpecified;

            public string EnterpriseName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool EnterpriseNameSpecified;

            public uint CurrentAllocationSize;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool CurrentAllocationSizeSpecified;

            /// <summary>
            /// ActiveSession and Partner read as false both when the reply says false and when it
            /// omits them. Only their Specified flags tell the two cases apart.
            /// </summary>
            public bool ActiveSession;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ActiveSessionSpecified;

            public bool Partner;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PartnerSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminGetRegisteredApplications_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminGetRegisteredApplications_INPUT
        {
            /// <summary>
            /// StartIndex is a uint in this request, 0 to 4294967295. It is always written, so an
            /// unset field sends 0.
            /// </summary>
            public uint StartIndex;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminGetRegisteredApplications_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminGetRegisteredApplications_OUTPUT
        {
            /// <summary>
            /// Each handle arrives as its own ApplicationHandles element with no wrapper, so three
            /// handles mean three sibling elements. A null or empty array writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ApplicationHandles")]
            public uint[] ApplicationHandles;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminRemoveApplication_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminRemoveApplication_INPUT
        {
            /// <summary>
            /// Handle takes a uint like the items of ApplicationHandles, so one of those values
            /// fits here without conversion. It is always written.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("AdminRemoveApplication_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class AdminRemoveApplication_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateStorageAllocEntries_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateStorageAllocEntries_INPUT
        {
            /// <summary>
            /// StartIndex is a ushort in this request, 0 to 65535, and is always written.
            /// </summary>
            public ushort StartIndex;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateStorageAllocEntries_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateStorageAllocEntries_OUTPUT
        {
            /// <summary>
            /// The reply holds one Handles element per uint, with no wrapper element. A null or
            /// empty array writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Handles")]
            public uint[] Handles;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateStorageEaclEntries_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateStorageEaclEntries_INPUT
        {
            /// <summary>
            /// StartIndex has the same ushort range, 0 to 65535, as in the allocation entry
            /// enumeration request.
            /// </summary>
            public ushort StartIndex;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("EnumerateStorageEaclEntries_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class EnumerateStorageEaclEntries_OUTPUT
        {
            /// <summary>
            /// The reply holds one Handles element per uint, matching the type of the Handle taken
            /// by GetStorageEaclEntry_INPUT and RemoveStorageEaclEntry_INPUT.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Handles")]
            public uint[] Handles;

            public uint ReturnValue;
        }

        /// <summary>
        /// This class has no fields, so the request is an empty GetGlobalStorageAttributes_INPUT
        /// root element.
        /// </summary>
        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetGlobalStorageAttributes_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetGlobalStorageAttributes_INPUT
        {
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetGlobalStorageAttributes_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetGlobalStorageAttributes_OUTPUT
        {
            /// <summary>
            /// Every value in this reply has a Specified flag, so read TotalStorage and the others
            /// only when their flag is true. The uint size fields range from 0 to 4294967295.
            /// </summary>
            public uint TotalStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TotalStorageSpecified;

            public uint TotalAllocatedStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TotalAllocatedStorageSpecified;

            public uint MaxPartnerStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxPartnerStorageSpecified;

            public uint TotalPartnerAllocatedStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TotalPartnerAllocatedStorageSpecified;

            public uint MaxNonPartnerStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxNonPartnerStorageSpecified;

            /// <summary>
            /// MaxFpaclEntries, MaxAslEntries, MaxEaclEntries, MaxGroupsPerBlock and
            /// MaxMembersPerGroup are ushort, so each tops out at 65535.
            /// </summary>
            public ushort MaxFpaclEntries;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxFpaclEntriesSpecified;

            public ushort MaxAslEntries;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxAslEntriesSpecified;

            public ushort MaxEaclEntries;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxEaclEntriesSpecified;

            public ushort MaxGroupsPerBlock;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxGroupsPerBlockSpecified;

            public ushort MaxMembersPerGroup;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxMembersPerGroupSpecified;

            /// <summary>
            /// In this reply, MaxNonPartnerTotalAllocationSize is a uint and follows the same
            /// optional pattern as the fields above it.
            /// </summary>
            public uint MaxNonPartnerTotalAllocationSize;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxNonPartnerTotalAllocationSizeSpecified;

            /// <summary>
            /// A reply that omits ReturnValue leaves it at 0 even when some optional fields above
            /// did arrive.
            /// </summary>
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetStorageAllocEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetStorageAllocEntry_INPUT
        {
            /// <summary>
            /// Handle is always written. Its uint type matches the Handles items of
            /// EnumerateStorageAllocEntries_OUTPUT.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetStorageAllocEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetStorageAllocEntry_OUTPUT
        {
            /// <summary>
            /// These fields mirror those of AddStorageFpaclEntry_INPUT, but here each is optional,
            /// so a partial reply leaves unsent members at their defaults with their flags false.
            /// </summary>
            public uint AttrType;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool AttrTypeSpecified;

            public string ApplicationName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool ApplicationNameSpecified;

            public string VendorName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool VendorNameSpecified;

            /// <summary>
            /// IsPartner reads as false both when the reply says false and when it omits the
            /// element. IsPartnerSpecified separates the two cases.
            /// </summary>
            public bool IsPartner;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool IsPartnerSpecified;

            public uint TotalAllocationSize;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool TotalAllocationSizeSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetStorageEaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetStorageEaclEntry_INPUT
        {
            /// <summary>
            /// The Eacl entry request always writes Handle, so an unset field sends 0.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("GetStorageEaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class GetStorageEaclEntry_OUTPUT
        {
            /// <summary>
            /// EnterpriseName is optional. When EnterpriseNameSpecified is false after reading,
            /// EnterpriseName stays null on the newly created object.
            /// </summary>
            public string EnterpriseName;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool EnterpriseNameSpecified;

            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveStorageEaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveStorageEaclEntry_INPUT
        {
            /// <summary>
            /// The Eacl removal request always writes its single uint Handle.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveStorageEaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveStorageEaclEntry_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveStorageFpaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveStorageFpaclEntry_INPUT
        {
            /// <summary>
            /// The Fpacl removal request likewise always writes its single uint Handle.
            /// </summary>
            public uint Handle;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("RemoveStorageFpaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class RemoveStorageFpaclEntry_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetGlobalStorageAttributes_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetGlobalStorageAttributes_INPUT
        {
            /// <summary>
            /// Both members are optional and independent. Setting only MaxPartnerStorageSpecified
            /// sends MaxPartnerStorage alone, and with both flags false the request is an empty
            /// element.
            /// </summary>
            public uint MaxPartnerStorage;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxPartnerStorageSpecified;

            /// <summary>
            /// MaxNonPartnerTotalAllocationSize is a ushort here, 0 to 65535, written only when its
            /// Specified flag is true.
            /// </summary>
            public ushort MaxNonPartnerTotalAllocationSize;

            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool MaxNonPartnerTotalAllocationSizeSpecified;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("SetGlobalStorageAttributes_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class SetGlobalStorageAttributes_OUTPUT
        {
            public uint ReturnValue;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("UpdateStorageFpaclEntry_INPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class UpdateStorageFpaclEntry_INPUT
        {
            /// <summary>
            /// Both fields are uint with no Specified flag, so every request carries both. For
            /// instance, Handle 5 and NewAllocationSize 4096 go as two elements, and an unset size
            /// sends 0.
            /// </summary>
            public uint Handle;

            public uint NewAllocationSize;
        }

        [System.Xml.Serialization.XmlType(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("UpdateStorageFpaclEntry_OUTPUT", Namespace = "http://intel.com/wbem/wscim/1/amt-schema/1/AMT_ThirdPartyDataStorageAdministrationService", IsNullable = false)]
        [SerializableAttribute()]
        public class UpdateStorageFpaclEntry_OUTPUT
        {
            /// <summary>
            /// Like every other ReturnValue in this file, this one reads as 0 when the reply omits
            /// it.
            /// </summary>
            public uint ReturnValue;
        }
    }
}
