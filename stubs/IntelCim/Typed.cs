// Stand-in for the outside typed WS-Management class library (Intel.Manageability.Cim.Typed): the
// CIM/AMT/IPS classes and the properties and methods the KVM viewer calls, read from and written to
// the device through CimBase.
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Intel.Manageability.WSManagement;

namespace Intel.Manageability.Cim.Typed
{
    public class IPS_KVMRedirectionSettingData : CimBase
    {
        public IPS_KVMRedirectionSettingData(IWSManClient client) : base(client, "IPS_KVMRedirectionSettingData") { }

        public bool EnabledByMEBx { get { return GetBool("EnabledByMEBx"); } set { SetBool("EnabledByMEBx", value); } }
        public bool Is5900PortEnabled { get { return GetBool("Is5900PortEnabled"); } set { SetBool("Is5900PortEnabled", value); } }
        public bool OptInPolicy { get { return GetBool("OptInPolicy"); } set { SetBool("OptInPolicy", value); } }
        public byte DefaultScreen { get { return (byte)GetNumber("DefaultScreen"); } set { this["DefaultScreen"] = value.ToString(); } }
        public ushort SessionTimeout { get { return (ushort)GetNumber("SessionTimeout"); } set { this["SessionTimeout"] = value.ToString(); } }
        public ushort OptInPolicyTimeout { get { return (ushort)GetNumber("OptInPolicyTimeout"); } set { this["OptInPolicyTimeout"] = value.ToString(); } }
        public string RFBPassword { get { return this["RFBPassword"]; } set { this["RFBPassword"] = value; } }
        public void RemoveOptInPolicyTimeout() { this["OptInPolicyTimeout"] = null; }
    }

    public class CIM_RedirectionService : CimBase
    {
        public CIM_RedirectionService(IWSManClient client) : base(client, "CIM_RedirectionService") { }

        public ushort EnabledState { get { return (ushort)GetNumber("EnabledState"); } set { this["EnabledState"] = value.ToString(); } }
    }

    public class CIM_KVMRedirectionSAP : CimBase
    {
        public CIM_KVMRedirectionSAP(IWSManClient client) : base(client, "CIM_KVMRedirectionSAP") { }

        public ushort EnabledState { get { return (ushort)GetNumber("EnabledState"); } set { this["EnabledState"] = value.ToString(); } }

        public uint RequestStateChange(ushort RequestedState, object TimeoutPeriod, out CimReference Job)
        {
            XElement o; uint r = Invoke("RequestStateChange", out o, "RequestedState", RequestedState, "TimeoutPeriod", TimeoutPeriod);
            Job = OutReference(o, "Job"); return r;
        }
    }

    public class AMT_RedirectionService : CimBase
    {
        public AMT_RedirectionService(IWSManClient client) : base(client, "AMT_RedirectionService") { }

        public bool ListenerEnabled { get { return GetBool("ListenerEnabled"); } set { SetBool("ListenerEnabled", value); } }
    }

    public class CIM_BootConfigSetting : CimBase
    {
        public CIM_BootConfigSetting(IWSManClient client) : base(client, "CIM_BootConfigSetting") { }

        public uint ChangeBootOrder(CimReference[] Source, out CimReference Job)
        {
            XElement o; uint r = Invoke("ChangeBootOrder", out o, "Source", Source);
            Job = OutReference(o, "Job"); return r;
        }
    }

    public class CIM_BootSourceSetting : CimBase
    {
        public CIM_BootSourceSetting(IWSManClient client) : base(client, "CIM_BootSourceSetting") { }

        public static Collection<CIM_BootSourceSetting> Enumerate(IWSManClient client) { return Enumerate(client, x => new CIM_BootSourceSetting(x)); }

        public string InstanceID { get { return this["InstanceID"]; } set { this["InstanceID"] = value; } }
    }

    public class AMT_BootCapabilities : CimBase
    {
        public AMT_BootCapabilities(IWSManClient client) : base(client, "AMT_BootCapabilities") { }

        public bool ForceHardDriveSafeModeBoot { get { return GetBool("ForceHardDriveSafeModeBoot"); } set { SetBool("ForceHardDriveSafeModeBoot", value); } }
        public bool SOL { get { return GetBool("SOL"); } set { SetBool("SOL", value); } }
        public bool IDER { get { return GetBool("IDER"); } set { SetBool("IDER", value); } }
        public bool BIOSReflash { get { return GetBool("BIOSReflash"); } set { SetBool("BIOSReflash", value); } }
        public bool BIOSPause { get { return GetBool("BIOSPause"); } set { SetBool("BIOSPause", value); } }
        public bool BIOSSetup { get { return GetBool("BIOSSetup"); } set { SetBool("BIOSSetup", value); } }
        public bool PowerButtonLock { get { return GetBool("PowerButtonLock"); } set { SetBool("PowerButtonLock", value); } }
        public bool ResetButtonLock { get { return GetBool("ResetButtonLock"); } set { SetBool("ResetButtonLock", value); } }
        public bool KeyboardLock { get { return GetBool("KeyboardLock"); } set { SetBool("KeyboardLock", value); } }
        public bool SleepButtonLock { get { return GetBool("SleepButtonLock"); } set { SetBool("SleepButtonLock", value); } }
        public bool UserPasswordBypass { get { return GetBool("UserPasswordBypass"); } set { SetBool("UserPasswordBypass", value); } }
        public bool ForcedProgressEvents { get { return GetBool("ForcedProgressEvents"); } set { SetBool("ForcedProgressEvents", value); } }
        public bool ConfigurationDataReset { get { return GetBool("ConfigurationDataReset"); } set { SetBool("ConfigurationDataReset", value); } }
        public bool VerbosityQuiet { get { return GetBool("VerbosityQuiet"); } set { SetBool("VerbosityQuiet", value); } }
        public bool VerbosityVerbose { get { return GetBool("VerbosityVerbose"); } set { SetBool("VerbosityVerbose", value); } }
        public bool VerbosityScreenBlank { get { return GetBool("VerbosityScreenBlank"); } set { SetBool("VerbosityScreenBlank", value); } }
    }

