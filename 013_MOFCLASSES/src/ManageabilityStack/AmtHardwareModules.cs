using System;
using System.Text;

namespace ManageabilityStack
{
    // The hardware asset records that AmtAssetManager reads beside AmtHardwareBios and the
    // others: each from the SOAP asset bytes (fixed layout, little-endian) or from its WS-Man class.

    // 0x0006 Memory Module
    public class AmtHardwareMemoryModule
    {
        public static UInt32 AssetType = 0x0006;
        public String Manufacturer;
        public String SerialNumber;
        public String PartNumber;
        public UInt64 Size;          // bytes
        public UInt32 Speed;         // MHz

        /// <summary>
        /// Layout: 4-byte version, 65-byte text fields at 4, 69 and 134, then size in MB (4 bytes)
        /// at 199 and speed (4 bytes) at 203.
        /// </summary>
        public AmtHardwareMemoryModule(byte[] data, int size)
        {
            Manufacturer = Utils.FilterStr(Encoding.UTF8.GetString(data, 4, 65));
            SerialNumber = Utils.FilterStr(Encoding.UTF8.GetString(data, 69, 65));
            PartNumber = Utils.FilterStr(Encoding.UTF8.GetString(data, 134, 65));
            Size = (UInt64)BitConverter.ToUInt32(data, 199) * 1024 * 1024;
            Speed = BitConverter.ToUInt32(data, 203);
        }

        public AmtHardwareMemoryModule(MOF_CLASSES.CIM_PhysicalMemoryType res)
        {
            Manufacturer = Utils.FilterStr(res.Manufacturer);
            SerialNumber = Utils.FilterStr(res.SerialNumber);
            PartNumber = Utils.FilterStr(res.PartNumber);
            Size = res.Capacity;
            Speed = res.Speed;
        }

        public override String ToString()
        {
            return string.Format("Memory, {0} MB {1}", Size / (1024 * 1024), Manufacturer);
        }
    }

    // 0x0007 Hardware module (PCI device)
    public class AmtHardwareModule
    {
        public static UInt32 AssetType = 0x0007;
        public UInt16 VendorID;
        public UInt16 DeviceID;
        public UInt16 SubsystemVendorID;
        public UInt16 SubsystemID;
        public Byte RevisionID;
        public Byte ClassCode;

        /// <summary>
        /// Layout: 4-byte version, then vendor, device, subsystem vendor and subsystem ids (2 bytes
        /// each) from 4, revision at 12 and class code at 13.
        /// </summary>
        public AmtHardwareModule(byte[] data, int size)
        {
            VendorID = BitConverter.ToUInt16(data, 4);
            DeviceID = BitConverter.ToUInt16(data, 6);
            SubsystemVendorID = BitConverter.ToUInt16(data, 8);
            SubsystemID = BitConverter.ToUInt16(data, 10);
            RevisionID = data[12];
            ClassCode = data[13];
        }

        public AmtHardwareModule(MOF_CLASSES.AMT_PCIDeviceType res)
        {
            VendorID = res.VendorID;
            DeviceID = 0;
            ushort.TryParse(res.DeviceID, System.Globalization.NumberStyles.HexNumber, null, out DeviceID);
            SubsystemVendorID = res.SubsystemVendorID;
            SubsystemID = res.SubsystemID;
            RevisionID = res.RevisionID;
            ClassCode = res.ClassCode;
        }

        public override String ToString()
        {
            string name = Utils.GetPciDeviceName(VendorID, DeviceID);
            return name != null ? name : string.Format("PCI {0:X4}:{1:X4}", VendorID, DeviceID);
        }
    }

    // 0x0008 Media device
    public class AmtHardwareMediaDevice
    {
        public static UInt32 AssetType = 0x0008;
        public String Model;
        public String SerialNumber;
        public UInt64 MaxMediaSize;  // bytes
        public UInt32 Index;

        /// <summary>
        /// Layout: 4-byte version, 40-byte model at 4, 20-byte serial number at 44, then the
        /// capacity in bytes (8 bytes) at 64. index is the record's place in the asset list.
        /// </summary>
        public AmtHardwareMediaDevice(byte[] data, int size, uint index)
        {
            Model = Utils.FilterStr(Encoding.UTF8.GetString(data, 4, 40));
            SerialNumber = Utils.FilterStr(Encoding.UTF8.GetString(data, 44, 20));
            MaxMediaSize = BitConverter.ToUInt64(data, 64);
            Index = index;
        }

        public AmtHardwareMediaDevice(MOF_CLASSES.CIM_MediaAccessDeviceType res)
        {
            Model = Utils.FilterStr(res.ElementName);
            SerialNumber = Utils.FilterStr(res.DeviceID);
            MaxMediaSize = res.MaxMediaSize * 1024;
        }

        public override String ToString()
        {
            return "Media, " + Model;
        }
    }

    // 0x0009 Portable battery
    public class AmtHardwareBattery
    {
        public static UInt32 AssetType = 0x0009;
        public String Manufacturer;
        public String DeviceName;
        public UInt16 DesignCapacity; // mWh

        /// <summary>
        /// Layout: 4-byte version, 65-byte manufacturer at 4, 65-byte device name at 69, then the
        /// design capacity (2 bytes) at 134.
        /// </summary>
        public AmtHardwareBattery(byte[] data, int size)
        {
            Manufacturer = Utils.FilterStr(Encoding.UTF8.GetString(data, 4, 65));
            DeviceName = Utils.FilterStr(Encoding.UTF8.GetString(data, 69, 65));
            DesignCapacity = BitConverter.ToUInt16(data, 134);
        }

        public override String ToString()
        {
            return "Battery, " + Manufacturer;
        }
    }
}
