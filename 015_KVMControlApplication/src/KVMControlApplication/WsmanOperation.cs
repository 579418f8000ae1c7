using System;
using Intel.Manageability.KVM;
using Intel.Manageability.WSManagement;

namespace KVMControlApplication
{
    /// <summary>
    /// The WS-Management side of the viewer: the client to the platform, built from the
    /// configuration (host, user and password or Windows authentication, TLS, the HTTP proxy when
    /// CIRA is on), and the operations the forms start, each returning 0 or an error code with the
    /// reason in err.
    /// </summary>
    public class WsmanOperation
    {
        private const ushort WSMAN_PORT = 16992;
        private const ushort WSMAN_TLS_PORT = 16993;

        public delegate int InvokeSetCapabilities_D(Configuration.KVMCapabilities capabilities, ref string err);
        public delegate int InvokeChangeDefaultScreen_D(Configuration.VISIBLE_SCREEN screen, ref string err);
        public delegate int InvokeRemoteControl_D(Configuration.REMOTE_CONTROL_OPERATION operation, ref string err);

        private static WsmanOperation _instance;
        private IWSManClient _client;
        private string _clientSettings;

        private WsmanOperation()
        {
        }

        public static WsmanOperation GetInstance()
        {
            lock (typeof(WsmanOperation))
            {
                if (null == _instance)
                {
                    _instance = new WsmanOperation();
                }
            }
            return _instance;
        }

        /// <summary>
        /// The client for the current settings; a new one is made when they have changed.
        /// </summary>
        public IWSManClient WsmanClient
        {
            get
            {
                Configuration.BasicSettings basic = Configuration.GetInstance().Basic;
                bool windows = basic.WindowsAuthentication;
                string user = windows ? string.Empty : basic.AmtUsername;
                string password = windows ? string.Empty : basic.AmtPassword;
                ushort port = basic.TlsEnable ? WSMAN_TLS_PORT : WSMAN_PORT;
                string proxy = basic.CIRAEnable ? Configuration.GetInstance().Proxy.FullProxyNameHttp : string.Empty;
                string settings = string.Join("\n", new string[] { basic.AmtHost, port.ToString(), user, password, proxy });
                lock (this)
                {
                    if (_client == null || settings != _clientSettings)
                    {
                        _client = new WSManClient(basic.AmtHost, port, basic.TlsEnable, user, password, proxy);
                        _clientSettings = settings;
                    }
                    return _client;
                }
            }
        }

        public static int InvokeGetCapabilities(out Configuration.KVMCapabilities capabilities, ref string err)
        {
            capabilities = new Configuration.KVMCapabilities();
            try
            {
                return KVMWsman.GetCapabilities(out capabilities);
            }
            catch (Exception e)
            {
                err = e.Message;
                return (int)KVMWsman.WSMAN_STATUS_CODE.KVM_ERROR;
            }
        }

        /// <summary>
        /// Sets the KVM state (the ports) and then the other capabilities.
        /// </summary>
        public static int InvokeSetCapabilities(Configuration.KVMCapabilities capabilities, ref string err)
        {
            try
            {
                KVMWsman.WSMAN_STATUS_CODE status = KVMWsman.EnableKVMPorts(capabilities.kvmState);
                if (status != KVMWsman.WSMAN_STATUS_CODE.OK)
                {
                    err = status.ToString();
                    return (int)status;
                }
                return KVMWsman.SetCapabilities(capabilities);
            }
            catch (Exception e)
            {
                err = e.Message;
                return (int)KVMWsman.WSMAN_STATUS_CODE.KVM_ERROR;
            }
        }

        public static int InvokeChangeDefaultScreen(Configuration.VISIBLE_SCREEN screen, ref string err)
        {
            try
            {
                return KVMWsman.ChangeDefaultScreen(screen);
            }
            catch (Exception e)
            {
                err = e.Message;
                return (int)KVMWsman.WSMAN_STATUS_CODE.KVM_ERROR;
            }
        }

        /// <summary>
        /// Runs the boot and power sequence; a nonzero return value of a step is the result.
        /// </summary>
        public static int InvokeRemoteControl(Configuration.REMOTE_CONTROL_OPERATION operation, ref string err)
        {
            try
            {
                uint ret = RemoteControlWsman.ExecuteRemoteControl(operation);
                if (ret != 0)
                {
                    err = "ReturnValue " + ret;
                }
                return (int)ret;
            }
            catch (Exception e)
            {
                err = e.Message;
                return (int)KVMWsman.WSMAN_STATUS_CODE.KVM_ERROR;
            }
        }
    }
}
