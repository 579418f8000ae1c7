/*
 * Wraps the device's SOAP services (general info, audit log, network, wireless, redirection, time,
 * access control, agent watchdog, circuit breaker) and the switchbox relay in small classes that
 * an AmtSystem holds. The wrappers cast each service's numeric return to AmtCallStatus. Several
 * keep results in fields that later calls return until ClearCache, or a call that changes the
 * device, resets them, and FetchCache fills those fields ahead of time. Audit log reading and
 * policy copying go back through the owning AmtSystem's AuditLog and CircuitBreaker members.
 * AmtSwitchBox signs in on a worker thread and turns each computer its relay lists into an
 * AmtSystem.
 */
using System;
using System.Collections;
using System.Net;
using common.amt.Network;
using common.amt.Wireless;
using common.amt.CircuitBreaker;

namespace ManageabilityStack
{
    /// <summary>
    /// General information of a device (core version, audit log status). The version is fetched
    /// once and cached until ClearCache.
    /// </summary>
    public class AmtGeneralInfo
    {
        /// <summary>
        /// Filled from the three out values of GetAuditLogStatus.
        /// </summary>
        public class AmtAuditLogStatus
        {
            public uint TotalCount;
            public uint RecordCount;
            public uint PercentageFree;
        }

        /// <summary>
        /// The numeric values are the InitiatorType codes that ReadAuditLog casts into this enum.
        /// </summary>
        public enum AmtAuditlogInitiator { HttpDigest = 0, Kerberos = 1, Local = 2, Wsman = 3 }

        public class AmtAuditLogRecord
        {
            public DateTime TimeStamp;
            public string Address;
            public ushort AuditAppID;
            public ushort EventID;
            public AmtAuditlogInitiator Initiator;
            public string HttpDigestUsername;
            public string KerberosDomain;
            public string KerberosUserInDomain;
            public byte[] ExtendedData;
        }

        /// <summary>
        /// Null means not read yet; ClearAuditLogCache, and a successful AmtAuditLog.ClearAuditLog,
        /// set it back to null.
        /// </summary>
        private AmtAuditLogRecord[] AuditLogCache = null;

        private AmtSystem system;
        private GeneralInfoService service;
        private string CoreVersionCache = null;

        public AmtGeneralInfo(AmtSystem system, GeneralInfoService service)
        {
            this.system = system;
            this.service = service;
        }

        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { CoreVersionCache = null; }
        public void FetchCache() { GetCoreVersion(); }

        /// <summary>
        /// The device's core version, e.g. "6.2.30". A failed call throws the WebException, which
        /// AmtSystem uses to tell a local or WS-Man-only device.
        /// </summary>
        public string GetCoreVersion()
        {
            if (CoreVersionCache != null) return CoreVersionCache;
            string version;
            AmtCallStatus status = (AmtCallStatus)service.GetCoreVersion(out version);
            // A non-success status returns null without caching, so the next call asks the device
            // again.
            if (status != AmtCallStatus.SUCCESS) return null;
            CoreVersionCache = version;
            return version;
        }

        /// <summary>
        /// Reads the audit log status through the system's audit log service; fails when the
        /// account may not read the audit log (AmtSystem then drops the audit log).
        /// </summary>
        public AmtCallStatus GetAuditLogStatus(out AmtAuditLogStatus status)
        {
            status = null;
            // CALL_SKIPPED means the system holds no audit log wrapper.
            if (system.AuditLog == null) return AmtCallStatus.CALL_SKIPPED;
            AmtAuditLogStatus s = new AmtAuditLogStatus();
            // The out arguments write straight into s, but status is handed out only on success,
            // so callers see null on failure.
            AmtCallStatus r = (AmtCallStatus)system.AuditLog.Service.GetAuditLogStatus(out s.TotalCount, out s.RecordCount, out s.PercentageFree);
            if (r == AmtCallStatus.SUCCESS) status = s;
            return r;
        }

