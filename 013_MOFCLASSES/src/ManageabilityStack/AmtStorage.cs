/*
 * Keeps a client-side view of a managed device's third-party data storage: the global storage
 * totals, the registered applications, the enterprise access entries and the allocation entries,
 * plus block allocation through connected wrapper sessions. Most public methods first check
 * system.LimitedFeatures and then either return fixed figures or refuse. Otherwise they use the
 * private WSMAN_ helpers when system.WsMan is set, and the administration service object when it
 * is not. Each list is held twice: as a last-known array that getters return until a change or
 * ClearCache sets it to null, and as a handle-keyed Hashtable that lets a refresh reuse the
 * objects of handles it already knows. Wrapper sessions are kept in WrapperTable, keyed by
 * application handle or by session handle, and Dispose releases them together.
 */
using System;

namespace ManageabilityStack
{
	/// <summary>
	/// Public methods read system.WsMan again on every call, so the transport for a given call
	/// depends on the system object's state at that moment and not at construction.
	/// </summary>
	public class AmtStorage 
	{
		/// <summary>
		/// Public methods that test LimitedFeatures dereference this field without a null check, so
		/// it must be set before they run; only the WSMAN_ helpers accept a null system.
		/// </summary>
		private AmtSystem system;
		/// <summary>
		/// Used whenever system.WsMan is null, and its Url is read by both GetStorageWrapper
		/// overloads when they need a new wrapper.
		/// </summary>
		private StorageAdministrationService storageAdministrationService;

		//
		// WSMAN API
		//
		private AmtCallStatus WSMAN_GetGlobalStorageAttributes(
			out uint TotalStorage,
			out uint TotalAllocatedStorage,
			out uint MaxPartnerStorage,
			out uint TotalPartnerAllocatedStorage,
			out uint MaxNonPartnerStorage,
			out ushort MaxFpaclEntries,
			out ushort MaxAslEntries,
			out ushort MaxEaclEntries,
			out ushort MaxGroupsPerBlock,
			out ushort MaxMembersPerGroup,
			out uint MaxNonPartnerTotalAllocationSize
		) {
			// C# requires every out parameter to be assigned before any return, including the
			// early NO_WSMAN return, so all eleven are zeroed first.
			TotalStorage = 0;
			TotalAllocatedStorage = 0;
			MaxPartnerStorage = 0;
			TotalPartnerAllocatedStorage = 0;
			MaxNonPartnerStorage = 0;
			MaxFpaclEntries = 0;
			MaxAslEntries = 0;
			MaxEaclEntries = 0;
			MaxGroupsPerBlock = 0;
			MaxMembersPerGroup = 0;
			MaxNonPartnerTotalAllocationSize = 0;

			// Without a WSMAN connection nothing is sent and every out value stays at its zero
			// default.
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			// No fields are set on this input; the call is made with an empty request of this
			// type.
			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetGlobalStorageAttributes_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetGlobalStorageAttributes_INPUT();

			// Invoke's result is explicitly cast to the matching OUTPUT type, so a reply object of
			// another type throws InvalidCastException here rather than yielding null.
			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetGlobalStorageAttributes_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetGlobalStorageAttributes_OUTPUT)
				system.WsMan.Invoke(input);

			// A missing reply is an exception, whereas a device error comes back as a nonzero
			// status.
			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.GetGlobalStorageAttributes WSMAN call FAILED");

			// Out values are filled only on success and only for fields the reply marks as
			// specified; others stay zero.
			if (output.ReturnValue == 0) {
				if (output.TotalStorageSpecified)
					TotalStorage = output.TotalStorage;
				if (output.TotalAllocatedStorageSpecified)
					TotalAllocatedStorage = output.TotalAllocatedStorage;
				if (output.MaxPartnerStorageSpecified)
					MaxPartnerStorage = output.MaxPartnerStorage;
				if (output.TotalPartnerAllocatedStorageSpecified)
					TotalPartnerAllocatedStorage = output.TotalPartnerAllocatedStorage;
				if (output.MaxNonPartnerStorageSpecified)
					MaxNonPartnerStorage = output.MaxNonPartnerStorage;
				if (output.MaxFpaclEntriesSpecified)
					MaxFpaclEntries = output.MaxFpaclEntries;
				if (output.MaxAslEntriesSpecified)
					MaxAslEntries = output.MaxAslEntries;
				if (output.MaxEaclEntriesSpecified)
					MaxEaclEntries = output.MaxEaclEntries;
				if (output.MaxGroupsPerBlockSpecified)
					MaxGroupsPerBlock = output.MaxGroupsPerBlock;
				if (output.MaxMembersPerGroupSpecified)
					MaxMembersPerGroup = output.MaxMembersPerGroup;
				if (output.MaxNonPartnerTotalAllocationSizeSpecified)
					MaxNonPartnerTotalAllocationSize = output.MaxNonPartnerTotalAllocationSize;
			}

