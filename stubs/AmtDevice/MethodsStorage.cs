// Part of the Intel AMT device stand-in: the third-party data storage administration methods
// (AMT_ThirdPartyDataStorageAdministrationService). The global limits are properties of that
// service's instance; registered applications (with their blocks, SoapStorage.cs), enterprise
// (EACL) and allocation (FPACL) entries are tables of Store.
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Methods
    {
        const string Tpds = "AMT_ThirdPartyDataStorageAdministrationService.";

        void AddStorage()
        {
            table[Tpds + "GetGlobalStorageAttributes"] = c =>
            {
                XElement s = store.First("AMT_ThirdPartyDataStorageAdministrationService");
                foreach (string p in new[] { "TotalStorage", "MaxPartnerStorage", "MaxNonPartnerStorage", "MaxFpaclEntries", "MaxAslEntries", "MaxEaclEntries", "MaxGroupsPerBlock", "MaxMembersPerGroup", "MaxNonPartnerTotalAllocationSize" })
                    c.Out(p, Store.Get(s, p) ?? "0");
                c.Out("TotalAllocatedStorage", store.Fpacl.Sum(f => (long)f.Size));
                c.Out("TotalPartnerAllocatedStorage", store.Fpacl.Where(f => f.Partner).Sum(f => (long)f.Size));
                return 0;
            };
            table[Tpds + "SetGlobalStorageAttributes"] = c =>
            {
                XElement s = store.First("AMT_ThirdPartyDataStorageAdministrationService");
                uint total = uint.Parse(Store.Get(s, "TotalStorage") ?? "0");
                foreach (string p in new[] { "MaxPartnerStorage", "MaxNonPartnerTotalAllocationSize" })
                {
                    string v = c.In(p);
                    if (v == null) continue;
                    if (uint.Parse(v) > total) return InvalidParameter;
                    Store.Set(s, p, v);
                }
                return 0;
            };
            table[Tpds + "AdminGetRegisteredApplications"] = c => { foreach (Store.StorageApp a in store.Apps) c.Out("ApplicationHandles", a.Handle); return 0; };
            table[Tpds + "AdminGetApplicationAttributes"] = c =>
            {
                Store.StorageApp a = store.Apps.FirstOrDefault(x => x.Handle.ToString() == c.In("Handle"));
                if (a == null) return InvalidHandle;
                c.Out("UUID", System.Convert.ToBase64String(a.Uuid.ToByteArray()));
                c.Out("AttrType", 1);
                c.Out("VendorName", a.Vendor);
                c.Out("ApplicationName", a.Application);
                c.Out("EnterpriseName", a.Enterprise);
                c.Out("CurrentAllocationSize", store.Blocks.Where(b => b.App == a.Handle).Sum(b => (long)b.Size));
                c.Out("ActiveSession", a.Session);
                c.Out("Partner", store.Fpacl.Any(f => f.Application == a.Application && f.Vendor == a.Vendor && f.Partner));
                return 0;
            };
            table[Tpds + "AdminRemoveApplication"] = c => { store.Blocks.RemoveAll(b => b.App.ToString() == c.In("Handle")); return store.Apps.RemoveAll(x => x.Handle.ToString() == c.In("Handle")) > 0 ? 0u : InvalidHandle; };
            table[Tpds + "AddStorageEaclEntry"] = c =>
            {
                string name = c.In("EnterpriseName");
                XElement s = store.First("AMT_ThirdPartyDataStorageAdministrationService");
                if (string.IsNullOrEmpty(name) || store.Eacl.ContainsValue(name)) return InvalidParameter;
                if (store.Eacl.Count >= int.Parse(Store.Get(s, "MaxEaclEntries") ?? "4")) return 0x17;
                uint h = store.NextHandle++;
                store.Eacl[h] = name;
                c.Out("Handle", h);
                return 0;
            };
            table[Tpds + "EnumerateStorageEaclEntries"] = c => { foreach (uint h in store.Eacl.Keys) c.Out("Handles", h); return 0; };
            table[Tpds + "GetStorageEaclEntry"] = c =>
            {
                uint h; string name;
                if (!uint.TryParse(c.In("Handle"), out h) || !store.Eacl.TryGetValue(h, out name)) return InvalidHandle;
                c.Out("EnterpriseName", name);
                return 0;
            };
            table[Tpds + "RemoveStorageEaclEntry"] = c => { uint h; return uint.TryParse(c.In("Handle"), out h) && store.Eacl.Remove(h) ? 0u : InvalidHandle; };
            table[Tpds + "AddStorageFpaclEntry"] = c =>
            {
                XElement s = store.First("AMT_ThirdPartyDataStorageAdministrationService");
                uint size;
                if (string.IsNullOrEmpty(c.In("ApplicationName")) || string.IsNullOrEmpty(c.In("VendorName")) || !uint.TryParse(c.In("TotalAllocationSize"), out size)) return InvalidParameter;
                if (store.Fpacl.Count >= int.Parse(Store.Get(s, "MaxFpaclEntries") ?? "16")) return 0x17;
                if (store.Fpacl.Sum(f => (long)f.Size) + size > long.Parse(Store.Get(s, "TotalStorage") ?? "0")) return 0x17;
                Store.FpaclEntry f2 = new Store.FpaclEntry { Handle = store.NextHandle++, AttrType = c.In("AttrType") ?? "1", Application = c.In("ApplicationName"), Vendor = c.In("VendorName"), Partner = c.In("IsPartner") == "true", Size = size };
                store.Fpacl.Add(f2);
                c.Out("Handle", f2.Handle);
                return 0;
            };
            table[Tpds + "EnumerateStorageAllocEntries"] = c => { foreach (Store.FpaclEntry f in store.Fpacl) c.Out("Handles", f.Handle); return 0; };
            table[Tpds + "GetStorageAllocEntry"] = c =>
            {
                Store.FpaclEntry f = store.Fpacl.FirstOrDefault(x => x.Handle.ToString() == c.In("Handle"));
                if (f == null) return InvalidHandle;
                c.Out("AttrType", f.AttrType);
                c.Out("ApplicationName", f.Application);
                c.Out("VendorName", f.Vendor);
                c.Out("IsPartner", f.Partner);
                c.Out("TotalAllocationSize", f.Size);
                return 0;
            };
            table[Tpds + "UpdateStorageFpaclEntry"] = c =>
            {
                Store.FpaclEntry f = store.Fpacl.FirstOrDefault(x => x.Handle.ToString() == c.In("Handle"));
                uint size;
                if (f == null) return InvalidHandle;
                if (!uint.TryParse(c.In("NewAllocationSize"), out size)) return InvalidParameter;
                f.Size = size;
                return 0;
            };
            table[Tpds + "RemoveStorageFpaclEntry"] = c => store.Fpacl.RemoveAll(x => x.Handle.ToString() == c.In("Handle")) > 0 ? 0u : InvalidHandle;
        }
    }
}
