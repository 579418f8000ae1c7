/*
 * Represents one managed device and brings up its management connection. Connect starts a
 * low-priority thread that tries plain HTTP, TLS, and TLS with each client certificate in turn
 * through TryConnect, reads the firmware version, and then builds only the SOAP and WS-Management
 * wrappers that this version and connection kind (remote, local or switch-relayed) support. Each
 * SOAP service proxy built during connect goes through ServiceSetup, which sets its URL, timeout,
 * proxy, credentials from GetCredentials and client certificate. The connect thread checks State
 * between steps, so Disconnect can stop it midway: Disconnect sets State to Disconnected on its
 * own thread before disposing the wrappers. State changes are reported through OnStateChanged, and
 * FetchCache fills the wrapper caches and raises OnFetchCompleted after each wrapper; TLS server
 * certificates sit in a static table keyed by network name and shared by all instances.
 */
using System.Net;
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace ManageabilityStack
{
    /// <summary>
    /// This is a wrapper to the general information available in Intel(r) AMT
    /// </summary>
    public class AmtSystem
    {
        /// <summary>
        /// None is zero and every other member is a single distinct bit, so ConnectEx ORs several
        /// of them into the Warnings field; callers should test individual bits rather than compare
        /// for equality.
        /// </summary>
        public enum AmtConnectWarnings { None = 0, NameMismatch = 0x0001, CertificateInvalid = 0x0002, CertificateExpired = 0x0004, CertificateUntrusted = 0x0008, AuthPrivateKeyNotExportable = 0x0010, OpenSslNotAvailable = 0x0020, BadRedirectionPort = 0x0040 }
        /// <summary>
        /// Static, so every AmtSystem in the process shares one table, keyed by network name string
        /// with an X509Certificate2 array as value. ConnectEx and HostnameMatch treat entry 0 as
        /// the server's own certificate and the remaining entries as chain helpers. The Hashtable
        /// indexer yields null for a missing key, which callers read as "no certificates".
        /// </summary>
        static Hashtable ServerCertificates = new Hashtable();
        public delegate void FetchHandler(AmtSystem system, object obj);
        public delegate void ObjectStateHandler(AmtSystem system);
        /// <summary>
        /// Backing delegate for OnFetchCompleted; ConnectEx and FetchCache invoke it directly, so
        /// when reached from ConnectEx the handlers run on the connect thread, not the caller's
        /// thread.
        /// </summary>
        private FetchHandler er;
        /// <summary>
        /// Backing delegate for OnStateChanged, invoked only from ChangeState on whichever thread
        /// performs the state change.
        /// </summary>
        private ObjectStateHandler es;
        /// <summary>
        /// Component wrappers, all null until ConnectEx decides the device and connection kind
        /// support that component, so every matching public property can return null and callers
        /// must check.
        /// </summary>
        AmtGeneralInfo info = null;
        AmtRemoteControl remote = null;
        AmtNetworkAdmin network = null;
        AmtAssetManager assets = null;
        AmtEventManager events = null;
        AmtRedirect redirection = null;
        AmtStorage storage = null;
        AmtWatchdogRemote watchdog = null;
        AmtWatchdogLocal watchdogLocal = null;
        AmtSecurityAdmin securityAdmin = null;
        AmtCircuitBreaker circuitBreaker = null;
        AmtWireless wireless = null;
        AmtNetworkAccessControl networkAccessControl = null;
        AmtNetworkAccessControlAdmin networkAccessControlAdmin = null;
        AmtRemoteAccessAdmin remoteAccessAdmin = null;
        AmtNetworkTime networkTime = null;
        AmtAuditLog auditLog = null;
        AmtWakeOnEvent wakeonevent = null;
        AmtDanbury danbury = null;
        /// <summary>
        /// When true, ConnectEx calls FetchCache right after reaching Connected and before the
        /// final null-object OnFetchCompleted callback.
        /// </summary>
        public Boolean AutoFetchCache = true;
        public Boolean RemoteManagement = false;
        /// <summary>
        /// Host used in every SOAP service URL, as the HTTP connection group and as the key into
        /// the certificate cache; the switchbox constructor sets it to the switchbox host rather
        /// than the device name.
        /// </summary>
        public String NetworkName;
        /// <summary>
        /// Appended to NetworkName for each service URL and cast to ushort for WsManCore, so values
        /// above 65535 wrap when passed there.
        /// </summary>
        public int Port;
        /// <summary>
        /// Read by ConnectEx to order the connection attempts, then overwritten by TryConnect on
        /// each attempt, so after a connect it reflects the mode that actually worked.
        /// </summary>
        public Boolean UseTls;
        public String Username;
        public String Password;
        public Boolean RememberPassword;
        public object ControlForm = null;
        public IPAddress IPAddress = null;
        /// <summary>
        /// Reset to zero at the start of each ConnectEx run and rebuilt only from the TLS and
        /// switchbox checks there.
        /// </summary>
        public AmtConnectWarnings Warnings = 0;
        /// <summary>
        /// Set only on the non-switchbox TLS path in ConnectEx: it holds the first non-NoError
        /// status from chain building, or PartialChain when no server certificate was cached.
        /// </summary>
        public X509ChainStatusFlags CertificateError = X509ChainStatusFlags.NoError;
        /// <summary>
        /// Gates the extra WS-Management session ConnectEx opens for firmware revision 3 and above
        /// when TryConnect has not already created one.
        /// </summary>
        public Boolean WsManSupport = true;
        /// <summary>
        /// Must be set explicitly for ConnectEx to try the emulator form of the Danbury wrapper,
        /// and only on a direct, proxy-free, full-feature connection.
        /// </summary>
        public Boolean DanburyEmulatorSupport = false;
        public String TlsCertThumbprint;
        public Boolean WebServicesOnly;
        WsManCore wsMan = null;
        /// <summary>
        /// Set by TryConnect when only the WS-Management endpoint answered; ConnectEx then skips
        /// the wrappers that exist only as SOAP services.
        /// </summary>
        public Boolean WsManOnly = false;
        /// <summary>
        /// Both an input and a result: before connecting, true selects agent instead of console
        /// certificates and skips the security administration probe; ConnectEx then overwrites it
        /// with TryConnect's local flag.
        /// </summary>
        public Boolean LocalConnection = false;
        /// <summary>
        /// Client certificate of the current TryConnect attempt; ServiceSetup attaches it only
        /// while UseTls is true.
        /// </summary>
        X509Certificate2 authCertificate;
        /// <summary>
        /// Non-null after connect only when the successful attempt used a client certificate;
        /// ConnectEx later uses it to check private-key exportability and the OpenSSL folder.
        /// </summary>
        X509Certificate2 mutualAuthCert = null;
        public WebProxy HttpProxy = null;
        public AmtRedirectorWrapper.SOCKSProxy SocksProxy = null;
        /// <summary>
        /// Device name as given by the caller. It differs from NetworkName when a switchbox is
        /// used, and feeds DNS lookup, the Kerberos target name, certificate name matching and
        /// direct WS-Management sessions.
        /// </summary>
        String hostName;
        /// <summary>
        /// Major version plus minor divided by ten, e.g. "2.6" gives 2.6; the local-service
        /// thresholds in ConnectEx compare against it.
        /// </summary>
        public float CoreVersion;
        public String Description;
        public Guid PlatformId = Guid.Empty;
        /// <summary>
        /// Major and minor numbers parsed from the version string; each keeps its previous value
        /// when its part of the string is not numeric.
        /// </summary>
        public uint AmtRev = 0;
        public uint AmtRevMin = 0;
        /// <summary>
        /// Cleared at the start of each connect. It is set when WS-Management reports no version
        /// identity or the audit-log probe fails, and once set it blocks the Danbury wrapper and
        /// the richer local service set.
        /// </summary>
        public Boolean LimitedFeatures = false;
        public object Tag = null;

        /// <summary>
        /// Synchronized accessors lock on this instance, so concurrent subscribe and unsubscribe
        /// calls cannot lose updates to the delegate.
        /// </summary>
        public event FetchHandler OnFetchCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { er += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { er -= value; }
        }

        /// <summary>
        /// Same locking as OnFetchCompleted, guarding the es delegate.
        /// </summary>
        public event ObjectStateHandler OnStateChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { es += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { es -= value; }
        }

        /// <summary>
        /// Timeout in seconds; ServiceSetup and LoadDocument multiply it by 1000 for milliseconds.
        /// The setter saves the settings immediately, and since the value is read at setup time,
        /// only services set up afterwards see a change.
        /// </summary>
        public static int HttpTimeout
        {
            get { return ManageabilityStack.Properties.Settings.Default.HttpTimeout; }
            set
            {
                ManageabilityStack.Properties.Settings.Default.HttpTimeout = value;
                ManageabilityStack.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Gets all the valid TLS certificates for this device.
        /// </summary>
        /// <returns>Null if no certificates found</returns>
        public X509Certificate2[] GetTlsCertificates()
        {
            // Looks up the shared static table by this device's NetworkName; the result is null
            // when nothing was cached for it.
            return ((X509Certificate2[])ServerCertificates[NetworkName]);
        }

        /// <summary>
        /// Same lookup for an arbitrary network name, usable before any AmtSystem exists for that
        /// host.
        /// </summary>
        public static X509Certificate2[] GetTlsCertificates(string networkname)
        {
            return ((X509Certificate2[])ServerCertificates[networkname]);
        }

        /// <summary>
        /// Removes any cached TLS certificates for the current device
        /// </summary>
        public void ClearTlsCertificateCache()
        {
            // Hashtable.Remove does nothing for a missing key, so clearing an uncached name is
            // harmless.
            ServerCertificates.Remove(NetworkName);
        }

        public static void ClearTlsCertificateCache(string networkname)
        {
            ServerCertificates.Remove(networkname);
        }

        public static void AddTlsCertificateCache(string networkname, X509Certificate2[] certArray)
        {
            // Replaces any array already stored under the name; ConnectEx reads entry 0 as the
            // server certificate, so callers must store the leaf first.
            ServerCertificates[networkname] = certArray;
        }

        /// <summary>
        /// Null unless TryConnect or ConnectEx managed to open a WS-Management session.
        /// </summary>
        public WsManCore WsMan
        {
            get { return wsMan; }
        }

        public X509Certificate2 MutualAuthCert
        {
            get { return mutualAuthCert; }
        }

        public string HostName
        {
            get { return hostName; }
        }

        AmtSwitchBox switchbox = null;
        public AmtSwitchBox Switchbox { get { return switchbox; } }
        String switchkey = "";
        public String Switchkey { get { return switchkey; } }
        String switchusername = "";
        public String SwitchUsername { get { return switchusername; } set { switchusername = value; } }
        public AmtSwitchBox.RemoteManagementTriggerReason SwitchTrigger = AmtSwitchBox.RemoteManagementTriggerReason.Direct;

        AmtRedirectorWrapper redirectorWrapper = null;
        /// <summary>
        /// Created on first access and then reused until DisconnectEx disposes and clears it.
        /// Through a switchbox it targets the switchbox host and passes no client certificate;
        /// otherwise it uses NetworkName and the current authCertificate. It captures UseTls and
        /// credentials at creation time.
        /// </summary>
        public AmtRedirectorWrapper RedirectorWrapper
        {
            get
            {
                if (redirectorWrapper != null) return redirectorWrapper;
                if (Switchbox == null)
                {
                    redirectorWrapper = new AmtRedirectorWrapper(NetworkName, Username, Password, UseTls, authCertificate, SocksProxy);
                }
                else
                {
                    redirectorWrapper = new AmtRedirectorWrapper(Switchbox.HostName, Username, Password, UseTls, null, SocksProxy);
                }
                return redirectorWrapper;
            }
        }

        public string WebURL
        {
            get
            {
                if (Switchbox == null)
                {
                    if (UseTls == true) return "https://" + NetworkName + ":16993";
                    else return "http://" + NetworkName + ":16992";
                }
                else
                {
                    if (UseTls == true) return "https://" + Switchbox.HostName + ":" + Switchbox.Port + "/web/" + Switchkey + "/index.htm";
                    else return "http://" + Switchbox.HostName + ":" + Switchbox.Port + "/web/" + Switchkey + "/index.htm";
                }
            }
        }

        /// <summary>
        /// Non-null while ConnectEx runs; Connect refuses to start while it is set. ConnectEx
        /// clears it at its exit checkpoints, and DisconnectEx clears it after waiting.
        /// </summary>
        Thread launchThread = null;

        /// <summary>
        /// True from the moment ConnectEx reaches Connected until DisconnectEx resets it; it is a
        /// second gate that stops Connect from starting a new attempt.
        /// </summary>
        private bool connectlock = false;
        /// <summary>
        /// Changed only through ChangeState so that every transition is logged and raises
        /// OnStateChanged.
        /// </summary>
        private AmtSystemObjState objState = AmtSystemObjState.Disconnected;
        /// <summary>
        /// Direct connection: TLS starts off, and NetworkName and hostName are the same device
        /// name.
        /// </summary>
        public AmtSystem(string networkname, int port, string username, string password, bool rememberPassword, bool webServicesOnly)
        {
            this.UseTls = false;
            this.objState = AmtSystemObjState.Disconnected;
            this.Port = port;
            this.NetworkName = networkname;
            this.hostName = networkname;
            this.Username = username;
            this.Password = password;
            this.RememberPassword = rememberPassword;
            this.WebServicesOnly = webServicesOnly;
        }

        /// <summary>
        /// Switch-relayed connection: traffic goes to the switchbox host, so NetworkName takes that
        /// host while hostName keeps the device name. The user name is sent with ":" plus the
        /// switch key appended, e.g. "admin" and key "k1" become "admin:k1"; TLS mode is copied
        /// from the switchbox.
        /// </summary>
        public AmtSystem(AmtSwitchBox switchbox, string switchkey, string networkname, int port, string username, string password, string desc, bool rememberPassword, string switchusername)
        {
            this.switchbox = switchbox;
            this.switchkey = switchkey;
            this.switchusername = switchusername;
            this.UseTls = switchbox.UseTls;
            this.Description = desc;
            this.objState = AmtSystemObjState.Disconnected;
            this.Port = port;
            this.NetworkName = Switchbox.HostName;
            this.hostName = networkname;
            this.Username = username + ":" + switchkey;
            this.Password = password;
            this.RememberPassword = rememberPassword;
        }

        /// <summary>
        /// Returns at once, because Disconnect moves teardown onto a separate thread; the wrappers
        /// may still exist briefly afterwards.
        /// </summary>
        public void Dispose()
        {
            ControlForm = null;
            Disconnect();
        }

        /// <summary>
        /// No-op when already disconnected; otherwise runs DisconnectEx on a new thread so the
        /// caller is not blocked by its wait of up to five seconds for the connect thread.
        /// </summary>
        public void Disconnect()
        {
            if (State == AmtSystemObjState.Disconnected) return;
            new Thread(new ThreadStart(DisconnectEx)).Start();
        }

        private void DisconnectEx()
        {
            // Rechecked because state may have changed between Disconnect's test and this thread
            // starting.
            if (State == AmtSystemObjState.Disconnected) return;
            // Setting Disconnected first is what makes each State checkpoint in ConnectEx and
            // FetchCache return early.
            ChangeState(AmtSystemObjState.Disconnected);
            if (launchThread != null)
            {
                try
                {
                    // Interrupt raises ThreadInterruptedException in the connect thread the next
                    // time it blocks, and ConnectEx catches it. The loop then polls up to 100
                    // times at 50 ms, about five seconds, for ConnectEx to clear launchThread.
                    launchThread.Interrupt();
                    int i = 0; while ((launchThread != null) && (i++ < 100)) { Thread.Sleep(50); }
                    // Cleared even if the connect thread has not finished, so a later Connect is
                    // not blocked by a stale reference.
                    launchThread = null;
                }
                catch (NullReferenceException)
                {
                    // This can happen if the thread is in the middle of exiting.
                }
            }
            ControlForm = null;
            if (redirectorWrapper != null) redirectorWrapper.Dispose();
            redirectorWrapper = null;
            // Each wrapper is disposed through its property only when it exists and then cleared,
            // so a repeated teardown finds nulls and skips it.
            if (Info != null) Info.Dispose();
            info = null;
            if (Remote != null) Remote.Dispose();
            if (CircuitBreaker != null) CircuitBreaker.Dispose();
            if (Network != null) Network.Dispose();
            if (Assets != null) Assets.Dispose();
            if (Events != null) Events.Dispose();
            if (Redirection != null) Redirection.Dispose();
            if (Watchdog != null) Watchdog.Dispose();
            if (NetworkAccessControlAdmin != null) NetworkAccessControlAdmin.Dispose();
            if (RemoteAccessAdmin != null) RemoteAccessAdmin.Dispose();
            if (AuditLog != null) AuditLog.Dispose();
            if (WakeOnEvent != null) WakeOnEvent.Dispose();
            if (Wireless != null) Wireless.Dispose();
            if (Danbury != null) Danbury.Dispose();
            if (wsMan != null) wsMan = null;
            remote = null;
            circuitBreaker = null;
            network = null;
            assets = null;
            events = null;
            redirection = null;
            watchdog = null;
            networkAccessControlAdmin = null;
            remoteAccessAdmin = null;
            auditLog = null;
            wireless = null;
            danbury = null;
            wakeonevent = null;
            // Clearing the lock, together with the Disconnected state and null launchThread, is
            // what lets Connect run again.
            connectlock = false;
        }

        public void Connect()
        {
            // Starts only from a clean Disconnected state with no connect thread and no lock, so
            // repeated calls while connecting or connected are ignored.
            if ((connectlock == true) || (launchThread != null) || (State != AmtSystemObjState.Disconnected)) return;
            // The state becomes Connecting on the caller's thread before the worker starts, so
            // OnStateChanged fires synchronously here.
            ChangeState(AmtSystemObjState.Connecting);
            launchThread = new Thread(new ParameterizedThreadStart(ConnectEx));
            // Lowest priority keeps the probing, which can block for several HTTP timeouts, from
            // competing with the calling thread.
            launchThread.Priority = ThreadPriority.Lowest;
            launchThread.Start(this);
        }

        private CredentialCache GetCredentials(string url)
        {
            if ((Password != null) && (Password.Length > 0))
            {
                // Get local domain
                int s = Username.IndexOf("\\");
                // Only a backslash after at least one character counts as a domain separator:
                // "CORP\bob" splits into domain "CORP" and user "bob", while "\bob" (index 0)
                // falls through to Digest with the full string.
                if (s > 0)
                {
                    // Domain is present, http kerberos authentication should be used        
                    String user = Username.Substring(s + 1);
                    String domain = Username.Substring(0, s);
                    AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, String.Format("NetworkCredential Kerberos: User={0}, Domain={1}", user, domain));

                    // Fix the kerberos target name to be <HTTP/hostname:port>, remove to use the default name.
                    if (!System.Net.AuthenticationManager.CustomTargetNameDictionary.ContainsKey(url))
                    {
                        string kerberostarget = "HTTP/" + HostName + ":16993";
                        if (url.StartsWith("https", StringComparison.CurrentCultureIgnoreCase)) kerberostarget = "HTTP/" + HostName + ":16992";
                        System.Net.AuthenticationManager.CustomTargetNameDictionary.Add(url, kerberostarget);
                    }

                    // Setup the credentials
                    CredentialCache c = new CredentialCache();
                    // The credential is bound to the exact URL and the "Negotiate" scheme, so
                    // requests to a different URL will not present it.
                    c.Add(new Uri(url), "Negotiate", new NetworkCredential(user, Password, domain));
                    return c;
                }
                else
                {
                    // No domain is specified, select digest authentication.
                    AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, "NetworkCredential HTTP Digest: " + Username);
                    CredentialCache c = new CredentialCache();
                    // For a switchbox the user name already includes the ":switchkey" suffix added
                    // by that constructor, and it is sent as-is.
                    c.Add(new Uri(url), "Digest", new NetworkCredential(Username, Password));
                    return c;
                }
            }
            else if (((Password == null) || (Password.Length == 0)) && ((Username == null) || (Username.Length == 0)))
            {
                // Fix the kerberos target name to be <HTTP/hostname:port>, remove to use the default name.
                if (!System.Net.AuthenticationManager.CustomTargetNameDictionary.ContainsKey(url))
                {
                    string kerberostarget = "HTTP/" + HostName + ":16993";
                    if (url.StartsWith("https", StringComparison.CurrentCultureIgnoreCase)) kerberostarget = "HTTP/" + HostName + ":16992";
                    System.Net.AuthenticationManager.CustomTargetNameDictionary.Add(url, kerberostarget);
                }

                // No password is specified, no username is specified, do windows authentication.
                CredentialCache c = new CredentialCache();
                // DefaultNetworkCredentials are the credentials of the current Windows logon, so
                // this path only works where that account is accepted.
                c.Add(new Uri(url), "Negotiate", CredentialCache.DefaultNetworkCredentials);
                return c;
            }
            else return null;
        }

        /// <summary>
        /// Adjusts a generated SOAP proxy for the current connection. It rewrites scheme and port
        /// in the URL, applies the timeout and proxy, groups connections by NetworkName, attaches
        /// credentials, and adds the client certificate on TLS. Callers must set UseTls and
        /// authCertificate before calling, because both are read here.
        /// </summary>
        internal void ServiceSetup(SoapHttpClientProtocol service)
        {
            if (Switchbox == null)
            {
                if (UseTls == true)
                {
                    service.Url = service.Url.Replace("http://", "https://");
                    service.Url = service.Url.Replace("16992", "16993");
                }
                else
                {
                    service.Url = service.Url.Replace("https://", "http://");
                    service.Url = service.Url.Replace("16993", "16992");
                }
            }
            else
            {
                if (Switchbox.UseTls == true)
                {
                    service.Url = service.Url.Replace("http://", "https://");
                    // Behind a switchbox both known ports are replaced by the switchbox port, so a
                    // URL built with either one ends up on the switchbox listener.
                    service.Url = service.Url.Replace("16992", Switchbox.Port.ToString());
                    service.Url = service.Url.Replace("16993", Switchbox.Port.ToString());
                }
                else
                {
                    service.Url = service.Url.Replace("https://", "http://");
                    service.Url = service.Url.Replace("16992", Switchbox.Port.ToString());
                    service.Url = service.Url.Replace("16993", Switchbox.Port.ToString());
                }
            }
            // Settings value in seconds converted to the milliseconds that
            // SoapHttpClientProtocol.Timeout expects; with 30 the proxy gets 30000.
            service.Timeout = (ManageabilityStack.Properties.Settings.Default.HttpTimeout) * 1000;
            service.Proxy = HttpProxy;
            // A per-device connection group keeps pooled connections, and their authentication
            // state, separate from other devices.
            service.ConnectionGroupName = NetworkName;
            // Must come after the URL rewriting, because GetCredentials binds the credential to
            // this exact URL and registers the Kerberos target under it.
            service.Credentials = GetCredentials(service.Url);
            // With PreAuthenticate set, later requests send the authorization header without
            // waiting for a challenge once the first one has succeeded.
            service.PreAuthenticate = true;
            // The client certificate is attached only on TLS connections; on plain HTTP it would
            // never be presented.
            if ((UseTls == true) && (authCertificate != null)) service.ClientCertificates.Add(authCertificate);
            AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, "Service Setup: " + service.Url);
        }

        /// <summary>
        /// Probes one transport and certificate combination and reports which service answered.
        /// Success returns true with at least one of secadmin, geninfo or genSettings set, or with
        /// local true, and records the version in CoreVersion, AmtRev and AmtRevMin. Because
        /// ConnectEx passes its own fields as out arguments, assignments to secadmin and geninfo
        /// write those fields directly, which is why the SecurityAdmin property below sees the
        /// object just built.
        /// </summary>
        private Boolean TryConnect(Boolean tls, X509Certificate2 cert, out AmtSecurityAdmin secadmin, out AmtGeneralInfo geninfo, out MOF_CLASSES.AMT_GeneralSettingsType genSettings, out bool local)
        {
            // Set first because ServiceSetup, called below, reads UseTls and authCertificate.
            UseTls = tls;
            authCertificate = cert;
            // Every out value is reset so that a failed attempt leaves no component from an
            // earlier attempt.
            geninfo = null;
            secadmin = null;
            genSettings = null;
            local = false;
            WsManOnly = false;

            // Local connections skip the security administration service and go straight to the
            // general information probe below.
            if (LocalConnection == false)
            {
                SecurityAdministrationService securityService = new SecurityAdministrationService(NetworkName + ":" + Port);
                ServiceSetup(securityService);
                secadmin = new AmtSecurityAdmin(securityService, this);
            }

            // Check to see if we can get the version number
            try
            {
                string V = null;
                System.Net.HttpStatusCode httpstatus = System.Net.HttpStatusCode.Unauthorized;
                // The status starts as Unauthorized so that a missing SecurityAdmin (local
                // connection) takes the same branch as a rejected remote login.
                if (SecurityAdmin != null) httpstatus = SecurityAdmin.GetCoreVersionEx(out V);
                // Unauthorized on the security service means the general information service is
                // tried next; if it answers, the connection is treated as local.
                if ((SecurityAdmin == null) || (httpstatus == System.Net.HttpStatusCode.Unauthorized))
                {
                    // Unauthorized, probably the local service
                    secadmin = null;
                    GeneralInfoService generalInfoService = new GeneralInfoService(NetworkName + ":" + Port);
                    ServiceSetup(generalInfoService);
                    geninfo = new AmtGeneralInfo(this, generalInfoService);
                    try
                    {
                        V = geninfo.GetCoreVersion();
                        // Reached only when the general info call returned, so local marks the
                        // general information service path as working.
                        local = true;
                    }
                    catch (System.Net.WebException we)
                    {
                        // A 401, a 503 or any protocol error means the SOAP stack did not serve
                        // this user, so WS-Management is tried. Other failures such as timeouts
                        // skip it and leave V null, which fails the attempt.
                        if (((we.Response != null) && ((((System.Net.HttpWebResponse)we.Response).StatusCode == System.Net.HttpStatusCode.Unauthorized) || (((System.Net.HttpWebResponse)we.Response).StatusCode == System.Net.HttpStatusCode.ServiceUnavailable))) || (we.Status == WebExceptionStatus.ProtocolError))
                        {
                            // We didn't connect to Amt stack with HTTP, try WsMan
                            secadmin = null;
                            // The session is created against NetworkName with the extra type
                            // argument, unlike the header-less sessions below; local is set only
                            // if it opens.
                            wsMan = WsManCore.CreateWsManCore(this, NetworkName, Username, Password, UseTls, (ushort)Port, HttpProxy, typeof(MOF_CLASSES.AMT_ThirdPartyDataStorageServiceType));
                            if (wsMan != null)
                            {
                                local = true;
                                WsManOnly = true;
                                geninfo = null;
                                secadmin = null;
                                genSettings = null;
                                MOF_CLASSES.CIM_SoftwareIdentityType[] versions = (MOF_CLASSES.CIM_SoftwareIdentityType[])WsMan.Enumerate(typeof(MOF_CLASSES.CIM_SoftwareIdentityType));
                                if ((versions == null) || (versions.Length == 0))
                                {
                                    // An empty identity list is read as the oldest supported
                                    // firmware: V "5.0.0" parses to AmtRev 5 and CoreVersion 5.0,
                                    // and LimitedFeatures is set.
                                    V = "5.0.0"; // AMT 5 did not have the concept of a VersionString in the AMT_BIOS interface.
                                    LimitedFeatures = true;
                                }
                                else
                                {
                                    V = versions[0].VersionString; // This will be AMT.x.x.xxxx format.
                                }
                            }
                        }
                    }
                }
                else if ((SecurityAdmin == null) || (httpstatus == System.Net.HttpStatusCode.NotFound))
                {
                    // AMT service was not found, no SOAP service is present.
                    secadmin = null;

                    // Try WsMan on the switch IP address
                    if (Switchbox != null)
                    {
                        // No SOAP service was found. Through a switchbox the WS-Management session
                        // is opened on the switchbox host, otherwise on the device's own host
                        // name.
                        wsMan = WsManCore.CreateWsManCore(this, Switchbox.HostName, Username, Password, UseTls, (ushort)Port, HttpProxy, null);
                    }
                    else
                    {
                        wsMan = WsManCore.CreateWsManCore(this, HostName, Username, Password, UseTls, (ushort)Port, HttpProxy, null);
                    }

                    if (wsMan != null)
                    {
                        WsManOnly = true;
                        // Both the general settings and a version identity must be readable, or
                        // the attempt returns false before any version is parsed.
                        genSettings = (MOF_CLASSES.AMT_GeneralSettingsType)WsMan.Get(typeof(MOF_CLASSES.AMT_GeneralSettingsType));
                        if (genSettings == null) return false;

                        MOF_CLASSES.CIM_SoftwareIdentityType[] versions = (MOF_CLASSES.CIM_SoftwareIdentityType[])WsMan.Enumerate(typeof(MOF_CLASSES.CIM_SoftwareIdentityType));
                        if ((versions == null) || (versions.Length == 0)) return false;
                        V = versions[0].VersionString; // This will be AMT.x.x.xxxx format.
                    }
                }
                // No version from any probe means the endpoint is not treated as a management
                // device, and all outputs are cleared.
                if (V == null)
                {
                    // This wasn't a Intel AMT connection, fail
                    geninfo = null;
                    secadmin = null;
                    genSettings = null;
                    return false;
                }
                // Splits on dots and takes the first two numeric parts. For example, "2.6.0" gives
                // AmtRev 2, AmtRevMin 6 and CoreVersion 2.6. A non-numeric part leaves the
                // matching fields unchanged while CoreVersion still starts at 0.
                CoreVersion = (float)0;
                string[] a = V.Split('.');
                int v;
                if (a.Length > 0)
                {
                    if (Int32.TryParse(a[0], out v) == true)
                    {
                        AmtRev = (uint)v;
                        CoreVersion = (float)v;
                    }
                }
                if (a.Length > 1)
                {
                    if (Int32.TryParse(a[1], out v) == true)
                    {
                        AmtRevMin = (uint)v;
                        CoreVersion += ((float)v / (float)10);
                    }
                }
            }
            catch (System.Net.WebException) { secadmin = null; geninfo = null; return false; }
            // True here only means some probe produced a version string, even if no wrapper object
            // was returned.
            return true;
        }

        /// <summary>
        /// Body of the connect thread. It picks the first working transport, builds the wrappers
        /// that fit the version, records TLS and switchbox warnings, moves to Connected and fetches
        /// caches. Every checkpoint returns with launchThread cleared as soon as another thread has
        /// set State to Disconnected.
        /// </summary>
        private void ConnectEx(object parameter)
        {
            try
            {
                Warnings = 0;
                // Attempt list: the int 1 means TLS without a client certificate, the int 0 means
                // plain HTTP, and each X509Certificate2 means TLS with that certificate.
                ArrayList TlsCertTypes = new ArrayList();
                TlsCertTypes.Add(1);

                if (LocalConnection == false)
                {
                    // Console certificates serve remote connections and agent certificates serve
                    // local ones; either list may be empty, which leaves only the two
                    // non-certificate attempts.
                    TlsCertTypes.AddRange(CertificateOperations.GetValidConsoleCertificates());
                }
                else
                {
                    TlsCertTypes.AddRange(CertificateOperations.GetValidAgentCertificates());
                }

                // The preferred mode is tried first. With UseTls true and certificates A and B the
                // order is TLS, TLS+A, TLS+B, plain; with UseTls false it is plain, TLS, TLS+A,
                // TLS+B.
                if (UseTls == true) TlsCertTypes.Add(0);
                else TlsCertTypes.Insert(0, 0);                            // #0: No TLS
                MOF_CLASSES.AMT_GeneralSettingsType genSettings = null;
                Boolean local = false;
                LimitedFeatures = false;

                for (int i = 0; i < TlsCertTypes.Count; i++)
                {
                    // Checked before each attempt because a single TryConnect can block for the
                    // full HTTP timeout.
                    if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                    // Type tests come first because the ArrayList holds both boxed ints and
                    // certificates.
                    if ((TlsCertTypes[i].GetType() == typeof(int)) && ((int)TlsCertTypes[i] == 0))
                    {
                        mutualAuthCert = null;
                        TryConnect(false, null, out securityAdmin, out info, out genSettings, out local);
                    }
                    else if ((TlsCertTypes[i].GetType() == typeof(int)) && ((int)TlsCertTypes[i] == 1))
                    {
                        mutualAuthCert = null;
                        TryConnect(true, null, out securityAdmin, out info, out genSettings, out local);
                    }
                    else if (TlsCertTypes[i].GetType() == typeof(X509Certificate2))
                    {
                        mutualAuthCert = (X509Certificate2)TlsCertTypes[i];
                        TryConnect(true, mutualAuthCert, out securityAdmin, out info, out genSettings, out local);
                    }

                    // Any returned component or a local result counts as connected and ends the
                    // search at the first working attempt.
                    if ((SecurityAdmin != null) || (Info != null) || (genSettings != null) || (local == true))
                    {
                        break; // We got connected
                    }
                }

                // Nothing answered. Flipping UseTls restores the caller's preference: the last
                // attempt ran in the opposite mode (plain when TLS was preferred, TLS when plain
                // was), so inverting what TryConnect left undoes it.
                if ((SecurityAdmin == null) && (Info == null) && (genSettings == null) && (local == false))
                {
                    // We are not connected!
                    mutualAuthCert = null;
                    UseTls = !UseTls;
                    ChangeState(AmtSystemObjState.Disconnected);
                    launchThread = null;
                    return;
                }

                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                // Attempt WS-Man access
                if ((AmtRev >= 3) && (WsManSupport == true) && (wsMan == null))
                {
                    // A second WS-Management session is opened only when the firmware is revision
                    // 3 or later, support is enabled and TryConnect did not already create one.
                    // Through a switchbox it targets the switchbox host.
                    if (Switchbox != null)
                    {
                        wsMan = WsManCore.CreateWsManCore(this, Switchbox.HostName, Username, Password, UseTls, (ushort)Port, HttpProxy, null);
                    }
                    else
                    {
                        wsMan = WsManCore.CreateWsManCore(this, HostName, Username, Password, UseTls, (ushort)Port, HttpProxy, null);
                    }
                }

                // From here on the connection kind TryConnect found decides which wrappers are
                // built.
                LocalConnection = local;
                // General information is needed by every remote connection and by full-feature
                // local ones; it is created here only if TryConnect did not already produce it.
                if (info == null && ((LocalConnection == false) || (LimitedFeatures == false)))
                {
                    GeneralInfoService generalInfoService = new GeneralInfoService(NetworkName + ":" + Port);
                    ServiceSetup(generalInfoService);
                    info = new AmtGeneralInfo(this, generalInfoService);
                }

                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                if ((LocalConnection == true) && (LimitedFeatures == false))
                {
                    // The local watchdog wrapper is created only for full-feature local
                    // connections.
                    AgentWatchdogLocalService agentWatchdogLocalService = new AgentWatchdogLocalService(NetworkName + ":" + Port);
                    ServiceSetup(agentWatchdogLocalService);
                    watchdogLocal = new AmtWatchdogLocal(this, agentWatchdogLocalService);

                    // Event Manager
                    if (CoreVersion >= 2.6f)
                    {
                        // Version thresholds use CoreVersion: the local event manager needs 2.6 or
                        // later, network access control needs 2.5 or later, and wake-on-event
                        // needs 5 or later, the last two only when SOAP is available.
                        EventManagerService eventManagerService = new EventManagerService(NetworkName + ":" + Port);
                        ServiceSetup(eventManagerService);
                        events = new AmtEventManager(eventManagerService, this, true);
                    }

                    if ((CoreVersion >= 2.5f) && (WsManOnly == false))
                    {
                        EndpointAccessControlService endpointAccessControlService = new EndpointAccessControlService(NetworkName + ":" + Port);
                        ServiceSetup(endpointAccessControlService);
                        networkAccessControl = new AmtNetworkAccessControl(this, endpointAccessControlService);
                    }

                    // Wake-On-Event(Magic Packet)
                    if ((CoreVersion >= 5) && (WsManOnly == false))
                    {
                        WoxService woxService = new WoxService(NetworkName + ":" + Port);
                        ServiceSetup(woxService);

                        // The wrapper is probed with GetVersion and discarded unless the call
                        // reports success, so a non-null WakeOnEvent means the service answered
                        // once.
                        wakeonevent = new AmtWakeOnEvent(woxService, this);

                        AmtWakeOnEvent.WoxCallStatus Woxstatus = AmtWakeOnEvent.WoxCallStatus.STATUS_FAILURE;
                        VersionType woxVersion;
                        try
                        {
                            Woxstatus = wakeonevent.GetVersion(out woxVersion);
                        }
                        catch (System.Exception) { }
                        if (Woxstatus != AmtWakeOnEvent.WoxCallStatus.STATUS_SUCCESS)
                        {
                            wakeonevent.Dispose();
                            wakeonevent = null;
                        }
                    }
                }

                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                // Remote path. CoreVersion above zero requires a numeric major version, and
                // securityAdmin is rebuilt here with the connection's final TLS mode and
                // certificate.
                if ((LocalConnection == false) && (CoreVersion > 0))
                {
                    SecurityAdministrationService securityService = new SecurityAdministrationService(NetworkName + ":" + Port);
                    ServiceSetup(securityService);
                    securityAdmin = new AmtSecurityAdmin(securityService, this);

                    // Network
                    if (WsManOnly == false)
                    {
                        NetworkAdministrationService networkService = new NetworkAdministrationService(NetworkName + ":" + Port);
                        ServiceSetup(networkService);
                        // A failure here aborts the whole connect: Dispose calls Disconnect, which
                        // tears down everything built so far on another thread.
                        try { network = new AmtNetworkAdmin(this, networkService); } catch (Exception) { Dispose(); launchThread = null; return; }
                    }

                    // Assets
                    HardwareAssetService hardwareAssetService = new HardwareAssetService(NetworkName + ":" + Port);
                    ServiceSetup(hardwareAssetService);
                    assets = new AmtAssetManager(this, hardwareAssetService);
                    // The platform UUID is read from the device only when the caller has not
                    // supplied one; a null computer-system result leaves it empty.
                    if (PlatformId.Equals(Guid.Empty))
                    {
                        AmtHardwareComputerSystem ss = Assets.GetComputerSystem();
                        if (ss != null) PlatformId = ss.UUID;
                    }

                    // Redirection Stuff
                    RedirectionService redirectionService = new RedirectionService(NetworkName + ":" + Port);
                    ServiceSetup(redirectionService);
                    redirection = new AmtRedirect(redirectionService, this);

                    // Network Time
                    NetworkTimeService networkTimeService = new NetworkTimeService(NetworkName + ":" + Port);
                    ServiceSetup(networkTimeService);
                    networkTime = new AmtNetworkTime(networkTimeService, this);

                    if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                    // Remote Control
                    RemoteControlService remoteControlService = new RemoteControlService(NetworkName + ":" + Port);
                    ServiceSetup(remoteControlService);
                    // Remote control and the event manager are created on every remote connection
                    // without a probe call.
                    remote = new AmtRemoteControl(this, remoteControlService);

                    // Event Manager
                    EventManagerService eventManagerService = new EventManagerService(NetworkName + ":" + Port);
                    ServiceSetup(eventManagerService);
                    events = new AmtEventManager(eventManagerService, this, false);

                    // Circuit Breaker
                    if (AmtRev >= 2 && WsManOnly == false)
                    {
                        // Circuit breaker needs revision 2 or later and SOAP. A WebException from
                        // the filter read drops it, which also prevents the remote watchdog below.
                        CircuitBreakerService circuitBreakerService = new CircuitBreakerService(NetworkName + ":" + Port);
                        ServiceSetup(circuitBreakerService);
                        circuitBreaker = new AmtCircuitBreaker(circuitBreakerService, this);
                        try
                        { circuitBreaker.GetCircuitBreakerFilters(); }
                        catch (System.Net.WebException) { circuitBreaker = null; }
                    }

                    if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                    // Remote Watchdog
                    if ((CircuitBreaker != null) && (WsManOnly == false))
                    {
                        // The remote watchdog is built only when the circuit breaker survived its
                        // probe.
                        AgentWatchdogRemoteService agentWatchdogRemoteService = new AgentWatchdogRemoteService(NetworkName + ":" + Port);
                        ServiceSetup(agentWatchdogRemoteService);
                        watchdog = new AmtWatchdogRemote(agentWatchdogRemoteService);
                    }

                    // Wireless
                    if ((WsManOnly == false) && (Network != null) && (Network.Wireless != null))
                    {
                        // Built only when the network admin wrapper reports wireless hardware, and
                        // kept only if the radio-state query succeeds.
                        WirelessConfigurationService wirelessConfigurationService = new WirelessConfigurationService(NetworkName + ":" + Port);
                        ServiceSetup(wirelessConfigurationService);
                        wireless = new AmtWireless(wirelessConfigurationService, this);
                        Boolean isOn;
                        if (wireless.IsRadioOn(out isOn) != AmtCallStatus.SUCCESS) wireless = null;
                    }

                    // Network Access Control
                    if ((WsManOnly == false) && ((AmtRev > 2) || ((AmtRev == 2) && (AmtRevMin >= 5))))
                    {
                        // Version rule: major above 2, or 2 with minor at least 5, so 2.5 and 3.0
                        // qualify and 2.4 does not.
                        EndpointAccessControlAdminService networkAccessControlService = new EndpointAccessControlAdminService(NetworkName + ":" + Port);
                        ServiceSetup(networkAccessControlService);
                        networkAccessControlAdmin = new AmtNetworkAccessControlAdmin(this, networkAccessControlService);
                    }

                    // Audit Log 
                    if (AmtRev >= 4)
                    {
                        // Audit log quickly fails if the user doesn't have permission to use it so check first
                        AuditLogService auditLogService = new AuditLogService(NetworkName + ":" + Port);
                        ServiceSetup(auditLogService);
                        // The audit-log wrapper is kept only when the status call on the general
                        // info wrapper succeeds; any exception counts as failure.
                        auditLog = new AmtAuditLog(this,auditLogService);

                        AmtCallStatus status = AmtCallStatus.FAILED_WEB_CALL;
                        try
                        { 
                           // Call getstatus to determine whether or not the user has permissions to view the audit log
                           AmtGeneralInfo.AmtAuditLogStatus auditLogStatus;
                           status = Info.GetAuditLogStatus(out auditLogStatus);
                        }
                        catch (System.Exception) { }
                        if (status != AmtCallStatus.SUCCESS)
                        {
                           auditLog = null;
                           // Failing the audit-log check also sets LimitedFeatures, which later
                           // prevents the Danbury wrapper from being tried.
                           LimitedFeatures = true;
                        }
                    }

                    // Storage
                    if ((wsMan != null) || (AmtStorageWrapper.CheckStorageWrapper() == true))
                    {
                        // Storage is offered when a WS-Management session exists or the storage
                        // wrapper check passes; both storage proxies get the same setup.
                        StorageService storageService = new StorageService(NetworkName + ":" + Port);
                        StorageAdministrationService storageAdministrationService = new StorageAdministrationService(NetworkName + ":" + Port);
                        ServiceSetup(storageService);
                        ServiceSetup(storageAdministrationService);
                        storage = new AmtStorage(this, storageAdministrationService, storageService);
                    }

                    if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                    if ((AmtRev >= 4) || (AmtRev == 0))
                    {
                       // Revision 0 also qualifies, which is the value AmtRev keeps when the
                       // version string starts with a non-numeric part.
                       RemoteAccessAdminService remoteAccessAdminService = new RemoteAccessAdminService(NetworkName + ":" + Port);
                       ServiceSetup(remoteAccessAdminService);
                       remoteAccessAdmin = new AmtRemoteAccessAdmin(this,remoteAccessAdminService);

                       if (WsMan != null)
                        {
                            // With a WS-Management session the wrapper is probed by reading
                            // policies and dropped unless the call succeeds; without one it is
                            // kept unprobed.
                            AmtCallStatus status = AmtCallStatus.FAILED_WEB_CALL;
                            AmtRemoteAccessAdmin.AmtRemoteAccessPolicy[] policies;
                            try
                            { 
                                // Call getpolicies to determine whether or not the user has permissions to view RAT policies
                                status = remoteAccessAdmin.GetRemoteAccessPolicies(out policies);
                            }
                            catch (System.Exception) { }
                            if (status != AmtCallStatus.SUCCESS) remoteAccessAdmin = null;
                        }
                    }
                }

                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                // Setup Danbury support
                if ((AmtRev >= 5) && (LimitedFeatures == false))
                {
                    // Try to use the real DHCI provider, if present.
                    try
                    {
                        // The service-backed Danbury wrapper is tried first and kept only if
                        // reading the configuration context returns success; any exception clears
                        // it.
                        DanburyService provider = new DanburyService(NetworkName + ":" + Port);
                        ServiceSetup(provider);
                        danbury = new AmtDanbury(this,provider);
                        DanburyTypes.DHCI_ConfigurationContext dummy;
                        DanburyTypes.DHCI_CommandStatus status = danbury.GetConfigOperationalContext(out dummy);
                        if (status != DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_SUCCESS) danbury = null;
                    }
                    catch (Exception)
                    {
                        danbury = null;
                    }
               }

                // The emulator is a fallback used only when no real Danbury wrapper exists, the
                // flag allows it, features are not limited, and there is no switchbox or HTTP
                // proxy. Local connections use the parameterless form; remote ones pass
                // NetworkName and port 10000.
                if ((AmtRev > 0) && (danbury == null) && (DanburyEmulatorSupport == true) && (LimitedFeatures == false) && (switchbox == null) && (HttpProxy == null))
                {
                    // Try to use the emulator if we are allowed to do so, this is a for development only and is therefore disable by default.
                    if (LocalConnection == true)
                    {
                        danbury = new AmtDanbury();
                    }
                    else
                    {
                        danbury = new AmtDanbury(NetworkName, 10000);
                    }
                    DanburyTypes.DHCI_ConfigurationContext dummy;
                    DanburyTypes.DHCI_CommandStatus status = danbury.GetConfigOperationalContext(out dummy);
                    if (status != DanburyTypes.DHCI_CommandStatus.DHCI_STATUS_SUCCESS) danbury = null;
                }

                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }

                // Do some TLS checkings
                if ((Switchbox == null) && (UseTls == true))
                {
                    // Mutual authentication setup
                    if ((UseTls == true) && (mutualAuthCert != null))
                    {
                        // Check if openssl is present
                        Environment.CurrentDirectory = Application.StartupPath;
                        // This changes the process-wide current directory to the application
                        // folder so that the relative OpenSSL path resolves. It affects every
                        // other relative path in the process.
                        if ((System.IO.Directory.Exists(".\\OpenSSL") == false) || (System.IO.File.Exists(".\\OpenSSL\\OpenSSL.exe") == false)) Warnings |= AmtConnectWarnings.OpenSslNotAvailable;
                    }

                    // Check if the authentication certificate private key is exportable
                    if ((mutualAuthCert != null) && (CertificateOperations.IsKeyExportable(mutualAuthCert) == false))
                    {
                        Warnings |= AmtConnectWarnings.AuthPrivateKeyNotExportable;
                    }

                    // Check name matching
                    if (HostnameMatch(this) == false)
                    {
                        Warnings |= AmtConnectWarnings.NameMismatch;
                    }

                    X509Certificate2[] serverCertificates = null;
                    // The certificate cache is filled elsewhere; with no entry for NetworkName the
                    // certificate is reported as invalid with PartialChain.
                    if (ServerCertificates[NetworkName] != null)
                    {
                        serverCertificates = (X509Certificate2[])ServerCertificates[NetworkName];
                    }
                    CertificateError = X509ChainStatusFlags.NoError;
                    if ((serverCertificates == null) || (serverCertificates.Length == 0))
                    {
                        Warnings |= AmtConnectWarnings.CertificateInvalid;
                        CertificateError = X509ChainStatusFlags.PartialChain;
                    }
                    else
                    {
                        // Build the trust chain
                        X509Chain chain = new X509Chain();
                        // Revocation is not checked, so an offline revocation server cannot fail
                        // the build. Entries 1 and up are supplied as extra certificates so that
                        // intermediate certificates the device sent can complete the chain.
                        chain.ChainPolicy = new X509ChainPolicy();
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                        for (int i = 1; i < serverCertificates.Length; i++)
                        {
                            chain.ChainPolicy.ExtraStore.Add(serverCertificates[i]);
                        }

                        // Entry 0 is taken as the leaf; Build returns false when any chain element
                        // has an error status.
                        if (!chain.Build(serverCertificates[0]))
                        {
                            foreach (X509ChainStatus cs in chain.ChainStatus)
                            {
                                if (cs.Status != X509ChainStatusFlags.NoError)
                                {
                                    // CertificateError keeps the first non-NoError status in
                                    // ChainStatus order.
                                    CertificateError = cs.Status;
                                    break;
                                }
                            }
                            Boolean badcerts = false;
                            // Only the first chain status decides the warning: an untrusted root
                            // or an expired certificate set their own bits, and anything else is
                            // reported as CertificateInvalid.
                            if (chain.ChainStatus[0].Status == X509ChainStatusFlags.UntrustedRoot) { Warnings |= AmtConnectWarnings.CertificateUntrusted; badcerts = true; }
                            if (chain.ChainStatus[0].Status == X509ChainStatusFlags.NotTimeValid) { Warnings |= AmtConnectWarnings.CertificateExpired; badcerts = true; }
                            if (badcerts == false) Warnings |= AmtConnectWarnings.CertificateInvalid;
                        }
                    }
                }

                // Check switchbox redirection port
                if (switchbox != null)
                {
                    // Redirection port check for switched connections.
                    if ((UseTls == true) && (switchbox.RedirectionPort != 16995)) Warnings |= AmtConnectWarnings.BadRedirectionPort;
                    else if ((UseTls == false) && (switchbox.RedirectionPort != 16994)) Warnings |= AmtConnectWarnings.BadRedirectionPort;
                }

                // We are connected
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                // Warnings never block the connection: the state becomes Connected whatever
                // Warnings holds. This includes BadRedirectionPort, set just above when a
                // switchbox redirection port is not the one expected for the TLS mode.
                ChangeState(AmtSystemObjState.Connected);
                // The lock is set only after Connected is announced, so Connect stays refused
                // until DisconnectEx clears it.
                connectlock = true;

                // Fetch cache
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                // The cache fetch runs on this connect thread, so the final callback below comes
                // after all per-wrapper callbacks.
                if (AutoFetchCache == true) FetchCache();
                // A null object in the callback marks the end of connect processing, whether or
                // not the caches were fetched.
                if (er != null) er(this, null);

                // Cleared last so that Connect keeps refusing until the whole sequence, including
                // cache fetching, has finished.
                launchThread = null;
            }
            catch (ThreadInterruptedException) { }
        }

        /// <summary>
        /// Clears only the wrappers that currently exist. It makes no network calls and leaves the
        /// wrappers themselves in place.
        /// </summary>
        public void ClearCache()
        {
            if (Network != null) Network.ClearCache();
            if (Events != null) Events.ClearCache();
            if (Info != null) Info.ClearCache();
            if (Assets != null) Assets.ClearCache();
            if (Redirection != null) Redirection.ClearCache();
            if (SecurityAdmin != null) SecurityAdmin.ClearCache();
            if (Storage != null) Storage.ClearCache();
            if (Watchdog != null) Watchdog.ClearCache();
            if (CircuitBreaker != null) CircuitBreaker.ClearCache();
            if (Wireless != null) Wireless.ClearCache();
            if (NetworkAccessControl != null) NetworkAccessControl.ClearCache();
            if (NetworkAccessControlAdmin != null) NetworkAccessControlAdmin.ClearCache();
            if (Danbury != null) Danbury.ClearCache();
            if (AuditLog != null) AuditLog.ClearCache();
            if (NetworkTime != null) NetworkTime.ClearCache();
            if (RemoteAccessAdmin != null) RemoteAccessAdmin.ClearCache();
        }

        /// <summary>
        /// Runs on its own thread from FetchCache so that a slow DNS lookup does not delay the
        /// wrapper fetches; the result ends up in the DNS cache.
        /// </summary>
        public void FetchCacheDnsName()
        {
            if (State == AmtSystemObjState.Disconnected) return;
            GetDnsName();
        }

        /// <summary>
        /// Fetches each existing wrapper's cache in a fixed order and raises OnFetchCompleted with
        /// that wrapper after each fetch. It checks State between steps so that a disconnect stops
        /// it early.
        /// </summary>
        public void FetchCache()
        {
            // The DNS thread is started before the fetches and is not waited on.
            new Thread(new ThreadStart(FetchCacheDnsName)).Start();
            try
            {
                // Clearing launchThread here covers the case where FetchCache runs on the connect
                // thread and has to stop early.
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                // The callback is also skipped if a disconnect happened during this wrapper's
                // fetch, so no handler sees a wrapper that is being torn down.
                if (Redirection != null) { Redirection.FetchCache(); if ((er != null)&&(State != AmtSystemObjState.Disconnected)) er(this, Redirection); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Network != null) { Network.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Network); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Info != null) { Info.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Info); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (SecurityAdmin != null) { SecurityAdmin.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, SecurityAdmin); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Watchdog != null) { Watchdog.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Watchdog); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (CircuitBreaker != null) { CircuitBreaker.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, CircuitBreaker); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Wireless != null) { Wireless.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Wireless); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (NetworkAccessControlAdmin != null) { NetworkAccessControlAdmin.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, NetworkAccessControlAdmin); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (RemoteAccessAdmin != null) { RemoteAccessAdmin.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, RemoteAccessAdmin); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Assets != null) { Assets.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Assets); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Storage != null) { Storage.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Storage); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Danbury != null) { Danbury.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Danbury); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
                if (Events != null) { Events.FetchCache(); if ((er != null) && (State != AmtSystemObjState.Disconnected)) er(this, Events); }
                if (State == AmtSystemObjState.Disconnected) { launchThread = null; return; }
            }
            catch (Exception) { }
        }

        // This is a temporary hack to workaround a problem with Visual Studio. If this code does not exist,
        // the Dispose() function in a derrived form class that uses these fields will fail, even
        // if the variables where not used.
        public static void PreLoadModules()
        {
            // Builds one throwaway system and one instance of each wrapper class with fixed "x"
            // arguments; nothing is stored or connected, and the locals are discarded.
            AmtSystem s = new AmtSystem("x", 1, "x", "x", false, true);
            AmtGeneralInfo c = new AmtGeneralInfo(s, new GeneralInfoService("x"));
            AmtRemoteControl m = new AmtRemoteControl(s, new RemoteControlService("x"));
            AmtNetworkAdmin n = new AmtNetworkAdmin(s, new NetworkAdministrationService("x"));
            AmtAssetManager a = new AmtAssetManager(s, new HardwareAssetService("x"));
            AmtEventManager e = new AmtEventManager(new EventManagerService("x"), s, false);
            AmtRedirect r = new AmtRedirect(new RedirectionService("x"), s);
            AmtStorage k = new AmtStorage(s, new StorageAdministrationService("x"), new StorageService("x"));
            AmtStorageWrapper j = new AmtStorageWrapper(s, "x", "x", "x", Guid.Empty);
            AmtWatchdogRemote w = new AmtWatchdogRemote(new AgentWatchdogRemoteService("x"));
            AmtWatchdogLocal wl = new AmtWatchdogLocal(s, new AgentWatchdogLocalService("x"));
            AmtSecurityAdmin ss = new AmtSecurityAdmin(new SecurityAdministrationService("x"), s);
            AmtCircuitBreaker sss = new AmtCircuitBreaker(new CircuitBreakerService("x"), s);
            AmtWireless ssss = new AmtWireless(new WirelessConfigurationService("x"), s);
            AmtNetworkAccessControl sssss = new AmtNetworkAccessControl(s, new EndpointAccessControlService("x"));
            AmtNetworkAccessControlAdmin ssssss = new AmtNetworkAccessControlAdmin(s, new EndpointAccessControlAdminService("x"));
            AmtRemoteAccessAdmin sssssss = new AmtRemoteAccessAdmin(s, new RemoteAccessAdminService("x"));
            AmtNetworkTime ssssssss = new AmtNetworkTime(new NetworkTimeService("x"), s);
            AmtAuditLog sssssssss = new AmtAuditLog(s, new AuditLogService("x"));
        }

        /// <summary>
        /// Searches the current user's personal store first and then the current user's root store,
        /// returning the first exact match or null. A null thumbprint returns null without opening
        /// any store.
        /// </summary>
        public static X509Certificate2 GetCertificateFromThumbprint(string thumbprint)
        {
            if (thumbprint == null) return null;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2 cert = null;
            foreach (X509Certificate2 c in store.Certificates)
            {
                // CompareTo is case-sensitive, so the argument must use the same letter case as
                // the Thumbprint property, which gives uppercase hex.
                if (c.Thumbprint.CompareTo(thumbprint) == 0)
                {
                    cert = c;
                    break;
                }
            }
            store.Close();
            // A match in the personal store wins, and the root store is then not opened.
            if (cert != null) return cert;

            System.Security.Cryptography.X509Certificates.X509Store store2;
            store2 = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store2.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 c in store2.Certificates)
            {
                if (c.Thumbprint.CompareTo(thumbprint) == 0)
                {
                    cert = c;
                    break;
                }
            }
            store2.Close();
            return cert;
        }

        /// <summary>
        /// One-entry DNS cache. Once GetDnsEntryCacheValid is true, GetDnsEntry returns the stored
        /// entry, even a null one, without another lookup.
        /// </summary>
        System.Net.IPHostEntry GetDnsEntryCache = null;
        Boolean GetDnsEntryCacheValid = false;
        /// <summary>
        /// Lets a caller supply an already resolved entry, which also replaces a cached failure.
        /// </summary>
        public void SetDnsEntryCache(System.Net.IPHostEntry entry)
        {
            GetDnsEntryCache = entry;
            GetDnsEntryCacheValid = true;
        }

        public System.Net.IPHostEntry GetDnsEntry()
        {
            // Uses the cache even when the earlier lookup failed, so a null result stays until
            // SetDnsEntryCache is called.
            if (GetDnsEntryCacheValid == true) return GetDnsEntryCache;
            System.Net.IPHostEntry dnsEntry = null;
            try { dnsEntry = System.Net.Dns.GetHostEntry(HostName); }
            catch (Exception) { }
            // A failed lookup (exception swallowed above) is cached as null and marked valid.
            if (dnsEntry != null) GetDnsEntryCache = dnsEntry; else GetDnsEntryCache = null;
            GetDnsEntryCacheValid = true;
            return GetDnsEntryCache;
        }

        /// <summary>
        /// Returns an empty string instead of null when resolution failed, so callers can use the
        /// result without a null check.
        /// </summary>
        public string GetDnsName()
        {
            System.Net.IPHostEntry dnsEntry = GetDnsEntry();
            if (dnsEntry == null) return "";
            return dnsEntry.HostName;
        }

        public Boolean IsMobile
        {
            // Examples: 2.5 and 2.9 are true, 2.4 is false, and any 4.x is true; 3.x and 5.x are
            // false.
            get { if (((AmtRev == 2) && (AmtRevMin >= 5)) || (AmtRev == 4)) return true; else return false; }
        }

        public static Boolean HostnameMatch(AmtSystem system)
        {
            // Switchbox connections and revision-1 devices always count as matching, so they never
            // get a name-mismatch warning.
            if ((system.Switchbox != null) || (system.AmtRev == 1)) return true;

            string hostname = system.HostName;
            string dnsname = system.GetDnsName();

            // Check hostname
            if (system.UseTls == true)
            {
                // Only TLS connections can match; a plain connection falls through to false.
                X509Certificate2[] serverCertificates = system.GetTlsCertificates();
                if ((serverCertificates == null) || (serverCertificates.Length == 0)) return false;
                // Only the first cached certificate, the server's own, is checked; its common
                // names are compared with the host name, ignoring case.
                string[] names = CertificateOperations.GetCertificateCommonNames(serverCertificates[0]);
                foreach (string s in names) { if (String.Compare(hostname, s, true) == 0) return true; }
            }

            return false;
        }

        public void SetMPS(String hostname, ushort httpport, ushort socksport)
        {
            SetMPS(hostname, httpport, socksport, null, null);
        }

        /// <summary>
        /// Routes HTTP traffic through a web proxy at host:httpport and redirection traffic through
        /// a SOCKS proxy on the same host at socksport.
        /// </summary>
        public void SetMPS(String hostname, ushort httpport, ushort socksport, String username, String password)
        {
            System.Net.NetworkCredential cred = null;
            
            // A proxy credential is created only when both user name and password are given;
            // otherwise the proxy is used without credentials.
            if ((username != null) && (password != null))
            {
                cred = new System.Net.NetworkCredential(username,password);
            }
            // The second argument, false, means local addresses are not bypassed, so even local
            // hosts go through the proxy.
            HttpProxy = new System.Net.WebProxy(hostname + ":" + httpport, false, null, cred);
            SocksProxy = new AmtRedirectorWrapper.SOCKSProxy();
            SocksProxy.server = hostname;
            // The SOCKS settings take the user name and password as given, including nulls.
            SocksProxy.port = socksport;
            SocksProxy.user = username;
            SocksProxy.password = password;
        }

        /// <summary>
        /// Takes effect only for services and wrappers created afterwards; ServiceSetup has already
        /// copied the proxy into existing proxies, and the redirector wrapper captured SocksProxy
        /// when it was created.
        /// </summary>
        public void ClearMPS()
        {
            HttpProxy = null;
            SocksProxy = null;
        }

        /// <summary>
        /// Sends a GET, or a POST when postData is given, to a path on the device or switchbox and
        /// returns the response body as a string, or null on failure.
        /// </summary>
        private string LoadDocument(string directiveObj, string postData)
        {
            System.Net.HttpWebRequest myHttpWebRequest1 = null;
            String url;
            // Up to three attempts. Only an IOException while creating the request or writing the
            // body causes a retry; other exceptions propagate to the caller.
            int sendCount = 3; // Number of times to attempt to send the command
            if (Switchbox == null)
            {
                // Direct connections use HostName and the configured port. Switchbox connections
                // use the switchbox's host and port, with the same path appended.
                if (UseTls == true) { url = "https://" + HostName + ":" + Port + "/" + directiveObj; } else { url = "http://" + HostName + ":" + Port + "/" + directiveObj; }
            } else {
                if (UseTls == true) { url = "https://" + Switchbox.HostName + ":" + Switchbox.Port + "/" + directiveObj; } else { url = "http://" + Switchbox.HostName + ":" + Switchbox.Port + "/" + directiveObj; }
            }
            AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallAttempt, url, postData);
            while (sendCount > 0)
            {
                sendCount--;
                try
                {
                    myHttpWebRequest1 = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                    myHttpWebRequest1.Timeout = (ManageabilityStack.Properties.Settings.Default.HttpTimeout) * 1000;
                    myHttpWebRequest1.Proxy = HttpProxy;
                    myHttpWebRequest1.PreAuthenticate = true;
                    // Unlike ServiceSetup, requests here are grouped by HostName rather than
                    // NetworkName.
                    myHttpWebRequest1.ConnectionGroupName = HostName;
                    // Credentials are rebuilt on every attempt for the same URL; the Kerberos
                    // target registration happens only on the first one.
                    myHttpWebRequest1.Credentials = GetCredentials(url);
                    if (postData != null)
                    {
                        // The body is UTF-8 encoded, and ContentLength is the encoded byte count,
                        // not the character count.
                        byte[] bytes = Encoding.UTF8.GetBytes(postData);
                        myHttpWebRequest1.Method = "POST";
                        myHttpWebRequest1.ContentType = "application/octet";
                        myHttpWebRequest1.ContentLength = bytes.Length;
                        Stream stream = myHttpWebRequest1.GetRequestStream();
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                    }
                    // -1 marks success and ends the loop. For example, attempts failing twice and
                    // then succeeding take sendCount 3→2→1→0, and the third attempt's success sets
                    // it to -1.
                    sendCount = -1; // Supress the attempt
                }
                catch (System.IO.IOException) { }
            }
            // A count of exactly 0 means all three attempts threw an IOException.
            if ((sendCount == 0) || (myHttpWebRequest1 == null))
            {
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);
                return null;
            }

            System.Net.HttpWebResponse res = null;
            // Any HTTP error status arrives as a WebException and is logged; the method returns
            // null rather than throwing.
            try { res = (System.Net.HttpWebResponse)myHttpWebRequest1.GetResponse(); }
            catch (System.Net.WebException ex)
            {
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);
                AmtDebugForm.LogException(this, ex);
                return null;
            }
            if (res == null)
            {
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);
                return null;
            }

            // The body is read in 200-byte chunks and appended until Read returns 0 at end of
            // stream.
            Byte[] buffer = new Byte[200];
            StringBuilder sb = new StringBuilder();
            int r;
            while ((r = res.GetResponseStream().Read(buffer, 0, 200)) != 0) sb.Append(Encoding.UTF8.GetString(buffer, 0, r));
            return sb.ToString();
        }

        /// <summary>
        /// Intel(r) AMT General Information
        /// </summary>
        public AmtGeneralInfo Info
        {
            get
            {
                // Null until ConnectEx creates it, either inside TryConnect's local probe or
                // afterwards for remote and full-feature local connections.
                return info;
            }
        }

        /// <summary>
        /// Intel(r) AMT Remote Control
        /// </summary>
        public AmtRemoteControl Remote
        {
            get
            {
                // Set only on remote connections; null for local ones.
                return remote;
            }
        }

        /// <summary>
        /// Intel(r) AMT Network Administration
        /// </summary>
        public AmtNetworkAdmin Network
        {
            get
            {
                // Set only on remote connections where SOAP is available; if its creation throws,
                // the connect is aborted.
                return network;
            }
        }

        /// <summary>
        /// Intel(r) AMT Asset Manager
        /// </summary>
        public AmtAssetManager Assets
        {
            get
            {
                return assets;
            }
        }

        /// <summary>
        /// Intel(r) AMT Event Manager
        /// </summary>
        public AmtEventManager Events
        {
            get
            {
                return events;
            }
        }

        /// <summary>
        /// Intel(r) AMT Redirection Service
        /// </summary>
        public AmtRedirect Redirection
        {
            get
            {
                return redirection;
            }
        }

        /// <summary>
        /// Intel(r) AMT Storage Management
        /// </summary>
        public AmtStorage Storage
        {
            get
            {
                return storage;
            }
        }

        /// <summary>
        /// AMT Watchdog Manager
        /// </summary>
        public AmtWatchdogRemote Watchdog
        {
            get
            {
                // Non-null only when the circuit breaker survived its probe on a remote SOAP
                // connection.
                return watchdog;
            }
        }

        /// <summary>
        /// AMT Watchdog Local Manager
        /// </summary>
        public AmtWatchdogLocal WatchdogLocal
        {
            get
            {
                // Set only for local connections without limited features.
                return watchdogLocal;
            }
        }

        /// <summary>
        /// AMT Security Administration Management
        /// </summary>
        public AmtSecurityAdmin SecurityAdmin
        {
            get
            {
                // On a remote connection this is the instance rebuilt after TryConnect; on a local
                // one TryConnect leaves it null.
                return securityAdmin;
            }
        }

        /// <summary>
        /// AMT Circuit Breaker Management
        /// </summary>
        public AmtCircuitBreaker CircuitBreaker
        {
            get
            {
                return circuitBreaker;
            }
        }

        /// <summary>
        /// AMT Wireless Management
        /// </summary>
        public AmtWireless Wireless
        {
            get
            {
                // Kept only if the radio-state query succeeded during connect.
                return wireless;
            }
        }

        /// <summary>
        /// AMT ENforcement
        /// </summary>
        public AmtNetworkAccessControl NetworkAccessControl
        {
            get
            {
                return networkAccessControl;
            }
        }

        /// <summary>
        /// AMT ENforcement Admin
        /// </summary>
        public AmtNetworkAccessControlAdmin NetworkAccessControlAdmin
        {
            get
            {
                return networkAccessControlAdmin;
            }
        }

        /// <summary>
        /// AMT 3rd Party Peripheral Support Admin
        /// </summary>
        public AmtRemoteAccessAdmin RemoteAccessAdmin
        {
            get
            {
                // Null when the policy read failed during connect on a WS-Management-capable
                // device.
                return remoteAccessAdmin;
            }
        }

        /// <summary>
        /// AMT Network Time
        /// </summary>
        public AmtNetworkTime NetworkTime
        {
            get
            {
                return networkTime;
            }
        }

        /// <summary>
        /// AMT AuditLog
        /// </summary>
        public AmtAuditLog AuditLog
        {
            get
            {
                // Null when the user could not read the audit-log status during connect.
                return auditLog;
            }
        }

        /// <summary>
        /// AMT WakeOnLan
        /// </summary>
        public AmtWakeOnEvent WakeOnEvent
        {
            get
            {
                // Non-null only when the version probe succeeded during a local connect.
                return wakeonevent;
            }
        }

        /// <summary>
        /// AMT Danbury
        /// </summary>
        public AmtDanbury Danbury
        {
            get
            {
                // Either the service-backed wrapper or the emulator form, whichever passed the
                // configuration-context check.
                return danbury;
            }
        }

        public AmtSystemObjState State
        {
            get
            {
                // Read by the connect and fetch loops at each checkpoint to detect a disconnect
                // made from another thread.
                return objState;
            }
        }

        private void ChangeState(AmtSystemObjState newstate)
        {
            // The transition is logged before it takes effect, so the log shows the intended state
            // even if a handler throws.
            AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, HostName + " changing state to " + newstate.ToString());
            objState = newstate;
            // Handlers run synchronously on the thread that changed the state, which may be the
            // caller, the connect thread or the disconnect thread.
            if (es != null) es(this);
        }
    }
}