			// ReturnValue is cast straight to the enum, so a device code that AmtCallStatus does
			// not name still passes through as its raw number.
			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Sends new limits for partner storage and for the non-partner total allocation size and
		/// returns the device status; no local state is changed here. The size parameter is a
		/// ushort, so it takes values 0 to 65535, although the getter reports the same attribute as
		/// a uint.
		/// </summary>
		private AmtCallStatus WSMAN_SetGlobalStorageAttributes(
			uint MaxPartnerStorage,
			ushort MaxNonPartnerTotalAllocationSize
		) {
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.SetGlobalStorageAttributes_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.SetGlobalStorageAttributes_INPUT();

			// A zero value is sent as not specified, so zero cannot be set as a limit; it leaves
			// that attribute unchanged on the device.
			input.MaxPartnerStorageSpecified = (MaxPartnerStorage != 0);
			input.MaxPartnerStorage = MaxPartnerStorage;

			// For example, a call with (65536, 0) flags only MaxPartnerStorage as specified, so
			// only that limit is sent as a new value.
			input.MaxNonPartnerTotalAllocationSizeSpecified = (MaxNonPartnerTotalAllocationSize != 0);
			input.MaxNonPartnerTotalAllocationSize = MaxNonPartnerTotalAllocationSize;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.SetGlobalStorageAttributes_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.SetGlobalStorageAttributes_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.SetGlobalStorageAttributes WSMAN call FAILED");

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Fetches the handle list that GetRegisteredApplications uses. On this path the
		/// application count is taken from the length of the returned array.
		/// </summary>
		private AmtCallStatus WSMAN_AdminGetRegisteredApplications(
			out uint[] ApplicationHandles
		) {
			// Null is what the caller receives for NO_WSMAN or a nonzero status, and
			// GetRegisteredApplications then counts zero applications.
			ApplicationHandles = null;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetRegisteredApplications_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetRegisteredApplications_INPUT();

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetRegisteredApplications_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetRegisteredApplications_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.AdminGetRegisteredApplications WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				// The handle array is passed through as received and may be null even on success.
				ApplicationHandles = output.ApplicationHandles;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Reads one application's record by handle. Each out value is copied only when the reply
		/// flags it as specified, so a partial reply mixes device values with the defaults below.
		/// </summary>
		private AmtCallStatus WSMAN_AdminGetApplicationAttributes(
			uint Handle,
			out uint AttrType,
			out byte[] UUID,
			out string VendorName,
			out string ApplicationName,
			out string EnterpriseName,
			out uint CurrentAllocationSize,
			out bool ActiveSession,
			out bool Partner
		) {
			// All eight out parameters need a value before the early return, so each starts as
			// null, 0 or false.
			UUID = null;
			AttrType = 0;
			VendorName = null;
			ApplicationName = null;
			EnterpriseName = null;
			CurrentAllocationSize = 0;
			ActiveSession = false;
			Partner = false;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetApplicationAttributes_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetApplicationAttributes_INPUT();

			input.Handle = Handle;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetApplicationAttributes_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminGetApplicationAttributes_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.AdminGetApplicationAttributes WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				if (output.UUIDSpecified) UUID = output.UUID;
				if (output.AttrTypeSpecified) AttrType = output.AttrType;
				if (output.VendorNameSpecified) VendorName = output.VendorName;
				if (output.ApplicationNameSpecified) ApplicationName = output.ApplicationName;
				if (output.EnterpriseNameSpecified) EnterpriseName = output.EnterpriseName;
				if (output.CurrentAllocationSizeSpecified) CurrentAllocationSize = output.CurrentAllocationSize;
				if (output.ActiveSessionSpecified) ActiveSession = output.ActiveSession;
				if (output.PartnerSpecified) Partner = output.Partner;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Deletes a registered application by handle and returns only the device status.
		/// RemoveApplication clears the related caches before it calls this.
		/// </summary>
		private AmtCallStatus WSMAN_AdminRemoveApplication(
			uint Handle
		) {
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminRemoveApplication_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminRemoveApplication_INPUT();

			input.Handle = Handle;
			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminRemoveApplication_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AdminRemoveApplication_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.AdminRemoveApplication WSMAN call FAILED");

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Creates an enterprise access entry for the name and returns the handle the device
		/// assigns. Handle stays 0 on failure or when the reply leaves it unspecified, and
		/// AddEnterpriseEntry passes that 0 on.
		/// </summary>
		private AmtCallStatus WSMAN_AddStorageEaclEntry(
			string EnterpriseName,
			out uint Handle
		) {
			Handle = 0;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageEaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageEaclEntry_INPUT();

			input.EnterpriseName = EnterpriseName;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageEaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageEaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.AddStorageEaclEntry WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				if (output.HandleSpecified) Handle = output.Handle;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Lists enterprise entry handles. The array is passed on as received, and
		/// GetEnterpriseEntries takes its length as the entry count.
		/// </summary>
		private AmtCallStatus WSMAN_EnumerateStorageEaclEntries(
			out uint[] Handles
		) {
			Handles = null;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageEaclEntries_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageEaclEntries_INPUT();

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageEaclEntries_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageEaclEntries_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.EnumerateStorageEaclEntries WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				Handles = output.Handles;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Looks up the name stored under one enterprise handle. EnterpriseName stays null on
		/// failure, and GetEnterpriseEntries stores that null as the entry's Name.
		/// </summary>
		private AmtCallStatus WSMAN_GetStorageEaclEntry(
			uint Handle,
			out string EnterpriseName
		) {
			EnterpriseName = null;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageEaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageEaclEntry_INPUT();

			input.Handle = Handle;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageEaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageEaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.GetStorageEaclEntry WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				if (output.EnterpriseNameSpecified) EnterpriseName = output.EnterpriseName;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Deletes an enterprise entry by handle and reports only the device status.
		/// </summary>
		private AmtCallStatus WSMAN_RemoveStorageEaclEntry(
			uint Handle
		) {
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageEaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageEaclEntry_INPUT();

			input.Handle = Handle;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageEaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageEaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.RemoveStorageEaclEntry WSMAN call FAILED");

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Creates an allocation entry from the five values as given and returns the assigned
		/// handle only on success with a specified Handle. No Specified flags are set on this
		/// input.
		/// </summary>
		private AmtCallStatus WSMAN_AddStorageFpaclEntry(
			uint AttrType,
			string ApplicationName,
			string VendorName,
			bool IsPartner,
			uint TotalAllocationSize,
			out uint Handle
		) {
			Handle = 0;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageFpaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageFpaclEntry_INPUT();

			// AddStorageFpaclEntry always passes AttrType 1 and IsPartner true, so through the
			// public API these two inputs never vary.
			input.AttrType = AttrType;
			input.ApplicationName = ApplicationName;
			input.VendorName = VendorName;
			input.IsPartner = IsPartner;
			input.TotalAllocationSize = TotalAllocationSize;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageFpaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.AddStorageFpaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.AddStorageFpaclEntry WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				if (output.HandleSpecified) Handle = output.Handle;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Lists allocation entry handles. As with the enterprise list, GetStorageAllocations uses
		/// the array length as the count.
		/// </summary>
		private AmtCallStatus WSMAN_EnumerateStorageAllocEntries(
			out uint[] Handles
		) {
			Handles = null;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageAllocEntries_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageAllocEntries_INPUT();

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageAllocEntries_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.EnumerateStorageAllocEntries_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.EnumerateStorageAllocEntries WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				Handles = output.Handles;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Reads one allocation entry. GetStorageAllocations copies these values into a
		/// StorageAllocEntryType, so unspecified fields arrive there as 0, null or false.
		/// </summary>
		private AmtCallStatus WSMAN_GetStorageAllocEntry(
			uint Handle,
			out uint AttrType,
			out string ApplicationName,
			out string VendorName,
			out bool IsPartner,
			out uint TotalAllocationSize
		) {
			AttrType = 0;
			ApplicationName = null;
			VendorName = null;
			IsPartner = false;
			TotalAllocationSize = 0;

			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageAllocEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageAllocEntry_INPUT();

			input.Handle = Handle;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageAllocEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.GetStorageAllocEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.GetStorageAllocEntry WSMAN call FAILED");

			if (output.ReturnValue == 0) {
				if (output.AttrTypeSpecified) AttrType = output.AttrType;
				if (output.ApplicationNameSpecified) ApplicationName = output.ApplicationName;
				if (output.VendorNameSpecified) VendorName = output.VendorName;
				if (output.IsPartnerSpecified) IsPartner = output.IsPartner;
				if (output.TotalAllocationSizeSpecified) TotalAllocationSize = output.TotalAllocationSize;
			}

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Sends only the handle and the new size. The local AmtStorageAlloc is changed by the
		/// public UpdateStorageFpaclEntry, not here.
		/// </summary>
		private AmtCallStatus WSMAN_UpdateStorageFpaclEntry(
			uint Handle,
			uint NewAllocationSize
		) {
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.UpdateStorageFpaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.UpdateStorageFpaclEntry_INPUT();

			input.Handle = Handle;
			input.NewAllocationSize = NewAllocationSize;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.UpdateStorageFpaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.UpdateStorageFpaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.UpdateStorageFpaclEntry WSMAN call FAILED");

			return (AmtCallStatus) output.ReturnValue;
		}
		/// <summary>
		/// Deletes an allocation entry by handle and returns the device status unchanged.
		/// </summary>
		private AmtCallStatus WSMAN_RemoveStorageFpaclEntry(
			uint Handle
		) {
			if (system == null || system.WsMan == null) return AmtCallStatus.NO_WSMAN;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageFpaclEntry_INPUT input = 
				new MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageFpaclEntry_INPUT();

			input.Handle = Handle;

			MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageFpaclEntry_OUTPUT output =
				(MOF_CLASSES.AMT_ThirdPartyDataStorageAdministrationServiceType.RemoveStorageFpaclEntry_OUTPUT)
				system.WsMan.Invoke(input);

			if (output == null)
				throw new Exception("AMT_ThirdPartyDataStorageAdministrationService.RemoveStorageFpaclEntry WSMAN call FAILED");

			return (AmtCallStatus) output.ReturnValue;
		}
		//
		// Wrapper support code
		//
		private System.Collections.Hashtable WrapperTable = new System.Collections.Hashtable();
		/// <summary>
		/// Set once by GetRegisteredApplications on reduced-feature systems. It comes from the
		/// string-identity GetStorageWrapper, so it is also held in WrapperTable and Dispose
		/// reaches it. While it is non-null, GetStorageBlocks uses it for every application.
		/// </summary>
		private AmtStorageWrapper SingleWrapper = null;
		//
		// Dispose support code
		//
		public AmtStorage(AmtSystem system, StorageAdministrationService storageAdministrationService, StorageService storageService) {
			// All list and attribute caches start null, so the first call to each getter queries
			// the device or builds the fixed values.
			this.system = system;
			this.storageAdministrationService = storageAdministrationService;
		}
		public void Dispose() {
			// Every wrapper opened by this object is disposed, whichever key it was stored under;
			// the table itself is not cleared.
			foreach (AmtStorageWrapper wrapper in WrapperTable.Values) wrapper.Dispose();
			// After this the service reference is null, so the non-WSMAN paths and any
			// GetStorageWrapper call that needs a new wrapper would throw on it. Call Dispose only
			// when the object is no longer used.
			storageAdministrationService = null;
		}
		//
		// Cache support code
		//
		// Last-Known-State Caches
		public void ClearCache() {
			// The handle-keyed tables AmtApplicationCache, enterpriseCache and
			// storageAllocationsCache are kept. A refetch after this still reuses the existing
			// objects for known handles and queries only new handles.
			StorageAttributesCache = null;
			RegisteredApplicationsCache = null;
			EnterpriseEntriesCache = null;
			StorageAllocationsCache = null;
		}
		public void ClearAttributesCache() {
			// Drops only the global totals and leaves the three lists cached.
			StorageAttributesCache = null;
		}
		/// <summary>
		/// Reloads all four caches in turn; any cache still set is returned as is, so call
		/// ClearCache first for fresh data.
		/// </summary>
		public void FetchCache() {
			// On reduced-feature systems the second call opens the shared wrapper, so FetchCache
			// is one way SingleWrapper gets set before GetStorageBlocks runs.
			GetStorageAttributes();
			GetRegisteredApplications();
			GetEnterpriseEntries();
			GetStorageAllocations();
		}
		//
		// Registered Application support
		//
		private System.Collections.Hashtable AmtApplicationCache = new System.Collections.Hashtable();
		/// <summary>
		/// Null means not loaded, and an empty array means loaded with no applications.
		/// AmtApplicationCache maps handles to the same AmtApplication objects held here.
		/// </summary>
		private AmtApplication[] RegisteredApplicationsCache = null;
		// Public API
		public AmtApplication[] GetRegisteredApplications() {

			// RemoveApplication, both AllocateBlock overloads and ClearCache are what set this
			// back to null.
			if (RegisteredApplicationsCache != null) return RegisteredApplicationsCache;

			// The LimitedFeatures branch is checked before WsMan. It never calls the WSMAN or
			// administration-service helpers, only the shared wrapper.
			if (system.LimitedFeatures) {
				AmtStorageWrapper.AmtStorageStatus wrapperStatus;
				if (SingleWrapper == null) {
					// On reduced-feature systems there is no administration service, so one shared
					// wrapper is opened under a fixed identity and reused; if it cannot connect
					// the method returns null and caches nothing, so the next call tries again.
					AmtStorageWrapper newWrapper;
					wrapperStatus = GetStorageWrapper("Intel", "Intel", "Agent Foundations", new Guid("{31313131-3131-3131-3131-313131313131}"), out newWrapper);
					if (wrapperStatus != AmtStorageWrapper.AmtStorageStatus.SUCCESS) return null;
					// The wrapper is stored only after a successful connect. A failing first
					// attempt leaves SingleWrapper null, and GetStorageBlocks then falls back to
					// per-application wrappers.
					SingleWrapper = newWrapper;
				}
				AmtStorageApplication[] wrapperApps;
				// If listing through the wrapper fails, an empty array is cached, so later calls
				// return it without retrying until the cache is cleared.
				if (SingleWrapper.GetRegisteredApplications(out wrapperApps) == AmtStorageWrapper.AmtStorageStatus.SUCCESS) {
					System.Collections.ArrayList apps = new System.Collections.ArrayList();
					// Each entry is built from the wrapper's vendor, application and enterprise
					// names only. Attribute type, allocation size, session and partner flags are
					// set to fixed values rather than read from the device.
					foreach (AmtStorageApplication app in wrapperApps) {
						StorageApplicationAttributesType newApp = new StorageApplicationAttributesType();
						newApp.ApplicationAttr = new StorageSnrpApplicationAttributeType();
						newApp.AttrType = 0;
						// The wrapper's own session handle is marked with the GUID it was opened
						// with; every other application gets a distinct fixed UUID so the two can
						// be told apart in the list.
						if (SingleWrapper.GetHandle() == app.Handle) {
							newApp.ApplicationAttr.UUID = new Guid("{31313131-3131-3131-3131-313131313131}").ToByteArray();
						} else {
							newApp.ApplicationAttr.UUID = new Guid("{00000000-0000-0000-3131-313131313131}").ToByteArray();
						}
						newApp.ApplicationAttr.VendorName = app.Vendor;
						newApp.ApplicationAttr.ApplicationName = app.Application;
						newApp.ApplicationAttr.EnterpriseName = app.Enterprise;
						// Reduced-feature systems report a fixed three 64 KiB blocks, 3 * 65536 =
						// 196608 bytes, matching the totals in GetStorageAttributes and
						// GetStorageAllocations.
						newApp.CurrentAllocationSize = 3 * 65536;
						// ActiveSession is reported false for every entry, including the wrapper's
						// own session.
						newApp.ActiveSession = false;
						newApp.Partner = true;
						// The wrapper's application handle becomes the AmtApplication handle,
						// which GetStorageBlocks later passes to GetBlockList.
						apps.Add(new AmtApplication(app.Handle, newApp));
					}
					// ToArray with a type argument yields a typed array, so the cast holds.
					// AmtApplicationCache is not filled on this branch.
					RegisteredApplicationsCache = (AmtApplication[])apps.ToArray(typeof(AmtApplication));
				} else {
					RegisteredApplicationsCache = new AmtApplication[0];
				}
				return RegisteredApplicationsCache;
			}

			// ApplicationsReturned decides the empty case. On WSMAN it is the handle array length;
			// on the service path it is the count the service reports.
			uint TotalApplications = 0, ApplicationsReturned = 0; uint[] ApplicationHandles;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_AdminGetRegisteredApplications(out ApplicationHandles);
				if (ApplicationHandles == null) ApplicationsReturned = 0; else ApplicationsReturned = (uint) ApplicationHandles.Length;
			} else {
				status = (AmtCallStatus) storageAdministrationService.AdminGetRegisteredApplications(0x01, out TotalApplications, out ApplicationsReturned, out ApplicationHandles);
			}

			// When there are no handles the cache is set to an empty array but this call returns
			// null; later calls hit the cache and return the empty array, so callers must handle
			// both.
			if (ApplicationsReturned == 0) {
				RegisteredApplicationsCache = new AmtApplication[0];
				return null;
			}

			// Hashtable.Add throws on a repeated handle, which would stop the rebuild before the
			// swap below, leaving both caches unchanged.
			System.Collections.Hashtable newCache = new System.Collections.Hashtable();
			// For example, if the old table held handles 5 and 7 and the device now reports 7 and
			// 9, the object for 7 is reused, 9 is queried, and 5 is gone after the swap.
			AmtApplication[] newAppsCache = new AmtApplication[ApplicationHandles.Length];

			for (int i=0; i < ApplicationHandles.Length; i++) {
				// Applications already seen keep their existing objects, so references held
				// elsewhere stay valid; only unknown handles cost an attribute query. Handles that
				// are no longer reported drop out because the table is rebuilt from the new list.
				AmtApplication cachedApp = (AmtApplication) AmtApplicationCache[ApplicationHandles[i]];
				if (cachedApp != null) {
					newAppsCache[i] = cachedApp;
					newCache.Add(ApplicationHandles[i], cachedApp);
				} else {
					StorageApplicationAttributesType newApp;

					if (system.WsMan != null) {
						uint AttrType; byte[] UUID; string VendorName,ApplicationName,EnterpriseName; uint CurrentAllocationSize;
						bool ActiveSession, Partner;
						// The status of this per-handle query is not checked, so a failed query
						// still yields an entry with nulls and zeros from the out defaults.
						status = WSMAN_AdminGetApplicationAttributes(
							ApplicationHandles[i],
							out AttrType,
							out UUID,
							out VendorName,
							out ApplicationName,
							out EnterpriseName,
							out CurrentAllocationSize,
							out ActiveSession,
							out Partner
						);
						// The separate WSMAN values are packed into the same
						// StorageApplicationAttributesType the service path returns, so
						// AmtApplication is built the same way on both paths.
						newApp = new StorageApplicationAttributesType();
						newApp.ApplicationAttr = new StorageSnrpApplicationAttributeType();
						newApp.AttrType = AttrType;
						newApp.ApplicationAttr.UUID = UUID;
						newApp.ApplicationAttr.VendorName = VendorName;
						newApp.ApplicationAttr.ApplicationName = ApplicationName;
						newApp.ApplicationAttr.EnterpriseName = EnterpriseName;
						newApp.CurrentAllocationSize = CurrentAllocationSize;
						newApp.ActiveSession = ActiveSession;
						newApp.Partner = Partner;
					} else {
						// On the service path the record comes straight from the service call's
						// out parameter, and its status is not checked either.
						status = (AmtCallStatus) storageAdministrationService.AdminGetApplicationAttributes(ApplicationHandles[i], out newApp);
					}
					newAppsCache[i] = new AmtApplication(ApplicationHandles[i], newApp);
					newCache.Add(ApplicationHandles[i], newAppsCache[i]);
				}
			}

			// Both caches are replaced only after the whole list is built, so an exception part
			// way leaves the previous state in place.
			AmtApplicationCache = newCache;
			RegisteredApplicationsCache = newAppsCache;
			return RegisteredApplicationsCache;
		}
		/// <summary>
		/// Returns NOT_PERMITTED on reduced-feature systems without contacting the device or
		/// touching any cache.
		/// </summary>
		public AmtCallStatus RemoveApplication(AmtApplication application) {

			if (system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;

			// Removing an application frees its space, so the global totals are invalidated along
			// with the list.
			RegisteredApplicationsCache = null;
			StorageAttributesCache = null;
			if (system.WsMan != null) {
				// AmtApplicationCache and WrapperTable still hold the removed handle until the
				// next GetRegisteredApplications rebuilds the application table from the device's
				// list; WrapperTable is not rebuilt.
				return WSMAN_AdminRemoveApplication(application.Handle);
			} else {
				return (AmtCallStatus) storageAdministrationService.AdminRemoveApplication(application.Handle);
			}
		}
		/// <summary>
		/// Walks the list from GetRegisteredApplications in order and returns the first match, or
		/// null when the list is null or nothing matches. It may query the device when the list is
		/// not cached.
		/// </summary>
		public AmtApplication LocateApplication(string enterprise, string vendor, string application) {
			AmtApplication[] apps = GetRegisteredApplications();
			// A null list occurs on the first empty WSMAN or service read and when the
			// reduced-feature wrapper cannot connect.
			if (apps == null) return null;
			// CompareTo is called on the cached names, so an entry whose name came back unset
			// (null) throws here; all three names must match exactly, ordinal culture rules aside.
			foreach (AmtApplication app in apps)
				if (app.EnterpriseName.CompareTo(enterprise) == 0 && app.VendorName.CompareTo(vendor) == 0 && app.ApplicationName.CompareTo(application) == 0) 
					return app;
			return null;
		}
		//
		// Global Provisioning Attributes support
		//
		private GlobalStorageAttributesType StorageAttributesCache = null;
		// Public API
		public AmtCallStatus SetStorageAttributes(UInt32 MaxPartnerStorage, UInt16 MaxNonPartnerTotalAllocationSize) {

			// Refused on reduced-feature systems before the cache is touched, so the fixed figures
			// stay cached.
			if (system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;

			// The cache is dropped before the call, so even a failed set forces the next read to
			// go to the device.
			StorageAttributesCache = null;
			if (system.WsMan != null) {
				return WSMAN_SetGlobalStorageAttributes(MaxPartnerStorage, MaxNonPartnerTotalAllocationSize);
			} else {
				// The service path takes explicit specified flags, computed as in
				// WSMAN_SetGlobalStorageAttributes, so on both paths a zero argument is sent as
				// not specified.
				return (AmtCallStatus) storageAdministrationService.SetGlobalStorageAttributes(
					MaxPartnerStorage, (MaxPartnerStorage!=0),
					MaxNonPartnerTotalAllocationSize, (MaxNonPartnerTotalAllocationSize!=0));
			}
		}
		/// <summary>
		/// Returns the cached totals when set. Otherwise it builds them from fixed reduced-feature
		/// figures, the WSMAN helper or the service, and caches the result.
		/// </summary>
		public GlobalStorageAttributesType GetStorageAttributes() {

			if (StorageAttributesCache != null) return StorageAttributesCache;

			GlobalStorageAttributesType newAttr;
			// Reduced-feature systems get fixed figures: all 196608 bytes counted as partner
			// storage and one entry of each list type.
			if (system.LimitedFeatures) {
				newAttr = new GlobalStorageAttributesType();
				newAttr.TotalStorage = 3 * 65536;
				newAttr.TotalAllocatedStorage = 0;
				newAttr.MaxPartnerStorage = 3 * 65536;
				newAttr.TotalPartnerAllocatedStorage = 3 * 65536;
				newAttr.MaxNonPartnerStorage = 0;
				newAttr.MaxFpaclEntries = 1;
				newAttr.MaxAslEntries = 1;
				newAttr.MaxEaclEntries = 1;
				newAttr.MaxGroupsPerBlock = 2;
				newAttr.MaxMembersPerGroup = 2;
				newAttr.MaxNonPartnerTotalAllocationSize = 0;
				StorageAttributesCache = newAttr;
				return StorageAttributesCache;
			}

			AmtCallStatus status;
			if (system.WsMan != null) {
				// The WSMAN helper assigns every out value, so its zeros reach newAttr whenever it
				// returns NO_WSMAN or a nonzero status.
				uint TotalStorage=0, TotalAllocatedStorage=0, MaxPartnerStorage=0, TotalPartnerAllocatedStorage=0,
					 MaxNonPartnerStorage=0, MaxNonPartnerTotalAllocationSize=0;
				ushort MaxFpaclEntries=0, MaxAslEntries=0, MaxEaclEntries=0, MaxGroupsPerBlock=0, MaxMembersPerGroup=0;
				status = WSMAN_GetGlobalStorageAttributes(
					out TotalStorage,
					out TotalAllocatedStorage,
					out MaxPartnerStorage,
					out TotalPartnerAllocatedStorage,
					out MaxNonPartnerStorage,
					out MaxFpaclEntries,
					out MaxAslEntries,
					out MaxEaclEntries,
					out MaxGroupsPerBlock,
					out MaxMembersPerGroup,
					out MaxNonPartnerTotalAllocationSize
				);
				// Each WSMAN read builds a new object, so a reference kept from an earlier call
				// still holds the old figures after a refresh.
				newAttr = new GlobalStorageAttributesType();
				newAttr.TotalStorage = TotalStorage;
				newAttr.TotalAllocatedStorage = TotalAllocatedStorage;
				newAttr.MaxPartnerStorage = MaxPartnerStorage;
				newAttr.TotalPartnerAllocatedStorage = TotalPartnerAllocatedStorage;
				newAttr.MaxNonPartnerStorage = MaxNonPartnerStorage;
				newAttr.MaxFpaclEntries = MaxFpaclEntries;
				newAttr.MaxAslEntries = MaxAslEntries;
				newAttr.MaxEaclEntries = MaxEaclEntries;
				newAttr.MaxGroupsPerBlock = MaxGroupsPerBlock;
				newAttr.MaxMembersPerGroup = MaxMembersPerGroup;
				newAttr.MaxNonPartnerTotalAllocationSize = MaxNonPartnerTotalAllocationSize;
			} else {
				status = (AmtCallStatus) storageAdministrationService.GetGlobalStorageAttributes(out newAttr);
			}
			// The result is cached whatever the call status, so a failed read is served from the
			// cache until ClearCache or ClearAttributesCache.
			StorageAttributesCache = newAttr;
			return StorageAttributesCache;
		}
		//
		// Storage Enterprise Entries support
		//
		System.Collections.Hashtable enterpriseCache = new System.Collections.Hashtable();
		/// <summary>
		/// Null means not loaded. enterpriseCache maps handles to the same AmtEnterprise objects,
		/// so they survive a refresh of the list.
		/// </summary>
		AmtEnterprise[] EnterpriseEntriesCache = null;
        /// <summary>
        /// The list cache is cleared before the call. The returned object is not put into
        /// enterpriseCache, so the next GetEnterpriseEntries builds a separate object for the new
        /// handle by looking it up.
        /// </summary>
        public AmtEnterprise AddEnterpriseEntry(string EnterpriseName) {

			// Adding is not possible on reduced-feature systems; callers receive null rather than
			// a status.
			if (system.LimitedFeatures) return null;

			EnterpriseEntriesCache = null;

			// newEntry is used only by the service path; the WSMAN helper takes the name directly.
			StorageEaclEntryType newEntry = new StorageEaclEntryType();
			newEntry.EnterpriseName = EnterpriseName;

			uint Handle;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_AddStorageEaclEntry(EnterpriseName, out Handle);
			} else {
				status = (AmtCallStatus) storageAdministrationService.AddStorageEaclEntry(newEntry, out Handle);
			}
			// The entry object is returned even when the call failed, with Handle 0 from the out
			// default; the status is not passed back.
			AmtEnterprise enterprise = new AmtEnterprise();
			enterprise.Handle = Handle;
			enterprise.Name = EnterpriseName;
			return enterprise;
		}
        /// <summary>
        /// Reduced-feature systems get NOT_PERMITTED with no cache change. Otherwise the list cache
        /// is cleared before the call, whatever its result.
        /// </summary>
        public AmtCallStatus RemoveEnterpriseEntry(AmtEnterprise enterprise) {

			if (system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;

			EnterpriseEntriesCache = null;

			if (system.WsMan != null) {
				return WSMAN_RemoveStorageEaclEntry(enterprise.Handle);
			} else {
				return (AmtCallStatus) storageAdministrationService.RemoveStorageEaclEntry(enterprise.Handle);
			}
		}
		/// <summary>
		/// Follows the same pattern as GetRegisteredApplications, except that an empty list comes
		/// back as an empty array rather than null.
		/// </summary>
		public AmtEnterprise[] GetEnterpriseEntries() {

			if (EnterpriseEntriesCache != null) return EnterpriseEntriesCache;

			// The reduced-feature list is one fixed entry with handle 0 and is never queried from
			// the device.
			if (system.LimitedFeatures) {
				AmtEnterprise newEnterprise = new AmtEnterprise();
				newEnterprise.Name = "Intel";
				newEnterprise.Handle = 0;
				EnterpriseEntriesCache = new AmtEnterprise[1];
				EnterpriseEntriesCache[0] = newEnterprise;
				return EnterpriseEntriesCache;
			}

			// TotalEntries is filled only by the service. On WSMAN the count is the array length
			// cast to ushort.
			UInt16 TotalEntries = 0, EntriesReturned = 0;
			uint[] _Handles = null;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_EnumerateStorageEaclEntries(out _Handles);
				if (_Handles == null) EntriesReturned = 0; else EntriesReturned = (ushort) _Handles.Length;
			} else {
				status = (AmtCallStatus) storageAdministrationService.EnumerateStorageEaclEntries(0x01, out TotalEntries, out EntriesReturned, out _Handles);
			}

			if (EntriesReturned == 0) {
				EnterpriseEntriesCache = new AmtEnterprise[0];
				return EnterpriseEntriesCache;
			}

			// The array is sized from the reported count while the loop walks the handle array, so
			// both must agree or the loop overruns.
			AmtEnterprise[] newEnterpriseCache = new AmtEnterprise[EntriesReturned];
			System.Collections.Hashtable newCache = new System.Collections.Hashtable();

			// i indexes the new array in the order of _Handles, so the result keeps the device's
			// ordering.
			int i = 0;
			foreach (uint Handle in _Handles) {
				// A known handle reuses its stored object and Name. ClearCache does not empty
				// enterpriseCache, so that name is not read again while the handle stays listed.
				AmtEnterprise enterprise = (AmtEnterprise) enterpriseCache[Handle];
				if (enterprise != null) {
					newEnterpriseCache[i] = enterprise;
					newCache.Add(Handle, enterprise);
				} else {
					StorageEaclEntryType newEntry;
					if (system.WsMan != null) {
						string EnterpriseName;
						// The status of this lookup is not checked, so a failed lookup gives an
						// entry with a null Name.
						status = WSMAN_GetStorageEaclEntry(Handle, out EnterpriseName);
						newEntry = new StorageEaclEntryType();
						newEntry.EnterpriseName = EnterpriseName;
					} else {
						status = (AmtCallStatus) storageAdministrationService.GetStorageEaclEntry(Handle, out newEntry);
					}
					newEnterpriseCache[i] = new AmtEnterprise();
					newEnterpriseCache[i].Name = newEntry.EnterpriseName;
					newEnterpriseCache[i].Handle = Handle;
					newCache.Add(Handle, newEnterpriseCache[i]);
				}
				i++;
			}
			// The caches are swapped in only after the loop, so a throw from Hashtable.Add on a
			// repeated handle leaves both earlier caches as they were.
			enterpriseCache = newCache;
			EnterpriseEntriesCache = newEnterpriseCache;
			return EnterpriseEntriesCache;
		}
		//
		// Storage Alloc Entries support
		//
		System.Collections.Hashtable storageAllocationsCache = new System.Collections.Hashtable();
		/// <summary>
		/// Null means not loaded. The handle table storageAllocationsCache is also written by
		/// UpdateStorageFpaclEntry, not only by list reads.
		/// </summary>
		AmtStorageAlloc[] StorageAllocationsCache = null;
		// Public API
		public AmtStorageAlloc[] GetStorageAllocations() {

			// Cached allocations are kept until an add, update or remove clears the array or
			// ClearCache is called.
			if (StorageAllocationsCache != null) return StorageAllocationsCache;

			// The reduced-feature list is built without any device call and cached like a real
			// read.
			if (system.LimitedFeatures) {
				StorageAllocationsCache = new AmtStorageAlloc[1];
				StorageAllocationsCache[0] = new AmtStorageAlloc();
				StorageAllocationsCache[0].Attribute = 0;
				StorageAllocationsCache[0].SnrpEntryApplicationName = "Agent Foundations";
				StorageAllocationsCache[0].SnrpEntryVendorName = "Intel";
				StorageAllocationsCache[0].TotalAllocationSize = 3 * 65536;
				StorageAllocationsCache[0].IsPartner = true;
				return StorageAllocationsCache;
			}

			UInt16 TotalEntries = 0, EntriesReturned = 0;
			uint[] _Handles=null;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_EnumerateStorageAllocEntries(out _Handles);
				if (_Handles == null) EntriesReturned = 0; else EntriesReturned = (ushort) _Handles.Length;
			} else {
				status = (AmtCallStatus) storageAdministrationService.EnumerateStorageAllocEntries(0x01, out TotalEntries, out EntriesReturned, out _Handles);
			}
			// An empty list is cached and returned as an empty array, never as null.
			if (EntriesReturned == 0) {
				StorageAllocationsCache = new AmtStorageAlloc[0];
				return StorageAllocationsCache;
			}

			AmtStorageAlloc[] newStorageAllocCache = new AmtStorageAlloc[EntriesReturned];
			System.Collections.Hashtable newCache = new System.Collections.Hashtable();

			// i follows _Handles, so the result has the device's order. A reused object keeps any
			// size written into it by UpdateStorageFpaclEntry.
			int i = 0;
			foreach (uint Handle in _Handles) {
				AmtStorageAlloc cachedStorage = (AmtStorageAlloc) storageAllocationsCache[Handle];
				if (cachedStorage != null) {
					newStorageAllocCache[i] = cachedStorage;
					// The indexer is used rather than Add, so a duplicate handle in the list
					// overwrites instead of throwing, unlike the enterprise and application
					// tables.
					newCache[Handle] = cachedStorage;
				} else {
					StorageAllocEntryType newEntry;
					if (system.WsMan != null) {
						uint AttrType=0; string ApplicationName=null; string VendorName=null; bool IsPartner=false; uint TotalAllocationSize=0;
						status = WSMAN_GetStorageAllocEntry(
							Handle,
							out AttrType,
							out ApplicationName,
							out VendorName,
							out IsPartner,
							out TotalAllocationSize
						);
						// The WSMAN values are wrapped into a StorageAllocEntryType so that
						// AmtStorageAlloc is built by the same constructor on both paths.
						newEntry = new StorageAllocEntryType();
						newEntry.StorageAllocSnrpEntry = new StorageAllocSnrpEntryType();
						newEntry.AttrType = AttrType;
						newEntry.StorageAllocSnrpEntry.ApplicationName = ApplicationName;
						newEntry.StorageAllocSnrpEntry.VendorName = VendorName;
						newEntry.IsPartner = IsPartner;
						newEntry.TotalAllocationSize = TotalAllocationSize;
					} else {
						status = (AmtCallStatus) storageAdministrationService.GetStorageAllocEntry(Handle, out newEntry);
					}
					newStorageAllocCache[i] = new AmtStorageAlloc(Handle, newEntry);
					newCache[Handle] = newStorageAllocCache[i];
				}
				i++;
			}
			storageAllocationsCache = newCache;
			StorageAllocationsCache = newStorageAllocCache;
			return StorageAllocationsCache;
		}
		/// <summary>
		/// Returns null on reduced-feature systems. Otherwise the object is returned whatever the
		/// status, with Handle 0 if the device gave none, and it is not added to
		/// storageAllocationsCache.
		/// </summary>
		public AmtStorageAlloc AddStorageFpaclEntry(string VendorName, string AppName, UInt32 AllocSize) {

			if (system.LimitedFeatures) return null;

			// The list cache is cleared so the next read includes the new entry, which is then
			// queried afresh by its handle.
			StorageAllocationsCache = null;
			AmtStorageAlloc newStorageAlloc = new AmtStorageAlloc();
			// New entries are always created as partner entries with attribute type 1.
			newStorageAlloc.IsPartner = true;
			newStorageAlloc.SnrpEntryVendorName = VendorName;
			newStorageAlloc.SnrpEntryApplicationName = AppName;
			newStorageAlloc.TotalAllocationSize = AllocSize;
			newStorageAlloc.Attribute = 1;

			uint Handle;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_AddStorageFpaclEntry(
					newStorageAlloc.Attribute,
					newStorageAlloc.SnrpEntryApplicationName,
					newStorageAlloc.SnrpEntryVendorName,
					newStorageAlloc.IsPartner,
					newStorageAlloc.TotalAllocationSize,
					out Handle
				);
			} else {
				// The service path passes the object's storageEntryType instead of the separate
				// fields the WSMAN path sends.
				status = (AmtCallStatus) storageAdministrationService.AddStorageFpaclEntry(newStorageAlloc.storageEntryType, out Handle);
			}
			// Both paths assign Handle as an out parameter, so this line gets either the device's
			// handle or 0.
			newStorageAlloc.Handle = Handle;
			return newStorageAlloc;
		}
		/// <summary>
		/// Returns null on reduced-feature systems. Otherwise it returns the same entry object
		/// after setting its size.
		/// </summary>
		public AmtStorageAlloc UpdateStorageFpaclEntry(AmtStorageAlloc entry, uint newSize) {

			if (system.LimitedFeatures) return null;

			StorageAllocationsCache = null;
			AmtCallStatus status;
			if (system.WsMan != null) {
				status = WSMAN_UpdateStorageFpaclEntry(entry.Handle, newSize);
			} else {
				status = (AmtCallStatus) storageAdministrationService.UpdateStorageFpaclEntry(entry.Handle, newSize);
			}

			// The size is updated locally and kept in the handle table regardless of the call
			// status, so a rejected update still shows the new size on the next list read.
			entry.TotalAllocationSize = newSize;
			// Writing into the table by handle makes the next GetStorageAllocations return this
			// object for that handle. For example, resizing handle 4 to 131072 and then reading
			// the list shows 131072 for handle 4 without querying it again.
			storageAllocationsCache[entry.Handle] = entry;
			return entry;
		}
		/// <summary>
		/// Reduced-feature systems get NOT_PERMITTED. Elsewhere the list cache is cleared, while
		/// storageAllocationsCache keeps the removed handle until the next list read rebuilds the
		/// table.
		/// </summary>
		public AmtCallStatus RemoveStorageFpaclEntry(AmtStorageAlloc entry) {

			if (system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;

			StorageAllocationsCache = null;

			if (system.WsMan != null) {
				return WSMAN_RemoveStorageFpaclEntry(entry.Handle);
			} else {
				return (AmtCallStatus) storageAdministrationService.RemoveStorageFpaclEntry(entry.Handle);
			}
		}
		//
		// Storage Block support
		//
		// Private support functions
		private AmtStorageWrapper GetStorageWrapper(AmtApplication app) {
			// Wrappers are looked up by the application's handle, so each registered application
			// reuses one connected session across calls.
			AmtStorageWrapper wrapper = (AmtStorageWrapper) WrapperTable[app.Handle];
			if (wrapper != null) return wrapper;

			// This URL is computed but not used; the wrapper is built from the system object.
			string StorageServiceUrl = storageAdministrationService.Url.Replace("/StorageAdministrationService", "/StorageService");
			if (system.LimitedFeatures) {
				// Only reduced-feature systems open the session with the application's UUID;
				// otherwise an empty GUID is passed.
				wrapper = new AmtStorageWrapper(system, app.EnterpriseName, app.VendorName, app.ApplicationName, app.UUID);
			} else {
				wrapper = new AmtStorageWrapper(system, app.EnterpriseName, app.VendorName, app.ApplicationName, Guid.Empty);
			}
			// Connect runs before the wrapper is stored, so WrapperTable holds only wrappers whose
			// Connect returned SUCCESS.
			AmtStorageWrapper.AmtStorageStatus status = wrapper.Connect();
			if (status != AmtStorageWrapper.AmtStorageStatus.SUCCESS) {
				// A failed connection is logged and not stored, so each later call makes a new
				// connection attempt.
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, "Failed to connect to 3PDS: " + status.ToString());
				// Callers turn this null into a null block list or an INTERNAL_ERROR status.
				return null;
			}
			// This overload keys the table by application handle and the other by session handle.
			// Hashtable.Add throws ArgumentException if the key is already present.
			WrapperTable.Add(app.Handle, wrapper);
			return wrapper;
		}
		/// <summary>
		/// Finds or opens a session for an identity given by three names and a GUID, and returns
		/// the Connect status along with the wrapper as an out value. On failure the out wrapper is
		/// the unconnected object rather than null.
		/// </summary>
		private AmtStorageWrapper.AmtStorageStatus GetStorageWrapper(string enterprise, string vendor, string application, Guid UUID, out AmtStorageWrapper wrapper) {

			// See if we already have a wrapper
			foreach (AmtStorageWrapper w in WrapperTable.Values) {
				// All four parts must match. String.Equals compares ordinally and
				// case-sensitively, so names differing only in case open a separate session.
				if (w.ApplicationGuid.Equals(UUID)
					&& w.AppName.Equals(application)
					&& w.VendorName.Equals(vendor)
					&& w.EnterpriseName.Equals(enterprise)
				   ) {
					wrapper = w;
					return AmtStorageWrapper.AmtStorageStatus.SUCCESS;
				}
			}

			string StorageServiceUrl = storageAdministrationService.Url.Replace("/StorageAdministrationService", "/StorageService");
			// The UUID is passed through unchanged, whereas the handle-based overload passes
			// Guid.Empty outside reduced-feature systems.
			wrapper = new AmtStorageWrapper(system, enterprise, vendor, application, UUID);
			AmtStorageWrapper.AmtStorageStatus status = wrapper.Connect();
			if (status != AmtStorageWrapper.AmtStorageStatus.SUCCESS) {
				AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, "Failed to connect to 3PDS: " + status.ToString());
				return status;
			}
			// The wrapper is stored under its session handle. The search above scans all values,
			// so it finds wrappers stored by either overload.
			WrapperTable.Add(wrapper.SessionHandle, wrapper);
			return status;
		}

		// Public API
		public AmtStorageBlock[] GetStorageBlocks(AmtApplication app) {
			AmtStorageWrapper wrapper;
			// Once the shared reduced-feature wrapper exists it serves every application, and
			// blocks are listed by the application's handle.
			if (SingleWrapper != null) wrapper = SingleWrapper; else wrapper = GetStorageWrapper(app);
			if (wrapper == null) return null;
			return wrapper.GetBlockList(app.Handle);
		}
		/// <summary>
		/// Uses the handle-keyed wrapper. A failed connection gives INTERNAL_ERROR with block null
		/// and the caches untouched.
		/// </summary>
		public AmtStorageWrapper.AmtStorageStatus AllocateBlock(AmtApplication app, string name, uint size, out AmtStorageBlock block) {
			block = null;
			AmtStorageWrapper wrapper = GetStorageWrapper(app);
			if (wrapper == null) return AmtStorageWrapper.AmtStorageStatus.INTERNAL_ERROR;

			// Allocating a block changes application sizes and global totals, so both caches are
			// cleared before the allocation runs.
			RegisteredApplicationsCache = null;
			StorageAttributesCache = null;

			// The wrapper's status is returned unchanged. The caches are cleared even if the
			// allocation fails, so the next reads go back to the device.
			return wrapper.AllocateBlock(name, size, out block);
		}
		/// <summary>
		/// LocateApplication may fetch the application list first, so this overload can make
		/// several device calls before it allocates.
		/// </summary>
		public AmtStorageWrapper.AmtStorageStatus AllocateBlock(string enterprise, string vendor, string application, Guid UUID, string name, uint size, out AmtStorageBlock block) {
			AmtStorageWrapper.AmtStorageStatus status;

			// A registered application is used through its handle-keyed wrapper; only unknown
			// applications open a new session under the given identity, which registers them.
			AmtApplication app = LocateApplication(enterprise, vendor, application);
			block = null;
			if (app != null)
				return AllocateBlock(app, name, size, out block);

			AmtStorageWrapper wrapper;
			// A failed connection returns its status with block null and the caches untouched.
			status = GetStorageWrapper(enterprise, vendor, application, UUID, out wrapper);
			if (status != AmtStorageWrapper.AmtStorageStatus.SUCCESS) return status;

			// The caches are cleared as in the other overload, so the next
			// GetRegisteredApplications reads the list again and can include this identity.
			RegisteredApplicationsCache = null;
			StorageAttributesCache = null;

			status = wrapper.AllocateBlock(name, size, out block);
			return status;
		}
	}
}
