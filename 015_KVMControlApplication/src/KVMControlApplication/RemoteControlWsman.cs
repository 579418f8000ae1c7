/*
 * Runs a remote power operation on the managed host as a fixed chain of WS-Management CIM calls,
 * all through the shared WsmanOperation client. ExecuteRemoteControl finds a boot source setting
 * and clears the pending boot order. Unless the command is power down, it writes boot setting data
 * that is checked against the platform's boot capabilities. It then makes the boot configuration
 * setting active through the boot service and, unless only boot options are being set, requests
 * the power state change. Each Invok_ helper returns a uint status, and the first nonzero one ends
 * the chain and is returned; Put_BootSettingData throws instead when a requested option is
 * unsupported.
 */
using Microsoft.Win32;
using System;
using Intel.Manageability.Cim.Typed;
using Intel.Manageability.Cim;
using Intel.Manageability.Cim.Xml;
using System.Collections.ObjectModel;

namespace KVMControlApplication
{
    public static class RemoteControlWsman
    {
    // CIMOperation call set Remote Control and information on it
        private const int Reset = 10;

        /// <summary>
        /// PowerUp and Reset hold the same numbers as REMOTE_CONTROL_OPERATION_POWER_UP and
        /// REMOTE_CONTROL_OPERATION_RESET, so an operation cast to int can be passed straight on as
        /// a power state.
        /// </summary>
        private const int PowerUp = 2;

        /// <summary>
        /// ExecuteRemoteControl compares the command with PowerDown to skip writing boot setting
        /// data.
        /// </summary>
        private const int PowerDown = 8;

        private const int PowerCycleReset = 5;

        /// <summary>
        /// ExecuteRemoteControl compares the command with SetBootOptions to skip the power state
        /// request.
        /// </summary>
        private const int SetBootOptions = 33;

        // Parameters for Boot Options
        // OemParameter
        private const int NOP = 0;

        /// <summary>
        /// These values feed the switch in Get_req_BootSourceSettingEPR; ForceHardDriveSafeModeBoot
        /// has no case there and instead sets UseSafeMode in Put_BootSettingData.
        /// </summary>
        private const int ForcePxeBoot = 1;

        private const int ForceHardDriveBoot = 2;

        private const int ForceHardDriveSafeModeBoot = 3;

        private const int ForceDiagnosticsBoot = 4;

        private const int ForceCdOrDvdBoot = 5;

        private const int IntelOemCommand = 193;

        // SpecialCommandParameters
        private const int NO_VALUE = -1;

        private const int PT_STATUS_SUCCESS = 0;
        private const int PT_STATUS_NOT_SUPPORTED = 1;
        private const int UseSol = 1;
        private const int BootOptionsReservedBits = 1817;
        /// <summary>
        /// UseIderFloppy and UseIderCD are compared with == against the whole
        /// specialCommandParameters value, while ReflashBios, BiosSetup and BiosPause are tested as
        /// single bits. For example, 257 picks the CD branch, and 257 &amp; 4, 257 &amp; 8 and 257
        /// &amp; 16 are all 0.
        /// </summary>
        private const int UseIderFloppy = 1;
        private const int ReflashBios = 4;
        private const int BiosSetup = 8;
        private const int BiosPause = 16;
        private const int UseIderCD = 257;

        // BootOptions
        private const int LockPowerButton = 1 << 1;
        /// <summary>
        /// After the shift, LockResetButton is 4, LockKeyboard is 32 and LockSleepButton is 64, so
        /// with LockPowerButton at 2 each lock option is its own bit.
        /// </summary>
        private const int LockResetButton = 2 << 1;
        private const int LockKeyboard = 16 << 1;
        private const int LockSleepButton = 32 << 1;
        private const int UserPasswordBypass = 1 << 11;
        private const int ForceProgressEvents = 1 << 12;
        private const int FirmwareVerbositySystemDefault = 0;
        private const int FirmwareVerbosityQuiet = 1 << 13;
        private const int FirmwareVerbosityVerbose = 1 << 14;
        /// <summary>
        /// Verbosity is a two-bit field rather than separate flags: Quiet is 8192, Verbose is
        /// 16384, and Screen is both bits together, 24576.
        /// </summary>
        private const int FirmwareVerbosityScreen = FirmwareVerbosityQuiet | FirmwareVerbosityVerbose;
        private const int ConfigurationDataReset = 1 << 15;
        private const int SpecialCommandParametersReservedBits = 65248;


