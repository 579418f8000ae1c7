/*
 * Gathers a platform's hardware inventory and caches it by category. When system.WsMan is set,
 * AmtAssetManager queries MOF classes through WsMan.Get or WsMan.Enumerate. Otherwise it pulls raw
 * records from the HardwareAssetService and passes each record's bytes to the matching AmtHardware
 * class, so each shown record class has one constructor for each source. Each getter checks its
 * own cache field first, and ClearCache resets all of them so the next calls fetch again. The byte
 * constructors read fixed offsets, and every shown text field is a 65-byte UTF-8 slice passed
 * through Utils.FilterStr.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ManageabilityStack
{
    /// <summary>
    /// Keeps one cache field per hardware category. The getters fill these fields lazily, and
    /// FetchCache fills them all in one pass.
    /// </summary>
    public class AmtAssetManager
    {
        private HardwareAssetService service;
        private AmtSystem system;

        public Boolean IsCached() { return cached; }
        /// <summary>
        /// Only FetchCache sets this, after it has called every getter. So true does not mean every
        /// category was found: a getter that failed leaves its field null or empty.
        /// </summary>
        private Boolean cached = false;

        private AmtHardwareComputerSystem ComputerSystemCache = null;
        private AmtHardwareBaseBoard BaseBoardCache = null;
        private AmtHardwareBios BiosCache = null;
        /// <summary>
        /// BIOS needs its own flag because a null BiosCache can be a remembered "no BIOS element"
        /// from WS-Management. A null check alone could not tell that apart from "not fetched yet".
        /// </summary>
        private Boolean BiosCacheSet = false;
        private AmtHardwareMemoryModule[] MemoryModulesCache = null;
        private AmtHardwareModule[] HardwareModulesCache = null;
        private AmtHardwareMediaDevice[] MediaDevicesCache = null;
        private AmtHardwareProcessor[] ProcessorsCache = null;
        private AmtHardwareBattery[] BatteriesCache = null;

        public AmtAssetManager(AmtSystem system, HardwareAssetService service)
        {
            this.system = system;
            this.service = service;
        }

        public void Dispose()
        {
            // Resets every cache field before the service reference is dropped.
            ClearCache();
            service = null;
        }

        public void ClearCache()
        {
            cached = false;
            ComputerSystemCache = null;
            BaseBoardCache = null;
            BiosCache = null;
            BiosCacheSet = false;
            MemoryModulesCache = null;
            HardwareModulesCache = null;
            MediaDevicesCache = null;
            ProcessorsCache = null;
            BatteriesCache = null;
        }

        /// <summary>
        /// Calls each getter only for its side effect of filling the cache and discards the return
        /// values. Batteries are asked for only on a mobile system, and GetBatteries still returns
        /// null there when AmtRev is 1 or WsManOnly is set.
        /// </summary>
        public void FetchCache()
        {
            GetComputerSystem();
            GetBaseBoard();
            GetBios();
            GetMemoryModules();
            GetHardwareModules();
            GetMediaDevices();
            GetProcessors();
            if (system.IsMobile) GetBatteries();
            cached = true;
        }

        /// <summary>
        /// Any exception from the service becomes null, and callers handle null the same way as
        /// zero records. Type 9 on a non-mobile system returns an empty array without calling the
        /// service.
        /// </summary>
        private AssetDataType[] GetAssetOfType(UInt32 AssetType)
        {
            if (AssetType == 9 && system.IsMobile == false) return new AssetDataType[0];
            
            UInt32 numRecords;
            AssetDataType[] RetVal;
            try
            {
                service.GetAssetData(AssetType, out numRecords, out RetVal);
            }
            catch (Exception) { return null; }
            return RetVal;
        }

        public AmtHardwareComputerSystem GetComputerSystem()
        {
            // A null result below is not cached, so the next call queries again; only a success
            // stops further lookups.
            if (ComputerSystemCache != null) return ComputerSystemCache;
            // The WS-Management path needs both the chassis instance and the package instance. If
            // either is missing, the method returns null and caches nothing.
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_ChassisType res1 = (MOF_CLASSES.CIM_ChassisType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_ChassisType));
                if (res1 == null) { return null; }
                MOF_CLASSES.CIM_ComputerSystemPackageType res2 = (MOF_CLASSES.CIM_ComputerSystemPackageType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_ComputerSystemPackageType));
                if (res2 == null) { return null; }
                ComputerSystemCache = new AmtHardwareComputerSystem(res1, res2);
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareComputerSystem.AssetType);
                if (Assets == null || Assets.Length == 0) { return null; }
                // Only Assets[0] is read, so any further records of this type are ignored.
                ComputerSystemCache = new AmtHardwareComputerSystem(Assets[0].AssetData, (int)Assets[0].AssetSize);
            }
            return ComputerSystemCache;
        }

        public AmtHardwareBaseBoard GetBaseBoard()
        {
            // Follows the same pattern as GetComputerSystem: one CIM_Card instance on the
            // WS-Management path, or the first raw record on the service path.
            if (BaseBoardCache != null) return BaseBoardCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_CardType res1 = (MOF_CLASSES.CIM_CardType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_CardType));
                if (res1 == null) { return null; }
                BaseBoardCache = new AmtHardwareBaseBoard(res1);
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareBaseBoard.AssetType);
                if (Assets == null || Assets.Length == 0) { return null; }
                BaseBoardCache = new AmtHardwareBaseBoard(Assets[0].AssetData, (int)Assets[0].AssetSize);
            }
            return BaseBoardCache;
        }

        public AmtHardwareBios GetBios()
        {
            // Once BiosCacheSet is true, the stored value is returned without a new query, even
            // when that value is null.
            if (BiosCacheSet) return BiosCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_BIOSElementType res = (MOF_CLASSES.CIM_BIOSElementType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_BIOSElementType));
                // On this path a missing BIOS element is remembered as null, so later calls do not
                // repeat the query.
                if (res == null) { BiosCache = null; BiosCacheSet = true; return BiosCache; }
                BiosCache = new AmtHardwareBios(res);
                BiosCacheSet = true;
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareBios.AssetType);
                // On the service path a failure leaves BiosCacheSet false, so the next call tries
                // the service again.
                if (Assets == null || Assets.Length == 0) { return null; }
                BiosCache = new AmtHardwareBios(Assets[0].AssetData, (int)Assets[0].AssetSize);
                BiosCacheSet = true;
            }
            return BiosCache;
        }

        public AmtHardwareMemoryModule[] GetMemoryModules()
        {
            if (MemoryModulesCache != null) return MemoryModulesCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_PhysicalMemoryType[] res = (MOF_CLASSES.CIM_PhysicalMemoryType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_PhysicalMemoryType));
                // A null enumeration is not cached and is retried on the next call. An empty
                // enumeration caches a zero-length array.
                if (res == null) { return null; }
                MemoryModulesCache = new AmtHardwareMemoryModule[res.Length];
                for (int i = 0; i < res.Length; ++i)
                {
                    MemoryModulesCache[i] = new AmtHardwareMemoryModule(res[i]);
                }
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareMemoryModule.AssetType);
                // When there are no records or the service failed, an empty array is cached, so
                // later calls return it without asking the service again.
                if (Assets == null || Assets.Length == 0) { MemoryModulesCache = new AmtHardwareMemoryModule[0]; return MemoryModulesCache; }
                MemoryModulesCache = new AmtHardwareMemoryModule[Assets.Length];
                for (int i = 0; i < Assets.Length; ++i)
                {
                    MemoryModulesCache[i] = new AmtHardwareMemoryModule(Assets[i].AssetData, (int)Assets[i].AssetSize);
                }
            }
            return MemoryModulesCache;
        }

        public AmtHardwareModule[] GetHardwareModules()
        {
            if (HardwareModulesCache != null) return HardwareModulesCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.AMT_PCIDeviceType[] res = (MOF_CLASSES.AMT_PCIDeviceType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.AMT_PCIDeviceType));
                if (res == null) { return null; }
                AmtHardwareModule[] devs = new AmtHardwareModule[res.Length];
                for (int i = 0; i < res.Length; ++i)
                {
                    devs[i] = new AmtHardwareModule(res[i]);
                }
                HardwareModulesCache = devs;
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareModule.AssetType);
                if (Assets == null || Assets.Length == 0) { HardwareModulesCache = new AmtHardwareModule[0]; return HardwareModulesCache; }
                // A record whose constructor throws is logged and skipped, so the result can be
                // shorter than Assets; for example, five records with one bad one yield four
                // modules.
                ArrayList modules = new ArrayList();
                for (int i = 0; i < Assets.Length; ++i)
                {
                    try
                    {
                        modules.Add(new AmtHardwareModule(Assets[i].AssetData, (int)Assets[i].AssetSize));
                    }
                    catch (Exception ex)
                    {
                        AmtDebugForm.LogException(this, ex);
                    }
                }
                HardwareModulesCache = (AmtHardwareModule[])modules.ToArray(typeof(AmtHardwareModule));
            }
            return HardwareModulesCache;
        }

        public AmtHardwareMediaDevice[] GetMediaDevices()
        {
            if (MediaDevicesCache != null) return MediaDevicesCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_MediaAccessDeviceType[] res = (MOF_CLASSES.CIM_MediaAccessDeviceType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_MediaAccessDeviceType));
                if (res == null) { return null; }
                AmtHardwareMediaDevice[] devs = new AmtHardwareMediaDevice[res.Length];
                for (int i = 0; i < res.Length; ++i)
                {
                    devs[i] = new AmtHardwareMediaDevice(res[i]);
                }
                MediaDevicesCache = devs;
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareMediaDevice.AssetType);
                if (Assets == null || Assets.Length == 0) { MediaDevicesCache = new AmtHardwareMediaDevice[0]; return null; }

                MediaDevicesCache = new AmtHardwareMediaDevice[Assets.Length];
                ArrayList MediaDevices = new ArrayList();
                for (int i = 0; i < Assets.Length; ++i)
                {
                    try
                    {
                        // Each media record's constructor also receives system.AmtRev. As with
                        // hardware modules, a record that throws is logged and left out.
                        MediaDevices.Add(new AmtHardwareMediaDevice(Assets[i].AssetData, (int)Assets[i].AssetSize, system.AmtRev));
                    }
                    catch (Exception ex)
                    {
                        AmtDebugForm.LogException(this, ex);
                    }
                }
                MediaDevicesCache = (AmtHardwareMediaDevice[])MediaDevices.ToArray(typeof(AmtHardwareMediaDevice));
            }
            return MediaDevicesCache;
        }

        public AmtHardwareProcessor[] GetProcessors()
        {
            if (ProcessorsCache != null) return ProcessorsCache;
            if (system.WsMan != null)
            {
                MOF_CLASSES.CIM_ProcessorType[] proc = (MOF_CLASSES.CIM_ProcessorType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_ProcessorType));
                // A missing processor list returns null uncached. The chip list below is allowed
                // to be null, and processors are still built without chip data.
                if (proc == null) { return null; }
                MOF_CLASSES.CIM_ChipType[] chips = (MOF_CLASSES.CIM_ChipType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_ChipType));
                ProcessorsCache = new AmtHardwareProcessor[proc.Length];
                for (int i = 0; i < proc.Length; ++i)
                {
                    // Manufacturer and Version come from the processor's CIM_Chip (its Tag is the
                    // processor's DeviceID); without one they stay null.
                    ProcessorsCache[i] = new AmtHardwareProcessor(proc[i], chips == null ? null : Array.Find(chips, c => c.Tag == proc[i].DeviceID));
                }
            }
            else
            {
                AssetDataType[] Assets = GetAssetOfType(AmtHardwareProcessor.AssetType);
                if (Assets == null || Assets.Length == 0) { ProcessorsCache = new AmtHardwareProcessor[0]; return null; }
                ProcessorsCache = new AmtHardwareProcessor[Assets.Length];
                for (int i = 0; i < Assets.Length; ++i)
                {
                    ProcessorsCache[i] = new AmtHardwareProcessor(Assets[i].AssetData, (int)Assets[i].AssetSize);
                }
            }
            return ProcessorsCache;
        }

        public AmtHardwareBattery[] GetBatteries()
        {
            // This check runs before the cache check, so for AmtRev 1 or WsManOnly the result is
            // null even after a fill. Batteries have no WS-Management path and are read only
            // through the service.
            if (system.AmtRev == 1 || system.WsManOnly) return null;
            if (BatteriesCache != null) return BatteriesCache;
            AssetDataType[] Assets = GetAssetOfType(AmtHardwareBattery.AssetType);
            if (Assets == null || Assets.Length == 0) { BatteriesCache = new AmtHardwareBattery[0]; return null; }
            BatteriesCache = new AmtHardwareBattery[Assets.Length];
            for (int i = 0; i < Assets.Length; ++i)
            {
                BatteriesCache[i] = new AmtHardwareBattery(Assets[i].AssetData, (int)Assets[i].AssetSize);
            }
            return BatteriesCache;
        }
    }

    // 0x0002 BIOS Information
    public class AmtHardwareBios
    {
        /// <summary>
        /// Record type passed to GetAssetOfType to request BIOS records.
        /// </summary>
        public static UInt32 AssetType = 0x0002;
        private UInt32 StructureVersion;
        public String Vendor;
        public String Version;
        public String ReleaseDate;
        public UInt32 Characteristics;
        /// <summary>
        /// Reads the structure version as a uint at offset 0. Vendor, Version and ReleaseDate are
        /// 65-byte slices at offsets 4, 69 (4+65) and 134 (69+65), and Characteristics is a uint at
        /// offset 200.
        /// </summary>
        public AmtHardwareBios(byte[] data, int size)
        {
            StructureVersion = BitConverter.ToUInt32(data, 0);
            Vendor = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 4, 65));
            Version = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 69, 65));
            ReleaseDate = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 134, 65));
            Characteristics = BitConverter.ToUInt32(data, 200);
        }

        /// <summary>
        /// On this path Characteristics is always 0, and ReleaseDate stays null when
        /// ReleaseDateSpecified is false.
        /// </summary>
        public AmtHardwareBios(MOF_CLASSES.CIM_BIOSElementType res)
        {
            Vendor = Utils.FilterStr(res.Manufacturer);
            Version = Utils.FilterStr(res.Version);
            if (res.ReleaseDateSpecified) ReleaseDate = Utils.FilterStr(res.ReleaseDate);
            Characteristics = 0;
        }

        public override String ToString()
        {
            // Returns a resource-string prefix followed by the vendor name.
            return ManageabilityStack.Properties.Resources.HW_BIOS_ToString + Vendor;
        }
    }

    // 0x0003 Computer System Information
    public class AmtHardwareComputerSystem
    {
        public static UInt32 AssetType = 0x0003;
        private UInt32 StructureVersion;
        public String Manufacturer;
        public String Product;
        public String Version;
        public String SerialNumber;
        public Guid UUID;
        /// <summary>
        /// Takes the identity strings from CIM_Chassis and the UUID from the package's
        /// PlatformGUID. GetComputerSystem calls this only when both instances were found.
        /// </summary>
        public AmtHardwareComputerSystem(MOF_CLASSES.CIM_ChassisType chassis, MOF_CLASSES.CIM_ComputerSystemPackageType package)
        {
            Manufacturer = Utils.FilterStr(chassis.Manufacturer);
            Product = Utils.FilterStr(chassis.Model);
            Version = Utils.FilterStr(chassis.Version);
            SerialNumber = Utils.FilterStr(chassis.SerialNumber);
            UUID = new Guid(package.PlatformGUID);
        }
        /// <summary>
        /// Reads four 65-byte text fields at offsets 4, 69, 134 and 199. The 16 UUID bytes follow
        /// at offsets 264 (199+65) through 279.
        /// </summary>
        public AmtHardwareComputerSystem(byte[] data, int size)
        {
            StructureVersion = BitConverter.ToUInt32(data, 0);
            Manufacturer = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 4, 65));
            Product = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 69, 65));
            Version = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 134, 65));
            SerialNumber = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 199, 65));
            Byte[] uuid = new byte[16];
            for (int i = 0; i < 16; ++i)
            {
                uuid[i] = data[264 + i];
                UUID = new Guid(uuid);
            }
        }
        public override String ToString()
        {
            // Chooses between two resource strings: the first on its own when Manufacturer is
            // empty, or the second followed by the manufacturer name.
            if (Manufacturer.Length == 0)
            {
                return ManageabilityStack.Properties.Resources.HW_CS_ToString_0;
            }
            else
            {
                return ManageabilityStack.Properties.Resources.HW_CS_ToString_1 + Manufacturer;
            }
        }
    }

    // 0x0004 Base Board Information
    public class AmtHardwareBaseBoard
    {
        public static UInt32 AssetType = 0x0004;
        private UInt32 StructureVersion;
        public String Manufacturer;
        public String Product;
        public String Version;
        public String SerialNumber;
        public String AssetTag;
        public Boolean Replaceable;
        /// <summary>
        /// AssetTag and Replaceable come from the card's Tag and Replaceable members.
        /// </summary>
        public AmtHardwareBaseBoard(MOF_CLASSES.CIM_CardType card)
        {
            Manufacturer = Utils.FilterStr(card.Manufacturer);
            Product = Utils.FilterStr(card.Model);
            Version = Utils.FilterStr(card.Version);
            SerialNumber = Utils.FilterStr(card.SerialNumber);
            AssetTag = Utils.FilterStr(card.Tag);
            Replaceable = card.Replaceable;
        }
        /// <summary>
        /// Reads five 65-byte text fields at offsets 4, 69, 134, 199 and 264. The byte right after
        /// them, at 329 (264+65), sets Replaceable, which is true for any non-zero value.
        /// </summary>
        public AmtHardwareBaseBoard(byte[] data, int size)
        {
            StructureVersion = BitConverter.ToUInt32(data, 0);
            Manufacturer = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 4, 65));
            Product = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 69, 65));
            Version = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 134, 65));
            SerialNumber = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 199, 65));
            AssetTag = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 264, 65));
            Replaceable = (data[329] == 0) ? false : true;
        }
        public override String ToString()
        {
            return ManageabilityStack.Properties.Resources.HW_BB_ToString + Manufacturer;
        }
    }

    // 0x0005 CPU Information
    public class AmtHardwareProcessor
    {
        public static UInt32 AssetType = 0x0005;
        /// <summary>
        /// The byte constructor casts raw bytes straight to these enums. A byte with no named
        /// member, such as 5 for status, stays as its plain number.
        /// </summary>
        public enum AtmProcessorStatus
        {
            UNKNOWN = 0,	///< Unknown status
            ENABLED = 1,	///< Processor is enabled
            DISABLED_BY_USER = 2,	///< Disabled by user
            DISABLED_BY_BIOS = 3,	///< Disabled by BIOS/firmware
            WAITING_TO_BE_ENABLED = 4,	///< Waiting to be enabled
            OTHER = 7,	///< Other status
        }

        public enum AtmProcessorType
        {
            OTHER = 1,
            UNKNOWN = 2,	///< CPU is of unknown type
            CENTRAL = 3,	///< Central processor
            MATH = 4,	///< Math processor
            DSP = 5,	///< DSP processor
            VIDEO = 6,	///< Video processor
        }

        public enum AtmProcessorFamily
        {
            OTHER = 1,
            UNKNOWN = 2,
            I8086 = 3,
            I80286 = 4,
            INTEL_386 = 5,
            INTEL_486 = 6,
            I8087 = 7,
            I80287 = 8,
            I80387 = 9,
            I80487 = 10,
            PENTIUM = 11,
            PENTIUM_PRO = 12,
            PENTIUM_II = 13,
            PENTIUM_MMX_TECHNOLOGY = 14,
            CELERON = 15,
            PENTIUM_II_XEON = 16,
            PENTIUM_III = 17,
            ITANIUM = 130,
            PENTIUM_III_XEON = 176,
            PENTIUM_III_SPEEDSTEP_TECHNOLOGY = 177,
            PENTIUM_4 = 178,
            XEON = 179,
            XEON_MP = 181,
            ITANIUM_2 = 184,
            PENTIUM_M = 185,
            CELERON_D = 186,
            PENTIUM_D = 187,
            PENTIUM_EE = 188,
            CORE_SOLO = 189
        }

        public enum AtmProcessorUpgrade
        {
            OTHER = 1,
            UNKNOWN = 2,
            DAUGHTER_BOARD = 3,
            ZIF_SOCKET = 4,
            REPLACEABLE_PIGGYBACK = 5,
            NONE = 6,
            LIF_SOCKET = 7,
            SLOT_1 = 8,
            SLOT_2 = 9,
            SOCKET_370 = 10,
            SLOT_M = 12,
            SOCKET_423 = 13,
            SOCKET_478 = 15
        }

        private UInt32 StructureVersion;
        public UInt64 ID;
        public UInt16 MaxSocketSpeed;
        public UInt16 CurrentSpeed;
        public AtmProcessorStatus Status;
        public AtmProcessorType Type;
        public AtmProcessorFamily Family;
        public AtmProcessorUpgrade UpgradeInformation;
        public Boolean SocketPopulated;
        public String SocketDesignation;
        public String Manufacturer;
        public String Version;

        public String Role;

        /// <summary>
        /// On this path Type is always UNKNOWN, SocketPopulated is always true and
        /// SocketDesignation is null. Unspecified values default to 0 for ID, both speeds and
        /// Status (0 is UNKNOWN), and to 2 (UNKNOWN) for Family and UpgradeInformation.
        /// </summary>
        public AmtHardwareProcessor(MOF_CLASSES.CIM_ProcessorType proc, MOF_CLASSES.CIM_ChipType chip)
        {
            ID = (ulong)(proc.UniqueIDSpecified ? Convert.ToUInt64(proc.UniqueID) : 0);
            MaxSocketSpeed = proc.MaxClockSpeedSpecified ? (ushort)proc.MaxClockSpeed : (ushort)0;
            CurrentSpeed = proc.CurrentClockSpeedSpecified ? (ushort)proc.CurrentClockSpeed : (ushort)0;
            Status = (AtmProcessorStatus)(proc.CPUStatusSpecified ? proc.CPUStatus : 0);
            Type = AtmProcessorType.UNKNOWN;
            // Role is set only in this constructor; the byte constructor leaves it null.
            Role = proc.RoleSpecified ? proc.Role : null;
            Family = (AtmProcessorFamily)(proc.FamilySpecified ? proc.Family : 2);
            UpgradeInformation = (AtmProcessorUpgrade)(proc.UpgradeMethodSpecified ? proc.UpgradeMethod : 2);
            SocketPopulated = true;
            SocketDesignation = null;
            if (chip != null)
            {
                Manufacturer = chip.ManufacturerSpecified ? chip.Manufacturer : null;
                Version = chip.VersionSpecified ? chip.Version : null;
            }
        }

        /// <summary>
        /// Layout: version uint at 0, ID ulong at 4, and the two ushort speeds at 12 and 14.
        /// Status, type, family, upgrade and socket-populated take one byte each at 16 through 20.
        /// Three 65-byte strings follow at 21, 86 (21+65) and 151 (86+65), ending at byte 215.
        /// </summary>
        public AmtHardwareProcessor(byte[] data, int size) {
            StructureVersion = BitConverter.ToUInt32(data, 0);
            ID = BitConverter.ToUInt64(data, 4);
            MaxSocketSpeed = BitConverter.ToUInt16(data, 12);
            CurrentSpeed = BitConverter.ToUInt16(data, 14);
            Status = (AtmProcessorStatus)data[16];
            Type = (AtmProcessorType)data[17];
            Family = (AtmProcessorFamily)data[18];
            UpgradeInformation = (AtmProcessorUpgrade)data[19];
            SocketPopulated = (data[20] == 0) ? false : true;
            SocketDesignation = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 21, 65));
            Manufacturer = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 86, 65));
            Version = Utils.FilterStr(System.Text.Encoding.UTF8.GetString(data, 151, 65));
        }
        public override String ToString()
        {
            // Returns the resource prefix plus Manufacturer. On the WS-Management path with no
            // matching chip, Manufacturer is null and only the prefix appears.
            return ManageabilityStack.Properties.Resources.HW_Processor_ToString + Manufacturer;
        }
    }
}
