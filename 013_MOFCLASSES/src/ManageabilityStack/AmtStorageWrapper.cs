/*
 * Keeps one application's registration with the device's third-party storage open, and turns
 * StorageService results into status codes and small data objects. Connect builds a StorageService
 * for the system's network name and port, registers the application and keeps the returned session
 * handle. Every later call needs that live service, passes SessionHandle along, and treats any
 * nonzero service result as failure. Dispose unregisters and drops the service, so calling Connect
 * again registers anew. AmtStorageBlock and AmtStorageApplication only carry the handles, names
 * and sizes that the listing and allocation calls hand back.
 */
using System;
using System.Collections;

namespace ManageabilityStack
{
    public class AmtStorageBlock
    {
        public uint Handle;
        public string Name;
        public uint Size;

        public AmtStorageBlock(uint handle, string name, uint size) { Handle = handle; Name = name; Size = size; }
        /// <summary>
        /// Returns only the name, so a block shown as text appears by its name.
        /// </summary>
        public override string ToString() { return Name; }
    }

    public class AmtStorageApplication
    {
        public uint Handle;
        public string Application;
        public string Vendor;
        public string Enterprise;
    }

    /// <summary>
    /// A session of one application (enterprise, vendor, application name, GUID) with the
    /// device's third-party data storage, through the device's StorageService.
    /// </summary>
    public class AmtStorageWrapper
    {
        /// <summary>
        /// SUCCESS for a completed call, INTERNAL_ERROR when the service answered with a nonzero
        /// code, NOT_CONNECTED when no Connect has succeeded yet, and FAILED_WEB_CALL when
        /// registration threw a WebException.
        /// </summary>
        public enum AmtStorageStatus
        {
            SUCCESS = 0,
            INTERNAL_ERROR = 1,
            NOT_CONNECTED = 2,
            FAILED_WEB_CALL = 3,
        }

        public string EnterpriseName;
        public string VendorName;
        public string AppName;
        public Guid ApplicationGuid;
        /// <summary>
        /// Stays 0 until RegisterApplication fills it, and is then passed to every service call
        /// this wrapper makes.
        /// </summary>
        public uint SessionHandle = 0;

        private AmtSystem system;
        private StorageService service;

        /// <summary>
        /// The storage sessions go over the device's StorageService, which every device with
        /// storage offers, so the wrapper is always usable.
        /// </summary>
        public static bool CheckStorageWrapper()
        {
            return true;
        }

        public AmtStorageWrapper(AmtSystem system, string enterprise, string vendor, string application, Guid uuid)
        {
            this.system = system;
            EnterpriseName = enterprise;
            VendorName = vendor;
            AppName = application;
            ApplicationGuid = uuid;
        }

        public AmtStorageStatus Connect()
        {
            // A second Connect on a live session returns SUCCESS without registering again.
            if (service != null) return AmtStorageStatus.SUCCESS;
            // The endpoint is the network name and port joined by a colon, so host pc1 on port 80
            // gives pc1:80.
            StorageService s = new StorageService(system.NetworkName + ":" + system.Port);
            system.ServiceSetup(s);
            try
            {
                if (s.RegisterApplication(EnterpriseName, VendorName, AppName, ApplicationGuid.ToByteArray(), out SessionHandle) != 0) return AmtStorageStatus.INTERNAL_ERROR;
            }
            catch (System.Net.WebException ex) { AmtDebugForm.LogException(this, ex); return AmtStorageStatus.FAILED_WEB_CALL; }
            // The field is set only after registration succeeds, so a failed Connect leaves the
            // wrapper unconnected and a later Connect tries again.
            service = s;
            return AmtStorageStatus.SUCCESS;
        }

        public void Dispose()
        {
            if (service == null) return;
            // A WebException while unregistering is swallowed, so the service is still disposed
            // and the field cleared.
            try { service.UnregisterApplication(SessionHandle); } catch (System.Net.WebException) { }
            service.Dispose();
            service = null;
        }

        public uint GetHandle() { return SessionHandle; }

        public AmtStorageStatus GetRegisteredApplications(out AmtStorageApplication[] applications)
        {
            applications = null;
            if (service == null) return AmtStorageStatus.NOT_CONNECTED;
            uint[] handles; string[] names, vendors, enterprises;
            if (service.GetRegisteredApplications(SessionHandle, out handles, out names, out vendors, out enterprises) != 0) return AmtStorageStatus.INTERNAL_ERROR;
            ArrayList apps = new ArrayList();
            // A null handle list yields an empty array rather than null; names, vendors and
            // enterprises are read at each handle's position, so they must be at least as long as
            // handles.
            for (int i = 0; handles != null && i < handles.Length; i++)
            {
                AmtStorageApplication app = new AmtStorageApplication();
                app.Handle = handles[i];
                app.Application = names[i];
                app.Vendor = vendors[i];
                app.Enterprise = enterprises[i];
                apps.Add(app);
            }
            applications = (AmtStorageApplication[])apps.ToArray(typeof(AmtStorageApplication));
            return AmtStorageStatus.SUCCESS;
        }

        public AmtStorageBlock[] GetBlockList(uint applicationHandle)
        {
            // Returns null both when not connected and when the service reports failure, but an
            // empty array when the call succeeds with no blocks.
            if (service == null) return null;
            uint[] handles, sizes; string[] names;
            if (service.EnumerateAllocatedBlocks(SessionHandle, applicationHandle, out handles, out names, out sizes) != 0) return null;
            AmtStorageBlock[] blocks = new AmtStorageBlock[handles == null ? 0 : handles.Length];
            for (int i = 0; i < blocks.Length; i++) blocks[i] = new AmtStorageBlock(handles[i], names[i], sizes[i]);
            return blocks;
        }

        public AmtStorageStatus AllocateBlock(string name, uint size, out AmtStorageBlock block)
        {
            block = null;
            if (service == null) return AmtStorageStatus.NOT_CONNECTED;
            uint handle;
            if (service.AllocateBlock(SessionHandle, name, size, out handle) != 0) return AmtStorageStatus.INTERNAL_ERROR;
            // Only the handle comes from the service; the name and size are the requested ones.
            block = new AmtStorageBlock(handle, name, size);
            return AmtStorageStatus.SUCCESS;
        }
    }
}
