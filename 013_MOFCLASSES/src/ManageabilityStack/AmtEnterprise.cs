/*
 * Holder types for enterprise, application and storage-allocation entries. Each pairs a numeric
 * Handle with its data and uses one name field as its ToString text.
 */
using System;

namespace ManageabilityStack
{
	public class AmtEnterprise
	{
		public String Name;
		public UInt32 Handle;
		public override String ToString()
		{
			return Name;
		}
	}

	public class AmtApplication
	{
        /// <summary>
        /// Every name and flag property reads through this object on each access; only the UUID is
        /// converted once, in the constructor.
        /// </summary>
        private StorageApplicationAttributesType appAttributes;
        private Guid uuid;
        public UInt32 Handle;
        public Object Tag;
        public String EnterpriseName { get {return appAttributes.ApplicationAttr.EnterpriseName;} }
        public String VendorName { get { return appAttributes.ApplicationAttr.VendorName; } }
        public String ApplicationName { get { return appAttributes.ApplicationAttr.ApplicationName; } }
        public Guid UUID { get {return uuid;} }
        public Boolean PartnerApplication { get { return appAttributes.Partner; } }
        public UInt32 AttributeType { get { return appAttributes.AttrType; } }
        public Boolean ActiveSession { get { return appAttributes.ActiveSession; } }
        public AmtApplication(UInt32 handle, StorageApplicationAttributesType appAttributes)
        {
            this.Handle = handle;
            this.appAttributes = appAttributes;
            this.uuid = new Guid(appAttributes.ApplicationAttr.UUID);
        }
        public override String ToString()
        {
            return ApplicationName;
        }
	}

	public class AmtStorageAlloc
	{
	    public StorageAllocEntryType storageEntryType;
        public UInt32 Handle;
        public Boolean IsPartner { get { return storageEntryType.IsPartner; } set { storageEntryType.IsPartner = value; } }
        public String SnrpEntryApplicationName { get { return storageEntryType.StorageAllocSnrpEntry.ApplicationName; } set { storageEntryType.StorageAllocSnrpEntry.ApplicationName = value; } }
        public String SnrpEntryVendorName { get { return storageEntryType.StorageAllocSnrpEntry.VendorName; } set { storageEntryType.StorageAllocSnrpEntry.VendorName = value; } }
        public UInt32 TotalAllocationSize { get { return storageEntryType.TotalAllocationSize; } set { storageEntryType.TotalAllocationSize = value; } }
        public UInt32 Attribute { get { return storageEntryType.AttrType; } set { storageEntryType.AttrType = value; } }

        /// <summary>
        /// Also creates the nested SNRP entry, so the SnrpEntry properties have a nested object to
        /// read and write on a newly built allocation.
        /// </summary>
        public AmtStorageAlloc(){
            storageEntryType = new StorageAllocEntryType();
            storageEntryType.StorageAllocSnrpEntry = new StorageAllocSnrpEntryType();
        }

		/// <summary>
		/// Wraps an existing entry together with its handle; the properties then read and write
		/// this entry's fields.
		/// </summary>
		public AmtStorageAlloc(UInt32 handle, StorageAllocEntryType storageEntryType)
		{
            this.Handle = handle;
            this.storageEntryType = storageEntryType;
		}

		public override String ToString()
		{
            return SnrpEntryApplicationName;
		}
	}
}