    public class AMT_BootSettingData : CimBase
    {
        public AMT_BootSettingData(IWSManClient client) : base(client, "AMT_BootSettingData") { }

        public bool UseIDER { get { return GetBool("UseIDER"); } set { SetBool("UseIDER", value); } }
        public bool UseSafeMode { get { return GetBool("UseSafeMode"); } set { SetBool("UseSafeMode", value); } }
        public bool UseSOL { get { return GetBool("UseSOL"); } set { SetBool("UseSOL", value); } }
        public bool ReflashBIOS { get { return GetBool("ReflashBIOS"); } set { SetBool("ReflashBIOS", value); } }
        public bool BIOSPause { get { return GetBool("BIOSPause"); } set { SetBool("BIOSPause", value); } }
        public bool BIOSSetup { get { return GetBool("BIOSSetup"); } set { SetBool("BIOSSetup", value); } }
        public bool LockPowerButton { get { return GetBool("LockPowerButton"); } set { SetBool("LockPowerButton", value); } }
        public bool LockResetButton { get { return GetBool("LockResetButton"); } set { SetBool("LockResetButton", value); } }
        public bool LockKeyboard { get { return GetBool("LockKeyboard"); } set { SetBool("LockKeyboard", value); } }
        public bool LockSleepButton { get { return GetBool("LockSleepButton"); } set { SetBool("LockSleepButton", value); } }
        public bool UserPasswordBypass { get { return GetBool("UserPasswordBypass"); } set { SetBool("UserPasswordBypass", value); } }
        public bool ForcedProgressEvents { get { return GetBool("ForcedProgressEvents"); } set { SetBool("ForcedProgressEvents", value); } }
        public bool ConfigurationDataReset { get { return GetBool("ConfigurationDataReset"); } set { SetBool("ConfigurationDataReset", value); } }
        public ushort IDERBootDevice { get { return (ushort)GetNumber("IDERBootDevice"); } set { this["IDERBootDevice"] = value.ToString(); } }
        public ushort BootMediaIndex { get { return (ushort)GetNumber("BootMediaIndex"); } set { this["BootMediaIndex"] = value.ToString(); } }
        public byte FirmwareVerbosity { get { return (byte)GetNumber("FirmwareVerbosity"); } set { this["FirmwareVerbosity"] = value.ToString(); } }
    }

    public class CIM_BootService : CimBase
    {
        public CIM_BootService(IWSManClient client) : base(client, "CIM_BootService") { }

        public uint SetBootConfigRole(CimReference BootConfigSetting, ushort Role, out CimReference Job)
        {
            XElement o; uint r = Invoke("SetBootConfigRole", out o, "BootConfigSetting", BootConfigSetting, "Role", Role);
            Job = OutReference(o, "Job"); return r;
        }
    }

    public class CIM_ComputerSystem : CimBase
    {
        public CIM_ComputerSystem(IWSManClient client) : base(client, "CIM_ComputerSystem") { }

        public static Collection<CIM_ComputerSystem> Enumerate(IWSManClient client) { return Enumerate(client, x => new CIM_ComputerSystem(x)); }

        public string Name { get { return this["Name"]; } set { this["Name"] = value; } }
    }

    public class CIM_PowerManagementService : CimBase
    {
        public CIM_PowerManagementService(IWSManClient client) : base(client, "CIM_PowerManagementService") { }

        public uint RequestPowerStateChange(ushort PowerState, CimReference ManagedElement, object Time, object TimeoutPeriod, out CimReference Job)
        {
            XElement o; uint r = Invoke("RequestPowerStateChange", out o, "PowerState", PowerState, "ManagedElement", ManagedElement, "Time", Time, "TimeoutPeriod", TimeoutPeriod);
            Job = OutReference(o, "Job"); return r;
        }
    }

    public class AMT_EthernetPortSettings : CimBase
    {
        public AMT_EthernetPortSettings(IWSManClient client) : base(client, "AMT_EthernetPortSettings") { }

        public string InstanceID { get { return this["InstanceID"]; } set { this["InstanceID"] = value; } }
        public uint LinkControl { get { return (uint)GetNumber("LinkControl"); } set { this["LinkControl"] = value.ToString(); } }
        public uint LinkPreference { get { return (uint)GetNumber("LinkPreference"); } set { this["LinkPreference"] = value.ToString(); } }
        public uint SetLinkPreference(uint LinkPreference, uint Timeout)
        {
            XElement o; return Invoke("SetLinkPreference", out o, "LinkPreference", LinkPreference, "Timeout", Timeout);
        }
    }

    public class IPS_KvmSessionUsingPort : CimBase
    {
        public IPS_KvmSessionUsingPort(IWSManClient client) : base(client, "IPS_KvmSessionUsingPort") { }

        public static Collection<IPS_KvmSessionUsingPort> Enumerate(IWSManClient client) { return Enumerate(client, x => new IPS_KvmSessionUsingPort(x)); }

        public CimReference Antecedent { get { return GetReference("Antecedent"); } }
    }

}