        public bool IsAuditLogCached() { return AuditLogCache != null; }
        public void ClearAuditLogCache() { AuditLogCache = null; }

        /// <summary>
        /// The audit log records, newest last, read in pages from the system's audit log service
        /// and kept until ClearAuditLogCache.
        /// </summary>
        public AmtCallStatus ReadAuditLog(out AmtAuditLogRecord[] records)
        {
            records = AuditLogCache;
            // A cached array is returned without any device call.
            if (records != null) return AmtCallStatus.SUCCESS;
            if (system.AuditLog == null) return AmtCallStatus.CALL_SKIPPED;
            ArrayList list = new ArrayList();
            // index is the 1-based number of the first record to fetch; total and count are
            // refreshed by every page.
            uint index = 1, total, count;
            do
            {
                AuditLogRecordType[] page;
                AmtCallStatus r = (AmtCallStatus)system.AuditLog.Service.ReadRecords(index, out total, out count, out page);
                // A failed page returns at once, discarding the records gathered so far and
                // leaving the cache empty.
                if (r != AmtCallStatus.SUCCESS) return r;
                // An empty page also ends the loop, even when total says more records remain.
                if (page == null || count == 0) break;
                foreach (AuditLogRecordType p in page)
                {
                    AmtAuditLogRecord rec = new AmtAuditLogRecord();
                    // Unlike AmtEvent, audit timestamps are stored already converted to local
                    // time.
                    rec.TimeStamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(p.TimeStamp).ToLocalTime();
                    rec.Address = p.Address;
                    rec.AuditAppID = p.AuditAppID;
                    rec.EventID = p.EventID;
                    rec.Initiator = (AmtAuditlogInitiator)p.InitiatorType;
                    // Kerberos records carry domain and user; every other initiator type fills
                    // only the user name.
                    if (rec.Initiator == AmtAuditlogInitiator.Kerberos) { rec.KerberosDomain = p.KerberosDomain; rec.KerberosUserInDomain = p.KerberosUser; }
                    else rec.HttpDigestUsername = p.Username;
                    rec.ExtendedData = p.ExtendedData;
                    list.Add(rec);
                }
                // Example: total 25 with pages of 10, 10 and 5 moves index to 11, 21 and 26, and
                // 26 > 25 ends the loop.
                index += count;
            } while (index <= total);
            // Only a complete read is cached.
            AuditLogCache = (AmtAuditLogRecord[])list.ToArray(typeof(AmtAuditLogRecord));
            records = AuditLogCache;
            return AmtCallStatus.SUCCESS;
        }
    }

    public class AmtAuditLog
    {
        private AmtSystem system;
        /// <summary>
        /// Internal so that AmtGeneralInfo can read status and records through it.
        /// </summary>
        internal AuditLogService Service;

        public AmtAuditLog(AmtSystem system, AuditLogService service)
        {
            this.system = system;
            this.Service = service;
        }
        public void Dispose() { if (Service != null) Service.Dispose(); Service = null; }
        public void ClearCache() { }

        /// <summary>
        /// Locks the audit log for the given number of seconds; handle identifies the lock for
        /// UnLockAuditLog.
        /// </summary>
        public AmtCallStatus LockAuditLog(int seconds, out uint handle)
        {
            // Locking and unlocking both use SetAuditLock and differ only in the arguments passed;
            // the handle returned here is the one UnLockAuditLog needs.
            return (AmtCallStatus)Service.SetAuditLock((uint)seconds, 1, 0, out handle);
        }

        public AmtCallStatus UnLockAuditLog(uint handle)
        {
            uint h;
            return (AmtCallStatus)Service.SetAuditLock(0, 0, handle, out h);
        }

        public AmtCallStatus ClearAuditLog()
        {
            AmtCallStatus r = (AmtCallStatus)Service.ClearLog();
            // Drops the general info audit cache so the next ReadAuditLog reads the emptied log
            // from the device.
            if (r == AmtCallStatus.SUCCESS && system.Info != null) system.Info.ClearAuditLogCache();
            return r;
        }
    }

