using System;
using System.Text;
using System.IO;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Intel.Manageability.KVM
{
    /// <summary>
    /// Class that contains the user Configuration for the KVM viewer.
    /// <para>Configuration class used for the VNC Viewer connection was designed so as the connection properties could be easilly accessed and also modified. The Configuration Manager takes advantage of the Singleton model so as not to disrupt the connection properties when different instances are accessed.</para>
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Enum that defines the KVM State capability values.
        /// </summary>
        [Description("KVM State")]
        public enum KVM_STATE : int
        {
            /// <summary>
            /// KVM is Ready. Enables default port only.
            /// </summary>
            [AttributeEnumOrder(0), Description("KVM Enable Default Port Only")] KVM_DEFAULT_PORT_ENABLE_ONLY = 0,

            /// <summary>
            /// KVM is Ready. Enables redirection ports only.
            /// </summary>
            [AttributeEnumOrder(1), Description("KVM Enable Redirection Ports Only")] KVM_REDIRECTION_ENABLE_ONLY = 1,

            /// <summary>
            /// KVM is Ready.
            /// </summary>
            [AttributeEnumOrder(2), Description("KVM Enable")] KVM_STATE_ENABLE = 2,

            /// <summary>
            /// KVM is Not Ready.
            /// </summary>
            [AttributeEnumOrder(3), Description("KVM Disable")] KVM_STATE_DISABLED = 3
        }

        /// <summary>
        /// KVM ENUM Port mode
        /// </summary>
        [Description("KVM Port Mode")]
        public enum KVM_PORT_MODE : int
        {
            /// <summary>
            /// Port Zero
            /// </summary>
            [AttributeEnumOrder(1), Description("Default Port")] KVM_PORT_MODE_DEFAULT = 0,

            /// <summary>
            /// Its AttributeEnumOrder of 2 places it second in ordered lists, while its numeric
            /// value is 1.
            /// </summary>
            [AttributeEnumOrder(2), Description("Redirection Ports")] KVM_PORT_MODE_REDIRECTION = 1
        }  

        /// <summary>
        /// Enum that defines the KVM Status Values.
        /// </summary>
        public enum KVM_VIEWER_STATES: int
        {
            /// <summary>
            /// The viewer is configured and available to start a KVM session.
            /// </summary>
            KVM_VIEWER_READY = 0,
            /// <summary>
            /// The viewer is currently facilitating a KVM session.
            /// </summary>
            KVM_VIEWER_CONNECTED = 1,
            /// <summary>
            /// The viewer is currently trying to connect to the platform.
            /// </summary>
            KVM_VIEWER_CONNECTING = 2
        }

        /// <summary>
        /// Enum that defines the OPT-IN Policy state capability values.
        /// </summary>
        [Description("Opt-In Policy State")]
        public enum OPT_IN_POLICY : int
        {
            /// <summary>
            /// The platform will automatically permit the KVM connection.
            /// </summary>
            [AttributeEnumOrder(1), Description("Opt-In Disable")] OPT_IN_POLICY_DISABLE = 0,
            
            /// <summary>
            /// The remote user requires permission from a local user before the KVM session may be initiated.
            /// </summary>
            [AttributeEnumOrder(2), Description("Opt-In Enable")] OPT_IN_POLICY_ENABLE = 1
        }
       
        /// <summary>
        /// Enum that defines the Visible Screen capability values.
        /// </summary>
        [Description("Default visible monitor")]
        public enum VISIBLE_SCREEN : int
        { 
            /// <summary>
            /// Default Monitor
            /// </summary>
            [AttributeEnumOrder(1), Description("Monitor 0")] VISIBLE_SCREEN_DEFAULT_SCREEN = 0,
            /// <summary>
            /// Its AttributeEnumOrder of 2 places it second in ordered lists, while its numeric
            /// value is 1.
            /// </summary>
            [AttributeEnumOrder(2), Description("Monitor 1")] VISIBLE_SCREEN_EXTERNAL_SCREEN = 1
        }
     
        /// <summary>
        /// Enum that defines the Remote Control Operation capability values.
        /// </summary>
        [Description("Remote Control")]
        public enum REMOTE_CONTROL_OPERATION : int
        {
            /// <summary>
            /// PowerUp
            /// </summary>
            [AttributeEnumOrder(1), Description("Power Up")] REMOTE_CONTROL_OPERATION_POWER_UP = 2,

            /// <summary>
            /// Reset
            /// </summary>
            [AttributeEnumOrder(3), Description("Reset")] REMOTE_CONTROL_OPERATION_RESET = 10
        }
     
        /// <summary>
        /// Enum that defines the Encoding Type capability values.
        /// </summary>
        [Description("Encoding")]
        public enum ENCODING_TYPE : int
        {
            /// <summary>
            /// ZRLE
            /// </summary>
            [AttributeEnumOrder(1), Description("ZRLE")] ENCODING_TYPE_ZRLE = 16,
            
            /// <summary>
            /// Raw
            /// </summary>
            [AttributeEnumOrder(2), Description("Raw")] ENCODING_TYPE_RAW = 0
        }
        
        /// <summary>
        /// Enum that defines the Color Level capability values.
        /// </summary>
        [Description("Color Level")]
        public enum COLOR_LEVEL : int
        {
            /// <summary>
            /// Full
            /// </summary>
            [AttributeEnumOrder(1), Description("Full (All Available Colors)")] COLOR_LEVEL_FULL = 135174,
            /// <summary>
            /// These values are passed through as the viewer's colour setting, not as a colour
            /// count. They must not be reordered or renumbered.
            /// </summary>
            [AttributeEnumOrder(2), Description("Medium (32768 Colors)")] COLOR_LEVEL_MEDIUM = 135173,
            
            /// <summary>
            /// Its AttributeEnumOrder is 4, so any list built from that order has a gap after
            /// Medium.
            /// </summary>
            [AttributeEnumOrder(4), Description("Very Low(256 Colors)")] COLOR_LEVEL_VERY_LOW = 198659
        }
            public struct KVMCapabilities {
            public KVM_STATE kvmState;
            public bool optInPolicyEnable;
            public VISIBLE_SCREEN visibleScreen;
            public uint tcpSessionTimeout;
            public uint optInPolicyTimeout;
            public bool linkPolicyEnable;
            public string rfbPassword;
        }

        /// <summary>
        /// This is a text constant, not a setting. Code that compares against it must use exactly
        /// this spelling.
        /// </summary>
        public const string FullScreen = "Full Screen";

        #region Settings
        /// <summary>
        /// These five fields hold the process-wide singletons of each settings group. Every
        /// Configuration instance therefore shares the same objects, and a change made through one
        /// reference shows through all others.
        /// </summary>
        private BasicSettings _basic;
        private CertificateSettings _certificate;
        private ProxySettings _proxy;
        private RFBSettings _rfb;
        private WSMANSettings _wsman;

        /// <summary>
        /// Basic connection settings.
        /// </summary>
        public BasicSettings Basic
        {
            // This returns the shared instance itself, not a copy, so callers can change its
            // properties directly.
            get
            {
                return _basic;
            }
        }

        /// <summary>
        /// Certificate settings.
        /// </summary>
        public CertificateSettings Certificate
        {
            get
            {
                return _certificate;
            }
        }

        /// <summary>
        /// Proxy settings.
        /// </summary>
        public ProxySettings Proxy
        {
            get
            {
                return _proxy;
            }
        }

        /// <summary>
        /// RFB settings.
        /// </summary>
        public RFBSettings RFB
        {
            get
            {
                return _rfb;
            }
        }

        /// <summary>
        /// WSMAN settings.
        /// </summary>
        public WSMANSettings WSMAN
        {
            get
            {
                return _wsman;
            }
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Static instance of Configuration.
        /// </summary>
        private static Configuration _configuration = null;

        /// <summary>
        /// Static method that return the data members of Configuration.
        /// </summary>
        public static Configuration GetInstance() 
        {
            // Locking on the type object means only one thread can create the outer instance. The
            // nested GetInstance methods called from the constructor take no lock of their own.
            lock(typeof(Configuration))
            {
                // The instance is created only on the first call. Every later call returns the
                // same object, so settings made earlier in the session are kept.
                if( null == _configuration )
                {
                    _configuration = new Configuration();
                }
            }

            return _configuration;
        }
        /// <summary>
        /// Default private constructor.
        /// </summary>
        private Configuration()
        {
            // Each group is fetched through its own GetInstance rather than built here. A group
            // already created elsewhere is reused, and its values are not reset.
            _basic = BasicSettings.GetInstance();
            _certificate = CertificateSettings.GetInstance();
            _proxy = ProxySettings.GetInstance();
            _rfb = RFBSettings.GetInstance();
            _wsman = WSMANSettings.GetInstance();
        }
        #endregion

        #region Basic Settings
        /// <summary>
        /// Holds the host, credentials and transport flags for one platform. There is a single
        /// instance for the whole process.
        /// </summary>
        public class BasicSettings
        {
            /// <summary>
            /// These constants are not read by the constructor, which starts the username and
            /// password empty.
            /// </summary>
            private const string DEFAULT_USERNAME = "admin";
            private const string DEFAULT_PASSWORD = "admin";
            #region Members
            /// <summary>
            /// Static instance of Settings.
            /// </summary>
            private static BasicSettings _instance = null;

            /// <summary>
            /// String with the host name or IP address of the platform.
            /// </summary>
            private string _amtHost;

            /// <summary>
            /// RFB password for the KVM Session
            /// </summary>
            private string _rfbPassword;

            /// <summary>
            /// String with the Manageability username of the platform.
            /// </summary>
            private string _amtUsername;

            /// <summary>
            /// String with the Manageability password of the platform.
            /// </summary>
            private string _amtPassword;

            /// <summary>
            /// Boolean that indicates whether TLS is present or not
            /// </summary>
            private bool _tlsEnable;
            
            /// <summary>
            /// Boolean that indicates whether CIRA is present and accessible or not
            /// </summary>
            private bool _ciraEnable;
            
            /// <summary>
            /// Boolean that indicates whether to use Windows Authentication
            /// </summary>
            private bool _windowsAuthentication;

            /// <summary>
            /// Starts as KVM_PORT_MODE_DEFAULT, the single default port. Set it to the redirection
            /// mode to use the redirection ports instead.
            /// </summary>
            private KVM_PORT_MODE _portMode;
            #endregion

            #region Methods
            /// <summary>
            /// Static method that return the Singleton instance of Settings.
            /// </summary>
            public static BasicSettings GetInstance()
            {
                // This check has no lock. Two threads calling here for the first time at once
                // could each create an instance.
                if( null == _instance )
                {
                    _instance = new BasicSettings();
                }

                return _instance;
            }

            /// <summary>
            /// Default private constructor.
            /// </summary>
            private BasicSettings()
            {
                // All strings start empty rather than null, so code that compares against
                // String.Empty works before anything is set.
                _amtHost = String.Empty;
                _rfbPassword = String.Empty;
                _amtUsername = String.Empty;
                _amtPassword = String.Empty;
                // TLS, CIRA and Windows authentication all start off and must be turned on
                // explicitly.
                _tlsEnable = false;
                _ciraEnable = false;
                _windowsAuthentication = false;
                _portMode = KVM_PORT_MODE.KVM_PORT_MODE_DEFAULT;
            }

            /// <summary>
            /// Property that returns the host name of the platform.
            /// </summary>
            public string AmtHost
            {
                get
                {
                    return _amtHost;
                }
                set
                {
                    // The value is stored as given. Null or empty is not rejected here.
                    _amtHost = value;
                }
            }

            /// <summary>
            /// Property that returns the RFB password for the KVM Session.
            /// </summary>
            public string RFBPassword
            {
                get
                {
                    return _rfbPassword;
                }
                set
                {
                    // The value is stored as given, with no length or character check.
                    _rfbPassword = value;
                }
            }

            /// <summary>
            /// Property that returns the Manageability username of the platform.
            /// </summary>
            public string AmtUsername
            {
                get
                {
                    return _amtUsername;
                }
                set
                {
                    _amtUsername = value;
                }
            }

            /// <summary>
            /// Property that returns the Manageability password of the platform.
            /// </summary>
            public string AmtPassword
            {
                get
                {
                    return _amtPassword;
                }
                set
                {
                    // The value is kept in memory as a plain string.
                    _amtPassword = value;
                }
            }
            /// <summary>
            /// Property that returns whether TLS is enabled at the platform
            /// </summary>
            public bool TlsEnable
            {
                get
                {
                    return _tlsEnable;
                }
                set
                {
                    _tlsEnable = value;
                }
            }
            /// <summary>
            /// Property that returns whether CIRA is enabled at the platform
            /// </summary>
            public bool CIRAEnable
            {
                get
                {
                    return _ciraEnable;
                }
                set
                {
                    _ciraEnable = value;
                }
            }

            /// <summary>
            /// Property that returns whether Windows authentication need to be used or not
            /// </summary>
            public bool WindowsAuthentication
            {
                get
                {
                    return _windowsAuthentication;
                }
                set
                {
                    _windowsAuthentication = value;
                }
            }
            /// <summary>
            /// Property that returns the KVM port mode to use for connecting
            /// </summary>
            public KVM_PORT_MODE PortMode
            {
                get
                {
                    return _portMode;
                }
                set 
                {
                    _portMode = value;
                }
            }
            #endregion
        }
        #endregion

        #region Certificate Settings
        /// <summary>
        /// Holds the file names and password for the root and personal certificates. There is one
        /// shared instance.
        /// </summary>
        public class CertificateSettings
        {
            /// <summary>
            /// Static instance of CertificateSettings.
            /// </summary>
            private static CertificateSettings _certificateSettings = null;

            /// <summary>
            /// String with the Root Certificate File name.
            /// </summary>
            private string _rootCertificate;

            /// <summary>
            /// String with the Personal Certificate File name.
            /// </summary>
            private string _personalCertificate;

            /// <summary>
            /// String with the Personal Certificate password.
            /// </summary>
            private string _personalCertificatePwd;

            /// <summary>
            /// All three values start empty, which PersonalCertificateSubject treats as no
            /// certificate configured.
            /// </summary>
            private CertificateSettings()
            {
                _rootCertificate = String.Empty;
                _personalCertificate = String.Empty;
                _personalCertificatePwd = String.Empty;
            }

            /// <summary>
            /// This check has no lock, unlike Configuration.GetInstance.
            /// </summary>
            public static CertificateSettings GetInstance()
            {
                if (null == _certificateSettings)
                {
                    _certificateSettings = new CertificateSettings();
                }

                return _certificateSettings;
            }

            public string RootCertificate
            {
                get
                {
                    return _rootCertificate;
                }
                set
                {
                    // This stores a file name, not the certificate content. The file is only
                    // opened when it is read.
                    _rootCertificate = value;
                }
            }

            public string PersonalCertificate
            {
                get
                {
                    return _personalCertificate;
                }
                set
                {
                    // This stores a file name. PersonalCertificateSubject reads the file again on
                    // every access.
                    _personalCertificate = value;
                }
            }

            /// <summary>
            /// Computed on every read and never cached. The file may change between reads, and a
            /// missing or unreadable file throws from File.ReadAllText.
            /// </summary>
            public string PersonalCertificateSubject
            {
                get
                {
                    // An empty path means no personal certificate is set, so the subject is empty
                    // and no file access happens.
                    if (PersonalCertificate == String.Empty)
                        return String.Empty;

                    // The whole file is read as text, so the certificate must be in PEM form, not
                    // binary DER.
                    String CertContent = File.ReadAllText(PersonalCertificate);
                    // Any text before the first PEM header, such as a private key block, is
                    // skipped by starting from this index.
                    int CertStartIndex = CertContent.IndexOf("-----BEGIN CERTIFICATE-----");
                    // A file with no PEM certificate header gives an empty subject instead of an
                    // exception.
                    if (CertStartIndex == -1)
                        return String.Empty;
                    // This takes everything from the header to the end of the file. If the file
                    // has several blocks, only the first certificate is expected to be decoded.
                    String Cert = CertContent.Substring(CertStartIndex);
                    // ASCII is enough because PEM text is Base64 with ASCII headers. A header with
                    // malformed content after it throws a CryptographicException.
                    X509Certificate2 PersonalCert = new X509Certificate2(System.Text.Encoding.ASCII.GetBytes(Cert));

                    // This is the distinguished name string that X509Certificate2 builds, for
                    // example "CN=name, O=org".
                    return PersonalCert.Subject;
                }
            }

            public string PersonalCertificatePwd
            {
                get
                {
                    return _personalCertificatePwd;
                }
                set
                {
                    // This is kept in memory as a plain string, and nothing in this class reads
                    // it.
                    _personalCertificatePwd = value;
                }
            }
        }
        #endregion

        #region Proxy Settings
        /// <summary>
        /// Holds separate HTTP and SOCKS proxy settings. An empty host for either one means that
        /// proxy is not used.
        /// </summary>
        public class ProxySettings
        {
            #region Constants
            /// <summary>
            /// These ports are applied in the constructor. They remain the port even when no host
            /// is set, but they are not used until a host is given.
            /// </summary>
            public const ushort DEFAULT_PROXY_HTTP_PORT = 8080;
            public const ushort DEFAULT_PROXY_SOCKS_PORT = 8090;
            #endregion

            #region Members
            /// <summary>
            /// Static instance of ProxySettings.
            /// </summary>
            private static ProxySettings _proxySettings = null;
            
            /// <summary>
            /// String with the Proxy host name or IP address.
            /// </summary>
            private string _proxyHostHttp;

            /// <summary>
            /// UShort with the Proxy port.
            /// </summary>
            private ushort _proxyPortHttp;

            /// <summary>
            /// String with the Proxy username.
            /// </summary>
            private string _proxyUsernameHttp;

            /// <summary>
            /// String with the Proxy password.
            /// </summary>
            private string _proxyPasswordHttp;

            /// <summary>
            /// String with the Proxy host name or IP address.
            /// </summary>
            private string _proxyHostSocks;

            /// <summary>
            /// UShort with the Proxy port.
            /// </summary>
            private ushort _proxyPortSocks;

            /// <summary>
            /// String with the Proxy username.
            /// </summary>
            private string _proxyUsernameSocks;

            /// <summary>
            /// String with the Proxy password.
            /// </summary>
            private string _proxyPasswordSocks;
            #endregion

            #region Methods
            /// <summary>
            /// Default private constructor.
            /// </summary>
            private ProxySettings()
            {
                 // The hosts start empty, so FullProxyNameHttp and FullProxyNameSocks return empty
                 // until a host is set.
                 _proxyHostHttp = String.Empty;
                _proxyUsernameHttp = String.Empty;
                _proxyPasswordHttp = String.Empty;
                _proxyPortHttp = DEFAULT_PROXY_HTTP_PORT;

                _proxyHostSocks = String.Empty;
                _proxyUsernameSocks = String.Empty;
                _proxyPasswordSocks = String.Empty;
                _proxyPortSocks = DEFAULT_PROXY_SOCKS_PORT;
            }

            /// <summary>
            /// Static method that return the Singleton instance of Settings.
            /// </summary>
            public static ProxySettings GetInstance()
            {
                // This check has no lock, unlike Configuration.GetInstance.
                if (null == _proxySettings)
                {
                    _proxySettings = new ProxySettings();
                }

                return _proxySettings;
            }

            /// <summary>
            /// Property that sets and returns the proxy host.
            /// </summary>
            public string ProxyHostHttp
            {
                get
                {
                    return _proxyHostHttp;
                }
                set
                {
                    // The value is stored without trimming. A host of only spaces is not treated
                    // as empty by BuildProxyURL.
                    _proxyHostHttp = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy port.
            /// </summary>
            public ushort ProxyPortHttp
            {
                get
                {
                    return _proxyPortHttp;
                }
                set
                {
                    // Because this is a ushort, the value is limited to 0 to 65535. Zero is
                    // accepted and would appear in the URL as ":0".
                    _proxyPortHttp = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy username.
            /// </summary>
            public string ProxyUsernameHttp
            {
                get
                {
                    return _proxyUsernameHttp;
                }
                set
                {
                    _proxyUsernameHttp = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy password.
            /// </summary>
            public string ProxyPasswordHttp
            {
                get
                {
                    return _proxyPasswordHttp;
                }
                set
                {
                    _proxyPasswordHttp = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy host.
            /// </summary>
            public string ProxyHostSocks
            {
                get
                {
                    return _proxyHostSocks;
                }
                set
                {
                    _proxyHostSocks = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy port.
            /// </summary>
            public ushort ProxyPortSocks
            {
                get
                {
                    return _proxyPortSocks;
                }
                set
                {
                    _proxyPortSocks = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy username.
            /// </summary>
            public string ProxyUsernameSocks
            {
                get
                {
                    return _proxyUsernameSocks;
                }
                set
                {
                    _proxyUsernameSocks = value;
                }
            }

            /// <summary>
            /// Property that sets and returns the proxy password.
            /// </summary>
            public string ProxyPasswordSocks
            {
                get
                {
                    return _proxyPasswordSocks;
                }
                set
                {
                    _proxyPasswordSocks = value;
                }
            }

            /// <summary>
            /// Property that returns the full Proxy name of the platform.
            /// </summary>
            public string FullProxyNameHttp
            {
                get
                {
                    // With host "proxy" and the default port, the result is "proxy:8080".
                    return BuildProxyURL(_proxyHostHttp, _proxyPortHttp);
                }
            }

            /// <summary>
            /// Property that returns the full Proxy name of the platform.
            /// </summary>
            public string FullProxyNameSocks
            {
                get
                {
                    // With host "proxy" and the default port, the result is "proxy:8090".
                    return BuildProxyURL(_proxyHostSocks, _proxyPortSocks);
                }
            }

            /// <summary>
            /// Private method that return the full Proxy name.
            /// </summary>
            private string BuildProxyURL(string proxyHost, ushort proxyPort)
            {
                // Only an exact empty string counts as no proxy. A null host falls through and
                // produces ":" followed by the port.
                if (proxyHost == String.Empty)
                {
                    return String.Empty;
                }

                // No scheme is added and IPv6 addresses are not bracketed, so the result is a
                // plain "host:port" string.
                return proxyHost + ":" + proxyPort;
            }
            #endregion
        }
        #endregion

        #region RFBSettings
        /// <summary>
        /// Holds the RFB framebuffer encoding and colour depth sent to the viewer. There is one
        /// shared instance.
        /// </summary>
        public class RFBSettings
        {
            /// <summary>
            /// Static instance of Settings.
            /// </summary>
            private static RFBSettings _instance = null;

            /// <summary>
            /// Enum with the Encoding type.
            /// </summary>
            private ENCODING_TYPE _encoding;

            /// <summary>
            /// Enum with the Color Level.
            /// </summary>
            private COLOR_LEVEL _colorLevel;
            
            /// <summary>
            /// Static method that return the Singleton instance of Settings.
            /// </summary>
            public static RFBSettings GetInstance()
            {
                // This check has no lock, unlike Configuration.GetInstance.
                if (null == _instance)
                {
                    _instance = new RFBSettings();
                }

                return _instance;
            }

            /// <summary>
            /// Default private constructor.
            /// </summary>
            private RFBSettings()
            {
                // The defaults are ZRLE encoding and full colour depth.
                _encoding = ENCODING_TYPE.ENCODING_TYPE_ZRLE;
                _colorLevel = COLOR_LEVEL.COLOR_LEVEL_FULL;
            }

            /// <summary>
            /// Property that returns the encoding type.
            /// </summary>
            public ENCODING_TYPE Encoding
            {
                get
                {
                    return _encoding;
                }
                set
                {
                    // The setter accepts any int cast to ENCODING_TYPE, including values outside
                    // the enum, because it does no validation.
                    _encoding = value;
                }
            }

            /// <summary>
            /// Property that returns the color level.
            /// </summary>
            public COLOR_LEVEL ColorLevel
            {
                get
                {
                    return _colorLevel;
                }
                set
                {
                    // The enum values are passed through as given, and a cast from an undefined
                    // int is stored unchanged.
                    _colorLevel = value;
                }
            }
        }
        #endregion

        #region WSMAN Settings
        /// <summary>
        /// Holds the KVM state read from or written to the platform over WS-Management. There is
        /// one shared instance.
        /// </summary>
        public class WSMANSettings
        {
            /// <summary>
            /// Static instance of Settings.
            /// </summary>
            private static WSMANSettings _instance = null;

            /// <summary>
            /// Enum with the KVM State.
            /// </summary>
            private KVM_STATE _kvmState;

            /// <summary>
            /// Boolean with the OPT-IN Policy State.
            /// </summary>
            private bool _optInEnable;

            /// <summary>
            /// UInt with the session timeout.
            /// </summary>
            private uint _sessionTimeout;

            /// <summary>
            /// Enum with the Visible Screen enable.
            /// </summary>
            private VISIBLE_SCREEN _screenType;

            /// <summary>
            /// Static method that return the Singleton instance of Settings.
            /// </summary>
            public static WSMANSettings GetInstance()
            {
                // This check has no lock, unlike Configuration.GetInstance.
                if (null == _instance)
                {
                    _instance = new WSMANSettings();
                }

                return _instance;
            }

            /// <summary>
            /// Default private constructor.
            /// </summary>
            private WSMANSettings()
            {
                // The defaults are KVM disabled and opt-in required. The starting state is the
                // most restrictive until real values are loaded.
                _kvmState = KVM_STATE.KVM_STATE_DISABLED;
                _optInEnable = true;
                // Zero is the starting value, and this class gives it no special meaning.
                _sessionTimeout = 0;
                _screenType = VISIBLE_SCREEN.VISIBLE_SCREEN_DEFAULT_SCREEN;
            }
            
            /// <summary>
            /// Property that returns the visible screen type.
            /// </summary>
            public VISIBLE_SCREEN ScreenType
            {
                get
                {
                    return _screenType;
                }
                set
                {
                    // The value is stored as given. Whether the platform has a second monitor is
                    // not checked here.
                    _screenType = value;
                }
            }

            /// <summary>
            /// Property that returns the KVM state.
            /// </summary>
            public KVM_STATE KVMState
            {
                get
                {
                    return _kvmState;
                }
                set
                {
                    // This value only changes locally. Nothing in this setter sends it to the
                    // platform.
                    _kvmState = value;
                }
            }

            /// <summary>
            /// Property that returns the Opt-IN Policy state.
            /// </summary>
            public bool OPTINPolicy
            {
                get
                {
                    return _optInEnable;
                }
                set
                {
                    // True means opt-in is required, which matches OPT_IN_POLICY_ENABLE.
                    _optInEnable = value;
                }
            }

            /// <summary>
            /// Property that returns the seesion timeout value.
            /// </summary>
            public uint SessionTimeout
            {
                get
                {
                    return _sessionTimeout;
                }
                set
                {
                    // This is stored as given, with no range check and no unit conversion.
                    _sessionTimeout = value;
                }
            }
        }
        #endregion
    }
}
