/*
 * Manages an AMT device's security settings through one object: enabled interfaces, power policy,
 * provisioning, TLS, Kerberos, user ACLs, certificate stores and CRLs. For each call it picks a
 * transport: the WS-Management client when system.WsMan is set, otherwise the SOAP
 * SecurityAdministrationService proxy. Version and feature checks on system (AmtRev, AmtRevMin,
 * CoreVersion, LimitedFeatures, IsMobile) come first and return a fixed value or status on
 * firmware that lacks a feature. Most getters keep their result in a private field with a "not
 * fetched" marker, and the matching setters reset that marker so the next read goes back to the
 * device. FetchCache fills these fields and ClearCache resets them. Multi-step writes stop at the
 * first status that is not SUCCESS, and the steps already done stay applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using MOF_CLASSES;

namespace ManageabilityStack
{
    /// <summary>
    /// One instance wraps one device. Every method reads the version numbers and the WsMan
    /// reference from system at call time, so a change to system is seen by the next call. The
    /// cache fields are plain instance fields with no locking, so callers share one set of cached
    /// answers.
    /// </summary>
    public class AmtSecurityAdmin
    {
        /// <summary>
        /// SOAP proxy. It is used in every branch where system.WsMan is null, and several methods
        /// (TLS certificate, trusted-root, hash-entry, OTP, Kerberos set, CRL set, power-saving
        /// options) call it directly without checking WS-Man at all.
        /// </summary>
        private SecurityAdministrationService service;
        /// <summary>
        /// Supplies the firmware version fields, the LimitedFeatures, IsMobile and Redirection
        /// values, and the WS-Man client. A null WsMan is what sends each method down its SOAP
        /// branch.
        /// </summary>
        private AmtSystem system;
        
        /// <summary>
        /// Only stores the two references. Nothing is fetched here, so every cache starts in its
        /// "not fetched" state until a getter or FetchCache runs.
        /// </summary>
        public AmtSecurityAdmin(SecurityAdministrationService service, AmtSystem system)
        {
            this.service = service;
            this.system = system;
        }

        /// <summary>
        /// True once FetchCache has finished, or when CoreVersion is 0. In that case several
        /// getters answer from version checks alone (SmallBusiness mode, "admin", empty ACL list)
        /// without any device round trip.
        /// </summary>
        public bool IsCached()
        {
            return (cached || system.CoreVersion == 0);
        }

        /// <summary>
        /// Set only by the last statement of FetchCache and cleared by ClearCache. If any getter
        /// inside FetchCache throws, this stays false while the getters that already ran keep their
        /// cached values.
        /// </summary>
        private bool cached = false;
        /// <summary>
        /// Null means not fetched. GetCoreVersion, GetCoreVersionWSMAN and GetCoreVersionSOAP all
        /// write this field, so calling either transport-specific variant also primes
        /// GetCoreVersion.
        /// </summary>
        private string CoreVersionCache = null;
        /// <summary>
        /// Every cached value is reset to its "not fetched" marker: null, false, Unknown or
        /// UInt32.MaxValue, matching the test each getter uses. Some caches are missing from this
        /// list: PKI capabilities, power packages and digest realm. Those survive a ClearCache.
        /// </summary>
        public void ClearCache()
        {
            cached = false;
            CoreVersionCache = null;
            EnabledInterfacesCache = null;
            GetPowerSavingOptionsCache = false;
            GetActivePowerPackageCache = null;
            GetIdleWakeTimeoutCache = UInt32.MaxValue;
            ProvisioningModeCache = ProvisioningMode.Unknown;
            GetTrustedFqdnCNCache = null;
            TLSCertificateCache = null;
            TrustedRootCertificatesCache = null;
            GetTlsOptionsCache = false;
            GetKerberosOptionsCache = null;
            GetKerberosOptionsCacheSet = false;
            GetAdminAclEntryCache = null;
            GetUserAclEntriesCache = null;
            GetCertificateHashEntriesCache = null;
            GetProvisioningServerOTPCache = null;
            GetZeroTouchConfigurationModeSet = false;
            GetEnvironmentDetectionCache = null;
            GetEnvironmentDetectionCacheSet = false;
            CertStoreGetCertificatesCache = null;
            CertStoreGetTrustedCertificatesCache = null;
            GetCrlCache = null;
        }
        /// <summary>
        /// Calls each getter once in a fixed order and throws the out values away. The only aim is
        /// the side effect of filling each getter's cache field. An exception from any call
        /// propagates out and leaves cached false.
        /// </summary>
        public void FetchCache()
        {
            // Fetch all of the items without caching. So that, results are read form cache for future calls.
            GetCoreVersion();
            GetEnabledInterfaces();
            GetPowerPackages();
            GetActivePowerPackage();
            GetProvisioningMode();
            GetTrustedFqdnCN();
            GetPkiCapabilities();
            GetDigestRealm();
            // The out variables exist only because the getters require them. Their values are
            // discarded, and the cache fields inside the getters hold the results.
            TlsAthenticationType t1, t2;
            GetTlsOptions(out t1, out t2);
            KerberosOptionsType k;
            GetKerberosOptions(out k);
            GetAdminAclEntry();
            AmtUserAcl[] u;
            GetUserAclEntries(out u);
            GetZeroTouchConfigurationMode();
            int i1, i2, i3;
            GetPowerSavingOptions(out i1, out i2, out i3);
            EnvironmentDetectionType e;
            GetEnvironmentDetection(out e);
            AmtStoredCert[] c;
            CertStoreGetCertificates(out c);
            // Reuses c from the previous call. The trusted list is cached in its own field,
            // separate from the plain certificate list.
            CertStoreGetTrustedCertificates(out c);
            CrlType[] cc;
            GetCRL(out cc);
            // Reached only if every call above returned without throwing, which is what lets
            // IsCached report true.
            cached = true;
        }
        
        /// <summary>
        /// Resets just the three power-policy caches (saving options, active package, idle
        /// timeout), so the next read of those goes back to the device while every other cached
        /// value is kept.
        /// </summary>
        public void ClearPowerPolicyCache()
        {
            GetPowerSavingOptionsCache = false;
            GetActivePowerPackageCache = null;
            GetIdleWakeTimeoutCache = UInt32.MaxValue;
        }

        /// <summary>
        /// Returns the cached string if present. Otherwise it asks WS-Man when a client exists and
        /// SOAP when not, and caches whatever comes back, including an empty string.
        /// </summary>
        public string GetCoreVersion()
        {
            if (CoreVersionCache != null) return CoreVersionCache;
            if (system.WsMan != null) CoreVersionCache = GetCoreVersionWSMAN();
            else CoreVersionCache = GetCoreVersionSOAP();
            return CoreVersionCache;
        }

        /// <summary>
        /// Returns "" without touching the cache when there is no WS-Man client. Otherwise it
        /// enumerates CIM_SoftwareIdentity and takes the VersionString of the first instance
        /// returned.
        /// </summary>
        public string GetCoreVersionWSMAN()
        {
            if (system.WsMan == null) return "";
            CIM_SoftwareIdentityType[] result = (CIM_SoftwareIdentityType[])system.WsMan.Enumerate(typeof(CIM_SoftwareIdentityType));
            CoreVersionCache = result[0].VersionString;
            return CoreVersionCache;
        }

        /// <summary>
        /// The out parameter writes straight into the cache field, so the returned value and the
        /// cached value are the same object.
        /// </summary>
        public string GetCoreVersionSOAP()
        {
            service.GetCoreVersion(out CoreVersionCache);
            return CoreVersionCache;
        }
        
        /// <summary>
        /// Reports false when there is no WS-Man client, so callers cannot tell "off" apart from
        /// "no WS-Man". Otherwise it reads WsmanOnlyMode from the general settings instance.
        /// </summary>
        public bool GetWsmanOnly() {
            if (system.WsMan == null) return false;
            AMT_GeneralSettingsType result = (AMT_GeneralSettingsType)system.WsMan.Get(typeof(AMT_GeneralSettingsType));
            return result.WsmanOnlyMode;
        }
        
        /// <summary>
        /// Read-modify-write of the general settings instance: fetch it, change one field, then Put
        /// the whole object back. Returns false only when there is no WS-Man client.
        /// </summary>
        public bool SetWsmanOnly(bool wsmanonly) {
            if (system.WsMan == null) return false;
            AMT_GeneralSettingsType result = (AMT_GeneralSettingsType)system.WsMan.Get(typeof(AMT_GeneralSettingsType));
            result.WsmanOnlyMode = wsmanonly;
            // The Specified flag has to be set, or the new WsmanOnlyMode value is left out of the
            // serialized Put request.
            result.WsmanOnlyModeSpecified = true;
            system.WsMan.Put(result);
            return true;
        }

        /// <summary>
        /// Skips the cache and always calls the SOAP service. The outcome is turned into an HTTP
        /// status instead of an exception, so a caller can probe the connection and check for OK.
        /// </summary>
        public HttpStatusCode GetCoreVersionEx(out string version)
        {
            version = null;
            try
            {
                service.GetCoreVersion(out version);
            }
            catch (System.Net.WebException e)
            {
                // A WebException without a response (no connection, timeout) and any other
                // exception both come back as SeeOther. Only replies that carry an HTTP response
                // give their real status, for example a 401 reply gives Unauthorized.
                if (e.Response == null) { return HttpStatusCode.SeeOther; }
                return ((HttpWebResponse)(e.Response)).StatusCode;
            }
            catch (System.Exception)
            {
                return HttpStatusCode.SeeOther;
            }
            return HttpStatusCode.OK;
        }

        /// <summary>
        /// These three properties each call GetEnabledInterfaces, so after the first read they are
        /// served from EnabledInterfacesCache until a setter or ClearCache resets it.
        /// </summary>
        public bool SerialOverLanEnabled
        {
            get
            {
                return GetEnabledInterfaces().SerialOverLAN;
            }
        }

        public bool IdeRedirectEnabled
        {
            get
            {
                return GetEnabledInterfaces().IdeRedirection;
            }
        }

        public bool WebUiEnabled
        {
            get
            {
                return GetEnabledInterfaces().WebUI;
            }
        }
        
        /// <summary>
        /// Plain flag holder returned by GetEnabledInterfaces and accepted by SetEnabledInterfaces.
        /// It is marked Serializable so it can be stored or copied by serialization.
        /// </summary>
        [System.Serializable]
        public class EnabledInterfaces
        {
            public bool IdeRedirection;
            public bool SerialOverLAN;
            public bool WebUI;
        }

        /// <summary>
        /// Null means not fetched. The WS-Man branch also returns null without caching when the
        /// redirection service cannot be read, so such failures are retried on the next call.
        /// </summary>
        private EnabledInterfaces EnabledInterfacesCache = null;
        /// <summary>
        /// Chooses its answer by firmware revision before asking the device. AmtRev 1 gives all
        /// three on, AmtRev 0 gives a fixed guess, and newer firmware is queried over WS-Man or
        /// SOAP. Every non-null result is cached.
        /// </summary>
        public EnabledInterfaces GetEnabledInterfaces()
        {
            // The flag is cleared on every call, including cache hits. Other methods read
            // system.LimitedFeatures, so this call changes their gating too.
            system.LimitedFeatures = false;

            if (EnabledInterfacesCache != null) return EnabledInterfacesCache;

            EnabledInterfaces theInterfaces = new EnabledInterfaces();
            theInterfaces.IdeRedirection = false;
            theInterfaces.SerialOverLAN = false;
            theInterfaces.WebUI = false;
            
            // Revision 1 is answered without a device call: all three interfaces are reported on
            // and cached.
            if (system.AmtRev == 1)
            {
                // All is enabled in 2.1
                theInterfaces.IdeRedirection = true;
                theInterfaces.SerialOverLAN = true;
                theInterfaces.WebUI = true;
                EnabledInterfacesCache = theInterfaces;
                return EnabledInterfacesCache;
            }
            else if (system.AmtRev == 0 || system.LimitedFeatures)
            {
                // This is a bit of a guess, since we can't determine if the interfaces are enabled, we will guess that they are enabled in AMT 1.0.
                theInterfaces.IdeRedirection = false;
                theInterfaces.SerialOverLAN = true;
                theInterfaces.WebUI = false;
                EnabledInterfacesCache = theInterfaces;
                return EnabledInterfacesCache;
            }
            else if (system.WsMan != null)
            {
                // WSMAN call
                AMT_WebUIServiceType wui = (AMT_WebUIServiceType)system.WsMan.Get(typeof(AMT_WebUIServiceType));
                // WebUI counts as on only when EnabledState equals 2. Any other value, or no
                // service instance, reports it off.
                if (wui == null) { theInterfaces.WebUI = false; } else { theInterfaces.WebUI = (wui.EnabledState == 2); }
                AMT_RedirectionServiceType red = (AMT_RedirectionServiceType)system.WsMan.Get(typeof(AMT_RedirectionServiceType));
                // A missing redirection service returns null at once, without caching and without
                // the WebUI reading above.
                if (red == null) return null;
                // One EnabledState value covers both redirection interfaces: 2 or 32771 gives both
                // on, 3 or 32768 both off, 32769 IDE only, 32770 SOL only. Any other value leaves
                // both at their false defaults. For example, 32770 gives SerialOverLAN true and
                // IdeRedirection false.
                if (red.EnabledState == 2 || red.EnabledState == 32771) { theInterfaces.SerialOverLAN = true; theInterfaces.IdeRedirection = true; }
                else if (red.EnabledState == 3 || red.EnabledState == 32768) { theInterfaces.SerialOverLAN = false; theInterfaces.IdeRedirection = false; }
                else if (red.EnabledState == 32769) { theInterfaces.SerialOverLAN = false; theInterfaces.IdeRedirection = true; }
                else if (red.EnabledState == 32770) { theInterfaces.SerialOverLAN = true; theInterfaces.IdeRedirection = false; }
                EnabledInterfacesCache = theInterfaces;
                return EnabledInterfacesCache;
            }
            else
            {
                // The SOAP reply lists only the interfaces that are on. Each listed enum value
                // sets its flag, and any interface not listed stays false.
                EnabledInterfacesType[] SOAPInterfaces;
                AmtCallStatus r = (AmtCallStatus)service.GetEnabledInterfaces(out SOAPInterfaces);
                foreach (EnabledInterfacesType i in SOAPInterfaces)
                {
                    if (i == EnabledInterfacesType.IdeRedirection) theInterfaces.IdeRedirection = true;
                    if (i == EnabledInterfacesType.SerialOverLAN) theInterfaces.SerialOverLAN = true;
                    if (i == EnabledInterfacesType.WebUI) theInterfaces.WebUI = true;
                }
                EnabledInterfacesCache = theInterfaces;
                return EnabledInterfacesCache;
            }
        }

        /// <summary>
        /// Returns NOT_PERMITTED for old or limited firmware. Over WS-Man it applies the WebUI
        /// state first and the redirection state second. Over SOAP it sends one array listing the
        /// interfaces to leave on.
        /// </summary>
        public AmtCallStatus SetEnabledInterfaces(EnabledInterfaces enabledInterfaces)
        {
            // Revision 0 and 1 cannot change interfaces, which matches the fixed answers
            // GetEnabledInterfaces gives for them.
            if (system.AmtRev <= 1 || system.LimitedFeatures) return AmtCallStatus.NOT_PERMITTED;

            if (system.WsMan != null)
            {
                AMT_WebUIServiceType wui = (AMT_WebUIServiceType)system.WsMan.Get(typeof(AMT_WebUIServiceType));
                if (wui == null) return AmtCallStatus.FAILED_WEB_CALL;
                AMT_WebUIServiceType.RequestStateChange_INPUT input1 = new AMT_WebUIServiceType.RequestStateChange_INPUT();
                // Sends 2 to turn WebUI on and 3 to turn it off, the same values the getter tests
                // when it reads WebUI back.
                if (enabledInterfaces.WebUI) input1.RequestedState = 2; else input1.RequestedState = 3;
                input1.RequestedStateSpecified = true;
                AMT_WebUIServiceType.RequestStateChange_OUTPUT output1 = (AMT_WebUIServiceType.RequestStateChange_OUTPUT)system.WsMan.Invoke(input1);
                AmtCallStatus ret = (AmtCallStatus)output1.ReturnValue;
                // A failed WebUI change returns before the redirection step, so the redirection
                // state is left as it was.
                if (ret != AmtCallStatus.SUCCESS) return ret;
                // Drops both the WS-Man client's copy of the WebUI service and this object's
                // interface cache, so the next GetEnabledInterfaces reads the new state.
                system.WsMan.ClearCache(typeof(AMT_WebUIServiceType));
                EnabledInterfacesCache = null;

                AMT_RedirectionServiceType red = (AMT_RedirectionServiceType)system.WsMan.Get(typeof(AMT_RedirectionServiceType));
                if (red == null) return AmtCallStatus.FAILED_WEB_CALL;
                AMT_RedirectionServiceType.RequestStateChange_INPUT input = new AMT_RedirectionServiceType.RequestStateChange_INPUT();
                // Starts at 32768 (both off) and overrides it for each combination, mirroring the
                // getter's table. For example, IdeRedirection true with SerialOverLAN false sends
                // 32769, and both true sends 32771.
                input.RequestedState = 32768;
                if (enabledInterfaces.IdeRedirection && !enabledInterfaces.SerialOverLAN) input.RequestedState = 32769;
                if (!enabledInterfaces.IdeRedirection && enabledInterfaces.SerialOverLAN) input.RequestedState = 32770;
                if (enabledInterfaces.IdeRedirection && enabledInterfaces.SerialOverLAN) input.RequestedState = 32771;
                input.RequestedStateSpecified = true;
                AMT_RedirectionServiceType.RequestStateChange_OUTPUT output = (AMT_RedirectionServiceType.RequestStateChange_OUTPUT)system.WsMan.Invoke(input);
                ret = (AmtCallStatus)output.ReturnValue;
                if (ret != AmtCallStatus.SUCCESS) return ret;
                // After the redirection state change succeeds, the service object is written back
                // with the state asked for.
                red.EnabledState = input.RequestedState;
                system.WsMan.Put(red);
                return ret;
            }
            else
            {
                // Two passes so the array has exactly one slot per enabled interface. The first
                // pass counts and the second fills in the order IDE, SOL, WebUI. For example, SOL
                // and WebUI on gives a length-2 array [SerialOverLAN, WebUI].
                int interfaceCount = 0;
                if (enabledInterfaces.IdeRedirection) interfaceCount++;
                if (enabledInterfaces.SerialOverLAN) interfaceCount++;
                if (enabledInterfaces.WebUI) interfaceCount++;
                EnabledInterfacesType[] theInterfaces = new EnabledInterfacesType[interfaceCount];
                interfaceCount = 0;
                if (enabledInterfaces.IdeRedirection) { theInterfaces[interfaceCount] = EnabledInterfacesType.IdeRedirection; interfaceCount++; }
                if (enabledInterfaces.SerialOverLAN) { theInterfaces[interfaceCount] = EnabledInterfacesType.SerialOverLAN; interfaceCount++; }
                if (enabledInterfaces.WebUI) { theInterfaces[interfaceCount] = EnabledInterfacesType.WebUI; interfaceCount++; }
                // The cache is dropped before the call, so a failed call still forces the next
                // read to go to the device.
                EnabledInterfacesCache = null;
                AmtCallStatus ret = (AmtCallStatus)service.SetEnabledInterfaces(theInterfaces);
                return ret;
            }
        }

        /// <summary>
        /// Flag that says the three values below hold a device reading. The values start at -1, the
        /// same marker the getter uses for "not set".
        /// </summary>
        private bool GetPowerSavingOptionsCache = false;
        private int activeStateAcCache = -1;
        private int wakeOnNetAccessThresholdAcCache = -1;
        private int wakeOnNetAccessSleepTimerCache = -1;
        /// <summary>
        /// Only firmware with CoreVersion from 2.0 up to but not including 2.5 accepts these
        /// options. A negative threshold or timer is sent with its "specified" flag false, so -1
        /// means leave that setting unset.
        /// </summary>
        public AmtCallStatus SetPowerSavingOptions(int activeStateAC, int wakeOnNetAccessThresholdAC, int wakeOnNetAccessSleepTimer)
        {
            if (system.CoreVersion < 2 || system.CoreVersion >= 2.5) return AmtCallStatus.NOT_PERMITTED;
            // The cache is dropped before the call, so even a failed call makes the next read
            // query the device.
            GetPowerSavingOptionsCache = false;
            PowerStateType state1 = (PowerStateType)activeStateAC;
            PowerStateType state2 = (PowerStateType)wakeOnNetAccessThresholdAC;
            return (AmtCallStatus)service.SetPowerSavingOptions(state1, state2, (wakeOnNetAccessThresholdAC >= 0), (UInt16)wakeOnNetAccessSleepTimer, (wakeOnNetAccessSleepTimer >= 0));
        }

        /// <summary>
        /// Outside the 2.0–2.4 core range all three outputs are -1 and no call is made. Otherwise
        /// it returns the cached triple or reads it over SOAP and caches it.
        /// </summary>
        public void GetPowerSavingOptions(out int activeStateAC, out int wakeOnNetAccessThresholdAC, out int wakeOnNetAccessSleepTimer)
        {
            if (system.CoreVersion < 2 || system.CoreVersion >= 2.5)
            {
                activeStateAC = -1;
                wakeOnNetAccessThresholdAC = -1;
                wakeOnNetAccessSleepTimer = -1;
                return;
            }

            if (GetPowerSavingOptionsCache == true)
            {
                activeStateAC = activeStateAcCache;
                wakeOnNetAccessThresholdAC = wakeOnNetAccessThresholdAcCache;
                wakeOnNetAccessSleepTimer = wakeOnNetAccessSleepTimerCache;
                return;
            }

            PowerStateType state1, state2;
            bool state2Set;
            UInt16 sleepTimer;
            bool sleepTimerSet;
            // The two flag outputs tell whether the threshold and timer are present. Absent values
            // are turned into -1 below.
            service.GetPowerSavingOptions(out state1, out state2, out state2Set, out sleepTimer, out sleepTimerSet);
            activeStateAC = (int)state1;
            if (state2Set == false) { wakeOnNetAccessThresholdAC = -1; }
            else { wakeOnNetAccessThresholdAC = (int)state2; if (wakeOnNetAccessThresholdAC < activeStateAC) wakeOnNetAccessThresholdAC = activeStateAC; }
            if (sleepTimerSet == false) wakeOnNetAccessSleepTimer = -1; else wakeOnNetAccessSleepTimer = sleepTimer;

            activeStateAcCache = activeStateAC;
            wakeOnNetAccessThresholdAcCache = wakeOnNetAccessThresholdAC;
            wakeOnNetAccessSleepTimerCache = wakeOnNetAccessSleepTimer;
            GetPowerSavingOptionsCache = true;
        }

        /// <summary>
        /// Turns the power policy into display text. AmtRev below 2 gives a fixed resource string.
        /// Revisions 2.0–2.4 map the saving options to a resource string. Newer firmware shows the
        /// active power package name.
        /// </summary>
        public string GetPowerSavingOptionsStr()
        {
            if (system.AmtRev < 2) { // AMT 1.0 does not have power saving options.
                return Properties.Resources.SecurityAdmin_PwrSavingOpt_0;
            }
            int activeStateAC, wakeOnNetAccessThresholdAC, wakeOnNetAccessSleepTimer;
            if ((system.AmtRev == 2) && (system.AmtRevMin < 5))
            {
                // Info: AMT 2.0 to 2.4
                GetPowerSavingOptions(out activeStateAC, out wakeOnNetAccessThresholdAC, out wakeOnNetAccessSleepTimer);
                // Picks a string from the (active state, wake threshold) pair. A threshold with no
                // case of its own falls back to that state's generic string. For example, active 1
                // with threshold 3 gives PwrSavingOpt_7, while active 2 with threshold 2 reaches
                // PwrSavingOpt_18. Any active value above 5 gives PwrSavingOpt_22.
                switch (activeStateAC)
                {
                    case -1:
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_1;
                    case 0: // On
                        if (wakeOnNetAccessThresholdAC == 2) return Properties.Resources.SecurityAdmin_PwrSavingOpt_2;
                        if (wakeOnNetAccessThresholdAC == 3) return Properties.Resources.SecurityAdmin_PwrSavingOpt_3;
                        if (wakeOnNetAccessThresholdAC == 4) return Properties.Resources.SecurityAdmin_PwrSavingOpt_4;
                        if (wakeOnNetAccessThresholdAC == 5) return Properties.Resources.SecurityAdmin_PwrSavingOpt_5;
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_16;
                    case 1: // Standby
                        if (wakeOnNetAccessThresholdAC == 2) return Properties.Resources.SecurityAdmin_PwrSavingOpt_6;
                        if (wakeOnNetAccessThresholdAC == 3) return Properties.Resources.SecurityAdmin_PwrSavingOpt_7;
                        if (wakeOnNetAccessThresholdAC == 4) return Properties.Resources.SecurityAdmin_PwrSavingOpt_8;
                        if (wakeOnNetAccessThresholdAC == 5) return Properties.Resources.SecurityAdmin_PwrSavingOpt_9;
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_17;
                    case 2: // Suspend
                        if (wakeOnNetAccessThresholdAC == 3) return Properties.Resources.SecurityAdmin_PwrSavingOpt_10;
                        if (wakeOnNetAccessThresholdAC == 4) return Properties.Resources.SecurityAdmin_PwrSavingOpt_11;
                        if (wakeOnNetAccessThresholdAC == 5) return Properties.Resources.SecurityAdmin_PwrSavingOpt_12;
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_18;
                    case 3: // Hibernate
                        if (wakeOnNetAccessThresholdAC == 4) return Properties.Resources.SecurityAdmin_PwrSavingOpt_13;
                        if (wakeOnNetAccessThresholdAC == 5) return Properties.Resources.SecurityAdmin_PwrSavingOpt_14;
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_19;
                    case 4: // Soft-Off
                        if (wakeOnNetAccessThresholdAC == 5) return Properties.Resources.SecurityAdmin_PwrSavingOpt_15;
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_20;
                    case 5: // Mechanical-Off
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_21;
                    default:
                        return Properties.Resources.SecurityAdmin_PwrSavingOpt_22;
                }
            }
            else
            {
                // Package path for revision 2.5 and later. Both the package list and the active
                // package must be readable, or the result is empty.
                AmtPowerPackage[] packages = GetPowerPackages();
                // An empty string means no packages, or no active package that could be read.
                if (packages == null || packages.Length == 0) return "";
                AmtPowerPackage ap = GetActivePowerPackage();
                if (ap == null) return "";
                string name = ap.name;
                // Removes a leading "Mobile: " or "Desktop: " label. For example, "Mobile:
                // Balanced" becomes "Balanced". A name that is exactly the prefix is kept, because
                // the length test needs at least one more character.
                if ((name.Length > 8) && (name.Substring(0, 8).CompareTo("Mobile: ") == 0)) name = name.Substring(8);
                else if ((name.Length > 9) && (name.Substring(0, 9).CompareTo("Desktop: ") == 0)) name = name.Substring(9);
                return name;
            }
        }

        /// <summary>
        /// One power scheme. id and name are always set. wsman holds the raw WS-Man instance, so
        /// SetActivePowerPackage can address it by InstanceID. handle is filled only when
        /// GetActivePowerPackage parses it from the WS-Man InstanceID.
        /// </summary>
        public class AmtPowerPackage { public Guid id; public string name; public uint handle; public AMT_SystemPowerSchemeType wsman; 
            public AmtPowerPackage(Guid id, string name) { this.id = id; this.name = name; }
        }

        /// <summary>
        /// Sorts raw WS-Man power schemes by InstanceID using string.CompareTo, so the package list
        /// comes back in the same order on every enumeration.
        /// </summary>
        private class AmtPowerPackageComparerClass : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                AMT_SystemPowerSchemeType first = (AMT_SystemPowerSchemeType)x;
                AMT_SystemPowerSchemeType second = (AMT_SystemPowerSchemeType)y;
                return first.InstanceID.CompareTo(second.InstanceID);
            }
        }

        private AmtPowerPackage[] GetPowerPackagesCache = null;
        /// <summary>
        /// Returns the cached list if present. Limited or core-version-0 systems get an empty
        /// array, which is not cached. WS-Man results are sorted and wrapped. SOAP enumerates
        /// package ids and then fetches each name.
        /// </summary>
        public AmtPowerPackage[] GetPowerPackages()
        {
            if (GetPowerPackagesCache != null) return GetPowerPackagesCache;
            if (system.LimitedFeatures || system.CoreVersion == 0) return new AmtPowerPackage[0];
            if (system.WsMan != null)
            {
                // WSMAN call
                AMT_SystemPowerSchemeType[] results = (AMT_SystemPowerSchemeType[])system.WsMan.Enumerate(typeof(AMT_SystemPowerSchemeType));
                // The copy into an ArrayList exists only so the comparer above can sort it. The
                // resulting order decides the order of the returned packages.
                ArrayList walist = new ArrayList((ICollection)results);
                walist.Sort(new AmtPowerPackageComparerClass());
                if (results == null)
                {
                    return null;
                }
                else
                {
                    ArrayList list = new ArrayList();
                    foreach (AMT_SystemPowerSchemeType wsvalue in walist) {
                        AmtPowerPackage package = new AmtPowerPackage(new Guid(wsvalue.SchemeGUID), wsvalue.Description);
                        package.wsman = wsvalue;
                        list.Add(package);
                    }
                    GetPowerPackagesCache = (AmtPowerPackage[])list.ToArray(typeof(AmtPowerPackage));
                    // The local list now holds the data, so the WS-Man client's copy of the scheme
                    // type is dropped and the next enumeration reads fresh instances.
                    system.WsMan.ClearCache(typeof(AMT_SystemPowerSchemeType));
                    return GetPowerPackagesCache;
                }
            }
            else
            {
                // Over SOAP, power packages exist only from revision 2.5 on. Older firmware gets
                // null, which GetActivePowerPackage treats as "no packages".
                if (system.AmtRev < 2 || (system.AmtRev == 2 && system.AmtRevMin < 5)) return null;
                byte[][] ids;
                // One enumerate call, then one name lookup per id, so n packages cost n+1 SOAP
                // calls. new Guid(byte[]) throws unless the id is exactly 16 bytes long.
                service.EnumeratePowerPackages(out ids);
                AmtPowerPackage[] ps = new AmtPowerPackage[ids.Length];
                int i = 0;
                foreach (byte[] id in ids) {
                    string name;
                    service.GetPowerPackage(id, out name);
                    ps[i] = new AmtPowerPackage(new Guid(id), name);
                    i++;
                }
                GetPowerPackagesCache = ps;
                return GetPowerPackagesCache;
            }
        }

        private AmtPowerPackage GetActivePowerPackageCache = null;
        /// <summary>
        /// Finds the package marked current on the device and caches it. Firmware below 2.5 or with
        /// limited features returns null. The package list is loaded first, and a null list also
        /// returns null.
        /// </summary>
        public AmtPowerPackage GetActivePowerPackage()
        {
            if (GetActivePowerPackageCache != null) return GetActivePowerPackageCache;

            if (system.AmtRev < 2 || (system.AmtRev == 2 && system.AmtRevMin < 5) || system.LimitedFeatures) return null;
            
            // Loads the package list, if it is not cached yet, before the checks below test
            // GetPowerPackagesCache.
            GetPowerPackages();
            if (GetPowerPackagesCache == null) return null;

            if (system.WsMan != null)
            {
                CIM_ElementSettingDataType[] results = (CIM_ElementSettingDataType[])system.WsMan.Enumerate(typeof(CIM_ElementSettingDataType));
                if (results != null)
                {
                    foreach (CIM_ElementSettingDataType wsvalue in results)
                    {
                        // The current scheme is the first CIM_ElementSettingData link with
                        // IsCurrent equal to 1 whose SettingData reference names the
                        // AMT_SystemPowerScheme class in its first reference parameter. That
                        // reference is then fetched to build the package.
                        if ((wsvalue.IsCurrent == 1) && (wsvalue.SettingData.ReferenceParameters.Any[0].InnerText.Equals("http://intel.com/wbem/wscim/1/amt-schema/1/AMT_SystemPowerScheme")))
                        {
                            AMT_SystemPowerSchemeType item = (AMT_SystemPowerSchemeType)system.WsMan.Get(wsvalue.SettingData);
                            AmtPowerPackage package = new AmtPowerPackage(new Guid(item.SchemeGUID), item.Description);
                            package.wsman = item;
                            // The handle is the text after the last space in InstanceID. For
                            // example, "Scheme 3" gives i = 6, Substring gives " 3", and
                            // uint.Parse accepts the leading blank and returns 3. Without a space
                            // the handle stays 0.
                            int i = item.InstanceID.LastIndexOf(" ");
                            if (i > 0) package.handle = uint.Parse(item.InstanceID.Substring(i));
                            GetActivePowerPackageCache = package;
                            return GetActivePowerPackageCache;
                        }
                    }
                }
                return null;
            }
            else
            {
                byte[] id;
                // The SOAP reply gives only a GUID, so the matching package is looked up in the
                // cached list by id. No match returns null and nothing is cached.
                service.GetActivePowerPackage(out id);
                Guid gid = new Guid(id);
                GetPowerPackages();
                foreach (AmtPowerPackage p in GetPowerPackagesCache)
                {
                    if (p.id.CompareTo(gid) == 0)
                    {
                        GetActivePowerPackageCache = p;
                        return GetActivePowerPackageCache;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Clears the cached active package first, so the next read goes to the device whatever
        /// happens. The WS-Man branch needs a package from the WS-Man listing, because it reads
        /// powerPackage.wsman.InstanceID.
        /// </summary>
        public AmtCallStatus SetActivePowerPackage(AmtPowerPackage powerPackage)
        {
            GetActivePowerPackageCache = null;

            if (system.WsMan != null)
            {
                AMT_SystemPowerSchemeType.SetPowerScheme_INPUT input = new AMT_SystemPowerSchemeType.SetPowerScheme_INPUT();
                // The InstanceID is inserted into a WS-Man selector set so the method runs on that
                // exact scheme instance.
                AMT_SystemPowerSchemeType.SetPowerScheme_OUTPUT output = (AMT_SystemPowerSchemeType.SetPowerScheme_OUTPUT)system.WsMan.Invoke(input, "<wsman:SelectorSet><wsman:Selector Name=\"InstanceID\">" + powerPackage.wsman.InstanceID + "</wsman:Selector></wsman:SelectorSet>");
                // Only a zero return value drops the WS-Man copy of the setting-data links, so
                // GetActivePowerPackage then sees the new IsCurrent marker.
                if (output.ReturnValue == 0) system.WsMan.ClearCache(typeof(CIM_ElementSettingDataType));
                return (AmtCallStatus)(int)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.SetActivePowerPackage(powerPackage.id.ToByteArray());
            }
        }

        /// <summary>
        /// UInt32.MaxValue is the "not fetched" marker, so a device timeout equal to that value is
        /// fetched again on every call.
        /// </summary>
        private UInt32 GetIdleWakeTimeoutCache = UInt32.MaxValue;
        public UInt32 GetIdleWakeTimeout()
        {
            // Return the cached value if we have one
            if (GetIdleWakeTimeoutCache != UInt32.MaxValue) return GetIdleWakeTimeoutCache;

            if (system.WsMan != null)
            {
                AMT_GeneralSettingsType gset = (AMT_GeneralSettingsType)system.WsMan.Get(typeof(AMT_GeneralSettingsType));
                // An unspecified timeout in the general settings is reported as 0.
                if (gset.IdleWakeTimeoutSpecified == false) return 0;
                return gset.IdleWakeTimeout;
            }
            else
            {
                // SOAP firmware below 2.5 has no global power policy, so 0 is returned without a
                // call.
                if ((system.AmtRev < 2) || ((system.AmtRev == 2) && (system.AmtRevMin < 5))) return 0;
                GlobalPowerPolicyType pol = null;
                AmtCallStatus call = (AmtCallStatus)service.GetGlobalPowerPolicy(out pol);
                // When no policy object comes back, the sleep timer from the power-saving options
                // is used instead. For example, 30 gives 30, while -1 (not set) or 1 gives 0.
                if (pol == null)
                {
                    int activeStateAC, wakeOnNetAccessThresholdAC, wakeOnNetAccessSleepTimer;
                    GetPowerSavingOptions(out activeStateAC, out wakeOnNetAccessThresholdAC, out wakeOnNetAccessSleepTimer);
                    if (wakeOnNetAccessSleepTimer > 1) { GetIdleWakeTimeoutCache = (uint)wakeOnNetAccessSleepTimer; }
                    else { GetIdleWakeTimeoutCache = 0; }
                    return GetIdleWakeTimeoutCache;
                }
                GetIdleWakeTimeoutCache = pol.IdleWakeTimeout;
                return GetIdleWakeTimeoutCache;
            }
        }

        /// <summary>
        /// The cache is reset before writing, so the next GetIdleWakeTimeout reads the device no
        /// matter how the write ends.
        /// </summary>
        public AmtCallStatus SetIdleWakeTimeout(UInt32 IdleWakeTimeout)
        {
            GetIdleWakeTimeoutCache = UInt32.MaxValue;
            if (system.WsMan != null)
            {
                // Read-modify-write of the general settings. The boolean result of Put becomes
                // SUCCESS or FAILED_WEB_CALL.
                AMT_GeneralSettingsType gset = (AMT_GeneralSettingsType)system.WsMan.Get(typeof(AMT_GeneralSettingsType));
                gset.IdleWakeTimeout = IdleWakeTimeout;
                gset.IdleWakeTimeoutSpecified = true;
                if (system.WsMan.Put(gset) == true) return AmtCallStatus.SUCCESS;
                return AmtCallStatus.FAILED_WEB_CALL;
            }
            else
            {
                // The SOAP path sends a new policy object with only IdleWakeTimeout set.
                GlobalPowerPolicyType pol = new GlobalPowerPolicyType();
                pol.IdleWakeTimeout = IdleWakeTimeout;
                AmtCallStatus call = (AmtCallStatus)service.SetGlobalPowerPolicy(pol);
                return call;
            }
        }
        
        /// <summary>
        /// Unknown is the cache's "not fetched" value. The other values are cast straight from the
        /// uint the SOAP service returns and back again when sending.
        /// </summary>
        public enum ProvisioningMode
        {
            Unknown = -1,
            Current = 0,
            Enterprise = 1,
            SmallBusiness = 2,
        };

        private ProvisioningMode ProvisioningModeCache = ProvisioningMode.Unknown;
        /// <summary>
        /// Core version 0 is always reported as SmallBusiness and not cached. Otherwise it reads
        /// over WS-Man or SOAP and caches the result.
        /// </summary>
        public ProvisioningMode GetProvisioningMode()
        {
            if (ProvisioningModeCache != ProvisioningMode.Unknown) return ProvisioningModeCache;
            if (system.CoreVersion == 0) return ProvisioningMode.SmallBusiness;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType cap = (AMT_SetupAndConfigurationServiceType)system.WsMan.Get(typeof(AMT_SetupAndConfigurationServiceType));
                // WS-Man values other than 1 or 2 leave the cache at Unknown, so the mode is read
                // again next time.
                if (cap == null) return ProvisioningMode.Unknown;
                if (cap.ProvisioningMode == 1) ProvisioningModeCache = ProvisioningMode.Enterprise;
                if (cap.ProvisioningMode == 2) ProvisioningModeCache = ProvisioningMode.SmallBusiness;
                return ProvisioningModeCache;
            }
            else
            {
                uint t;
                AmtCallStatus r = (AmtCallStatus)service.GetProvisioningMode(out t);
                // The raw number is cast to the enum. For example, 1 becomes Enterprise and 0
                // becomes Current.
                ProvisioningModeCache = (ProvisioningMode)t;
                return ProvisioningModeCache;
            }
        }

        /// <summary>
        /// Always goes through SOAP. The cache is reset before the call, so the next
        /// GetProvisioningMode reads the new mode.
        /// </summary>
        public AmtCallStatus SetProvisioningMode(ProvisioningMode provisioningMode)
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            ProvisioningModeCache = ProvisioningMode.Unknown;
            return (AmtCallStatus)service.SetProvisioningMode((uint)provisioningMode);
        }

        /// <summary>
        /// Sends the mode as its numeric value, for example Enterprise as 1, over whichever
        /// transport is present. Core version 0 gets NOT_PERMITTED without a call.
        /// </summary>
        public AmtCallStatus Unprovision(ProvisioningMode provisioningMode)
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType.Unprovision_INPUT input = new AMT_SetupAndConfigurationServiceType.Unprovision_INPUT();
                input.ProvisioningMode = (uint)provisioningMode;
                input.ProvisioningModeSpecified = true;
                AMT_SetupAndConfigurationServiceType.Unprovision_OUTPUT output = (AMT_SetupAndConfigurationServiceType.Unprovision_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.Unprovision((uint)provisioningMode);
            }
        }

        /// <summary>
        /// Single call with no arguments over WS-Man or SOAP. The return value is cast to
        /// AmtCallStatus, and core version 0 is refused locally.
        /// </summary>
        public AmtCallStatus PartialUnprovision()
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType.PartialUnprovision_INPUT input = new AMT_SetupAndConfigurationServiceType.PartialUnprovision_INPUT();
                AMT_SetupAndConfigurationServiceType.PartialUnprovision_OUTPUT output = (AMT_SetupAndConfigurationServiceType.PartialUnprovision_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.PartialUnprovision();
            }
        }

        /// <summary>
        /// Same pattern as PartialUnprovision: one method call on the setup-and-configuration
        /// service, refused for core version 0.
        /// </summary>
        public AmtCallStatus CommitChanges()
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType.CommitChanges_INPUT input = new AMT_SetupAndConfigurationServiceType.CommitChanges_INPUT();
                AMT_SetupAndConfigurationServiceType.CommitChanges_OUTPUT output = (AMT_SetupAndConfigurationServiceType.CommitChanges_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.CommitChanges();
            }
        }

        /// <summary>
        /// Same single-call pattern, refused for core version 0.
        /// </summary>
        public AmtCallStatus ResetFlashWearOutProtection()
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType.ResetFlashWearOutProtection_INPUT input = new AMT_SetupAndConfigurationServiceType.ResetFlashWearOutProtection_INPUT();
                AMT_SetupAndConfigurationServiceType.ResetFlashWearOutProtection_OUTPUT output = (AMT_SetupAndConfigurationServiceType.ResetFlashWearOutProtection_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.ResetFlashWearOutProtection();
            }
        }

        private string[] GetTrustedFqdnCNCache = null;
        
        /// <summary>
        /// Null for revision 1 or limited firmware. Over WS-Man it returns the TrustedCN list of
        /// the first TLS setting instance, or an empty array if there is none. Over SOAP it reads
        /// and caches the list.
        /// </summary>
        public string[] GetTrustedFqdnCN()
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures) return null;
            if (GetTrustedFqdnCNCache != null) return GetTrustedFqdnCNCache;

            if (system.WsMan != null)
            {
                AMT_TLSSettingDataType[] tlsSettings = (AMT_TLSSettingDataType[])system.WsMan.Enumerate(typeof(AMT_TLSSettingDataType));
                if ((tlsSettings == null) || (tlsSettings.Length == 0)) return new string[0];
                return tlsSettings[0].TrustedCN;
            }
            else
            {
                string[] r;
                AmtCallStatus call = (AmtCallStatus)service.GetTrustedFqdnCN(out r);
                GetTrustedFqdnCNCache = r;
                return GetTrustedFqdnCNCache;
            }
        }

        /// <summary>
        /// WS-Man writes the new list into the first TLS setting instance and clears both this
        /// cache and the client's cached TLS settings. Over SOAP the cache is reset before the
        /// call.
        /// </summary>
        public AmtCallStatus SetTrustedFqdnCN(string[] fqdnSuffix)
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures) return AmtCallStatus.CALL_SKIPPED;
            if (system.WsMan != null)
            {
                AMT_TLSSettingDataType[] tlsSettings = (AMT_TLSSettingDataType[])system.WsMan.Enumerate(typeof(AMT_TLSSettingDataType));
                if ((tlsSettings == null) || (tlsSettings.Length == 0)) return AmtCallStatus.NOT_PERMITTED;
                tlsSettings[0].TrustedCN = fqdnSuffix;
                system.WsMan.Put(tlsSettings);
                GetTrustedFqdnCNCache = null;
                system.WsMan.ClearCache(typeof(AMT_TLSSettingDataType));
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                GetTrustedFqdnCNCache = null;
                AmtCallStatus call = (AmtCallStatus)service.SetTrustedFqdnCN(fqdnSuffix);
                return call;
            }
        }

        private PkiCapsType GetPkiCapabilitiesCache = null;
        /// <summary>
        /// Null for revision 1 or limited firmware. Over WS-Man the capability fields are copied
        /// into a PkiCapsType one by one. A missing instance yields an empty PkiCapsType, which is
        /// still cached.
        /// </summary>
        public PkiCapsType GetPkiCapabilities()
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures) return null;
            if (GetPkiCapabilitiesCache != null) return GetPkiCapabilitiesCache;

            if (system.WsMan != null)
            {
                AMT_PublicKeyManagementCapabilitiesType settings =
                    (AMT_PublicKeyManagementCapabilitiesType)system.WsMan.Get(typeof(AMT_PublicKeyManagementCapabilitiesType));

                if (settings != null)
                {
                    PkiCapsType value = new PkiCapsType();
                    value.CertChainMaxSize = settings.CertChainMaxSize;
                    value.CrlStoreSize = settings.MaximumCRLSize;
                    value.FqdnSuffixMaxEntries = settings.CommonNameMaxCount;
                    value.FqdnSuffixMaxEntryLength = settings.CommonNameMaxSize;
                    value.RootCertMaxInstances = settings.RootCertMaxCount;
                    value.RootCertMaxSize = settings.RootCertMaxSize;
                    value.SupportedKeyLengths = settings.SupportedKeyLengths;
                    GetPkiCapabilitiesCache = value;
                    return GetPkiCapabilitiesCache;
                }
                else
                {
                    PkiCapsType value = new PkiCapsType();
                    GetPkiCapabilitiesCache = value;
                    return GetPkiCapabilitiesCache;
                }
            }
            else
            {
                // The out parameter writes straight into the cache field, so the returned object
                // and the cached object are the same.
                AmtCallStatus call = (AmtCallStatus)service.GetPkiCapabilities(out GetPkiCapabilitiesCache);
                return GetPkiCapabilitiesCache;
            }
        }

        /// <summary>
        /// Not cached. Any status other than SUCCESS is returned as null, so callers only need to
        /// test for null.
        /// </summary>
        public byte[] GetServerCertificateReq()
        {
            byte[] req = null;
            AmtCallStatus callstatus = (AmtCallStatus)service.GetServerCertificateReq(out req);
            if (callstatus != AmtCallStatus.SUCCESS) req = null;
            return req;
        }

        private string DigestRealmCache = null;
        /// <summary>
        /// Null for revision 1 and below. In that case ComputerPasswordDigest hashes
        /// "user::password". WS-Man reads the realm on every call, while SOAP caches it through the
        /// out parameter.
        /// </summary>
        public string GetDigestRealm()
        {
            if (system.AmtRev <= 1) return null;
            if (system.WsMan != null)
            {
                AMT_GeneralSettingsType settings = (AMT_GeneralSettingsType)system.WsMan.Get(typeof(AMT_GeneralSettingsType));
                return settings.DigestRealm;
            }
            else
            {
                if (DigestRealmCache != null) return DigestRealmCache;
                AmtCallStatus call = (AmtCallStatus)service.GetDigestRealm(out DigestRealmCache);
                return DigestRealmCache;
            }
        }

        /// <summary>
        /// Over WS-Man nothing is sent and SUCCESS is returned. Over SOAP 20 random bytes from the
        /// cryptographic RNG are sent, and Length matches the byte count.
        /// </summary>
        public AmtCallStatus SetRngKey()
        {
            if (system.WsMan != null) {
                return AmtCallStatus.SUCCESS;
            } else {
                byte[] key = new byte[20];
                using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) { rng.GetBytes(key); }
                RngKeyType tls = new RngKeyType();
                tls.Type = 21;
                tls.Length = 20;
                tls.Data = key;
                return (AmtCallStatus)service.SetRngKey(tls);
            }
        }

        private X509Certificate2[] TLSCertificateCache = null;
        /// <summary>
        /// Returns the cached chain if present. Core version 3 and later find the certificate bound
        /// to the TLS credentials handle in the certificate store. Older firmware parses a
        /// length-prefixed chain. Every outcome, even an empty one, is cached.
        /// </summary>
        public X509Certificate2[] GetTLSCertificate()
        {
            if (TLSCertificateCache != null) return TLSCertificateCache;

            uint handle;
            bool handleSpecified;
            AmtCallStatus status;
            AmtSecurityAdmin.AmtStoredCert[] availableCerts;
        
            if (system.CoreVersion >= 3)
            {
                status = (AmtCallStatus)service.GetTLSCredentials(out handle, out handleSpecified);
                // A failed call or no bound handle caches an empty array, so later calls return it
                // without asking again.
                if (((int)status != 0) || (handleSpecified == false))
                {
                    TLSCertificateCache = new X509Certificate2[0];
                }
                else
                {
                    // Goes through CertStoreGetCertificates, which caches the store listing too,
                    // and returns the first certificate whose handle matches.
                    status = CertStoreGetCertificates(out availableCerts);
                    foreach (AmtStoredCert c in availableCerts)
                    {
                        if (c.Handle == handle)
                        {
                            TLSCertificateCache = new X509Certificate2[1];
                            TLSCertificateCache[0] = c.Certificate;
                            return TLSCertificateCache;
                        }
                    }
                    TLSCertificateCache = new X509Certificate2[0];
                }
            }
            else
            {
                CertificateChainType cert;
                status = (AmtCallStatus)service.GetTLSCertificate(out cert);
                byte[] certValue = cert.Value;
                ArrayList certList = new ArrayList();
                // Each entry is a 3-byte big-endian length followed by that many bytes. For
                // example, prefix 00 01 2C means 300 bytes, and the next entry starts at offset
                // 303. The loop ends when 3 bytes or fewer remain.
                while (certValue.Length > 3)
                {
                    int certLen = (certValue[0] << 16) + (certValue[1] << 8) + (certValue[2]);
                    byte[] thisCert = new byte[certLen];
                    Array.Copy(certValue, 3, thisCert, 0, certLen);
                    // A blob that X509Certificate2 cannot parse is logged and skipped, and parsing
                    // goes on with the next entry.
                    try { certList.Add(new X509Certificate2(thisCert)); } catch (Exception) { AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, Properties.Resources.InvalidCertReturned); }
                    byte[] restOfCerts = new byte[certValue.Length - (3 + certLen)];
                    Array.Copy(certValue, 3 + certLen, restOfCerts, 0, restOfCerts.Length);
                    certValue = restOfCerts;
                }
                TLSCertificateCache = (X509Certificate2[])certList.ToArray(typeof(X509Certificate2));
            }

            return TLSCertificateCache;
        }

        /// <summary>
        /// A null chain is passed to the service as null. Otherwise the chain is packed into bytes
        /// with encoding 11, and the TLS certificate cache is reset before the call.
        /// </summary>
        public AmtCallStatus SetTLSCertificate(X509Certificate2[] certificateChain)
        {
            if (certificateChain == null)
            {
                AmtCallStatus call = (AmtCallStatus)service.SetTLSCertificate(null);
                return call;
            }

            TLSCertificateCache = null;
            CertificateChainType cert = new CertificateChainType();
            cert.Encoding = 11;
            cert.Value = CertificateOperations.CertificateChainToBytes(certificateChain);
            AmtCallStatus call2 = (AmtCallStatus)service.SetTLSCertificate(cert);
            return call2;
        }

        /// <summary>
        /// Refused locally unless pid is exactly 8 bytes and pps exactly 32 bytes. Then the pair
        /// goes over WS-Man or SOAP unchanged.
        /// </summary>
        public AmtCallStatus SetTLSPSK(byte[] pid, byte[] pps)
        {
            if (pid == null || pid.Length != 8 || pps == null || pps.Length != 32) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType.SetTLSPSK_INPUT input = new AMT_SetupAndConfigurationServiceType.SetTLSPSK_INPUT();
                input.PID = pid;
                input.PIDSpecified = true;
                input.PPS = pps;
                input.PPSSpecified = true;
                AMT_SetupAndConfigurationServiceType.SetTLSPSK_OUTPUT output = (AMT_SetupAndConfigurationServiceType.SetTLSPSK_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                return (AmtCallStatus)service.SetTLSPSK(pid, pps);
            }
        }

        private X509Certificate2[] TrustedRootCertificatesCache = null;
        /// <summary>
        /// SOAP only. Null for revision 1 and below. Otherwise it enumerates root handles, fetches
        /// each certificate, and caches the list.
        /// </summary>
        public X509Certificate2[] GetTrustedRootCertificates()
        {
            if (system.AmtRev <= 1) return null; // AMT 1.0 does not support root certs
            if (TrustedRootCertificatesCache != null) return TrustedRootCertificatesCache;

            uint[] handles;
            AmtCallStatus status = (AmtCallStatus)service.EnumerateTrustedRootCertificates(out handles);

            ArrayList certList = new ArrayList();
            foreach (uint handle in handles)
            {
                CertificateType certificate;
                status = (AmtCallStatus)service.GetTrustedRootCertificate(handle, out certificate);
                X509Certificate2 cert = new X509Certificate2(certificate.X509cert);
                certList.Add(cert);
            }
            TrustedRootCertificatesCache = (X509Certificate2[])certList.ToArray(typeof(X509Certificate2));
            return TrustedRootCertificatesCache;
        }

        /// <summary>
        /// Adds each certificate in turn and stops at the first failure. Certificates added before
        /// that stay on the device. The returned handles are discarded, and the cache is reset
        /// whatever the outcome.
        /// </summary>
        public AmtCallStatus SetTrustedRootCertificates(X509Certificate2[] trustedCerts)
        {
            if (system.AmtRev <= 1) return AmtCallStatus.CALL_SKIPPED;

            AmtCallStatus ret = AmtCallStatus.SUCCESS;

            foreach (X509Certificate2 cert in trustedCerts)
            {
                CertificateType certificate = new CertificateType();
                certificate.X509cert = cert.GetRawCertData();
                uint handle;
                ret = (AmtCallStatus)service.AddTrustedRootCertificate(certificate, out handle);
                if (ret != AmtCallStatus.SUCCESS) { break; }
            }
            TrustedRootCertificatesCache = null;

            return ret;
        }

        /// <summary>
        /// Deletes every enumerated trusted root one by one over SOAP, then resets the cache so the
        /// next read lists the store again.
        /// </summary>
        public void DeleteAllTrustedRootCertificates()
        {
            if (system.AmtRev <= 1) return;
            uint[] handles;
            AmtCallStatus status = (AmtCallStatus)service.EnumerateTrustedRootCertificates(out handles);
            foreach (uint handle in handles) { service.DeleteTrustedRootCertificate(handle); }
            TrustedRootCertificatesCache = null;
        }

        /// <summary>
        /// Cache flag plus the two cached values. The values start at NoAuth.
        /// </summary>
        private bool GetTlsOptionsCache = false;
        private TlsAthenticationType GetTlsOptionsLocalCache = TlsAthenticationType.NoAuth;
        private TlsAthenticationType GetTlsOptionsRemoteCache = TlsAthenticationType.NoAuth;
        /// <summary>
        /// Revision 1 and limited firmware report NoAuth for both interfaces with SUCCESS. WS-Man
        /// reads the TLS setting instances. SOAP reads the options per interface and caches them.
        /// </summary>
        public AmtCallStatus GetTlsOptions(out TlsAthenticationType local, out TlsAthenticationType remote)
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures)
            {
                local = TlsAthenticationType.NoAuth;
                remote = TlsAthenticationType.NoAuth;
                return AmtCallStatus.SUCCESS;
            }
            if (GetTlsOptionsCache == true)
            {
                local = GetTlsOptionsLocalCache;
                remote = GetTlsOptionsRemoteCache;
                return AmtCallStatus.SUCCESS;
            }
            if (system.WsMan != null)
            {
                // WSMAN call
                AMT_TLSSettingDataType[] tlsSettings = (AMT_TLSSettingDataType[])system.WsMan.Enumerate(typeof(AMT_TLSSettingDataType));
                // Both start at NoAuth. A null enumeration, or an instance that is not Enabled,
                // leaves that side at NoAuth while still returning SUCCESS.
                remote = TlsAthenticationType.NoAuth; local = TlsAthenticationType.NoAuth;
                // From AMT_TLSSettingData, the first instance is for Server (remote) and the second is for Client (local)
                if (tlsSettings == null) return AmtCallStatus.SUCCESS;
                if (tlsSettings.Length > 0)
                {
                    // Enabled with mutual authentication gives MutualAuth, and Enabled alone gives
                    // ServerAuth.
                    if (tlsSettings[0].Enabled && tlsSettings[0].MutualAuthentication) remote = TlsAthenticationType.MutualAuth;
                    else if (tlsSettings[0].Enabled && !tlsSettings[0].MutualAuthentication) remote = TlsAthenticationType.ServerAuth;
                }
                if (tlsSettings.Length > 1)
                {
                    if (tlsSettings[1].Enabled && tlsSettings[1].MutualAuthentication) local = TlsAthenticationType.MutualAuth;
                    else if (tlsSettings[1].Enabled && !tlsSettings[1].MutualAuthentication) local = TlsAthenticationType.ServerAuth;
                }
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                local = TlsAthenticationType.NoAuth;
                remote = TlsAthenticationType.NoAuth;
                TlsOptionsType[] options;
                AmtCallStatus call = (AmtCallStatus)service.GetTlsOptions(out options);
                if (call != AmtCallStatus.SUCCESS) return call;
                foreach (TlsOptionsType o in options)
                {
                    // Entries for other interface types are skipped, and an interface missing from
                    // the reply keeps NoAuth.
                    if (o.Interface == InterfaceType.LocalHostInterface) local = o.TlsAuthentication;
                    if (o.Interface == InterfaceType.NetworkInterface) remote = o.TlsAuthentication;
                }
                GetTlsOptionsRemoteCache = remote;
                GetTlsOptionsLocalCache = local;
                GetTlsOptionsCache = true;
                return call;
            }
        }

        /// <summary>
        /// Both sides must be NoAuth or both must use TLS. For example, local ServerAuth with
        /// remote NoAuth returns NOT_PERMITTED before any device call.
        /// </summary>
        public AmtCallStatus SetTlsOptions(TlsAthenticationType local, TlsAthenticationType remote)
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures) return AmtCallStatus.CALL_SKIPPED; // AMT 1.0 does not support Tls options
            if (local == TlsAthenticationType.NoAuth && remote != TlsAthenticationType.NoAuth) return AmtCallStatus.NOT_PERMITTED;
            if (remote == TlsAthenticationType.NoAuth && local != TlsAthenticationType.NoAuth) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_TLSSettingDataType[] tlsSettings = (AMT_TLSSettingDataType[])system.WsMan.Enumerate(typeof(AMT_TLSSettingDataType));
                // Both the server and client instances are needed, so fewer than two instances
                // means the settings cannot be applied.
                if ((tlsSettings == null) || (tlsSettings.Length < 2)) return AmtCallStatus.NOT_PERMITTED;
                // From AMT_TLSSettingData, the first instance is for Server (remote) and the second is for Client (local)
                if (remote == TlsAthenticationType.NoAuth)
                {
                    // For NoAuth, MutualAuthenticationSpecified is cleared as well, so the field
                    // is left out of the Put. The TLS modes set it so the false or true value is
                    // sent.
                    tlsSettings[0].Enabled = false; tlsSettings[0].MutualAuthentication = false; tlsSettings[0].MutualAuthenticationSpecified = false;
                }
                else if (remote == TlsAthenticationType.ServerAuth)
                {
                    tlsSettings[0].Enabled = true; tlsSettings[0].MutualAuthentication = false; tlsSettings[0].MutualAuthenticationSpecified = true;
                } 
                else if (remote == TlsAthenticationType.MutualAuth)
                {
                    tlsSettings[0].Enabled = true; tlsSettings[0].MutualAuthentication = true; tlsSettings[0].MutualAuthenticationSpecified = true;
                }
                // The remote instance is written before the local one, each with its own Put.
                system.WsMan.Put(tlsSettings[0]);
                if (local == TlsAthenticationType.NoAuth)
                {
                    tlsSettings[1].Enabled = false; tlsSettings[1].MutualAuthentication = false; tlsSettings[1].MutualAuthenticationSpecified = false;
                }
                else if (local == TlsAthenticationType.ServerAuth)
                {
                    tlsSettings[1].Enabled = true; tlsSettings[1].MutualAuthentication = false; tlsSettings[1].MutualAuthenticationSpecified = true;
                }
                else if (local == TlsAthenticationType.MutualAuth)
                {
                    tlsSettings[1].Enabled = true; tlsSettings[1].MutualAuthentication = true; tlsSettings[1].MutualAuthenticationSpecified = true;
                }
                system.WsMan.Put(tlsSettings[1]);
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                // The local (LocalHostInterface) entry goes first and the network entry second.
                // The cache flag is dropped before sending.
                TlsOptionsType[] options = new TlsOptionsType[2];
                options[0] = new TlsOptionsType();
                options[0].Interface = InterfaceType.LocalHostInterface;
                options[0].TlsAuthentication = local;
                options[1] = new TlsOptionsType();
                options[1].Interface = InterfaceType.NetworkInterface;
                options[1].TlsAuthentication = remote;
                GetTlsOptionsCache = false;
                AmtCallStatus call = (AmtCallStatus)service.SetTlsOptions(options);
                return call;
            }
        }

        /// <summary>
        /// SOAP only. It sends the private key blob and the packed certificate chain, with both
        /// Length fields taken from the array sizes. The TLS certificate cache is reset so the next
        /// read shows the new chain.
        /// </summary>
        public AmtCallStatus SetTLSKeyAndCertificate(byte[] rsaPrivateKey, X509Certificate2[] certificateChain)
        {
            if (system.AmtRev <= 1) return AmtCallStatus.CALL_SKIPPED; // AMT 1.0 does not support TLS client auth

            RsaKeyType privateKey = new RsaKeyType();
            privateKey.Encoding = 31; // Windows PrivateKeyBlob
            privateKey.Value = rsaPrivateKey;
            privateKey.Length = (uint)rsaPrivateKey.Length;

            CertificateChainType cert = new CertificateChainType();
            cert.Encoding = 11; // 1.2.840.113549.1.7.2 SignedData (PKCS #7]
            cert.Value = CertificateOperations.CertificateChainToBytes(certificateChain);
            cert.Length = (uint)cert.Value.Length;

            TLSCertificateCache = null;
            return (AmtCallStatus)service.SetTLSKeyAndCertificate(privateKey, cert);
        }

        /// <summary>
        /// The separate flag lets "no Kerberos configured" (null) be cached, which a null check on
        /// the value alone could not tell apart from "not fetched".
        /// </summary>
        private KerberosOptionsType GetKerberosOptionsCache = null;
        private bool GetKerberosOptionsCacheSet = false;
        /// <summary>
        /// Revision 1 and limited firmware return NOT_PERMITTED with null. A cached null also
        /// returns NOT_PERMITTED, and a cached object returns SUCCESS.
        /// </summary>
        public AmtCallStatus GetKerberosOptions(out KerberosOptionsType data)
        {
            if (system.AmtRev <= 1 || system.LimitedFeatures)
            {
                data = null;
                return AmtCallStatus.NOT_PERMITTED; // AMT 1.0 does not support Kerberos
            }

            data = null;
            if (GetKerberosOptionsCacheSet == true)
            {
                if (GetKerberosOptionsCache == null)
                {
                    return AmtCallStatus.NOT_PERMITTED;
                }
                data = GetKerberosOptionsCache;
                return AmtCallStatus.SUCCESS;
            }
            
            if (system.WsMan != null)
            {
                AMT_KerberosSettingDataType korsettings = (AMT_KerberosSettingDataType)system.WsMan.Get(typeof(AMT_KerberosSettingDataType));
                // A missing instance, or a realm name that is null or empty, means Kerberos is
                // off. That is cached as null and reported as SUCCESS with data null.
                if (korsettings == null || korsettings.RealmName == null || korsettings.RealmName.Length == 0)
                {
                    GetKerberosOptionsCacheSet = true;
                    GetKerberosOptionsCache = null;
                    return AmtCallStatus.SUCCESS;
                }
                else
                {
                    data = new KerberosOptionsType();
                    // The encryption type is always set to HMAC_RC4, and every service principal
                    // name is tagged with the HTTP protocol index, whatever the device holds.
                    data.KerberosEncryption = KerberosEncryptionType.HMAC_RC4;
                    data.KerberosKeyVersion = korsettings.KeyVersion;
                    data.KerberosMasterKey = korsettings.MasterKey;
                    data.KerberosMaximumClockTolerance = korsettings.MaximumClockTolerance;
                    data.KerberosRealmName = korsettings.RealmName;

                    System.Collections.ArrayList spns = new System.Collections.ArrayList();
                    if (korsettings.ServicePrincipalName != null)
                    {
                        foreach (string spn in korsettings.ServicePrincipalName)
                        {
                            KerberosSpnType t = new KerberosSpnType();
                            t.SpnString = spn;
                            t.SpnProtocolIndex = KerberosSpnProtocolType.HTTP;
                            spns.Add(t);
                        }
                    }
                    data.KerberosSpn = (KerberosSpnType[])spns.ToArray(typeof(KerberosSpnType));

                    GetKerberosOptionsCacheSet = true;
                    GetKerberosOptionsCache = data;
                    return AmtCallStatus.SUCCESS;
                }
            }
            else
            {
                // SOAP call
                AmtCallStatus call = AmtCallStatus.NOT_PERMITTED;
                // Any exception from the SOAP call caches null and returns the initial
                // NOT_PERMITTED.
                try
                {
                    call = (AmtCallStatus)service.GetKerberosOptions(out data);
                }
                catch (System.Exception)
                {
                    // Ignore exceptions for old firmware, just set it to null.
                    GetKerberosOptionsCacheSet = true;
                    GetKerberosOptionsCache = null;
                    return call;
                }
                // DATA_MISSING is treated as "not configured": data is null and the status becomes
                // SUCCESS.
                if (call == AmtCallStatus.DATA_MISSING) { data = null; call = AmtCallStatus.SUCCESS; }
                GetKerberosOptionsCacheSet = true;
                GetKerberosOptionsCache = data;
                return call;
            }
        }

        /// <summary>
        /// Resets both cache fields, then always calls the SOAP service, even when a WS-Man client
        /// exists.
        /// </summary>
        public AmtCallStatus SetKerberosOptions(KerberosOptionsType options)
        {
            GetKerberosOptionsCacheSet = false;
            GetKerberosOptionsCache = null;
            AmtCallStatus call = (AmtCallStatus)service.SetKerberosOptions(options);
            return call;
        }

        private string GetAdminAclEntryCache = null;
        /// <summary>
        /// Core version 0 returns "admin" without caching. Over WS-Man a null reply throws, and the
        /// user name is taken only when the call succeeds and the name is marked specified.
        /// </summary>
        public string GetAdminAclEntry()
        {
            if (GetAdminAclEntryCache != null) return GetAdminAclEntryCache;
            string usename = null;

            if (system.CoreVersion == 0) return "admin";

            if (system.WsMan != null)
            {
                AMT_AuthorizationServiceType.GetAdminAclEntry_INPUT input = new AMT_AuthorizationServiceType.GetAdminAclEntry_INPUT();
                AMT_AuthorizationServiceType.GetAdminAclEntry_OUTPUT output = (AMT_AuthorizationServiceType.GetAdminAclEntry_OUTPUT)system.WsMan.Invoke(input);
                if (output == null)
                {
                    throw new Exception("AMT_AuthorizationService.GetAdminAclEntry WSMAN call FAILED");
                }
                else
                {
                    AmtCallStatus ret = (AmtCallStatus)output.ReturnValue;
                    if (ret == AmtCallStatus.SUCCESS) { if (output.UsernameSpecified) usename = output.Username; }
                }
            }
            else
            {
                AmtCallStatus ret = (AmtCallStatus)service.GetAdminAclEntry(out usename);
            }
            // A null name leaves the cache empty, so the next call asks the device again.
            GetAdminAclEntryCache = usename;
            return GetAdminAclEntryCache;
        }

        /// <summary>
        /// Only the user name and its MD5 digest are sent, never the plain password. Computing the
        /// digest fetches the digest realm, so that read happens before the set.
        /// </summary>
        public AmtCallStatus SetAdminAclEntryEx(string username, string password)
        {
            if (system.AmtRev <= 1) return AmtCallStatus.CALL_SKIPPED; // AMT 1.0 does not support SetAdminAclEntryEx
            GetAdminAclEntryCache = null;

            if (system.WsMan != null)
            {
                AMT_AuthorizationServiceType.SetAdminAclEntryEx_INPUT input = new AMT_AuthorizationServiceType.SetAdminAclEntryEx_INPUT();
                input.Username = username;
                input.DigestPassword = ComputerPasswordDigest(username, password);
                AMT_AuthorizationServiceType.SetAdminAclEntryEx_OUTPUT output = (AMT_AuthorizationServiceType.SetAdminAclEntryEx_OUTPUT)system.WsMan.Invoke(input);
                if (output == null)
                {
                    throw new Exception("AMT_AuthorizationService.SetAdminAclEntryEx WSMAN call FAILED");
                }
                else
                {
                    return (AmtCallStatus)output.ReturnValue;
                }
            }
            else
            {
                AdminAclEntryExType entry = new AdminAclEntryExType();
                entry.Username = username;
                entry.DigestPassword = ComputerPasswordDigest(username, password);
                AmtCallStatus ret = (AmtCallStatus)service.SetAdminAclEntryEx(entry);
                return ret;
            }
        }

        /// <summary>
        /// An ACL entry is either Digest (Username with Password or PasswordDigest) or Kerberos
        /// (KerberosSid). HandleSet marks entries read from the device, and ResetUserAclEntries
        /// uses it to tell new entries apart from existing ones.
        /// </summary>
        [System.Serializable]
        public class AmtUserAcl
        {
            public AccessPermissionType AccessPermission;
            public AmtUserAclType Type;
            public byte[] KerberosSid;
            public string Username;
            public string Password;
            public byte[] PasswordDigest;
            public AmtUserAclRealm[] Realms;
            public uint Handle;
            public bool HandleSet = false;

            /// <summary>
            /// New digest entry with no handle. PasswordDigest stays null until it is sent, when it
            /// is computed from Password.
            /// </summary>
            public AmtUserAcl(string username, string password, AccessPermissionType accessPermission, AmtUserAclRealm[] realms)
            {
                Type = AmtUserAclType.Digest;
                Username = username;
                Password = password;
                AccessPermission = accessPermission;
                Realms = realms;
            }

            /// <summary>
            /// New Kerberos entry identified by its SID, with no handle.
            /// </summary>
            public AmtUserAcl(byte[] SID, AccessPermissionType accessPermission, AmtUserAclRealm[] realms)
            {
                Type = AmtUserAclType.Kerberos;
                KerberosSid = SID;
                AccessPermission = accessPermission;
                Realms = realms;
            }

            /// <summary>
            /// Built from a SOAP entry. entry.Realms must not be null; GetUserAclEntries replaces
            /// null with an empty array before calling this.
            /// </summary>
            public AmtUserAcl(uint handle, UserAclEntryExType entry)
            {
                Handle = handle;
                HandleSet = true;
                AccessPermission = entry.AccessPermission;
                ArrayList realms = new ArrayList();
                foreach (uint r in entry.Realms) { realms.Add((AmtUserAclRealm)r); }
                Realms = (AmtUserAclRealm[])realms.ToArray(typeof(AmtUserAclRealm));
                Type = AmtUserAclType.Unknown;
                // Exact type match on Item. Any other item type leaves Type as Unknown and both
                // identity fields unset.
                if (entry.Item.GetType() == typeof(UserEntryDigestType)) {
                    Type = AmtUserAclType.Digest;
                    UserEntryDigestType user = (UserEntryDigestType)entry.Item;
                    Username = user.Username;
                    PasswordDigest = user.DigestPassword;
                } else if (entry.Item.GetType() == typeof(UserEntryKerberosType)) {
                    Type = AmtUserAclType.Kerberos;
                    UserEntryKerberosType user = (UserEntryKerberosType)entry.Item;
                    KerberosSid = user.Sid;
                }
            }

            /// <summary>
            /// Built from WS-Man output for a digest account. A null realm list becomes an empty
            /// array, and the stored digest is kept so the entry can be sent again without a
            /// password.
            /// </summary>
            public AmtUserAcl(uint handle, string username, byte[] passwordDigest, uint accessPermission, uint[] realms)
            {
                Handle = handle;
                HandleSet = true;
                AccessPermission = (AccessPermissionType)accessPermission;
                ArrayList realmsnew = new ArrayList();
                if (realms != null) { foreach (uint r in realms) { realmsnew.Add((AmtUserAclRealm)r); } }
                Realms = (AmtUserAclRealm[])realmsnew.ToArray(typeof(AmtUserAclRealm));
                Type = AmtUserAclType.Digest;
                Username = username;
                PasswordDigest = passwordDigest;
            }

            /// <summary>
            /// Built from WS-Man output for a Kerberos account. A null realm list becomes an empty
            /// array.
            /// </summary>
            public AmtUserAcl(uint handle, byte[] kerberosSid, uint accessPermission, uint[] realms)
            {
                Handle = handle;
                HandleSet = true;
                AccessPermission = (AccessPermissionType)accessPermission;
                ArrayList realmsnew = new ArrayList();
                if (realms != null) { foreach (uint r in realms) { realmsnew.Add((AmtUserAclRealm)r); } }
                Realms = (AmtUserAclRealm[])realmsnew.ToArray(typeof(AmtUserAclRealm));
                Type = AmtUserAclType.Kerberos;
                KerberosSid = kerberosSid;
            }

            /// <summary>
            /// Converts back to the SOAP entry type, with realms as uint values. For a digest entry
            /// without a digest, the digest is computed from Password and stored back on this
            /// object, so later sends reuse it.
            /// </summary>
            public UserAclEntryExType GetUserAclEntryEx(AmtSecurityAdmin secAdmin)
            {
                UserAclEntryExType acl = new UserAclEntryExType();

                acl.AccessPermission = AccessPermission;
                ArrayList realms = new ArrayList();
                foreach (AmtUserAclRealm r in Realms) { realms.Add((uint)r); }
                acl.Realms = (uint[])realms.ToArray(typeof(uint));
                acl.Item = null;
                if (Type == AmtUserAclType.Digest) {
                    UserEntryDigestType user = new UserEntryDigestType();
                    user.Username = Username;
                    if (PasswordDigest == null) PasswordDigest = secAdmin.ComputerPasswordDigest(Username, Password);
                    user.DigestPassword = PasswordDigest;
                    acl.Item = user;
                } else if (Type == AmtUserAclType.Kerberos) {
                    UserEntryKerberosType user = new UserEntryKerberosType();
                    user.Sid = KerberosSid;
                    acl.Item = user;
                }
                if (acl.Realms == null) acl.Realms = new uint[0];
                return acl;
            }
        }

        /// <summary>
        /// The numeric order matters: AddUserAclEntry and UpdateUserAclEntry filter realms by
        /// comparing them against Realm15, EndpointAccessControlRealm, Realm21 and Realm23.
        /// </summary>
        public enum AmtUserAclRealm : int // Realm values are mixed from specification 0.3.0 and 0.4.0
        {
            InvalidRealm = 0, Realm1 = 1, RedirectionRealm = 2, PTAdministrationRealm = 3, HardwareAssetRealm = 4, RemoteControlRealm = 5, StorageRealm = 6,  EventManagerRealm = 7,
            StorageAdminRealm = 8, AgentPresenceLocalRealm = 9, AgentPresenceRemoteRealm = 10, CircuitBreakerRealm = 11, NetworkTimeRealm = 12, GeneralInfoRealm = 13, FirmwareUpdateRealm = 14,
            Realm15 = 15, LocalUN = 16, EndpointAccessControlRealm = 17, EndpointAccessControlAdminRealm = 18, Realm19 = 19, Realm20 = 20, Realm21 = 21, Realm22 = 22, Realm23 = 23
        }

        /// <summary>
        /// Unknown only appears for SOAP entries of another item type. The WS-Man add and update
        /// paths throw for it.
        /// </summary>
        public enum AmtUserAclType : int
        {
            Unknown = 0, Digest = 1, Kerberos = 2
        }

        private AmtUserAcl[] GetUserAclEntriesCache = null;
        /// <summary>
        /// Returns the cached array when present, or an empty uncached array for core version 0.
        /// Otherwise it lists handles and reads each entry, then caches whatever was read.
        /// </summary>
        public AmtCallStatus GetUserAclEntries(out AmtUserAcl[] accounts)
        {
            accounts = null;
            if (GetUserAclEntriesCache != null)
            {
                accounts = GetUserAclEntriesCache;
                return AmtCallStatus.SUCCESS;
            }
            if (system.CoreVersion == 0)
            {
                accounts = new AmtUserAcl[0];
                return AmtCallStatus.SUCCESS;
            }

            uint totalEntryCount, handleCount;
            uint[] handles = null;

            if (system.WsMan != null)
            {
                AMT_AuthorizationServiceType.EnumerateUserAclEntries_INPUT input = new AMT_AuthorizationServiceType.EnumerateUserAclEntries_INPUT();
                // One enumeration starting at index 1. Only the handles returned by that single
                // call are read; the count outputs are not used to page further.
                input.StartIndex = 1;
                AMT_AuthorizationServiceType.EnumerateUserAclEntries_OUTPUT output = (AMT_AuthorizationServiceType.EnumerateUserAclEntries_OUTPUT)system.WsMan.Invoke(input);
                if (output == null)
                {
                    throw new Exception("AMT_AuthorizationService.EnumerateUserAclEntries WSMAN call FAILED");
                }
                AmtCallStatus ret = (AmtCallStatus)output.ReturnValue;
                if (ret != AmtCallStatus.SUCCESS) return ret;
                if (output.TotalCountSpecified) totalEntryCount = output.TotalCount;
                if (output.HandlesCountSpecified) handleCount = output.HandlesCount;
                handles = output.Handles;
            }
            else
            {
                AmtCallStatus ret = (AmtCallStatus)service.EnumerateUserAclEntries(1, out totalEntryCount, out handleCount, out handles);
                if (ret != AmtCallStatus.SUCCESS) return ret;
            }

            ArrayList acls = new ArrayList();
            // A status other than SUCCESS for any single entry returns at once, without caching
            // anything read so far.
            foreach (uint handle in handles)
            {
                try
                {
                    AmtUserAcl acl = null;
                    if (system.WsMan != null)
                    {
                        AMT_AuthorizationServiceType.GetUserAclEntryEx_INPUT input = new AMT_AuthorizationServiceType.GetUserAclEntryEx_INPUT();
                        input.Handle = handle;
                        AMT_AuthorizationServiceType.GetUserAclEntryEx_OUTPUT output = (AMT_AuthorizationServiceType.GetUserAclEntryEx_OUTPUT)system.WsMan.Invoke(input);
                        if (output == null)
                        {
                            throw new Exception("AMT_AuthorizationService.GetUserAclEntryEx WSMAN call FAILED");
                        }
                        AmtCallStatus ret = (AmtCallStatus)output.ReturnValue;
                        if (ret != AmtCallStatus.SUCCESS) return ret;
                        // WS-Man says which kind an entry is by whether the Kerberos SID is marked
                        // specified. Otherwise it is digest, with absent name or digest passed as
                        // null.
                        if (output.KerberosUserSidSpecified)
                        {
                            acl = new AmtUserAcl(handle, output.KerberosUserSid, output.AccessPermission, output.Realms);
                        }
                        else
                        {
                            String u = (output.DigestUsernameSpecified ? output.DigestUsername : null);
                            byte[] p = (output.DigestPasswordSpecified ? output.DigestPassword : null);
                            acl = new AmtUserAcl(handle, u, p, output.AccessPermission, output.Realms);
                        }
                    }
                    else
                    {
                        UserAclEntryExType o;
                        AmtCallStatus ret = (AmtCallStatus)service.GetUserAclEntryEx(handle, out o);
                        if (ret != AmtCallStatus.SUCCESS) return ret;
                        // Replaces a null realm list so the converting constructor can iterate it.
                        if (o.Realms == null) o.Realms = new uint[0];
                        acl = new AmtUserAcl(handle, o);
                    }
                    acls.Add(acl);
                }
                catch (Exception) { break; } // Some firmware (Server 6.0) will not allow us to read all entries, but will allow partial readings. Stop when we get a read error.
            }
            // Cached even when the loop stopped early, so a partial list is what later calls see
            // until the cache is cleared.
            GetUserAclEntriesCache = (AmtUserAcl[])acls.ToArray(typeof(AmtUserAcl));
            accounts = GetUserAclEntriesCache;

            return AmtCallStatus.SUCCESS;
        }

        /// <summary>
        /// Enumerates from index 1 and removes each handle over the same transport. The first
        /// failed removal returns its status, and entries removed before it stay removed.
        /// </summary>
        public AmtCallStatus RemoveAllUserAclEntries()
        {
            uint totalEntryCount, handleCount;
            uint[] handles = null;
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            AmtCallStatus ret;
            if (system.WsMan != null)
            {
                AMT_AuthorizationServiceType.EnumerateUserAclEntries_INPUT input = new AMT_AuthorizationServiceType.EnumerateUserAclEntries_INPUT();
                input.StartIndex = 1;
                AMT_AuthorizationServiceType.EnumerateUserAclEntries_OUTPUT output = (AMT_AuthorizationServiceType.EnumerateUserAclEntries_OUTPUT)system.WsMan.Invoke(input);
                if (output == null)
                {
                    throw new Exception("AMT_AuthorizationService.EnumerateUserAclEntries WSMAN call FAILED");
                }
                ret = (AmtCallStatus)output.ReturnValue;
                if (ret == AmtCallStatus.SUCCESS)
                {
                    if (output.TotalCountSpecified) totalEntryCount = output.TotalCount;
                    if (output.HandlesCountSpecified) handleCount = output.HandlesCount;
                    handles = output.Handles;
                }
            }
            else
            {
                ret = (AmtCallStatus)service.EnumerateUserAclEntries(1, out totalEntryCount, out handleCount, out handles);
            }
            if (ret != AmtCallStatus.SUCCESS) return ret;
            foreach (uint handle in handles)
            {
                if (system.WsMan != null)
                {
                    AMT_AuthorizationServiceType.RemoveUserAclEntry_INPUT input = new AMT_AuthorizationServiceType.RemoveUserAclEntry_INPUT();
                    input.Handle = handle;
                    AMT_AuthorizationServiceType.RemoveUserAclEntry_OUTPUT output = (AMT_AuthorizationServiceType.RemoveUserAclEntry_OUTPUT)system.WsMan.Invoke(input);
                    if (output == null) { throw new Exception("AMT_AuthorizationService.RemoveUserAclEntry WSMAN call FAILED"); }
                    ret = (AmtCallStatus)output.ReturnValue;
                }
                else
                {
                    ret = (AmtCallStatus)service.RemoveUserAclEntry(handle);
                }
                if (ret != AmtCallStatus.SUCCESS) return ret;
            }
            // The cache is reset only after every removal succeeded.
            GetUserAclEntriesCache = null;
            return AmtCallStatus.SUCCESS;
        }
        
        /// <summary>
        /// Adds each entry through AddUserAclEntry and stops at the first failure. Entries already
        /// added stay on the device.
        /// </summary>
        public AmtCallStatus SetUserAclEntries(AmtUserAcl[] userAcls)
        {
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            foreach (AmtUserAcl acl in userAcls)
            {
                // Entries whose name starts with "$$" are skipped and never sent. Kerberos entries
                // have no name.
                if (acl.Username != null && acl.Username.StartsWith("$$")) continue;  // This is a specical injected user, we can't add this. Injected users have priority anyway.
                AmtCallStatus ret = AddUserAclEntry(acl);
                if (ret != AmtCallStatus.SUCCESS) return ret;
            }
            GetUserAclEntriesCache = null;
            return AmtCallStatus.SUCCESS;
        }
        
        /// <summary>
        /// Sends one new entry. Realms the firmware version does not accept are filtered out before
        /// sending, and the new handle is not reported back.
        /// </summary>
        public AmtCallStatus AddUserAclEntry(AmtUserAcl userAcl)
        {
            if (userAcl.Username != null && userAcl.Username.StartsWith("$$")) return AmtCallStatus.CALL_SKIPPED; // This is a specical injected user, we can't add this. Injected users have priority anyway.
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            uint handle;
            AmtCallStatus ret;

            try
            {
                if (system.WsMan != null)
                {
                    AMT_AuthorizationServiceType.AddUserAclEntryEx_INPUT input = new AMT_AuthorizationServiceType.AddUserAclEntryEx_INPUT();
                    switch (userAcl.Type)
                    {
                        case AmtUserAclType.Digest:
                            input.DigestUsername = userAcl.Username;
                            input.DigestUsernameSpecified = true;
                            // The computed digest is stored on the caller's object, so adding or
                            // updating it again does not need the plain password.
                            if (userAcl.PasswordDigest == null) { userAcl.PasswordDigest = ComputerPasswordDigest(userAcl.Username, userAcl.Password); }
                            input.DigestPassword = userAcl.PasswordDigest;
                            input.DigestPasswordSpecified = true;
                            input.KerberosUserSidSpecified = false;
                            break;
                        case AmtUserAclType.Kerberos:
                            input.KerberosUserSid = userAcl.KerberosSid;
                            input.KerberosUserSidSpecified = true;
                            input.DigestUsernameSpecified = false;
                            input.DigestPasswordSpecified = false;
                            break;
                        default:
                            throw new Exception("AmtUserAcl Unknown type");
                    }
                    input.AccessPermission = (uint)userAcl.AccessPermission;
                    ArrayList realms = new ArrayList();
                    foreach (AmtUserAclRealm r in userAcl.Realms) // Only add realms to the request that are allowed on the version of AMT we are using
                    {
                        // Realms up to 15 are always sent, 16–17 from core 2.5, 18–21 from core
                        // 4.0, and 22–23 from core 5.0. For example, on core 3.0 realm 17 is kept
                        // and realm 20 is dropped. Values above 23 are never sent.
                        if (r <= AmtUserAclRealm.Realm15) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 2.5)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 3.0)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.Realm21) && (system.CoreVersion >= 4.0)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.Realm23) && (system.CoreVersion >= 5.0)) { realms.Add((uint)r); }
                    }
                    input.Realms = (uint[])realms.ToArray(typeof(uint));
                    AMT_AuthorizationServiceType.AddUserAclEntryEx_OUTPUT output = (AMT_AuthorizationServiceType.AddUserAclEntryEx_OUTPUT)system.WsMan.Invoke(input);
                    if (output == null)
                    {
                        throw new Exception("AMT_AuthorizationService.AddUserAclEntryEx WSMAN call FAILED");
                    }
                    ret = (AmtCallStatus)output.ReturnValue;
                    if (ret == AmtCallStatus.SUCCESS)
                    {
                        if (output.HandleSpecified) { handle = output.Handle; }
                    }
                }
                else
                {
                    // The SOAP branch builds a copy so the filtered realm list does not replace
                    // the caller's Realms. GetUserAclEntryEx then computes any missing digest on
                    // that copy.
                    AmtUserAcl acl = new AmtUserAcl("", "", AccessPermissionType.AnyAccessPermission, null);
                    acl.AccessPermission = userAcl.AccessPermission;
                    acl.KerberosSid = userAcl.KerberosSid;
                    acl.Password = userAcl.Password;
                    acl.PasswordDigest = userAcl.PasswordDigest;
                    acl.Type = userAcl.Type;
                    acl.Username = userAcl.Username;
                    ArrayList realms = new ArrayList();
                    foreach (AmtUserAclRealm r in userAcl.Realms) // Only add realms to the request that are allowed on the version of AMT we are using
                    {
                        if (r <= AmtUserAclRealm.Realm15) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 2.5)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 3.0)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.Realm21) && (system.CoreVersion >= 4.0)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.Realm23) && (system.CoreVersion >= 5.0)) { realms.Add(r); }
                    }
                    acl.Realms = (AmtUserAclRealm[])realms.ToArray(typeof(AmtUserAclRealm));
                    ret = (AmtCallStatus)service.AddUserAclEntryEx(acl.GetUserAclEntryEx(this), out handle);
                }
            }
            catch (System.Web.Services.Protocols.SoapHeaderException)
            {
                // A SOAP header fault is reported as CALL_SKIPPED instead of being thrown.
                ret = AmtCallStatus.CALL_SKIPPED;
            }
            // The ACL cache is reset only on success, so a failed add leaves the cached list as it
            // was.
            if (ret != AmtCallStatus.SUCCESS) { return ret; }
            GetUserAclEntriesCache = null;
            return AmtCallStatus.SUCCESS;
        }

        /// <summary>
        /// Same conversion and realm filtering as AddUserAclEntry, but the request targets
        /// userAcl.Handle. That handle must come from a device listing.
        /// </summary>
        public AmtCallStatus UpdateUserAclEntry(AmtUserAcl userAcl)
        {
            if (userAcl.Username != null && userAcl.Username.StartsWith("$$")) return AmtCallStatus.CALL_SKIPPED; // This is a specical injected user, we can't add this. Injected users have priority anyway.
            if (system.CoreVersion == 0) return AmtCallStatus.NOT_PERMITTED;
            AmtCallStatus ret;
            try
            {
                if (system.WsMan != null)
                {
                    AMT_AuthorizationServiceType.UpdateUserAclEntryEx_INPUT input = new AMT_AuthorizationServiceType.UpdateUserAclEntryEx_INPUT();
                    input.Handle = userAcl.Handle;
                    switch (userAcl.Type)
                    {
                        case AmtUserAclType.Digest:
                            input.DigestUsername = userAcl.Username;
                            input.DigestUsernameSpecified = true;
                            if (userAcl.PasswordDigest == null) { userAcl.PasswordDigest = ComputerPasswordDigest(userAcl.Username, userAcl.Password); }
                            input.DigestPassword = userAcl.PasswordDigest;
                            input.DigestPasswordSpecified = true;
                            input.KerberosUserSidSpecified = false;
                            break;
                        case AmtUserAclType.Kerberos:
                            input.KerberosUserSid = userAcl.KerberosSid;
                            input.KerberosUserSidSpecified = true;
                            input.DigestUsernameSpecified = false;
                            input.DigestPasswordSpecified = false;
                            break;
                        default:
                            throw new Exception("AmtUserAcl unknown type");
                    }
                    input.AccessPermission = (uint)userAcl.AccessPermission;
                    ArrayList realms = new ArrayList();
                    foreach (AmtUserAclRealm r in userAcl.Realms) // Only add realms to the request that are allowed on the version of AMT we are using
                    {
                        if (r <= AmtUserAclRealm.Realm15) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 2.5)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 3.0)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.Realm21) && (system.CoreVersion >= 4.0)) { realms.Add((uint)r); }
                        else if ((r <= AmtUserAclRealm.Realm23) && (system.CoreVersion >= 5.0)) { realms.Add((uint)r); }
                    }
                    input.Realms = (uint[])realms.ToArray(typeof(uint));
                    AMT_AuthorizationServiceType.UpdateUserAclEntryEx_OUTPUT output = (AMT_AuthorizationServiceType.UpdateUserAclEntryEx_OUTPUT)system.WsMan.Invoke(input);
                    if (output == null)
                    {
                        throw new Exception("AMT_AuthorizationService.UpdateUserAclEntryEx WSMAN call FAILED");
                    }
                    ret = (AmtCallStatus)output.ReturnValue;
                }
                else
                {
                    // Copy so the filtered realms do not change the caller's entry. The original
                    // handle is passed next to the converted entry.
                    AmtUserAcl acl = new AmtUserAcl("", "", AccessPermissionType.AnyAccessPermission, null);
                    acl.AccessPermission = userAcl.AccessPermission;
                    acl.KerberosSid = userAcl.KerberosSid;
                    acl.Password = userAcl.Password;
                    acl.PasswordDigest = userAcl.PasswordDigest;
                    acl.Type = userAcl.Type;
                    acl.Username = userAcl.Username;
                    ArrayList realms = new ArrayList();
                    foreach (AmtUserAclRealm r in userAcl.Realms) // Only add realms to the request that are allowed on the version of AMT we are using
                    {
                        if (r <= AmtUserAclRealm.Realm15) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 2.5)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.EndpointAccessControlRealm) && (system.CoreVersion >= 3.0)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.Realm21) && (system.CoreVersion >= 4.0)) { realms.Add(r); }
                        else if ((r <= AmtUserAclRealm.Realm23) && (system.CoreVersion >= 5.0)) { realms.Add(r); }
                    }
                    acl.Realms = (AmtUserAclRealm[])realms.ToArray(typeof(AmtUserAclRealm));
                    ret = (AmtCallStatus)service.UpdateUserAclEntryEx(userAcl.Handle, acl.GetUserAclEntryEx(this));
                }
            }
            catch (System.Web.Services.Protocols.SoapHeaderException)
            {
                // Header faults become CALL_SKIPPED, the same as in AddUserAclEntry.
                ret = AmtCallStatus.CALL_SKIPPED;
            }
            if (ret != AmtCallStatus.SUCCESS) { return ret; }
            GetUserAclEntriesCache = null;
            return AmtCallStatus.SUCCESS;
        }

        /// <summary>
        /// Makes the device list match newUserAcls in three passes. First it adds entries without a
        /// handle, then it updates entries with one, then it removes device entries whose handle no
        /// longer appears. Each pass stops at the first failure.
        /// </summary>
        public AmtCallStatus ResetUserAclEntries(AmtUserAcl[] newUserAcls)
        {
            if (system.AmtRev <= 1) return AmtCallStatus.CALL_SKIPPED; // AMT 1.0 does not support user ACL
            AmtUserAcl[] currentUserAcls;
            // The current list is read before any add. Entries added in the first pass keep
            // HandleSet false and would match no handle in the removal pass, so reading after the
            // adds would delete them.
            AmtCallStatus ret2 = GetUserAclEntries(out currentUserAcls);
            if (ret2 != AmtCallStatus.SUCCESS) { newUserAcls = null; return ret2; }

            foreach (AmtUserAcl acl in newUserAcls)
            {
                if (acl.HandleSet == false)
                {
                    AmtCallStatus ret = AddUserAclEntry(acl);
                    if (ret != AmtCallStatus.SUCCESS) return ret;
                }
            }

            foreach (AmtUserAcl acl in newUserAcls)
            {
                if (acl.HandleSet == true)
                {
                    // Digest entries with no new password are left as they are on the device.
                    if ((acl.Type == AmtUserAclType.Digest) && (acl.Password == null)) continue;
                    AmtCallStatus ret = UpdateUserAclEntry(acl);
                    if (ret != AmtCallStatus.SUCCESS) return ret;
                }
            }

            // Every handled device entry is checked against every handled new entry, so the cost
            // is current count times new count.
            foreach (AmtUserAcl acl in currentUserAcls)
            {
                if (acl.HandleSet == false) continue;
                bool found = false;
                foreach (AmtUserAcl newAcl in newUserAcls)
                {
                    if (newAcl.HandleSet == true && acl.Handle == newAcl.Handle) found = true;
                }
                if (!found)
                {
                    if (system.WsMan != null)
                    {
                        AMT_AuthorizationServiceType.RemoveUserAclEntry_INPUT input = new AMT_AuthorizationServiceType.RemoveUserAclEntry_INPUT();
                        input.Handle = acl.Handle;
                        AMT_AuthorizationServiceType.RemoveUserAclEntry_OUTPUT output = (AMT_AuthorizationServiceType.RemoveUserAclEntry_OUTPUT)system.WsMan.Invoke(input);
                        if (output == null)
                        {
                            throw new Exception("AMT_AuthorizationService.RemoveUserAclEntry WSMAN call FAILED");
                        }
                        ret2 = (AmtCallStatus)output.ReturnValue;
                    }
                    else
                    {
                        ret2 = (AmtCallStatus)service.RemoveUserAclEntry(acl.Handle);
                    }
                    if (ret2 != AmtCallStatus.SUCCESS) return ret2;
                }
            }

            GetUserAclEntriesCache = null;
            return AmtCallStatus.SUCCESS;
        }

        /// <summary>
        /// Removes every entry and then adds the new ones. A null list leaves the device with no
        /// user entries and returns SUCCESS.
        /// </summary>
        public AmtCallStatus ResetUserAclEntriesEx(AmtUserAcl[] userAcls)
        {
            if (system.AmtRev <= 1) return AmtCallStatus.CALL_SKIPPED; // AMT 1.0 does not support user ACL
            AmtCallStatus ret = RemoveAllUserAclEntries();
            if (ret != AmtCallStatus.SUCCESS) return ret;
            if (userAcls == null) return AmtCallStatus.SUCCESS;
            return SetUserAclEntries(userAcls);
        }

        /// <summary>
        /// MD5 over UTF-8 "username:realm:password", the same form as the HA1 value of HTTP digest
        /// authentication. For example, user "u", realm "r" and password "p" hash the string
        /// "u:r:p". A null realm gives "u::p".
        /// </summary>
        public byte[] ComputerPasswordDigest(string username, string password)
        {
            string v = username + ":" + GetDigestRealm() + ":" + password;
            System.Security.Cryptography.MD5CryptoServiceProvider m = new System.Security.Cryptography.MD5CryptoServiceProvider();
            return m.ComputeHash(Encoding.UTF8.GetBytes(v));
        }

        /// <summary>
        /// Builds a new settings object on every call from this instance and system.Redirection.
        /// Nothing is cached here.
        /// </summary>
        public AmtSecuritySettings GetSecurityProfile()
        {
            return new AmtSecuritySettings(this, system.Redirection);
        }

        /// <summary>
        /// Value and "has been read" flag. Both are needed because false is a valid mode.
        /// </summary>
        private bool GetZeroTouchConfigurationModeCache = false;
        private bool GetZeroTouchConfigurationModeSet = false;
        /// <summary>
        /// Returns false, without a device call, where ZeroTouchSupport says the feature is absent.
        /// Otherwise it returns the cached mode or reads it over WS-Man or SOAP.
        /// </summary>
        public bool GetZeroTouchConfigurationMode()
        {
            if (!ZeroTouchSupport()) return false;

            if (GetZeroTouchConfigurationModeSet == true) return GetZeroTouchConfigurationModeCache;

            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType setupAndConfigurationService = (AMT_SetupAndConfigurationServiceType)system.WsMan.Get(typeof(AMT_SetupAndConfigurationServiceType));
                // The value is cached on WS-Man too; the setter below clears it.
                GetZeroTouchConfigurationModeCache = (bool)setupAndConfigurationService.ZeroTouchConfigurationEnabled;
                GetZeroTouchConfigurationModeSet = true;
            }
            else
            {
                service.GetZeroTouchConfigurationMode(out GetZeroTouchConfigurationModeCache);
                GetZeroTouchConfigurationModeSet = true;
            }
            return GetZeroTouchConfigurationModeCache;
        }

        /// <summary>
        /// WS-Man does a read-modify-write of the setup-and-configuration service and drops the
        /// cached mode after Put. SOAP drops it only when the call succeeds.
        /// </summary>
        public AmtCallStatus SetZeroTouchConfigurationMode(bool enabled)
        {
            if (system.WsMan != null)
            {
                AMT_SetupAndConfigurationServiceType setupAndConfigurationService = (AMT_SetupAndConfigurationServiceType)system.WsMan.Get(typeof(AMT_SetupAndConfigurationServiceType));
                setupAndConfigurationService.ZeroTouchConfigurationEnabled = enabled;
                setupAndConfigurationService.ZeroTouchConfigurationEnabledSpecified = true;
                system.WsMan.Put(setupAndConfigurationService);
                GetZeroTouchConfigurationModeSet = false;
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                AmtCallStatus r = (AmtCallStatus)service.SetZeroTouchConfigurationMode(enabled);
                if (r == AmtCallStatus.SUCCESS) { GetZeroTouchConfigurationModeSet = false; }
                return r;
            }
        }

        /// <summary>
        /// Passes the duration straight to the SOAP service with no version check.
        /// </summary>
        public AmtCallStatus ExtendProvisioningPeriod(uint duration)
        {
            AmtCallStatus r = (AmtCallStatus)service.ExtendProvisioningPeriod(duration);
            return r;
        }

        /// <summary>
        /// Supported on AMT 2.2 to 2.4 and on any revision 3 or later. For example, 2.2 and 3.0
        /// give true, while 2.0 and 2.5 give false.
        /// </summary>
        public bool ZeroTouchSupport()
        {
            if ((system.AmtRev == 2 && (system.AmtRevMin >= 2 && system.AmtRevMin <= 4)) || (system.AmtRev >= 3)) return true;
            return false;
        }

        /// <summary>
        /// Pairs a hash entry with the handle the device uses to delete or enable it.
        /// </summary>
        public class CertHashEntry
        {
            public uint Handle;
            public CertHashEntryType Entry;

            public CertHashEntry(uint handle, CertHashEntryType entry)
            {
                this.Handle = handle;
                this.Entry = entry;
            }
        }

        private CertHashEntry[] GetCertificateHashEntriesCache = null;
        /// <summary>
        /// SOAP only. Null where zero touch is unsupported. Otherwise it enumerates handles,
        /// fetches each entry, and caches the list.
        /// </summary>
        public CertHashEntry[] GetCertificateHashEntries()
        {
            if (!ZeroTouchSupport()) return null;

            if (GetCertificateHashEntriesCache != null) return GetCertificateHashEntriesCache;
            uint[] handles;
            AmtCallStatus ret = (AmtCallStatus)service.EnumerateCertificateHashEntries(out handles);

            ArrayList certList = new ArrayList();
            foreach (uint handle in handles)
            {
                CertHashEntryType entry;
                ret = (AmtCallStatus)service.GetCertificateHashEntry(handle, out entry);
                certList.Add(new CertHashEntry(handle, entry));
            }
            GetCertificateHashEntriesCache = (CertHashEntry[])certList.ToArray(typeof(CertHashEntry));
            return GetCertificateHashEntriesCache;
        }

        /// <summary>
        /// Refused locally without zero touch support. The cache is reset before the call, so a
        /// failed add still forces a fresh listing.
        /// </summary>
        public AmtCallStatus AddCertificateHashEntry(CertHashEntryType entry)
        {
            if (!ZeroTouchSupport()) return AmtCallStatus.CALL_SKIPPED;
            GetCertificateHashEntriesCache = null;
            uint handle;
            return (AmtCallStatus)service.AddCertificateHashEntry(entry, out handle);
        }

        /// <summary>
        /// Addresses the entry by its stored handle. The cache is reset before the call.
        /// </summary>
        public AmtCallStatus DeleteCertificateHashEntry(CertHashEntry entry) 
        {
            if (!ZeroTouchSupport()) return AmtCallStatus.CALL_SKIPPED;
            GetCertificateHashEntriesCache = null;
            return (AmtCallStatus)service.DeleteCertificateHashEntry(entry.Handle);
        }

        /// <summary>
        /// Same as delete: it uses the handle and resets the cache before sending.
        /// </summary>
        public AmtCallStatus EnableCertificateHashEntry(CertHashEntry entry, bool enabled)
        {
            if (!ZeroTouchSupport()) return AmtCallStatus.CALL_SKIPPED;
            GetCertificateHashEntriesCache = null;
            return (AmtCallStatus)service.EnableCertificateHashEntry(entry.Handle, enabled);
        }

        private string GetProvisioningServerOTPCache = null;
        /// <summary>
        /// The one-time password comes back as bytes and is decoded as UTF-8. A failed call returns
        /// null and caches nothing.
        /// </summary>
        public string GetProvisioningServerOTP()
        {
            if (!ZeroTouchSupport()) return null;
            if (GetProvisioningServerOTPCache != null) return GetProvisioningServerOTPCache;

            byte[] pass;
            AmtCallStatus call = (AmtCallStatus)service.GetProvisioningServerOTP(out pass);
            if (call != AmtCallStatus.SUCCESS) return null;
            GetProvisioningServerOTPCache = System.Text.Encoding.UTF8.GetString(pass);
            return GetProvisioningServerOTPCache;
        }

        /// <summary>
        /// Encodes the password as UTF-8 bytes. The cache is reset before sending.
        /// </summary>
        public AmtCallStatus SetProvisioningServerOTP(string password)
        {
            if (!ZeroTouchSupport()) return AmtCallStatus.CALL_SKIPPED;
            GetProvisioningServerOTPCache = null;
            byte[] passbytes = System.Text.Encoding.UTF8.GetBytes(password);
            AmtCallStatus call = (AmtCallStatus)service.SetProvisioningServerOTP(passbytes);
            return call;
        }

        /// <summary>
        /// Refused locally unless system.IsMobile is set. Otherwise it is one call over WS-Man or
        /// SOAP.
        /// </summary>
        public AmtCallStatus EnableVpnRouting(bool enable)
        {
            if (!system.IsMobile) return AmtCallStatus.NOT_PERMITTED;
            if (system.WsMan != null)
            {
                AMT_EnvironmentDetectionSettingDataType.EnableVpnRouting_INPUT input = new AMT_EnvironmentDetectionSettingDataType.EnableVpnRouting_INPUT();
                input.Enable = enable;
                AMT_EnvironmentDetectionSettingDataType.EnableVpnRouting_OUTPUT output = (AMT_EnvironmentDetectionSettingDataType.EnableVpnRouting_OUTPUT)system.WsMan.Invoke(input);
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                AmtCallStatus r = (AmtCallStatus)service.EnableVpnRouting(enable);
                return r;
            }
        }

        /// <summary>
        /// Value and "has been read" flag, so a null reading can also be cached.
        /// </summary>
        private EnvironmentDetectionType GetEnvironmentDetectionCache = null;
        private bool GetEnvironmentDetectionCacheSet = false;
        public AmtCallStatus GetEnvironmentDetection(out EnvironmentDetectionType EnvironmentDetection)
        {
            // Requires revision 2.5 or later and no limited features. For example, AMT 2.1 gets
            // NOT_PERMITTED with a null result.
            if ((system.AmtRev < 2) || ((system.AmtRev == 2) && (system.AmtRevMin < 5)) || (system.LimitedFeatures)) { EnvironmentDetection = null; return AmtCallStatus.NOT_PERMITTED; } // Only support on AMT 2.+
            if (GetEnvironmentDetectionCacheSet == true) { EnvironmentDetection = GetEnvironmentDetectionCache; return AmtCallStatus.SUCCESS; }
            if (system.WsMan != null)
            {
                AMT_EnvironmentDetectionSettingDataType settings = (AMT_EnvironmentDetectionSettingDataType)system.WsMan.Get(typeof(AMT_EnvironmentDetectionSettingDataType));
                // A missing settings instance yields an empty object with no local domains and
                // SUCCESS.
                if (settings == null)
                {
                    EnvironmentDetection = new EnvironmentDetectionType();
                    EnvironmentDetection.ExternalCircuitBreakerPolicySpecified = false;
                    EnvironmentDetection.ExternalCircuitBreakerPolicy = 0;
                    EnvironmentDetection.LocalDomains = null;
                    return AmtCallStatus.SUCCESS;
                }
                else
                {
                    EnvironmentDetection = new EnvironmentDetectionType();
                    EnvironmentDetection.ExternalCircuitBreakerPolicySpecified = false;
                    // Only the detection strings are carried over, as LocalDomains, and the
                    // circuit breaker policy is marked unspecified.
                    EnvironmentDetection.LocalDomains = settings.DetectionStrings;
                    return AmtCallStatus.SUCCESS;
                }
            }
            else
            {
                AmtCallStatus r = (AmtCallStatus)service.GetEnvironmentDetection(out EnvironmentDetection);
                // Only a successful SOAP reading is cached.
                if (r == AmtCallStatus.SUCCESS) { GetEnvironmentDetectionCache = EnvironmentDetection; GetEnvironmentDetectionCacheSet = true; }
                return r;
            }
        }

        /// <summary>
        /// Always calls SOAP. The cache is dropped only when the set succeeds.
        /// </summary>
        public AmtCallStatus SetEnvironmentDetection(EnvironmentDetectionType EnvironmentDetection)
        {
            if ((system.AmtRev < 2) || ((system.AmtRev == 2) && (system.AmtRevMin < 5))) return AmtCallStatus.NOT_PERMITTED; // Only support on AMT 2.+
            AmtCallStatus r = (AmtCallStatus)service.SetEnvironmentDetection(EnvironmentDetection);
            if (r == AmtCallStatus.SUCCESS) { GetEnvironmentDetectionCacheSet = false; GetEnvironmentDetectionCache = null; }
            return r;
        }

        private AmtStoredCert[] CertStoreGetCertificatesCache = null;
        /// <summary>
        /// Returns the cached list when present. Otherwise it needs revision 2.5 or later and lists
        /// the certificates that are not trusted roots, caching the result.
        /// </summary>
        public AmtCallStatus CertStoreGetCertificates(out AmtStoredCert[] certificates)
        {
            if (CertStoreGetCertificatesCache != null) { certificates = CertStoreGetCertificatesCache; return AmtCallStatus.SUCCESS; }
            certificates = null;
            if ((system.AmtRev < 2) || ((system.AmtRev == 2) && (system.AmtRevMin < 5))) return AmtCallStatus.NOT_PERMITTED; // Only support on AMT 2.+

            if (system.WsMan != null)
            {
                AMT_PublicKeyCertificateType[] results = (AMT_PublicKeyCertificateType[])system.WsMan.Enumerate(typeof(AMT_PublicKeyCertificateType));
                ArrayList walist = new ArrayList();
                foreach (AMT_PublicKeyCertificateType cert in results)
                {
                    // WS-Man returns roots and other certificates together. This keeps the
                    // non-root ones, and CertStoreGetTrustedCertificates keeps the rest.
                    if (cert.TrustedRootCertficate == false)
                    {
                        // The numeric handle is parsed from the end of InstanceID, and the
                        // endpoint reference is kept so the certificate can later be deleted by
                        // reference.
                        AmtStoredCert mcert = new AmtStoredCert(GetHandleFromString(cert.InstanceID), new X509Certificate2(cert.X509Certificate));
                        mcert.Endpoint = system.WsMan.GetEndPoint(cert);
                        walist.Add(mcert);
                    }
                }
                certificates = (AmtStoredCert[])walist.ToArray(typeof(AmtStoredCert));
                CertStoreGetCertificatesCache = certificates;
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                uint[] keys;
                // Null filters list every certificate. A failed read of any single certificate
                // returns its status and caches nothing.
                AmtCallStatus r = (AmtCallStatus)service.CertStoreEnumerateCertificates(null, null, null, out keys);
                if (r != AmtCallStatus.SUCCESS) return r;

                ArrayList mycerts = new ArrayList();
                foreach (uint key in keys)
                {
                    CertificateType cert;
                    r = (AmtCallStatus)service.CertStoreGetCertificate(key, out cert);
                    if (r != AmtCallStatus.SUCCESS) return r;
                    mycerts.Add(new AmtStoredCert(key, new X509Certificate2(cert.X509cert)));
                }
                certificates = (AmtStoredCert[])mycerts.ToArray(typeof(AmtStoredCert));
                CertStoreGetCertificatesCache = certificates;
                return AmtCallStatus.SUCCESS;
            }
        }
        /// <summary>
        /// Store entry. Handle is always set, while Endpoint is set only for certificates listed
        /// over WS-Man. ToString gives the long certificate description.
        /// </summary>
        public class AmtStoredCert
        {
            public uint Handle;
            public X509Certificate2 Certificate;
            public EndpointReferenceType Endpoint;
            public AmtStoredCert(uint handle, X509Certificate2 certificate) { Handle = handle; Certificate = certificate; }
            public override string ToString() { return CertificateOperations.GetCertificateLongString(Certificate); }
        }
        /// <summary>
        /// Over WS-Man it deletes by the stored endpoint and, on success, clears both the client's
        /// certificate cache and this list cache.
        /// </summary>
        public AmtCallStatus CertStoreRemoveCertificate(AmtStoredCert cert)
        {
            if (system.WsMan != null) { if (system.WsMan.DeleteByRef(cert.Endpoint) == true) { system.WsMan.ClearCache(typeof(AMT_PublicKeyCertificateType)); CertStoreGetCertificatesCache = null; return AmtCallStatus.SUCCESS; } return AmtCallStatus.FAILED_WEB_CALL; }

            uint[] keys = null;
            // Over SOAP it enumerates the keys linked to the certificate's handle and removes
            // them, runs that pass twice, and then removes the certificate itself. Only the
            // certificate removal decides the returned status.
            AmtCallStatus r = (AmtCallStatus)service.CertStoreEnumerateKeys(cert.Handle, true, out keys);
            if (((int)r == 0) && (keys != null))
            {
                foreach (uint key in keys) service.CertStoreRemoveKey(key);
            }
            r = (AmtCallStatus)service.CertStoreEnumerateKeys(cert.Handle, true, out keys);
            if (((int)r == 0) && (keys != null))
            {
                foreach (uint key in keys) service.CertStoreRemoveKey(key);
            }
            r = (AmtCallStatus)service.CertStoreRemoveCertificate(cert.Handle);
            if (r == AmtCallStatus.SUCCESS) CertStoreGetCertificatesCache = null;
            return r;
        }
        /// <summary>
        /// SOAP-only variant by raw handle. It does one key-removal pass before removing the
        /// certificate, and clears the list cache on success.
        /// </summary>
        public AmtCallStatus CertStoreRemoveCertificate(uint handle)
        {
            uint[] keys = null;
            AmtCallStatus r = (AmtCallStatus)service.CertStoreEnumerateKeys(handle, true, out keys);
            if (((int)r == 0) && (keys != null))
            {
                foreach (uint key in keys) service.CertStoreRemoveKey(key);
            }
            r = (AmtCallStatus)service.CertStoreRemoveCertificate(handle);
            if (r == AmtCallStatus.SUCCESS) CertStoreGetCertificatesCache = null;
            return r;
        }

        /// <summary>
        /// Over WS-Man it reports no bound handle with SUCCESS, without a device call. Over SOAP it
        /// returns the device's handle.
        /// </summary>
        public AmtCallStatus GetTLSCredentials(out uint handle, out bool handleSpecified)
        {
            if (system.WsMan != null) {
                handle = 0;
                handleSpecified = false;
                return AmtCallStatus.SUCCESS;
            } else {
                AmtCallStatus r = (AmtCallStatus)service.GetTLSCredentials(out handle, out handleSpecified);
                return r;
            }
        }

        /// <summary>
        /// Unbinds the TLS credentials first, then removes the certificate that was bound. If
        /// unbinding fails, the certificate stays. With no bound handle it returns the status of
        /// the first call.
        /// </summary>
        public AmtCallStatus CertStoreRemoveTlsCertificate()
        {
            uint handle;
            bool handleSpecified;
            AmtCallStatus r = (AmtCallStatus)service.GetTLSCredentials(out handle, out handleSpecified);
            if (r != AmtCallStatus.SUCCESS) return r;
            if (handleSpecified == true)
            {
                r = (AmtCallStatus)service.SetTLSCredentials(0, false);
                if (r != AmtCallStatus.SUCCESS) return r;
                r = (AmtCallStatus)service.CertStoreRemoveCertificate(handle);
                if (r == AmtCallStatus.SUCCESS) CertStoreGetCertificatesCache = null;
            }
            return r;
        }

        /// <summary>
        /// WS-Man deletes the endpoint of each enumerated key-management instance and reports
        /// SUCCESS. SOAP enumerates keys with handle 0 and removes each one, returning the
        /// enumeration status.
        /// </summary>
        public AmtCallStatus CertStoreRemoveAllKeys()
        {
            if (system.WsMan != null) {
                AMT_PublicKeyManagementServiceType[] results = (AMT_PublicKeyManagementServiceType[])system.WsMan.Enumerate(typeof(AMT_PublicKeyManagementServiceType));
                foreach (AMT_PublicKeyManagementServiceType keyman in results) system.WsMan.Delete(system.WsMan.GetEndPoint(keyman));
                return AmtCallStatus.SUCCESS;
            } else {
                uint[] keys;
                AmtCallStatus r = (AmtCallStatus)service.CertStoreEnumerateKeys(0, false, out keys);
                if (((int)r == 0) && (keys != null))
                {
                    foreach (uint key in keys) service.CertStoreRemoveKey(key);
                }
            return r;
            }
        }

        /// <summary>
        /// Adds the private key first and the certificate second, stopping at the first failure. A
        /// key added before a failed certificate add stays in the store. The WS-Man branch leaves
        /// handle at 0.
        /// </summary>
        public AmtCallStatus CertStoreAddCertificate(X509Certificate2 cert, byte[] rsaPrivateKey, out uint handle)
        {
            handle = 0;
            if (system.WsMan != null) {
                AMT_PublicKeyManagementServiceType.AddKey_INPUT input1 = new AMT_PublicKeyManagementServiceType.AddKey_INPUT();
                input1.KeyBlob = rsaPrivateKey;
                AMT_PublicKeyManagementServiceType.AddKey_OUTPUT output1 = (AMT_PublicKeyManagementServiceType.AddKey_OUTPUT)system.WsMan.Invoke(input1);
                if (output1.ReturnValue != 0) return (AmtCallStatus)output1.ReturnValue;
                AMT_PublicKeyManagementServiceType.AddCertificate_INPUT input2 = new AMT_PublicKeyManagementServiceType.AddCertificate_INPUT();
                input2.CertificateBlob = cert.GetRawCertData();
                AMT_PublicKeyManagementServiceType.AddCertificate_OUTPUT output2 = (AMT_PublicKeyManagementServiceType.AddCertificate_OUTPUT)system.WsMan.Invoke(input2);
                if (output2.ReturnValue != 0) return (AmtCallStatus)output2.ReturnValue;
                // After a WS-Man add, the local list and the client's cached certificate and
                // key-pair types are all cleared, so the next listing shows the new entry.
                CertStoreGetCertificatesCache = null;
                system.WsMan.ClearCache(typeof(AMT_PublicKeyCertificateType));
                system.WsMan.ClearCache(typeof(AMT_PublicPrivateKeyPairType));
                return AmtCallStatus.SUCCESS;
            } else {
                uint keyHandle;
                KeyPairType keyPair = new KeyPairType();
                keyPair.Item = new RSAKeyPairType();
                keyPair.Item.DERKey = rsaPrivateKey;
                AmtCallStatus r1 = (AmtCallStatus)service.CertStoreAddKey(keyPair, out keyHandle);
                if (r1 != AmtCallStatus.SUCCESS) return r1;
                CertificateType certificate = new CertificateType();
                certificate.X509cert = cert.GetRawCertData();
                AmtCallStatus r2 = (AmtCallStatus)service.CertStoreAddCertificate(certificate, out handle);
                if (r2 != AmtCallStatus.SUCCESS) return r2;
                CertStoreGetCertificatesCache = null;
                return r2;
            }
        }

        /// <summary>
        /// Straight SOAP pass-through. It clears no cache, so a cached TLS certificate stays until
        /// reset elsewhere.
        /// </summary>
        public AmtCallStatus SetTlsCredentials(uint handle, bool handleSpecified)
        {
            AmtCallStatus r = (AmtCallStatus)service.SetTLSCredentials(handle, handleSpecified);
            return r;
        }

        private AmtStoredCert[] CertStoreGetTrustedCertificatesCache = null;
        /// <summary>
        /// Same pattern as CertStoreGetCertificates, but it keeps only trusted roots and needs core
        /// version 2.5 or later.
        /// </summary>
        public AmtCallStatus CertStoreGetTrustedCertificates(out AmtStoredCert[] certificates)
        {
            if (CertStoreGetTrustedCertificatesCache != null) { certificates = CertStoreGetTrustedCertificatesCache; return AmtCallStatus.SUCCESS; }
            certificates = null;
            if (system.CoreVersion < 2.5) return AmtCallStatus.NOT_PERMITTED;

            if (system.WsMan != null)
            {
                AMT_PublicKeyCertificateType[] results = (AMT_PublicKeyCertificateType[])system.WsMan.Enumerate(typeof(AMT_PublicKeyCertificateType));
                ArrayList walist = new ArrayList();
                foreach (AMT_PublicKeyCertificateType cert in results)
                {
                    if (cert.TrustedRootCertficate == true)
                    {
                        AmtStoredCert mcert = new AmtStoredCert(GetHandleFromString(cert.InstanceID), new X509Certificate2(cert.X509Certificate));
                        mcert.Endpoint = system.WsMan.GetEndPoint(cert);
                        walist.Add(mcert);
                    }
                }
                certificates = (AmtStoredCert[])walist.ToArray(typeof(AmtStoredCert));
                CertStoreGetTrustedCertificatesCache = certificates;
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                uint[] keys;
                AmtCallStatus r = (AmtCallStatus)service.EnumerateTrustedRootCertificates(out keys);
                if (r != AmtCallStatus.SUCCESS) return r;

                ArrayList mycerts = new ArrayList();
                foreach (uint key in keys)
                {
                    CertificateType cert;
                    r = (AmtCallStatus)service.GetTrustedRootCertificate(key, out cert);
                    if (r != AmtCallStatus.SUCCESS) return r;
                    mycerts.Add(new AmtStoredCert(key, new X509Certificate2(cert.X509cert)));
                }
                certificates = (AmtStoredCert[])mycerts.ToArray(typeof(AmtStoredCert));
                CertStoreGetTrustedCertificatesCache = certificates;
                return AmtCallStatus.SUCCESS;
            }
        }

        /// <summary>
        /// WS-Man deletes by endpoint and clears both caches. SOAP deletes by handle and clears the
        /// local cache only on success.
        /// </summary>
        public AmtCallStatus CertStoreRemoveTrustedCertificate(AmtStoredCert cert)
        {
            if (system.WsMan != null)
            {
                bool r2 = system.WsMan.DeleteByRef(cert.Endpoint);
                system.WsMan.ClearCache(typeof(AMT_PublicKeyCertificateType));
                CertStoreGetTrustedCertificatesCache = null;
                return AmtCallStatus.SUCCESS;
            }
            else
            {
                AmtCallStatus r = (AmtCallStatus)service.DeleteTrustedRootCertificate(cert.Handle);
                if (r == AmtCallStatus.SUCCESS) CertStoreGetTrustedCertificatesCache = null;
                return r;
            }
        }

        /// <summary>
        /// WS-Man always clears the client's certificate cache but resets the local list only when
        /// the return value is 0. SOAP resets it on success.
        /// </summary>
        public AmtCallStatus CertStoreAddTrustedRootCertificate(X509Certificate2 cert)
        {
            if (system.WsMan != null)
            {
                AMT_PublicKeyManagementServiceType.AddTrustedRootCertificate_INPUT input = new AMT_PublicKeyManagementServiceType.AddTrustedRootCertificate_INPUT();
                input.CertificateBlob = cert.GetRawCertData();
                AMT_PublicKeyManagementServiceType.AddTrustedRootCertificate_OUTPUT output = (AMT_PublicKeyManagementServiceType.AddTrustedRootCertificate_OUTPUT)system.WsMan.Invoke(input);
                system.WsMan.ClearCache(typeof(AMT_PublicKeyCertificateType));
                if (output.ReturnValue == 0) CertStoreGetTrustedCertificatesCache = null;
                return (AmtCallStatus)output.ReturnValue;
            }
            else
            {
                CertificateType certificate = new CertificateType();
                certificate.X509cert = cert.GetRawCertData();
                uint handle;
                AmtCallStatus r = (AmtCallStatus)service.AddTrustedRootCertificate(certificate, out handle);
                if (r == AmtCallStatus.SUCCESS) CertStoreGetTrustedCertificatesCache = null;
                return r;
            }
        }

        /// <summary>
        /// Keeps only the text after the last colon and then after the last space, and parses it.
        /// For example, "A:B:7 12" becomes "7 12" and then "12", giving 12. uint.Parse throws if
        /// that last token is not a number.
        /// </summary>
        private static uint GetHandleFromString(string str)
        {
            // Convert a ID string that looks like "...:XX XX XX XX" into the actual handle.
            int i = str.IndexOf(':');
            while (i >= 0) { str = str.Substring(i + 1); i = str.IndexOf(':'); }
            i = str.IndexOf(' ');
            while (i >= 0) { str = str.Substring(i + 1); i = str.IndexOf(' '); }
            return uint.Parse(str);
        }

        /// <summary>
        /// Reads the ACL list (cached or fresh) and returns each entry whose realms include
        /// Realm20. The break keeps an account from appearing twice. A failed read returns its
        /// status with null.
        /// </summary>
        public AmtCallStatus GetAuditors(out AmtUserAcl[] accounts)
        {
            accounts = null;

            ArrayList ares = new ArrayList();

            AmtUserAcl[] aclues;
            AmtCallStatus n = GetUserAclEntries(out aclues);
            if (n != AmtCallStatus.SUCCESS) { accounts = null; return n; }
            if (aclues != null)
            {
                foreach (AmtUserAcl acl in aclues)
                {
                    foreach (AmtUserAclRealm realm in acl.Realms) // See if the realm 20 shows up
                    {
                        if (realm == AmtUserAclRealm.Realm20) { ares.Add(acl); break; }
                    }
                }
                accounts = (AmtUserAcl[])ares.ToArray(typeof(AmtUserAcl));
            }
            return AmtCallStatus.SUCCESS;
        }

        private CrlType[] GetCrlCache = null;
        /// <summary>
        /// Refused below revision 2. Over WS-Man it returns an empty array with SUCCESS. Over SOAP
        /// it stores a successful reading in GetCrlCache.
        /// </summary>
        public AmtCallStatus GetCRL(out CrlType[] crl)
        {
            crl = null;
            if (system.AmtRev < 2) return AmtCallStatus.NOT_PERMITTED; // CRL started with AMT 2.0

            if (system.WsMan != null) {
                crl = new CrlType[0];
                return AmtCallStatus.SUCCESS;
            } else {
                AmtCallStatus r = (AmtCallStatus)service.GetCRL(out crl);
                if (r == AmtCallStatus.SUCCESS) { GetCrlCache = crl; }
                return r;
            }
        }

        /// <summary>
        /// Always calls SOAP. The CRL cache is reset only when the set succeeds.
        /// </summary>
        public AmtCallStatus SetCRL(CrlType[] crl)
        {
            if (system.AmtRev < 2) return AmtCallStatus.NOT_PERMITTED; // CRL started with AMT 2.0
            AmtCallStatus r = (AmtCallStatus)service.SetCRL(crl);
            if (r == AmtCallStatus.SUCCESS) { GetCrlCache = null; }
            return r;
        }
    }
}