    /// <summary>
    /// Network administration. Wireless is the descriptor of the device's wireless interface
    /// (interface handle 1), or null when the device has none.
    /// </summary>
    public class AmtNetworkAdmin
    {
        private AmtSystem system;
        private NetworkAdministrationService service;
        private InterfaceDescriptorGetType WirelessCache = null;
        /// <summary>
        /// Kept apart from WirelessCache so that a device with no wireless interface, whose cache
        /// stays null, is not asked again.
        /// </summary>
        private bool WirelessFetched = false;

        public AmtNetworkAdmin(AmtSystem system, NetworkAdministrationService service)
        {
            this.system = system;
            this.service = service;
        }
        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { WirelessCache = null; WirelessFetched = false; }
        /// <summary>
        /// Reading the property is enough to fill the cache.
        /// </summary>
        public void FetchCache() { object w = Wireless; }

        public InterfaceDescriptorGetType Wireless
        {
            get
            {
                if (WirelessFetched) return WirelessCache;
                try
                {
                    uint[] handles;
                    if ((AmtCallStatus)service.EnumerateInterfaces(out handles) == AmtCallStatus.SUCCESS && handles != null)
                    {
                        foreach (uint handle in handles)
                        {
                            // Only the interface with handle 1 is looked at; a failed settings
                            // call leaves the cache null.
                            if (handle != 1) continue;
                            InterfaceDescriptorGetType descriptor;
                            if ((AmtCallStatus)service.GetInterfaceSettings(handle, out descriptor) == AmtCallStatus.SUCCESS) WirelessCache = descriptor;
                        }
                    }
                }
                catch (WebException ex) { AmtDebugForm.LogException(this, ex); }
                // Set even after a WebException, so a failed lookup is not retried until
                // ClearCache.
                WirelessFetched = true;
                return WirelessCache;
            }
        }
    }

    public class AmtWireless
    {
        private AmtSystem system;
        private WirelessConfigurationService service;

        public AmtWireless(WirelessConfigurationService service, AmtSystem system)
        {
            this.service = service;
            this.system = system;
        }
        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { }
        public void FetchCache() { }

        public AmtCallStatus IsRadioOn(out bool isOn)
        {
            isOn = false;
            WirelessSettingsType settings;
            AmtCallStatus status;
            try { status = (AmtCallStatus)service.GetWirelessSettings(out settings); }
            catch (WebException) { return AmtCallStatus.FAILED_WEB_CALL; }
            // isOn stays false unless the call succeeds and returns settings.
            if (status == AmtCallStatus.SUCCESS && settings != null) isOn = settings.RadioOn;
            return status;
        }
    }

    public class AmtRedirect
    {
        private AmtSystem system;
        private RedirectionService service;
        /// <summary>
        /// StateCached tells whether SolEnabled and IderEnabled hold a device answer.
        /// </summary>
        private bool SolEnabled, IderEnabled, StateCached = false;

        public AmtRedirect(RedirectionService service, AmtSystem system)
        {
            this.service = service;
            this.system = system;
        }
        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { StateCached = false; }
        public void FetchCache() { bool sol, ider; GetSolIderState(out sol, out ider); }

        /// <summary>
        /// Whether the device's redirection listener (port 16994/16995) is enabled.
        /// </summary>
        public bool GetRedirectionListenerState()
        {
            bool enabled;
            // False both when the call fails and when the listener is off.
            return (AmtCallStatus)service.GetRedirectionListenerState(out enabled) == AmtCallStatus.SUCCESS && enabled;
        }

        public AmtCallStatus GetSolIderState(out bool sol, out bool ider)
        {
            if (!StateCached)
            {
                // The out arguments write into the fields directly; on failure StateCached stays
                // false, so the next call asks again.
                AmtCallStatus status = (AmtCallStatus)service.GetSolIderState(out SolEnabled, out IderEnabled);
                if (status != AmtCallStatus.SUCCESS) { sol = ider = false; return status; }
                StateCached = true;
            }
            // Later calls return these values without a device call until ClearCache.
            sol = SolEnabled; ider = IderEnabled;
            return AmtCallStatus.SUCCESS;
        }
    }

