/*
 * Drives power and boot control of a remote managed system through one of two back ends:
 * WS-Management calls on CIM and AMT_ classes when system.WsMan is set, otherwise the
 * RemoteControlService proxy. SendRemoteControl runs SendRemoteControlEx on a worker thread and
 * polls for its result, so a hung network call is cut off after the configured timeout;
 * SetExecThreadReturn and execThreadLock keep an abandoned worker from overwriting a result
 * already returned. On the WS-Management path one request becomes an ordered series: pick a boot
 * source, clear and refill the boot-once list, write boot setting data checked against the
 * reported capabilities, set the boot configuration role, then request the power change.
 * Capability reads are cached after the first success, and the power-state queries translate each
 * back end's encoding into AmtPowerStates.
 */
using System;
using System.Threading;

namespace ManageabilityStack
{
    /// <summary>
    /// This class implements the RemoteControlService client API that is exposed by a Intel(r) AMT system, 
    /// </summary>

    public class AmtRemoteControl
    {
        const String POWER = "p";
        const String CAPABILITIES = "c";
        const String REMOTE = "r";
        const String API_TEST = "api";
        const String REDUCED_API_TEST = "a";

        // Constants used to filter incoming CLI data
        const String OPT_HOST = "host";
        const String OPT_PASS = "pass";
        const String OPT_USER = "user";
        const String OPT_VERBOSE = "verbose";

        /// <summary>
        /// Both system and service are set once by the constructor and cleared by Dispose; a
        /// non-null system.WsMan is what selects the WS-Management path in each method that
        /// branches.
        /// </summary>
        private AmtSystem system;               // Describes the Intel AMT system we are talking to
        private RemoteControlService service;   // Sevice proxy for calling the service.
        /// <summary>
        /// The worker started by SendRemoteControl. It is non-null while a call is outstanding,
        /// which makes a second SendRemoteControl return FAILED_WEB_CALL at once, and it is cleared
        /// under execThreadLock so SetExecThreadReturn can tell the current worker from an
        /// abandoned one.
        /// </summary>
        private Thread execThread = null;
        /// <summary>
        /// NOP here means the worker has not reported yet; SendRemoteControl resets it to NOP
        /// before each start and polls it until it changes.
        /// </summary>
        private AmtCallStatus execThreadReturn = AmtCallStatus.NOP; // Returns cached from SendRemoteControl thread.
        /// <summary>
        /// Guards the pairing of execThread with the result write, so the clear in
        /// SendRemoteControl and the identity check in SetExecThreadReturn cannot interleave.
        /// </summary>
        private readonly object execThreadLock = new object();
        /// <summary>
        /// Last power state stored by GetSystemPowerState or GetSystemPowerStateEx; UNKNOWN15 is
        /// its starting value and also what GetSystemPowerState stores when the target gives no
        /// usable state.
        /// </summary>
        public AmtPowerStates PowerState = AmtPowerStates.UNKNOWN15;

        /// <summary>
        /// Power states returned to callers. The legacy path yields only 0 to 15 because it keeps
        /// the low four bits of the reported value, ConvertPowerStateWsmanToEoi maps CIM values
        /// onto a few of these plus UNKNOWN, and ERROR_GETTING_STATE, UNKNOWN and DISCONNECTED lie
        /// outside the four-bit range.
        /// </summary>
        public enum AmtPowerStates
        {
            S0_POWERED = 0,
            S1_SLEEPING_WITH_CONTEXT = 1,
            S2_SLEEPING_WITHOUT_CONTEXT = 2,
            S3_SLEEPING_WITH_MEMORY_CONTEXT_ONLY = 3,
            S4_SUSPENDED_TO_DISK = 4,
            S5_SOFT_OFF = 5,
            S4_OR_S5 = 6,
            MECHANICAL_OFF = 7,
            S1_OR_S2_OR_S3 = 8,
            S1_OR_S2_OR_S3_OR_S4 = 9,
            S5_OVERRIDE = 10,
            LEGACY_ON = 11,
            LEGACY_OFF = 12,
            UNKNOWN13 = 13,
            UNKNOWN14 = 14,
            UNKNOWN15 = 15,
            ERROR_GETTING_STATE = 16,
            UNKNOWN = 254,
            DISCONNECTED = 255,
        }

        /// <summary>
        /// Power State and action values defined by Intel AMT RemoteControl service
        /// </summary>

        const int Reset = 10; // Processor Hardware Reset
        /// <summary>
        /// These are the CIM power-state values that SendRemoteControlEx passes to
        /// RequestPowerStateChange after mapping the caller's Command codes 0x10 to 0x13 onto them,
        /// e.g. Command 0x12 becomes PowerDown 8. SetBootOptions is both an accepted Command value
        /// and the internal marker that skips the power change.
        /// </summary>
        const int PowerUp = 2; // Processor Power up as per ACPI specifications
        const int PowerDown = 8; // Processor Power Down as per ACPI specifications
        const int PowerCycleReset = 5; // Power down then up as per ACPI specifications
        const int SetBootOptions = 33; // Set boot options

        /// <summary>
        /// SpecialCommand codes. Values 1, 2, 4 and 5 select a boot source by InstanceID in
        /// Get_req_BootSourceSettingEPR, 3 has no case there and instead sets UseSafeMode in
        /// Put_BootSettingData, and 0 or IntelOemCommand leave the boot-once list empty.
        /// </summary>
        const int NOP = 0; // No special command
        const int ForcePxeBoot = 1;
        const int ForceHardDriveBoot = 2;
        const int ForceHardDriveSafeModeBoot = 3;
        const int ForceDiagnosticsBoot = 4;
        const int ForceCdOrDvdBoot = 5;
        const int IntelOemCommand = 193;
        const int NO_VALUE = -1;
        const int PT_STATUS_SUCCESS = 0;
        const int PT_STATUS_NOT_SUPPORTED = 1;
        /// <summary>
        /// The OEMparameters value that turns on UseSOL; it is matched exactly, so any other value
        /// clears UseSOL.
        /// </summary>
        const int UseSol = 1;

        const int BootOptionsReservedBits = 0x719;