        /// <summary>
        /// Assign BootService to choose where the host should boot from
        /// </summary>
        /// <param name="req_BootSourceSettingEPR"> boot source to assign to host to boot from</param>
        /// <param name="exist_EPR"> whether the boot source is passed to the operation</param>
        static private uint Invok_changeBootOrder(CimReference req_BootSourceSettingEPR, bool exist_EPR)
        {
            // Reads the current boot configuration setting from the platform, because
            // ChangeBootOrder is invoked on that instance.
            CIM_BootConfigSetting bootConfigSetting = new CIM_BootConfigSetting(WsmanOperation.GetInstance().WsmanClient);
            bootConfigSetting.Get();

            // When exist_EPR is false the array stays null, so the passed reference is ignored and
            // ChangeBootOrder gets no boot source at all.
            CimReference[] pendingBootConfiguration = null;
            if (exist_EPR)
            {
                pendingBootConfiguration = new CimReference[1];
                pendingBootConfiguration[0] = req_BootSourceSettingEPR;
            }

            // Invoke ChangeBoot Order method with user-define endpoint to send to management engine
            CimReference resultBootConfigSetting;

            // The returned status is what ExecuteRemoteControl checks; zero lets the chain go on.
            return bootConfigSetting.ChangeBootOrder(pendingBootConfiguration, out resultBootConfigSetting);
        }

        /// <summary>
        /// Maps specialCommand to a fixed InstanceID and returns the reference of the first
        /// enumerated boot source setting with that ID. Any other command, for example 0 or
        /// ForceHardDriveSafeModeBoot, gets "0". If nothing matches, the caller's reference is left
        /// as it was passed in.
        /// </summary>
        static private void Get_req_BootSourceSettingEPR(int specialCommand, ref CimReference req_BootSourceSettingEPR)
        {
            //getBootSourceSettingEPR

            string InstanceID;
            switch (specialCommand)
            {
                case ForcePxeBoot:
                    InstanceID = "Intel(r) AMT: Force PXE Boot";
                    break;
                case ForceHardDriveBoot:
                    InstanceID = "Intel(r) AMT: Force Hard-drive Boot";
                    break;
                case ForceDiagnosticsBoot:
                    InstanceID = "Intel(r) AMT: Force Diagnostic Boot";
                    break;
                case ForceCdOrDvdBoot:
                    InstanceID = "Intel(r) AMT: Force CD/DVD Boot";
                    break;
                default:
                    InstanceID = "0";
                    break;
            }

            Collection<CIM_BootSourceSetting> bootSourceSettingList = CIM_BootSourceSetting.Enumerate(WsmanOperation.GetInstance().WsmanClient);
            foreach (CIM_BootSourceSetting bootSourceSetting in bootSourceSettingList)
            {
                if (InstanceID.Equals(bootSourceSetting.InstanceID))
                {
                    req_BootSourceSettingEPR = bootSourceSetting.Reference;
                    break;
                }
            }
        }