    public class AmtNetworkTime
    {
        private AmtSystem system;
        private NetworkTimeService service;

        public AmtNetworkTime(NetworkTimeService service, AmtSystem system)
        {
            this.service = service;
            this.system = system;
        }
        public void ClearCache() { }

        /// <summary>
        /// The device clock, in seconds since 1970 (UTC).
        /// </summary>
        public AmtCallStatus GetTime(out DateTime time)
        {
            uint seconds;
            AmtCallStatus status = (AmtCallStatus)service.GetLowAccuracyTimeSynch(out seconds);
            // time is computed whatever the status, so callers must check status before using it.
            time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
            return status;
        }
    }

    public class AmtNetworkAccessControl
    {
        private AmtSystem system;
        private EndpointAccessControlService service;

        public AmtNetworkAccessControl(AmtSystem system, EndpointAccessControlService service)
        {
            this.system = system;
            this.service = service;
        }
        public void ClearCache() { }

        public AmtCallStatus GetPosture(out byte[] signedPosture)
        {
            return (AmtCallStatus)service.GetPosture(out signedPosture);
        }
    }

    /// <summary>
    /// An agent whose presence the device watches (remote administration view).
    /// </summary>
    [Serializable]
    public class AmtWatchdogAgent
    {
        public byte[] AgentID;
        public string AgentDescription;
        public ushort TimeoutInterval;
        public ushort RecoveryInterval;

        /// <summary>
        /// Without a description the 16-byte AgentID is shown as a Guid; new Guid throws
        /// ArgumentException when the array is not 16 bytes long.
        /// </summary>
        public override string ToString() { return (AgentDescription != null && AgentDescription.Length > 0) ? AgentDescription : new Guid(AgentID).ToString(); }
    }

    /// <summary>
    /// What the device does when a watched agent changes state: raise an event and/or switch
    /// the circuit breaker policy.
    /// </summary>
    [Serializable]
    public class AmtWatchdogAction
    {
        public byte OldState;
        public byte NewState;
        public bool EventOnTransition;
        public uint ActivePolicyHandle;
    }

    /// <summary>
    /// An agent with its actions, as copied and pasted between devices.
    /// </summary>
    [Serializable]
    public class AmtCompleteWatchdogAgent
    {
        public AmtWatchdogAgent agent;
        /// <summary>
        /// Serializable together with the agent so both can travel as one object.
        /// </summary>
        public AmtWatchdogAction[] actions;
    }

    public class AmtWatchdogRemote
    {
        private AgentWatchdogRemoteService service;
        private AmtWatchdogAgent[] AgentsCache = null;

        public AmtWatchdogRemote(AgentWatchdogRemoteService service)
        {
            this.service = service;
        }
        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { AgentsCache = null; }
        public void FetchCache() { GetAgents(); }

        public AmtWatchdogAgent[] GetAgents()
        {
            if (AgentsCache != null) return AgentsCache;
            AmtWatchdogAgent[] agents;
            // A failed enumeration returns null and caches nothing.
            if ((AmtCallStatus)service.AgentWatchdogEnumerate(out agents) != AmtCallStatus.SUCCESS) return null;
            // A null answer is stored as an empty array, so a device with no agents is cached too.
            AgentsCache = agents ?? new AmtWatchdogAgent[0];
            return AgentsCache;
        }

        public AmtCallStatus Add(AmtWatchdogAgent agent)
        {
            // The cache is dropped before the call, so the next GetAgents reads the device even
            // when the add fails.
            AgentsCache = null;
            return (AmtCallStatus)service.AgentWatchdogAdd(agent);
        }

        public AmtCallStatus Remove(AmtWatchdogAgent agent)
        {
            AgentsCache = null;
            return (AmtCallStatus)service.AgentWatchdogDelete(agent.AgentID);
        }

