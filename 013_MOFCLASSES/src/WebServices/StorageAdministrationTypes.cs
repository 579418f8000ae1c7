// SOAP data types of the device services, in the wsdl-generated style of the proxies beside them:
// only the types and members that the stack uses.
using System;
using System.Xml.Serialization;

namespace ManageabilityStack {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class GlobalStorageAttributesType {
        /// <summary>
        /// XmlSerializer reads and writes these public fields as child elements in declaration
        /// order, so renaming or reordering them changes the SOAP message;
        /// GetGlobalStorageAttributes returns an instance.
        /// </summary>
        public uint TotalStorage;

        public uint TotalAllocatedStorage;

        /// <summary>
        /// SetGlobalStorageAttributes also sends a value under this name, but only when its
        /// MaxPartnerStorageSpecified flag is true, following the XmlSerializer Specified
        /// convention.
        /// </summary>
        public uint MaxPartnerStorage;

        public uint TotalPartnerAllocatedStorage;

        public uint MaxNonPartnerStorage;

        public ushort MaxFpaclEntries;

        public ushort MaxAslEntries;

        public ushort MaxEaclEntries;

        public ushort MaxGroupsPerBlock;

        public ushort MaxMembersPerGroup;

        /// <summary>
        /// SetGlobalStorageAttributes sets this the same way, gated by
        /// MaxNonPartnerTotalAllocationSizeSpecified.
        /// </summary>
        public uint MaxNonPartnerTotalAllocationSize;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageEaclEntryType {
        /// <summary>
        /// AddStorageEaclEntry sends the whole entry and returns a handle, and GetStorageEaclEntry
        /// returns the entry for that handle.
        /// </summary>
        public string EnterpriseName;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageAllocEntryType {
        /// <summary>
        /// Serialized as a nested element carrying the application and vendor names;
        /// AddStorageFpaclEntry sends it and GetStorageAllocEntry returns it.
        /// </summary>
        public StorageAllocSnrpEntryType StorageAllocSnrpEntry;

        public bool IsPartner;

        public uint TotalAllocationSize;

        public uint AttrType;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageAllocSnrpEntryType {
        public string ApplicationName;

        public string VendorName;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageApplicationAttributesType {
        public uint AttrType;

        /// <summary>
        /// Nested element, filled when AdminGetApplicationAttributes returns the attributes for a
        /// handle.
        /// </summary>
        public StorageSnrpApplicationAttributeType ApplicationAttr;

        public uint CurrentAllocationSize;

        public bool ActiveSession;

        public bool Partner;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.intel.com/platform/client/StorageAdministration/2004/01")]
    public class StorageSnrpApplicationAttributeType {
        /// <summary>
        /// Carried as one base64 text element rather than one element per byte, the same encoding
        /// RegisterApplication uses for its UUID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] UUID;

        public string VendorName;

        public string ApplicationName;

        public string EnterpriseName;
    }
}