        /// <summary>
        /// SpecialCommandParameter values. UseIderFloppy and UseIderCD are matched as whole values,
        /// while ReflashBios, BiosSetup and BiosPause are tested as single bits; these bit
        /// positions match the BootCapabilitiesMask bits that FetchGetBootCapabilities decodes for
        /// IDER, reflash, setup and pause.
        /// </summary>
        const int UseIderFloppy = 1;
        const int ReflashBios = 4;
        const int BiosSetup = 8;
        const int BiosPause = 0x10;
        const int UseIderCD = 0x101;

        /// <summary>
        /// BootOptions bits. Each flag occupies the same bit as the matching capability in the
        /// extended mask decoded by FetchGetBootCapabilities, e.g. LockKeyboard 0x20 and
        /// UserPasswordBypass 0x800.
        /// </summary>
        const int LockPowerButton = 2;
        const int LockResetButton = 4;
        const int LockKeyboard = 0x20;
        const int LockSleepButton = 0x40;
        const int UserPasswordBypass = 1 << 0xB;
        const int ForceProgressEvents = 1 << 0xC;
        /// <summary>
        /// Firmware verbosity is a two-bit field in bits 13 and 14: quiet is 0x2000, verbose
        /// 0x4000, and FirmwareVerbosityScreen 0x6000 is both the screen-blank value and the mask
        /// used to extract the field.
        /// </summary>
        const int FirmwareVerbositySystemDefault = 0;
        const int FirmwareVerbosityQuiet = 1 << 0xD;
        const int FirmwareVerbosityVerbose = 1 << 0xE;
        const int FirmwareVerbosityScreen = (1 << 0xE) + (1 << 0xD);
        const int ConfigurationDataReset = 1 << 0xF;
        const int SpecialCommandParametersReservedBits = 0xFEE0;

        /// <summary>
        /// Construct a AmtRemoteControl class for the given Intel AMT system and service proxy.
        /// </summary>
        public AmtRemoteControl(AmtSystem system, RemoteControlService service)
        {
            // References are stored as given, without any null check.
            this.system = system;
            this.service = service;
        }

        /// <summary>
        /// Clean up the AMT wrapper references.
        /// </summary>
        public void Dispose()
        {
            // After this, calls that reach system or service throw NullReferenceException, while
            // capabilities already cached stay readable through the two getters because those skip
            // the fetch once the cache flag is set.
            system = null;
            service = null;
        }

        /// <summary>
        /// Perform remote control operations on Intel® AMT platform
        /// </summary>
        /// <param name="Command">
        /// Possible values:
        /// REMOTE_CONTROL_RESET, REMOTE_CONTROL_POWERUP, REMOTE_CONTROL_POWERDOWN, 
        /// REMOTE_CONTROL_POWER_CYCLE_RESET, REMOTE_CONTROL_SETBOOTOPTIONS
        /// </param>
        /// <param name="IanaOemNumber">
        /// Depends on command
        /// </param>
        /// <param name="SpecialCommand">
        /// Possible valus:
        /// REMOTE_CONTROL_NOP, REMOTE_CONTROL_FORCE_PXE_BOOT, REMOTE_CONTROL_FORCE_HARD_DRIVE_BOOT, 
        /// REMOTE_CONTROL_FORCE_HARD_DRIVE_SAFE_MODE_BOOT, REMOTE_CONTROL_FORCE_DIAGNOSTICS_BOOT, 
        /// REMOTE_CONTROL_FORCE_CD_OR_DVD_BOOT, REMOTE_CONTROL_INTEL_OEM_COMMAND
        /// </param>
        /// <param name="SpecialCommandParameter">
        /// Possible values:
        /// REMOTE_CONTROL_BOOT_OPTIONS_NOT_USED, REMOTE_CONTROL_BOOT_OPTIONS_USE_SOL, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_USE_IDER_CD, REMOTE_CONTROL_BOOT_OPTIONS_USE_IDER_FLOPPY, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_REFLASH_BIOS, REMOTE_CONTROL_BOOT_OPTIONS_BIOS_SETUP
        /// </param>
        /// <param name="BootOptions">
        /// Possible values:
        /// REMOTE_CONTROL_BOOT_OPTIONS_NOT_USED, REMOTE_CONTROL_BOOT_OPTIONS_USER_PWD_BYPASS, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_BIOS_SETUP, REMOTE_CONTROL_BOOT_OPTIONS_BIOS_PAUSE, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_LOCK_POWER_BUTTON, REMOTE_CONTROL_BOOT_OPTIONS_LOCK_RESET_BUTTON, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_LOCK_KEYBOARD, REMOTE_CONTROL_BOOT_OPTIONS_LOCK_SLEEP_BUTTON, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_FORCE_PROGRESS_EVENTS, REMOTE_CONTROL_BOOT_OPTIONS_VERBOSITY_QUIET, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_VERBOSITY_VERBOSE, REMOTE_CONTROL_BOOT_OPTIONS_VERBOSITY_SCREEN_BLANK, 
        /// REMOTE_CONTROL_BOOT_OPTIONS_CONFIGURATION_DATA_RESET
        /// </param>
        /// <param name="OEMparameters">
        /// Depends on command
        /// </param>
        /// <returns>
        /// Possible values: 
        /// REMOTE_CONTROL_SUCCESS, REMOTE_CONTROL_ERROR_ILLEGAL_COMMAND, REMOTE_CONTROL_ERROR_OS_NOT_RUNNING
        /// REMOTE_CONTROL_ERROR_ILLEGAL_CONTROL, REMOTE_CONTROL_ERROR_COUNTERS_NOT_AVAILABLE
        /// </returns>
        public AmtCallStatus SendRemoteControl(byte Command, uint IanaOemNumber,
            byte SpecialCommand, ushort SpecialCommandParameter, ushort BootOptions, ushort OEMparameters)
        {
            // Only one remote-control call may be outstanding per instance; a second caller gets
            // FAILED_WEB_CALL immediately instead of waiting.
            if (execThread != null) return AmtCallStatus.FAILED_WEB_CALL;

            // The six arguments travel boxed in an object array because a parameterised thread
            // start takes a single object; SendRemoteControlEx unboxes each by its exact type, so
            // changing a parameter type here requires the matching cast there.
            object[] paramList = new Object[6];
            paramList[0] = Command;
            paramList[1] = IanaOemNumber;
            paramList[2] = SpecialCommand;
            paramList[3] = SpecialCommandParameter;
            paramList[4] = BootOptions;
            paramList[5] = OEMparameters;
            execThread = new Thread(SendRemoteControlEx);
            // Reset before Start so the polling loop cannot mistake the previous call's result for
            // this one's.
            execThreadReturn = AmtCallStatus.NOP;
            execThread.Start(paramList);

            // Wait for the SendRemoteControlEx thread to execute, timeout if the thread hangs
            int timeout = ManageabilityStack.Properties.Settings.Default.HttpTimeout; // Timeout in seconds
            // Polls once per second for up to HttpTimeout seconds: with a setting of 30 the loop
            // checks at most 30 times, and a setting of 0 skips waiting entirely, leaving only a
            // result the worker had already set.
            while ((timeout--) != 0)
            {
                if (execThreadReturn != AmtCallStatus.NOP) break;
                System.Threading.Thread.Sleep(1000);
            }
            // Still NOP means the worker never reported within the timeout; it is interrupted so a
            // blocking wait in it can end, and the call is reported as FAILED_WEB_CALL.
            if (execThreadReturn == AmtCallStatus.NOP)
            {
                execThread.Interrupt();
                execThreadReturn = AmtCallStatus.FAILED_WEB_CALL;
            }
            // Clearing execThread under the lock both allows the next call and turns any later
            // SetExecThreadReturn from this worker into a no-op, because its identity check then
            // fails.
            lock (execThreadLock) { execThread = null; }

            return execThreadReturn;
        }