        public AmtWatchdogAction[] GetActions(AmtWatchdogAgent agent)
        {
            AmtWatchdogAction[] actions;
            // A failure reads the same as an agent with no actions: an empty array.
            if ((AmtCallStatus)service.AgentWatchdogGetActions(agent.AgentID, out actions) != AmtCallStatus.SUCCESS) return new AmtWatchdogAction[0];
            return actions ?? new AmtWatchdogAction[0];
        }

        public AmtCallStatus SetActions(AmtWatchdogAgent agent, AmtWatchdogAction[] actions)
        {
            return (AmtCallStatus)service.AgentWatchdogSetActions(agent.AgentID, actions);
        }
    }

    public class AmtCircuitBreaker
    {
        /// <summary>
        /// A policy with the names of its filters, so that it can be created on another device
        /// whose filters of the same names have other handles.
        /// </summary>
        [Serializable]
        public class TotalCircuitBreakerPolicy
        {
            public CircuitBreakerPolicyType Policy;
            public string[] FilterNames;

            public TotalCircuitBreakerPolicy() { }

            /// <summary>
            /// Looks up each handle of the policy among the filters of system, the source device,
            /// so FilterNames follows the order of the handles.
            /// </summary>
            public TotalCircuitBreakerPolicy(AmtSystem system, CircuitBreakerPolicyType policy)
            {
                Policy = policy;
                ArrayList names = new ArrayList();
                CircuitBreakerFilterInfoType[] filters = system.CircuitBreaker.GetCircuitBreakerFilters();
                if (policy.FilterCreationHandles != null && filters != null)
                    foreach (uint handle in policy.FilterCreationHandles)
                        foreach (CircuitBreakerFilterInfoType f in filters)
                            if (f.FilterCreationHandle == handle) names.Add(f.Filter.FilterName);
                FilterNames = (string[])names.ToArray(typeof(string));
            }

            /// <summary>
            /// The handles, on the given device, of the filters named in FilterNames; names the
            /// device has no filter of are left out.
            /// </summary>
            public uint[] GetFilterhandles(AmtSystem system)
            {
                ArrayList handles = new ArrayList();
                CircuitBreakerFilterInfoType[] filters = system.CircuitBreaker.GetCircuitBreakerFilters();
                if (FilterNames != null && filters != null)
                    foreach (string name in FilterNames)
                        foreach (CircuitBreakerFilterInfoType f in filters)
                            if (f.Filter != null && f.Filter.FilterName == name) { handles.Add(f.FilterCreationHandle); break; }
                return (uint[])handles.ToArray(typeof(uint));
            }
        }

        private CircuitBreakerService service;
        private AmtSystem system;
        /// <summary>
        /// Null means not read; the create and remove calls reset the matching cache before they
        /// reach the device.
        /// </summary>
        private CircuitBreakerFilterInfoType[] FiltersCache = null;
        private CircuitBreakerPolicyInfoType[] PoliciesCache = null;

        public AmtCircuitBreaker(CircuitBreakerService service, AmtSystem system)
        {
            this.service = service;
            this.system = system;
        }
        public void Dispose() { if (service != null) service.Dispose(); service = null; }
        public void ClearCache() { FiltersCache = null; PoliciesCache = null; }
        public void ClearPoliciesCache() { PoliciesCache = null; }
        public void FetchCache() { GetCircuitBreakerFilters(); GetCircuitBreakerPolicies(); }

        /// <summary>
        /// The device's filters; a failed call throws the WebException (AmtSystem then drops the
        /// circuit breaker).
        /// </summary>
        public CircuitBreakerFilterInfoType[] GetCircuitBreakerFilters()
        {
            if (FiltersCache != null) return FiltersCache;
            CircuitBreakerFilterInfoType[] filters;
            // A failure gives null here, while the policy list gives an empty array on failure;
            // neither result is cached.
            if ((AmtCallStatus)service.CbFilterEnumerate(out filters) != AmtCallStatus.SUCCESS) return null;
            FiltersCache = filters ?? new CircuitBreakerFilterInfoType[0];
            return FiltersCache;
        }