        /// <summary>
        /// Every requested option is checked against AMT_BootCapabilities first, and an Exception
        /// is thrown if one is unsupported. The throw happens before Put, so a rejected request
        /// writes nothing to the platform.
        /// </summary>
        static private void Put_BootSettingData(int specialCommand, int oemParameter, int specialCommandParameters, int bootOptions)
        {
            // Get Boot Configuration from the system
            AMT_BootCapabilities bootCapabilityData = new AMT_BootCapabilities(WsmanOperation.GetInstance().WsmanClient);
            bootCapabilityData.Get();


            AMT_BootSettingData bootSettingData = new AMT_BootSettingData(WsmanOperation.GetInstance().WsmanClient);
            bootSettingData.Get();

            // The IDER fields are cleared up front because the IDER branches below have no else.
            // If neither IDER value is requested, IDER stays off.
            bootSettingData.UseIDER = false;
            bootSettingData.IDERBootDevice = 0;
            bootSettingData.BootMediaIndex = 0;

            // Capability check, to fail the command if a capability not supported on the system is specified
            if (specialCommand == ForceHardDriveSafeModeBoot)
            {
                if (!bootCapabilityData.ForceHardDriveSafeModeBoot)
                    throw new Exception("\nForceHardDriveSafeModeBoot not supported");

                bootSettingData.UseSafeMode = true;
            }
            else bootSettingData.UseSafeMode = false;

            // SOL is enabled only when oemParameter equals UseSol exactly.
            if (oemParameter == UseSol)
            {
                if (!bootCapabilityData.SOL)
                    throw new Exception("\nSol not supported");

                bootSettingData.UseSOL = true;
            }
            else bootSettingData.UseSOL = false;

            if (specialCommandParameters == UseIderFloppy)
            {
                if (!bootCapabilityData.IDER)
                    throw new Exception("\nIDER not supported");

                bootSettingData.UseIDER = true;
                bootSettingData.IDERBootDevice = 0;
            }
            else if (specialCommandParameters == UseIderCD)
            {
                if (!bootCapabilityData.IDER)
                    throw new Exception("\nIDER not supported");

                bootSettingData.UseIDER = true;
                bootSettingData.IDERBootDevice = 1;
            }

            // Each remaining option is a bit test with its own capability check, and a bit that is
            // not set clears the matching field. For example, bootOptions 34 sets LockPowerButton
            // (2) and LockKeyboard (32) and clears the other locks.
            if ((specialCommandParameters & ReflashBios) == ReflashBios)
            {
                if (!bootCapabilityData.BIOSReflash)
                    throw new Exception("\nBIOSReflash not supported");

                bootSettingData.ReflashBIOS = true;
            }
            else bootSettingData.ReflashBIOS = false;

            if ((specialCommandParameters & BiosPause) == BiosPause)
            {
                if (!bootCapabilityData.BIOSPause)
                    throw new Exception("\nBIOSPause not supported");

                bootSettingData.BIOSPause = true;
            }
            else bootSettingData.BIOSPause = false;

            if ((specialCommandParameters & BiosSetup) == BiosSetup)
            {
                if (!bootCapabilityData.BIOSSetup)
                    throw new Exception("\nBIOSSetup not supported");

                bootSettingData.BIOSSetup = true;
            }
            else bootSettingData.BIOSSetup = false;

            if ((bootOptions & LockPowerButton) == LockPowerButton)
            {
                if (!bootCapabilityData.PowerButtonLock)
                    throw new Exception("\nLockPowerButton not supported");

                bootSettingData.LockPowerButton = true;
            }
            else bootSettingData.LockPowerButton = false;

            if ((bootOptions & LockResetButton) == LockResetButton)
            {
                if (!bootCapabilityData.ResetButtonLock)
                    throw new Exception("\nLockResetButton not supported");

                bootSettingData.LockResetButton = true;
            }
            else bootSettingData.LockResetButton = false;

            if ((bootOptions & LockKeyboard) == LockKeyboard)
            {
                if (!bootCapabilityData.KeyboardLock)
                    throw new Exception("\nLockKeyboard not supported");

                bootSettingData.LockKeyboard = true;
            }
            else bootSettingData.LockKeyboard = false;

            if ((bootOptions & LockSleepButton) == LockSleepButton)
            {
                if (!bootCapabilityData.SleepButtonLock)
                    throw new Exception("\nLockSleepButton not supported");

                bootSettingData.LockSleepButton = true;
            }
            else bootSettingData.LockSleepButton = false;

            if ((bootOptions & UserPasswordBypass) == UserPasswordBypass)
            {
                if (!bootCapabilityData.UserPasswordBypass)
                    throw new Exception("\nUserPasswordBypass not supported");

                bootSettingData.UserPasswordBypass = true;
            }
            else bootSettingData.UserPasswordBypass = false;

            if ((bootOptions & ForceProgressEvents) == ForceProgressEvents)
            {
                if (!bootCapabilityData.ForcedProgressEvents)
                    throw new Exception("\nForceProgressEvents not supported");

                bootSettingData.ForcedProgressEvents = true;
            }
            else bootSettingData.ForcedProgressEvents = false;

            if ((bootOptions & ConfigurationDataReset) == ConfigurationDataReset)
            {
                if (!bootCapabilityData.ConfigurationDataReset)
                    throw new Exception("\nConfigurationDataReset not supported");

                bootSettingData.ConfigurationDataReset = true;
            }
            else bootSettingData.ConfigurationDataReset = false;


            // The loop body always reaches a break on its first pass; it only gives each branch an
            // early exit. For example, bootOptions 24576 masks to 24576, which matches neither
            // 8192 nor 16384, so FirmwareVerbosity becomes 3. Any value with neither bit set gives
            // 0.
            while (true)
            {
                // Both verbosity bits are compared together, so the screen value with both bits
                // set matches only its own branch.
                if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityQuiet)
                {
                    if (!bootCapabilityData.VerbosityQuiet)
                        throw new Exception("\nFirmwareVerbosityQuiet not supported");

                    bootSettingData.FirmwareVerbosity = 1;
                    break;
                }
                else if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityVerbose)
                {
                    if (!bootCapabilityData.VerbosityVerbose)
                        throw new Exception("\nFirmwareVerbosityVerbose not supported");

                    bootSettingData.FirmwareVerbosity = 2;
                    break;
                }
                else if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityScreen)
                {
                    if (!bootCapabilityData.VerbosityScreenBlank)
                        throw new Exception("\nFirmwareVerbosityScreen not supported");

                    bootSettingData.FirmwareVerbosity = 3;
                    break;
                }
                else
                {
                    bootSettingData.FirmwareVerbosity = 0; //FirmwareVerbositySystemDefault;
                    break;
                }
            }

            // All fields go back to the platform in a single Put, and only after every capability
            // check has passed.
            bootSettingData.Put();
        }

        static private void Get_BootConfigSettingEPR(ref CimReference BootConfigSettingEPR)
        {
            // Get current copy of CIM BootConfigSetting
            CIM_BootConfigSetting bootConfigSetting = new CIM_BootConfigSetting(WsmanOperation.GetInstance().WsmanClient);
            bootConfigSetting.Get();
         
            // Returns the reference of the configuration setting just read, so
            // Invok_SetBootConfigRole can apply that same instance.
            BootConfigSettingEPR = bootConfigSetting.Reference;
        }

        static private uint Invok_SetBootConfigRole(CimReference BootConfigSettingEPR)
        {
            // Invoke CIM SetBootConfigRole method to enables the bootConfigSettingEPR setting and assign boot order to it 
            // It is valid to assign the "CIM_BootConfigSetting" setting to the BootService.
            // It is valid to use Role="Default" with any BootConfigSetting.
            // It is valid to overwrite a previous assignment of a BootConfigSetting to BootService.

            CIM_BootService bootService = new CIM_BootService(WsmanOperation.GetInstance().WsmanClient);

            CimReference result1;
            // Passes role value 1 and returns the status; ExecuteRemoteControl stops on any
            // nonzero result.
            return bootService.SetBootConfigRole(BootConfigSettingEPR, 1, out result1);
        }

        /// <summary>
        /// Picks the first computer system named "ManagedSystem" as the power target. If none is
        /// found, the caller's empty reference is left unchanged.
        /// </summary>
        static private void Get_ComputerSystem_HostEPR(ref CimReference ComputerSystem_HostEPR)
        {
            Collection<CIM_ComputerSystem> computerSystems = CIM_ComputerSystem.Enumerate(WsmanOperation.GetInstance().WsmanClient);
            foreach (CIM_ComputerSystem computerSystem in computerSystems)
            {
                if (computerSystem.Name == "ManagedSystem")
                {
                    ComputerSystem_HostEPR = computerSystem.Reference;
                    break;
                }
            }
        }

        static private uint Invok_PowerStateChange(int command, CimReference ComputerSystem_HostEPR)
        {
            //Invoke CIM method to change the power state of the host.
            CIM_PowerManagementService powerManagementService = new CIM_PowerManagementService(WsmanOperation.GetInstance().WsmanClient);
            CimReference result;
            // The command is narrowed to ushort as the requested power state; for example, Reset
            // sends 10 and PowerUp sends 2.
            return powerManagementService.RequestPowerStateChange((ushort)command, ComputerSystem_HostEPR, null, null, out result);
        }



        /// <summary>
        /// Trace for PowerUp: command is 2 and specialCommand is 0, so the lookup uses InstanceID
        /// "0". The boot order is then cleared. Because 2 is not PowerDown,
        /// Put_BootSettingData(0,0,0,0) turns every option off with verbosity 0. Next comes
        /// SetBootConfigRole, and because 2 is not SetBootOptions, a power state change with 2
        /// follows.
        /// </summary>
        static public uint ExecuteRemoteControl(Intel.Manageability.KVM.Configuration.REMOTE_CONTROL_OPERATION operation)
        {
            int command = (int)operation;
            int specialCommand = 0; // Normal Boot
            int oemParameter = 0;
            int bootOptions = 0;
            int specialCommandParameters = 0;

            // ret holds each step's status in turn; if every step succeeds, the method returns 0.
            uint ret = 0;

            // Assume no more BootSourceSetting Change by OEM, so it use "Normal Boot"
            CimReference req_BootSourceSettingEPR = new CimReference();
            Get_req_BootSourceSettingEPR(specialCommand, ref req_BootSourceSettingEPR);

            //Assign none as BootService Setting
            if ((ret = Invok_changeBootOrder(req_BootSourceSettingEPR, false)) != 0)
                return ret;

            // No changing on BootOption/Parameter for Power Down operation

            if (command != PowerDown)
                Put_BootSettingData(specialCommand, oemParameter, specialCommandParameters, bootOptions);

            // The boot order is set to the looked-up source only when specialCommand is neither
            // NOP nor IntelOemCommand. With specialCommand at 0, as set above, this step is
            // skipped.
            if (specialCommand != NOP && specialCommand != IntelOemCommand)
                if ((ret = Invok_changeBootOrder(req_BootSourceSettingEPR, true)) != 0)
                    return ret;

            // Apply configuration setting the instance as current
            CimReference BootConfigSettingEPR = new CimReference();
            Get_BootConfigSettingEPR(ref BootConfigSettingEPR);

            if ((ret = Invok_SetBootConfigRole(BootConfigSettingEPR)) != 0)
                return ret;


            // Apply the requested power state to the host
            if (command != SetBootOptions)
            {
                // The host reference is looked up only when a power state change will actually be
                // requested.
                CimReference ComputerSystem_HostEPR = new CimReference();
                Get_ComputerSystem_HostEPR(ref ComputerSystem_HostEPR);

                if ((ret = Invok_PowerStateChange(command, ComputerSystem_HostEPR)) != 0)
                    return ret;
            }

            return ret;
        }

    }
}