        /// <summary>
        /// Worker body run on execThread. It reports only through SetExecThreadReturn, so a path
        /// that sets nothing leaves SendRemoteControl waiting until its timeout.
        /// </summary>
        private void SendRemoteControlEx(Object po)
        {
            object[] paramList = (object[])po;
            byte Command = (byte)paramList[0];
            uint IanaOemNumber = (uint)paramList[1];
            byte SpecialCommand = (byte)paramList[2];
            ushort SpecialCommandParameter = (ushort)paramList[3];
            ushort BootOptions = (ushort)paramList[4];
            ushort OEMparameters = (ushort)paramList[5];

            // A WS-Management connection replaces the single RemoteControl call with a sequence of
            // CIM calls. Any exception in it, including the capability checks thrown by
            // Put_BootSettingData, stops the sequence and reports FAILED_WEB_CALL; steps already
            // sent, such as clearing the boot-once list, are not undone.
            if (system.WsMan != null)
            {
                try
                {
                // Command codes other than 0x10 to 0x13 and SetBootOptions leave command at 0,
                // which then still passes the two command checks below and is sent as the
                // requested power state.
                byte command = 0;

                if (Command == 0x10) command = Reset;
                if (Command == 0x11) command = PowerUp;
                if (Command == 0x12) command = PowerDown;
                if (Command == 0x13) command = PowerCycleReset;
                if (Command == SetBootOptions) command = SetBootOptions;

                // Get boot configuration "boot once" pointer
                MOF_CLASSES.EndpointReferenceType req_BootSourceSettingEPR = null;
                // The EPR found here is what gets re-added to the boot-once list further down; it
                // stays null when no boot source matches SpecialCommand.
                Get_req_BootSourceSettingEPR(SpecialCommand, ref req_BootSourceSettingEPR);

                // Remove all items from "boot once"
                Invoke_changeBootOrder(req_BootSourceSettingEPR, false);

                // It is not possible to setup BootConfiguration values if we are going to power off
                if (command != PowerDown)
                    Put_BootSettingData(SpecialCommand, OEMparameters, SpecialCommandParameter, BootOptions);

                // If "specialCommand" is supported we can jump to "boot order", almost.
                if (!((SpecialCommand == 0) || (SpecialCommand == IntelOemCommand)))
                    Invoke_changeBootOrder(req_BootSourceSettingEPR, true);

                // Get a handle to set boot order
                MOF_CLASSES.EndpointReferenceType BootConfigSettingEPR = null;
                // The boot configuration setting fetched here is handed to SetBootConfigRole,
                // whose status decides whether any power change follows.
                Get_BootConfigSettingEPR(ref BootConfigSettingEPR);

                // Invoke the SetBootConfigRole on the CIM_BootService class.
                MOF_CLASSES.CIM_BootServiceType.SetBootConfigRole_OUTPUT output1 = Invoke_SetBootConfigRole(BootConfigSettingEPR);

                // The role call's ReturnValue is recorded as this request's status; for a
                // SetBootOptions request it is the final one.
                SetExecThreadReturn((AmtCallStatus)output1.ReturnValue);
                if ((AmtCallStatus)output1.ReturnValue == AmtCallStatus.SUCCESS)
                {
                    // Do not change the power state when only boot options are set
                    if (command != SetBootOptions)
                    {
                        // Invoke a power action on the managed system by calling the CIM_PowerManagementService class.
                        MOF_CLASSES.EndpointReferenceType ComputerSystem_HostEPR = null;
                        // The power request targets the computer system named ManagedSystem; if
                        // none is enumerated the EPR stays null and is sent as is.
                        Get_ComputerSystem_HostEPR(ref ComputerSystem_HostEPR);
                        MOF_CLASSES.CIM_PowerManagementServiceType.RequestPowerStateChange_OUTPUT output2 = Invoke_PowerStateChange(command, ComputerSystem_HostEPR);
                        SetExecThreadReturn((AmtCallStatus)output2.ReturnValue);
                    }
                }
                }
                catch (Exception) { SetExecThreadReturn(AmtCallStatus.FAILED_WEB_CALL); }
            }
            else
            {
                // An interruption from a timed-out SendRemoteControl ends the worker without
                // reporting, since its result is no longer awaited.
                try
                {
                    // The legacy call takes each optional value with a presence flag, derived here
                    // as true exactly when the value is non-zero, e.g. BootOptions 0 is sent as
                    // absent.
                    SetExecThreadReturn((AmtCallStatus)service.RemoteControl(Command, IanaOemNumber, SpecialCommand,
                        ((SpecialCommand == 0) ? false : true), SpecialCommandParameter,
                        ((SpecialCommandParameter == 0) ? false : true), BootOptions,
                        ((BootOptions == 0) ? false : true), OEMparameters,
                        (OEMparameters == 0) ? false : true));
                }
                catch (System.Threading.ThreadInterruptedException) { return; }
                catch (Exception) { SetExecThreadReturn(AmtCallStatus.FAILED_WEB_CALL); }
            }
        }