        public CircuitBreakerPolicyInfoType[] GetCircuitBreakerPolicies()
        {
            if (PoliciesCache != null) return PoliciesCache;
            CircuitBreakerPolicyInfoType[] policies;
            if ((AmtCallStatus)service.CbPolicyEnumerate(out policies) != AmtCallStatus.SUCCESS) return new CircuitBreakerPolicyInfoType[0];
            PoliciesCache = policies ?? new CircuitBreakerPolicyInfoType[0];
            return PoliciesCache;
        }

        /// <summary>
        /// One entry per network interface (hardware id 0 wired, 1 wireless), and the counts of
        /// matched and active policies.
        /// </summary>
        public CircuitBreakerCapabilitiesType[] GetCircuitBreakerCapabilities(out uint matchedPolicies, out uint activePolicies)
        {
            CircuitBreakerCapabilitiesType[] caps;
            // On failure an empty array comes back, and the two counts hold whatever the call set.
            if ((AmtCallStatus)service.CbQueryCapabilities(out caps, out matchedPolicies, out activePolicies) != AmtCallStatus.SUCCESS) return new CircuitBreakerCapabilitiesType[0];
            return caps ?? new CircuitBreakerCapabilitiesType[0];
        }

        public bool IsPolicyActive(uint policyHandle, uint hardwareId)
        {
            CircuitBreakerHardwarePolicyType[] enabled;
            // A failed call reads as not active.
            if ((AmtCallStatus)service.CbPolicyGetEnabled(out enabled) != AmtCallStatus.SUCCESS || enabled == null) return false;
            foreach (CircuitBreakerHardwarePolicyType p in enabled)
                if (p.PolicyCreationHandle == policyHandle && p.HardwareID == hardwareId) return true;
            return false;
        }

        public AmtCallStatus CircuitBreakerCreateFilter(CircuitBreakerFilterType filter)
        {
            uint handle;
            // Dropped before the call, so the next GetCircuitBreakerFilters rereads even when the
            // create fails.
            FiltersCache = null;
            return (AmtCallStatus)service.CbFilterCreate(filter, out handle);
        }

        public AmtCallStatus CircuitBreakerCreatePolicy(CircuitBreakerPolicyType policy)
        {
            uint handle;
            PoliciesCache = null;
            return (AmtCallStatus)service.CbPolicyCreate(policy, out handle);
        }

        public AmtCallStatus CircuitBreakerRemoveFilter(uint handle)
        {
            FiltersCache = null;
            return (AmtCallStatus)service.CbFilterRemove(handle);
        }

        public AmtCallStatus CircuitBreakerRemovePolicy(uint handle)
        {
            PoliciesCache = null;
            return (AmtCallStatus)service.CbPolicyRemove(handle);
        }

        public AmtCallStatus CircuitBreakerEnablePolicies(CircuitBreakerHardwarePolicyType[] policies)
        {
            // Enabling and disabling leave both caches as they are.
            return (AmtCallStatus)service.CbPolicyEnable(policies);
        }

        public AmtCallStatus CircuitBreakerDisablePolicy()
        {
            return (AmtCallStatus)service.CbPolicyDisable();
        }
    }

    /// <summary>
    /// The security profile of a device: which interfaces are on and whether TLS is used.
    /// </summary>
    public class AmtSecuritySettings
    {
        public bool SerialOverLan;
        public bool IdeRedirection;

        public AmtSecuritySettings(AmtSecurityAdmin admin, AmtRedirect redirect)
        {
            // With no redirect wrapper both flags stay false; a failed read also leaves them
            // false.
            if (redirect != null && redirect.GetSolIderState(out SerialOverLan, out IdeRedirection) != AmtCallStatus.SUCCESS)
            {
                SerialOverLan = false; IdeRedirection = false;
            }
        }
    }

