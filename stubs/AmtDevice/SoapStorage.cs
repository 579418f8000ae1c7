// Part of the Intel AMT device stand-in: the storage sessions of StorageService (SOAP), on the
// third-party data storage tables of Store. An application registers (or is found by its
// enterprise, vendor and application names) and its handle is the session's handle; it
// allocates blocks within its FPACL allocation (a partner) or MaxNonPartnerStorage, and within
// the device's TotalStorage. Status values: 0 success, 0x17 storage limit reached, 0x24 invalid
// parameter, 0x809 invalid handle.
using System;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        // The application of an open session, or null when the handle names none (0x809 is answered).
        Store.StorageApp Session(Call c)
        {
            Store.StorageApp a = store.Apps.FirstOrDefault(x => x.Session && x.Handle.ToString() == c.In("SessionHandle"));
            if (a == null) c.Out("StatusCode", 0x809);
            return a;
        }

        void AddStorage()
        {
            const string S = "StorageService.";
            table[S + "RegisterApplication"] = c =>
            {
                string enterprise = c.In("EnterpriseName"), vendor = c.In("VendorName"), application = c.In("ApplicationName");
                byte[] uuid = Convert.FromBase64String(c.In("UUID") ?? "");
                if (string.IsNullOrEmpty(vendor) || string.IsNullOrEmpty(application) || uuid.Length != 16) { c.Out("StatusCode", 0x24); return; }
                Store.StorageApp a = store.Apps.FirstOrDefault(x => x.Enterprise == enterprise && x.Vendor == vendor && x.Application == application);
                if (a == null) store.Apps.Add(a = new Store.StorageApp { Handle = store.NextHandle++, Uuid = new Guid(uuid), Enterprise = enterprise, Vendor = vendor, Application = application });
                a.Session = true;
                c.Out("StatusCode", 0);
                c.Out("SessionHandle", a.Handle);
            };
            table[S + "UnregisterApplication"] = c => { Store.StorageApp a = Session(c); if (a == null) return; a.Session = false; c.Out("StatusCode", 0); };
            table[S + "GetRegisteredApplications"] = c =>
            {
                if (Session(c) == null) return;
                c.Out("StatusCode", 0);
                foreach (Store.StorageApp a in store.Apps) c.Out("ApplicationHandles", a.Handle);
                foreach (Store.StorageApp a in store.Apps) c.Out("ApplicationNames", a.Application);
                foreach (Store.StorageApp a in store.Apps) c.Out("VendorNames", a.Vendor);
                foreach (Store.StorageApp a in store.Apps) c.Out("EnterpriseNames", a.Enterprise);
            };
            table[S + "EnumerateAllocatedBlocks"] = c =>
            {
                if (Session(c) == null) return;
                if (!store.Apps.Any(x => x.Handle.ToString() == c.In("ApplicationHandle"))) { c.Out("StatusCode", 0x809); return; }
                Store.StorageBlock[] blocks = store.Blocks.Where(b => b.App.ToString() == c.In("ApplicationHandle")).ToArray();
                c.Out("StatusCode", 0);
                foreach (Store.StorageBlock b in blocks) c.Out("BlockHandles", b.Handle);
                foreach (Store.StorageBlock b in blocks) c.Out("BlockNames", b.Name);
                foreach (Store.StorageBlock b in blocks) c.Out("BlockSizes", b.Size);
            };
            table[S + "AllocateBlock"] = c =>
            {
                Store.StorageApp a = Session(c);
                uint size;
                if (a == null) return;
                if (string.IsNullOrEmpty(c.In("BlockName")) || !uint.TryParse(c.In("BlockSize"), out size) || size == 0 || store.Blocks.Any(b => b.App == a.Handle && b.Name == c.In("BlockName"))) { c.Out("StatusCode", 0x24); return; }
                XElement s = store.First("AMT_ThirdPartyDataStorageAdministrationService");
                Store.FpaclEntry f = store.Fpacl.FirstOrDefault(x => x.Application == a.Application && x.Vendor == a.Vendor);
                long limit = f != null ? f.Size : long.Parse(Store.Get(s, "MaxNonPartnerStorage") ?? "0");
                if (store.Blocks.Where(b => b.App == a.Handle).Sum(b => (long)b.Size) + size > limit || store.Blocks.Sum(b => (long)b.Size) + size > long.Parse(Store.Get(s, "TotalStorage") ?? "0")) { c.Out("StatusCode", 0x17); return; }
                Store.StorageBlock block = new Store.StorageBlock { Handle = store.NextHandle++, App = a.Handle, Name = c.In("BlockName"), Size = size };
                store.Blocks.Add(block);
                c.Out("StatusCode", 0);
                c.Out("BlockHandle", block.Handle);
            };
        }
    }
}