        /// <summary>
        /// Stores a worker's status only if that worker is still the registered execThread; a
        /// worker abandoned after a timeout writes nothing.
        /// </summary>
        private void SetExecThreadReturn(AmtCallStatus status)
        {
            lock (execThreadLock)
            {
                if (execThread == Thread.CurrentThread) execThreadReturn = status;
            }
        }

        /// <summary>
        /// Get boot config setting EPR
        /// </summary>
        private void Get_BootConfigSettingEPR(ref MOF_CLASSES.EndpointReferenceType BootConfigSettingEPR)
        {
            // Reads the boot configuration setting instance and converts it into the endpoint
            // reference form that SetBootConfigRole takes.
            MOF_CLASSES.CIM_BootConfigSettingType item = (MOF_CLASSES.CIM_BootConfigSettingType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_BootConfigSettingType));
            BootConfigSettingEPR = system.WsMan.GetEndPoint(item);
        }

        /// <summary>
        /// Get EPR for computer system managed by management engine
        /// </summary>
        private void Get_ComputerSystem_HostEPR(ref MOF_CLASSES.EndpointReferenceType ComputerSystem_HostEPR)
        {
            // Takes the first enumerated computer system whose Name is exactly ManagedSystem; if
            // none matches, the caller's reference is left unchanged.
            MOF_CLASSES.CIM_ComputerSystemType[] items = (MOF_CLASSES.CIM_ComputerSystemType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_ComputerSystemType));
            foreach (MOF_CLASSES.CIM_ComputerSystemType item in items)
            {
                if (item.Name == "ManagedSystem")
                {
                    ComputerSystem_HostEPR = system.WsMan.GetEndPoint(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Put AMT_BootSettingData instance.
        /// </summary>
        private void Put_BootSettingData(int specialCommand, int oemParameter, int specialCommandParameters, int bootOptions)
        {
            // The stored setting data is read and modified rather than built new, so fields not
            // touched below keep their values when it is put back; the capabilities read alongside
            // gate every requested option.
            MOF_CLASSES.AMT_BootCapabilitiesType bootCapabilities = (MOF_CLASSES.AMT_BootCapabilitiesType)system.WsMan.Get(typeof(MOF_CLASSES.AMT_BootCapabilitiesType));
            MOF_CLASSES.AMT_BootSettingDataType bootSettingData = (MOF_CLASSES.AMT_BootSettingDataType)system.WsMan.Get(typeof(MOF_CLASSES.AMT_BootSettingDataType));
            // Enter default values when boot order is used. Otherwise parameter will override existing values.
            bootSettingData.UseIDER = false;
            // IDER device and media index are reset before options are applied, so a request
            // without an IDER option does not inherit an earlier IDER choice.
            bootSettingData.IDERBootDevice = (byte)0;
            bootSettingData.BootMediaIndex = (byte)0;

            // Setup SpecialCommand
            if (specialCommand == ForceHardDriveSafeModeBoot)
            {
                // Every requested option is checked against the capabilities first; an unsupported
                // one throws before Put, so nothing is written and SendRemoteControlEx reports
                // FAILED_WEB_CALL.
                if (!bootCapabilities.ForceHardDriveSafeModeBoot) throw new Exception("\nForceHardDriveSafeModeBoot not supported");
                bootSettingData.UseSafeMode = true;
            }
            else
            {
                bootSettingData.UseSafeMode = false;
            }

            // Setup OEMparameters
            if (oemParameter == UseSol)
            {
                if (!bootCapabilities.SOL) throw new Exception("\nSol not supported");
                bootSettingData.UseSOL = true;
            }
            else
            {
                bootSettingData.UseSOL = false;
            }

            // IDER selection uses exact equality: 0x101 chooses CD device 1 and 1 chooses floppy
            // device 0, but 0x105 (CD plus ReflashBios) matches neither, leaving IDER off while
            // still setting ReflashBIOS below.
            if (specialCommandParameters == UseIderFloppy)
            {
                if (!bootCapabilities.IDER) throw new Exception("\nIDER not supported");
                bootSettingData.UseIDER = true;
                bootSettingData.IDERBootDevice = (byte)0;
            }
            else if (specialCommandParameters == UseIderCD)
            {
                if (!bootCapabilities.IDER) throw new Exception("\nIDER not supported");
                bootSettingData.UseIDER = true;
                bootSettingData.IDERBootDevice = (byte)1;
            }

            // The remaining parameter options are independent bits, so several can be requested
            // together; an unrequested one is explicitly cleared rather than kept from the stored
            // data.
            if ((specialCommandParameters & ReflashBios) == ReflashBios)
            {
                if (!bootCapabilities.BIOSReflash) throw new Exception("\nBIOSReflash not supported");
                bootSettingData.ReflashBIOS = true;
            }
            else
            {
                bootSettingData.ReflashBIOS = false;
            }

            if ((specialCommandParameters & BiosPause) == BiosPause)
            {
                if (!bootCapabilities.BIOSPause) throw new Exception("\nBIOSPause not supported");
                bootSettingData.BIOSPause = true;
            }
            else
            {
                bootSettingData.BIOSPause = false;
            }

            if ((specialCommandParameters & BiosSetup) == BiosSetup)
            {
                if (!bootCapabilities.BIOSSetup) throw new Exception("\nBIOSSetup not supported");
                bootSettingData.BIOSSetup = true;
            }
            else
            {
                bootSettingData.BIOSSetup = false;
            }

            // Setup BootOptions
            if ((bootOptions & LockPowerButton) == LockPowerButton)
            {
                // Each BootOptions bit follows the same pattern: requested and supported turns the
                // field on, requested and unsupported throws, not requested turns it off; e.g.
                // BootOptions 0x0006 locks the power and reset buttons and clears every other
                // lock.
                if (!bootCapabilities.PowerButtonLock) throw new Exception("\nLockPowerButton not supported");
                bootSettingData.LockPowerButton = true;
            }
            else
            {
                bootSettingData.LockPowerButton = false;
            }

            if ((bootOptions & LockResetButton) == LockResetButton)
            {
                if (!bootCapabilities.ResetButtonLock) throw new Exception("\nLockResetButton not supported");
                bootSettingData.LockResetButton = true;
            }
            else
            {
                bootSettingData.LockResetButton = false;
            }

            if ((bootOptions & LockKeyboard) == LockKeyboard)
            {
                if (!bootCapabilities.KeyboardLock) throw new Exception("\nLockKeyboard not supported");
                bootSettingData.LockKeyboard = true;
            }
            else
            {
                bootSettingData.LockKeyboard = false;
            }

            if ((bootOptions & LockSleepButton) == LockSleepButton)
            {
                if (!bootCapabilities.SleepButtonLock) throw new Exception("\nLockSleepButton not supported");
                bootSettingData.LockSleepButton = true;
            }
            else
            {
                bootSettingData.LockSleepButton = false;
            }

            if ((bootOptions & UserPasswordBypass) == UserPasswordBypass)
            {
                if (!bootCapabilities.UserPasswordBypass) throw new Exception("\nUserPasswordBypass not supported");
                bootSettingData.UserPasswordBypass = true;
            }
            else
            {
                bootSettingData.UserPasswordBypass = false;
            }

            if ((bootOptions & ForceProgressEvents) == ForceProgressEvents)
            {
                if (!bootCapabilities.ForcedProgressEvents) throw new Exception("\nForceProgressEvents not supported");
                bootSettingData.ForcedProgressEvents = true;
            }
            else
            {
                bootSettingData.ForcedProgressEvents = false;
            }
            
            // ConfigurationDataReset is bit 15, 0x8000, the top bit of the ushort BootOptions.
            if ((bootOptions & ConfigurationDataReset) == ConfigurationDataReset)
            {
                if (!bootCapabilities.ConfigurationDataReset) throw new Exception("\nConfigurationDataReset not supported");
                bootSettingData.ConfigurationDataReset = true;
            }
            else
            {
                bootSettingData.ConfigurationDataReset = false;
            }

            // Masking with 0x6000 extracts both verbosity bits and compares the whole field:
            // bootOptions 0x6002 gives 0x6000, so FirmwareVerbosity 3 plus a locked power button,
            // while 0 in both bits gives the firmware default 0.
            if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityQuiet)
            {
                if (!bootCapabilities.VerbosityQuiet) throw new Exception("\nFirmwareVerbosityQuiet not supported");
                bootSettingData.FirmwareVerbosity = 1;
            }
            else if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityVerbose)
            {
                if (!bootCapabilities.VerbosityVerbose) throw new Exception("\nFirmwareVerbosityVerbose not supported");
                bootSettingData.FirmwareVerbosity = 2;
            }
            else if ((bootOptions & FirmwareVerbosityScreen) == FirmwareVerbosityScreen)
            {
                if (!bootCapabilities.VerbosityScreenBlank) throw new Exception("\nFirmwareVerbosityScreen not supported");
                bootSettingData.FirmwareVerbosity = 3;
            }
            else
            {
                bootSettingData.FirmwareVerbosity = 0;
            }

            // Put modified bootSettingData 
            system.WsMan.Put(bootSettingData);
        }

        /// <summary>
        /// Get EPR to define boot option, DVD or HardDrive
        /// </summary>
        private void Get_req_BootSourceSettingEPR(int specialCommand, ref MOF_CLASSES.EndpointReferenceType req_BootSourceSettingEPR)
        {
            // Maps a SpecialCommand to the InstanceID of a predefined boot source; codes without a
            // case, such as ForceHardDriveSafeModeBoot, fall to the default string, which is
            // compared like any other InstanceID.
            string comment;
            switch (specialCommand)
            {
                case ForcePxeBoot:
                    comment = "Intel(r) AMT: Force PXE Boot";
                    break;
                case ForceHardDriveBoot:
                    comment = "Intel(r) AMT: Force Hard-drive Boot";
                    break;
                case ForceDiagnosticsBoot:
                    comment = "Intel(r) AMT: Force Diagnostic Boot";
                    break;
                case ForceCdOrDvdBoot:
                    comment = "Intel(r) AMT: Force CD/DVD Boot";
                    break;
                default:
                    comment = "0";
                    break;
            }

            // Enumerates all boot source settings and keeps the first whose InstanceID equals the
            // chosen string exactly; with no match the reference keeps the value the caller passed
            // in.
            MOF_CLASSES.CIM_BootSourceSettingType[] items = (MOF_CLASSES.CIM_BootSourceSettingType[])system.WsMan.Enumerate(typeof(MOF_CLASSES.CIM_BootSourceSettingType));
            foreach (MOF_CLASSES.CIM_BootSourceSettingType item in items)
            {
                if (comment.Equals(item.InstanceID))
                {
                    req_BootSourceSettingEPR = system.WsMan.GetEndPoint(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Set the boot config role for the given boot config setting EPR
        /// </summary>
        private MOF_CLASSES.CIM_BootServiceType.SetBootConfigRole_OUTPUT Invoke_SetBootConfigRole(MOF_CLASSES.EndpointReferenceType BootConfigSettingEPR)
        {
            MOF_CLASSES.CIM_BootServiceType.SetBootConfigRole_INPUT setBootConfigRoleInput = new MOF_CLASSES.CIM_BootServiceType.SetBootConfigRole_INPUT();
            setBootConfigRoleInput.BootConfigSetting = BootConfigSettingEPR;
            setBootConfigRoleInput.BootConfigSettingSpecified = true;
            // Role is fixed at 1, and each value is paired with its Specified flag set true so it
            // counts as supplied.
            setBootConfigRoleInput.Role = 1;
            setBootConfigRoleInput.RoleSpecified = true;
            return (MOF_CLASSES.CIM_BootServiceType.SetBootConfigRole_OUTPUT)system.WsMan.Invoke(setBootConfigRoleInput);
        }

        /// <summary>
        /// Change boot order
        /// </summary>
        private MOF_CLASSES.CIM_BootConfigSettingType.ChangeBootOrder_OUTPUT Invoke_changeBootOrder(MOF_CLASSES.EndpointReferenceType req_BootSourceSettingEPR, bool exist_EPR)
        {
            // With exist_EPR false the source list is never assigned, which is how
            // SendRemoteControlEx empties the boot-once list; with true it holds exactly one
            // entry, the EPR passed in, even when that is null.
            MOF_CLASSES.CIM_BootConfigSettingType.ChangeBootOrder_INPUT changeBootOrderInput = new MOF_CLASSES.CIM_BootConfigSettingType.ChangeBootOrder_INPUT();

            // Only add items to "boot once" if EPR exist
            if (exist_EPR)
            {
                MOF_CLASSES.EndpointReferenceType[] eprList = new MOF_CLASSES.EndpointReferenceType[1];
                eprList[0] = req_BootSourceSettingEPR;
                changeBootOrderInput.source = eprList;
            }

            return (MOF_CLASSES.CIM_BootConfigSettingType.ChangeBootOrder_OUTPUT)system.WsMan.Invoke(changeBootOrderInput);
        }

        /// <summary>
        /// Set command and target for power state changes
        /// </summary>
        private MOF_CLASSES.CIM_PowerManagementServiceType.RequestPowerStateChange_OUTPUT Invoke_PowerStateChange(int command, MOF_CLASSES.EndpointReferenceType ComputerSystem_HostEPR)
        {
            MOF_CLASSES.CIM_PowerManagementServiceType.RequestPowerStateChange_INPUT PowerStateChangeInput = new MOF_CLASSES.CIM_PowerManagementServiceType.RequestPowerStateChange_INPUT();
            // The int command is narrowed to ushort; the values SendRemoteControlEx passes here
            // (0, 2, 5, 8 or 10) all fit.
            PowerStateChangeInput.PowerState = (ushort)command;
            PowerStateChangeInput.PowerStateSpecified = true;
            PowerStateChangeInput.ManagedElement = ComputerSystem_HostEPR;
            PowerStateChangeInput.ManagedElementSpecified = true;
            return (MOF_CLASSES.CIM_PowerManagementServiceType.RequestPowerStateChange_OUTPUT)system.WsMan.Invoke(PowerStateChangeInput);
        }

        /// <summary>
        /// Capability cache shared by GetBootCapabilities and GetPowerManagementCapabilities. The
        /// flag becomes true only after a successful fetch, so a failed legacy query leaves it
        /// false and the next getter call tries again; no method here clears it, so a refresh needs
        /// an explicit FetchGetBootCapabilities call.
        /// </summary>
        bool GetBootCapabilitiesCacheSet = false;
        MOF_CLASSES.AMT_BootCapabilitiesType GetBootCapabilitiesCache1 = null;
        /// <summary>
        /// Raw CIM power capabilities, filled only on the WS-Management path and read there only to
        /// derive the third cache.
        /// </summary>
        MOF_CLASSES.CIM_PowerManagementCapabilitiesType GetBootCapabilitiesCache2 = null;
        PowerManagementCapabilities GetBootCapabilitiesCache3 = null;
        /// <summary>
        /// Back-end-neutral summary of power-change support; every flag starts false and is set
        /// only by FetchGetBootCapabilities.
        /// </summary>
        public class PowerManagementCapabilities
        {
            public bool PowerStateSettable = false;
            public bool PowerCyclingSupported = false;
            public bool TimedPowerOnSupported = false;
            public bool OffHardPowerCyclingSupported = false;
            public bool HWResetSupported = false;
        }

        /// <summary>
        /// Fetch boot capabilities
        /// </summary>
        /// <returns>Boot Capabilities class or null.</returns>
        public MOF_CLASSES.AMT_BootCapabilitiesType GetBootCapabilities()
        {
            // Returns null until a fetch has succeeded, e.g. when the legacy capabilities call has
            // only reported a non-success status.
            if (!GetBootCapabilitiesCacheSet) FetchGetBootCapabilities();
            return GetBootCapabilitiesCache1;
        }

        /// <summary>
        /// Returns a power management capabilities structure.
        /// </summary>
        /// <returns>Power management capabilities or null.</returns>
        public PowerManagementCapabilities GetPowerManagementCapabilities()
        {
            if (!GetBootCapabilitiesCacheSet) FetchGetBootCapabilities();
            return GetBootCapabilitiesCache3;
        }

        /// <summary>
        /// Public, so callers can force a re-read; on success both branches fill the boot
        /// capabilities and the power summary, but only the WS-Management branch fills the raw CIM
        /// object.
        /// </summary>
        public void FetchGetBootCapabilities()
        {
            if (system.WsMan != null)
            {
                // Exceptions from these reads are not caught here and reach the caller with the
                // cache flag still false.
                GetBootCapabilitiesCache1 = (MOF_CLASSES.AMT_BootCapabilitiesType)system.WsMan.Get(typeof(MOF_CLASSES.AMT_BootCapabilitiesType));
                GetBootCapabilitiesCache2 = (MOF_CLASSES.CIM_PowerManagementCapabilitiesType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_PowerManagementCapabilitiesType));
                GetBootCapabilitiesCache3 = new PowerManagementCapabilities();
                if (GetBootCapabilitiesCache2 != null)
                {
                    // Each CIM PowerChangeCapabilities code 3 to 7 turns on one flag and other
                    // codes are ignored, e.g. the list {3, 7} yields only PowerStateSettable and
                    // HWResetSupported.
                    foreach (uint powerStateCapability in GetBootCapabilitiesCache2.PowerChangeCapabilities)
                    {
                        switch (powerStateCapability)
                        {
                            case 3: GetBootCapabilitiesCache3.PowerStateSettable = true; break;
                            case 4: GetBootCapabilitiesCache3.PowerCyclingSupported = true; break;
                            case 5: GetBootCapabilitiesCache3.TimedPowerOnSupported = true; break;
                            case 6: GetBootCapabilitiesCache3.OffHardPowerCyclingSupported = true; break;
                            case 7: GetBootCapabilitiesCache3.HWResetSupported = true; break;
                        }
                    }
                }
                // Set only after all cache objects are assigned, so a getter never sees the flag
                // without its data.
                GetBootCapabilitiesCacheSet = true;
            }
            else
            {
                uint OEMCapabilitiesMask, BootCapabilitiesMask, ExtendedBootCapabilitiesMask;
                ushort SpecialCommandsMask;
                byte PowerStateChangeMask;
                // The legacy call returns separate masks; a non-success status returns early with
                // the caches untouched and the flag still false.
                AmtCallStatus retStatus = (AmtCallStatus)service.GetRemoteControlCapabilities(out OEMCapabilitiesMask,
                out BootCapabilitiesMask, out SpecialCommandsMask, out PowerStateChangeMask, out ExtendedBootCapabilitiesMask);
                if (retStatus != AmtCallStatus.SUCCESS) return;

                MOF_CLASSES.AMT_BootCapabilitiesType retObj = new MOF_CLASSES.AMT_BootCapabilitiesType();

                // ExtendedBootCapabilitiesMask
                retObj.VerbosityScreenBlankSpecified = true;
                // Extended mask bits map one-to-one onto capability flags at the same positions as
                // the BootOptions constants, except that VerbosityScreenBlank comes from bit 0x01
                // rather than the 0x6000 field value.
                retObj.VerbosityScreenBlank = (ExtendedBootCapabilitiesMask & 0x01) != 0;
                retObj.PowerButtonLockSpecified = true;
                retObj.PowerButtonLock = (ExtendedBootCapabilitiesMask & 0x02) != 0;
                retObj.ResetButtonLockSpecified = true;
                retObj.ResetButtonLock = (ExtendedBootCapabilitiesMask & 0x04) != 0;
                retObj.KeyboardLockSpecified = true;
                retObj.KeyboardLock = (ExtendedBootCapabilitiesMask & 0x20) != 0;
                retObj.SleepButtonLockSpecified = true;
                retObj.SleepButtonLock = (ExtendedBootCapabilitiesMask & 0x40) != 0;
                retObj.UserPasswordBypassSpecified = true;
                retObj.UserPasswordBypass = (ExtendedBootCapabilitiesMask & 0x800) != 0;
                retObj.ForcedProgressEventsSpecified = true;
                retObj.ForcedProgressEvents = (ExtendedBootCapabilitiesMask & 0x1000) != 0;
                retObj.VerbosityVerboseSpecified = true;
                retObj.VerbosityVerbose = (ExtendedBootCapabilitiesMask & 0x4000) != 0;
                retObj.VerbosityQuietSpecified = true;
                retObj.VerbosityQuiet = (ExtendedBootCapabilitiesMask & 0x2000) != 0;
                retObj.ConfigurationDataResetSpecified = true;
                retObj.ConfigurationDataReset = (ExtendedBootCapabilitiesMask & 0x8000) != 0;

                // BootCapabilityMask
                retObj.SOLSpecified = true;
                // Boot capability bits are 0x01 IDER, 0x02 SOL, 0x04 reflash, 0x08 setup and 0x10
                // pause; every Specified flag is set so each value counts as reported even when
                // false.
                retObj.SOL = (BootCapabilitiesMask & 0x02) != 0;
                retObj.IDERSpecified = true;
                retObj.IDER = (BootCapabilitiesMask & 0x01) != 0;
                retObj.BIOSReflashSpecified = true;
                retObj.BIOSReflash = (BootCapabilitiesMask & 0x04) != 0;
                retObj.BIOSSetupSpecified = true;
                retObj.BIOSSetup = (BootCapabilitiesMask & 0x08) != 0;
                retObj.BIOSPauseSpecified = true;
                retObj.BIOSPause = (BootCapabilitiesMask & 0x10) != 0;

                // SpecialCommandsMask
                retObj.ForcePXEBootSpecified = true;
                // Special command bits start at 0x10, e.g. a mask of 0x130 reports PXE, hard-drive
                // and CD/DVD boot support and nothing else.
                retObj.ForcePXEBoot = (SpecialCommandsMask & 0x10) != 0;
                retObj.ForceHardDriveBootSpecified = true;
                retObj.ForceHardDriveBoot = (SpecialCommandsMask & 0x20) != 0;
                retObj.ForceHardDriveSafeModeBootSpecified = true;
                retObj.ForceHardDriveSafeModeBoot = (SpecialCommandsMask & 0x40) != 0;
                retObj.ForceDiagnosticBootSpecified = true;
                retObj.ForceDiagnosticBoot = (SpecialCommandsMask & 0x80) != 0;
                retObj.ForceCDorDVDBootSpecified = true;
                retObj.ForceCDorDVDBoot = (SpecialCommandsMask & 0x100) != 0;

                GetBootCapabilitiesCache1 = retObj;
                GetBootCapabilitiesCache3 = new PowerManagementCapabilities();
                // The legacy power mask supplies only three of the five flags; e.g. a mask of 0x0B
                // sets HWResetSupported, PowerStateSettable and PowerCyclingSupported, while
                // TimedPowerOnSupported and OffHardPowerCyclingSupported stay false on this path.
                GetBootCapabilitiesCache3.HWResetSupported = (PowerStateChangeMask & 0x08) != 0;
                GetBootCapabilitiesCache3.PowerStateSettable = ((PowerStateChangeMask & 0x02) != 0) && ((PowerStateChangeMask & 0x03) != 0);
                GetBootCapabilitiesCache3.PowerCyclingSupported = (PowerStateChangeMask & 0x01) != 0;
                GetBootCapabilitiesCacheSet = true;
            }
        }

        /// <summary>
        /// Translates a CIM power-state value into AmtPowerStates; two pairs of CIM values collapse
        /// together, 5 and 8 onto S5_SOFT_OFF and 6 and 9 onto MECHANICAL_OFF.
        /// </summary>
        AmtPowerStates ConvertPowerStateWsmanToEoi(ushort powerstate)
        {
            switch (powerstate)
            {
                // The default label shares case 1, so 0, 1 and any value above 9 all come back as
                // UNKNOWN.
                default:
                case 1: return AmtPowerStates.UNKNOWN;
                case 2: return AmtPowerStates.S0_POWERED;
                case 3: return AmtPowerStates.S1_SLEEPING_WITH_CONTEXT;
                case 4: return AmtPowerStates.S3_SLEEPING_WITH_MEMORY_CONTEXT_ONLY;
                case 5: return AmtPowerStates.S5_SOFT_OFF;
                case 6: return AmtPowerStates.MECHANICAL_OFF;
                case 7: return AmtPowerStates.S4_SUSPENDED_TO_DISK;
                case 8: return AmtPowerStates.S5_SOFT_OFF;
                case 9: return AmtPowerStates.MECHANICAL_OFF;
            }
        }

        /// <summary>
        /// Returns the current power state and usually updates PowerState, but a missing
        /// WS-Management instance or a failed legacy status returns ERROR_GETTING_STATE and leaves
        /// the field as it was.
        /// </summary>
        public AmtPowerStates GetSystemPowerState()
        {
            if (system.WsMan != null)
            {
                // Get power state from service
                system.WsMan.ClearCache(typeof(MOF_CLASSES.CIM_AssociatedPowerManagementServiceType));
                MOF_CLASSES.CIM_AssociatedPowerManagementServiceType CIM_AssociatedPowerManagementService = (MOF_CLASSES.CIM_AssociatedPowerManagementServiceType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_AssociatedPowerManagementServiceType));
                if (CIM_AssociatedPowerManagementService == null)
                {
                    return AmtPowerStates.ERROR_GETTING_STATE;
                }
                else
                {
                    // An instance without a reported state stores UNKNOWN15 in PowerState but
                    // returns UNKNOWN, so field and return value differ on this path.
                    if (CIM_AssociatedPowerManagementService.PowerStateSpecified == false)
                    {
                        PowerState = AmtPowerStates.UNKNOWN15;
                        return AmtPowerStates.UNKNOWN;
                    }

                    PowerState = ConvertPowerStateWsmanToEoi(CIM_AssociatedPowerManagementService.PowerState);
                }
                return PowerState;
            }
            else
            {
                AmtCallStatus retStatus;
                uint powerState;
                try
                {
                    retStatus = (AmtCallStatus)service.GetSystemPowerState(out powerState);
                }
                catch (Exception)
                {
                    PowerState = AmtPowerStates.UNKNOWN15;
                    return AmtPowerStates.ERROR_GETTING_STATE;
                }
                if (retStatus != 0) return AmtPowerStates.ERROR_GETTING_STATE;
                // Only the low four bits carry the state: a reported 0x205 becomes 5, S5_SOFT_OFF;
                // the higher bits are decoded only by GetSystemPowerStateEx.
                PowerState = (AmtPowerStates)(0xF & powerState);
            }
            return PowerState;
        }

        /// <summary>
        /// Like GetSystemPowerState, but reports the call status separately and, on the legacy
        /// path, also decodes the battery and OS-lockup bits.
        /// </summary>
        public AmtCallStatus GetSystemPowerStateEx(out AmtPowerStates powerState, out bool batteryPower, out bool osLockup)
        {
            // Out parameters must be assigned on every path, so these defaults are what a caller
            // sees wherever a branch does not overwrite them, including S0_POWERED alongside a
            // failed legacy status; check the returned status before trusting powerState.
            powerState = AmtPowerStates.S0_POWERED;
            batteryPower = false;
            osLockup = false;

            // The WS-Management branch never sets batteryPower or osLockup, so both stay false
            // there.
            if (system.WsMan != null)
            {
                // Get power state from service
                system.WsMan.ClearCache(typeof(MOF_CLASSES.CIM_AssociatedPowerManagementServiceType));
                MOF_CLASSES.CIM_AssociatedPowerManagementServiceType CIM_AssociatedPowerManagementService = (MOF_CLASSES.CIM_AssociatedPowerManagementServiceType)system.WsMan.Get(typeof(MOF_CLASSES.CIM_AssociatedPowerManagementServiceType));
                if (CIM_AssociatedPowerManagementService == null)
                {
                    powerState = AmtPowerStates.ERROR_GETTING_STATE;
                    return AmtCallStatus.FAILED_WEB_CALL;
                }
                else
                {
                    // Unlike GetSystemPowerState, a missing state reports UNKNOWN15 through the
                    // out parameter with SUCCESS and leaves the PowerState field unchanged.
                    if (CIM_AssociatedPowerManagementService.PowerStateSpecified == false)
                    {
                        powerState = AmtPowerStates.UNKNOWN15;
                        return AmtCallStatus.SUCCESS;
                    }

                    powerState = PowerState = ConvertPowerStateWsmanToEoi(CIM_AssociatedPowerManagementService.PowerState);
                    return AmtCallStatus.SUCCESS;
                }
            }
            else
            {
                AmtCallStatus retStatus;
                uint powerStateEx;
                try
                {
                    retStatus = (AmtCallStatus)service.GetSystemPowerState(out powerStateEx);
                }
                catch (Exception)
                {
                    powerState = AmtPowerStates.UNKNOWN15;
                    return AmtCallStatus.FAILED_WEB_CALL;
                }
                // A non-zero legacy status is passed back unchanged and PowerState keeps its old
                // value.
                if (retStatus != 0) return retStatus;
                // Bits above the state nibble are flags: a reported 0x305 gives S5_SOFT_OFF with
                // osLockup (0x100) and batteryPower (0x200) both true.
                powerState = PowerState = (AmtPowerStates)(0xF & powerStateEx);
                osLockup = (powerStateEx & 0x100) != 0;
                batteryPower = (powerStateEx & 0x200) != 0;
                return retStatus;
            }
        }
    }
}