    /// <summary>
    /// A relay ("switchbox") through which devices are reached: its address and port, the
    /// redirection port it forwards, and the computers it relays, each known by a key (the
    /// computer's sessions log in as "user:key" through the relay). The list is kept on the
    /// switchbox and read through its SwitchboxService.
    /// </summary>
    public class AmtSwitchBox
    {
        public enum RemoteManagementTriggerReason { Direct, UserInitiated, Alert, Periodic }
        public enum AmtSwitchBoxObjState { Disconnected, Connecting, Connected, READY }
        [Flags]
        public enum AmtConnectWarnings { None = 0, NoComputers = 0x0001 }

        public delegate void ObjectStateHandler(AmtSwitchBox switchbox);
        /// <summary>
        /// Raised from the Connect worker thread as well as from the calling thread.
        /// </summary>
        public event ObjectStateHandler OnStateChanged;

        public string HostName;
        public int Port;
        public string Username;
        public string Password;
        public bool UseTls;
        public bool RememberPassword;
        public int RedirectionPort;
        /// <summary>
        /// Written by ChangeState, and by Connect's worker thread through it.
        /// </summary>
        public AmtSwitchBoxObjState state = AmtSwitchBoxObjState.Disconnected;
        public AmtConnectWarnings Warnings = AmtConnectWarnings.None;
        public string Version;
        /// <summary>
        /// The relayed computers (AmtSystem), as of the last UpdateComputerList.
        /// </summary>
        public ArrayList Computers = new ArrayList();

        /// <summary>
        /// Null until a Connect succeeds and after Disconnect; the other calls return CALL_SKIPPED
        /// or false while it is null.
        /// </summary>
        private SwitchboxService service;

        public AmtSwitchBox(string hostname, int port, string username, string password, bool tls, bool rememberPassword)
        {
            HostName = hostname;
            Port = port;
            Username = username;
            Password = password;
            UseTls = tls;
            RememberPassword = rememberPassword;
            // 16995 when TLS is on, otherwise 16994.
            RedirectionPort = tls ? 16995 : 16994;
        }

        private void ChangeState(AmtSwitchBoxObjState newState)
        {
            state = newState;
            if (OnStateChanged != null) OnStateChanged(this);
        }

        /// <summary>
        /// Signs in to the switchbox and reads its computer list on a worker thread:
        /// Connecting, then Connected and READY, or back to Disconnected.
        /// </summary>
        public void Connect()
        {
            // Only a disconnected switchbox starts a connection, so a second Connect while
            // Connecting does nothing.
            if (state != AmtSwitchBoxObjState.Disconnected) return;
            ChangeState(AmtSwitchBoxObjState.Connecting);
            new System.Threading.Thread(delegate()
            {
                SwitchboxService s = new SwitchboxService(HostName + ":" + Port);
                // TLS is chosen by swapping the URL scheme, keeping host and port.
                if (UseTls) s.Url = s.Url.Replace("http://", "https://");
                CredentialCache credentials = new CredentialCache();
                // The Digest credentials are bound to the exact service URL, and PreAuthenticate
                // sends them with the first request.
                credentials.Add(new Uri(s.Url), "Digest", new NetworkCredential(Username, Password));
                s.Credentials = credentials;
                s.PreAuthenticate = true;
                try
                {
                    // The version call doubles as the sign-in check; a failed status or
                    // WebException goes back to Disconnected.
                    if ((AmtCallStatus)s.GetSwitchboxVersion(out Version) != AmtCallStatus.SUCCESS) { ChangeState(AmtSwitchBoxObjState.Disconnected); return; }
                }
                catch (WebException ex) { AmtDebugForm.LogException(this, ex); ChangeState(AmtSwitchBoxObjState.Disconnected); return; }
                // The service is kept only after the sign-in check succeeds.
                service = s;
                ChangeState(AmtSwitchBoxObjState.Connected);
                bool changed;
                // The list result is ignored, so READY follows even when the list could not be
                // read.
                UpdateComputerList(out changed);
                ChangeState(AmtSwitchBoxObjState.READY);
            }) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            if (service != null) service.Dispose();
            service = null;
            // Held computers are dropped, so the next connect builds new AmtSystem objects for
            // them.
            Computers.Clear();
            ChangeState(AmtSwitchBoxObjState.Disconnected);
        }

        /// <summary>
        /// Reads the switchbox's computer list again; changed tells whether it differs from the
        /// one held. Computers already held are kept, so their sessions go on.
        /// </summary>
        public AmtCallStatus UpdateComputerList(out bool changed)
        {
            changed = false;
            if (service == null) return AmtCallStatus.CALL_SKIPPED;
            SwitchboxComputerType[] list;
            AmtCallStatus r;
            try { r = (AmtCallStatus)service.EnumerateComputers(out list); }
            catch (WebException) { return AmtCallStatus.FAILED_WEB_CALL; }
            if (r != AmtCallStatus.SUCCESS) return r;
            ArrayList updated = new ArrayList();
            // A null list counts as empty, which drops every held computer.
            foreach (SwitchboxComputerType c in list ?? new SwitchboxComputerType[0])
            {
                AmtSystem known = null;
                // Computers are matched by switchbox key, so a held AmtSystem keeps its open
                // sessions.
                foreach (AmtSystem s in Computers) if (s.Switchkey == c.Key) known = s;
                // A key not held before gets a new AmtSystem and marks the list changed.
                if (known == null) { known = new AmtSystem(this, c.Key, c.Hostname, c.Port, c.Username, null, c.Description, false, c.Username); changed = true; }
                updated.Add(known);
            }
            // Removals show up as a count change: with 3 held and 2 of them listed again, changed
            // becomes true.
            if (updated.Count != Computers.Count) changed = true;
            Computers = updated;
            Warnings = (Computers.Count == 0) ? AmtConnectWarnings.NoComputers : AmtConnectWarnings.None;
            // Listeners hear about list changes through the same state event, while the state
            // itself stays unchanged.
            if (changed && OnStateChanged != null) OnStateChanged(this);
            return AmtCallStatus.SUCCESS;
        }

        public AmtCallStatus AddComputer(string hostname, int port, string username, string password, string description)
        {
            if (service == null) return AmtCallStatus.CALL_SKIPPED;
            string key;
            // The key the switchbox assigns is discarded, and Computers is not updated here.
            return (AmtCallStatus)service.AddComputer(hostname, (ushort)port, username, password, description, out key);
        }

        public AmtCallStatus RemoveComputer(AmtSystem system)
        {
            if (service == null) return AmtCallStatus.CALL_SKIPPED;
            AmtCallStatus r = (AmtCallStatus)service.RemoveComputer(system.Switchkey);
            // The local list drops the computer only when the switchbox removal succeeds.
            if (r == AmtCallStatus.SUCCESS) Computers.Remove(system);
            return r;
        }

        /// <summary>
        /// Stores on the switchbox the credentials it uses for the computer with the given key.
        /// </summary>
        public bool SetUsernamePassword(string key, string username, string password)
        {
            if (service == null) return false;
            // A failed status and a WebException both read as false.
            try { return (AmtCallStatus)service.SetComputerCredentials(key, username, password) == AmtCallStatus.SUCCESS; }
            catch (WebException) { return false; }
        }

        /// <summary>
        /// Asks the switchbox to open a remote management connection from the computer to the
        /// given management server.
        /// </summary>
        public AmtCallStatus LaunchRemoteManagement(AmtSystem system, string host, int port, string username, string password, string hostIdentity)
        {
            if (service == null) return AmtCallStatus.CALL_SKIPPED;
            // The computer is named by its switchbox key, and the port is narrowed to 16 bits.
            return (AmtCallStatus)service.LaunchRemoteManagement(system.Switchkey, host, (ushort)port, username, password, hostIdentity);
        }
    }
}
