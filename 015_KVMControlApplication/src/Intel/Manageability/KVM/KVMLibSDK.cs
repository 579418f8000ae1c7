/*
 * Bridges managed code to the native KVM library through P/Invoke, and each public static method
 * forwards to one exported function and returns its integer result. KVMInit passes the library
 * certificate paths and a callback. The library can call that callback to get a ConnectionInfo
 * filled from the Configuration singleton with host, port, credentials and proxy details.
 * KVMSetCertificates replaces the certificates, KVMStart and KVMStop control the session, and
 * KVMDeinit shuts the library down.
 */
using System;
using System.Runtime.InteropServices;

//
//
//  ManagedKVML -
//  This code is an interface between the unmanaged KVM library
//  and the managed world of the .Net framework.
//
//

namespace Intel.Manageability.KVM
{
    public class KVMLibSDK
    {
        const string KVMSharedlibrary = "KVMLib.dll";
        const int MAX_STRING_FIELD_SIZE = 256;

        /// <summary>
        /// Fields are laid out in declaration order with no padding to match the native struct.
        /// Each string is marshaled as a fixed inline buffer of 256 characters, so longer values
        /// are cut off.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack =1 )]
        public struct ConnectionInfo
        {
            [MarshalAsAttribute(UnmanagedType.ByValTStr,  SizeConst = MAX_STRING_FIELD_SIZE)]
            public string host;
            public ushort host_port;
            [MarshalAsAttribute(UnmanagedType.ByValTStr,  SizeConst = MAX_STRING_FIELD_SIZE)]
            public string user;
            [MarshalAsAttribute(UnmanagedType.ByValTStr,  SizeConst = MAX_STRING_FIELD_SIZE)]
            public string pwd;

            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = MAX_STRING_FIELD_SIZE)]
            public string proxy;
            public ushort proxy_port;
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = MAX_STRING_FIELD_SIZE)]
            public string proxy_user;
            [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = MAX_STRING_FIELD_SIZE)]
            public string proxy_pwd;
        };

        /// <summary>
        /// These are the port values written into host_port: 16995 when TLS is enabled, 16994
        /// otherwise.
        /// </summary>
        private enum AMT_PORTS
        {
            NON_SECURE = 16994,
            SECURE = 16995
        };

        /// <summary>
        /// Signature of the callback the native library invokes to have the struct filled in by
        /// reference.
        /// </summary>
        public delegate void getConnectionInfo(ref ConnectionInfo s);       

        protected static void doGetConnectionInfo(ref ConnectionInfo info)
        {
            info.host = Configuration.GetInstance().Basic.AmtHost;
            info.host_port = (ushort)(Configuration.GetInstance().Basic.TlsEnable ? AMT_PORTS.SECURE : AMT_PORTS.NON_SECURE);
            info.user = Configuration.GetInstance().Basic.AmtUsername;
            info.pwd = Configuration.GetInstance().Basic.AmtPassword;

            // With CIRA enabled, the SOCKS proxy settings are copied. Otherwise the proxy host,
            // user and password are set to empty strings, while proxy_port is still copied from
            // the SOCKS setting.
            if (Configuration.GetInstance().Basic.CIRAEnable)
            {
                info.proxy = Configuration.GetInstance().Proxy.ProxyHostSocks;
                info.proxy_port = Configuration.GetInstance().Proxy.ProxyPortSocks;
                info.proxy_user = Configuration.GetInstance().Proxy.ProxyUsernameSocks;
                info.proxy_pwd = Configuration.GetInstance().Proxy.ProxyPasswordSocks;
                
            }
            else
            {
                info.proxy = String.Empty;
                info.proxy_port = Configuration.GetInstance().Proxy.ProxyPortSocks;
                info.proxy_user = String.Empty;
                info.proxy_pwd = String.Empty;
            }
        }

        [DllImport (KVMSharedlibrary, EntryPoint = "KVM_Init")]
        private static extern int KVM_Init(string root_cert, string perosnal_cert, string personal_pwd, getConnectionInfo p);

        [DllImport(KVMSharedlibrary, EntryPoint = "KVM_Deinit")]
        private static extern int KVM_Deinit();


        [DllImport(KVMSharedlibrary, EntryPoint = "KVM_SetCertificates")]
        private static extern int KVM_SetCertificates(string root_cert, string perosnal_cert, string personal_pwd);

        [DllImport(KVMSharedlibrary, EntryPoint = "KVM_Start")]
        private static extern int KVM_Start(ref ushort port);

        [DllImport(KVMSharedlibrary, EntryPoint = "KVM_Stop")]
        private static extern int KVM_Stop();


        /// <summary>
        /// Holds the delegate passed to KVM_Init. Keeping it in a static field keeps it reachable,
        /// so the garbage collector does not reclaim it while native code may still call it.
        /// </summary>
        static getConnectionInfo _info;

        static public int KVMInit(string root_cert, string perosnal_cert, string personal_pwd)
        {
            int ret = -1;
            _info = new getConnectionInfo(KVMLibSDK.doGetConnectionInfo);
            // Any exception from the native call, such as a missing DLL or entry point, is
            // swallowed and -1 is returned. The other wrappers let such exceptions propagate.
            try
            {
                ret = KVM_Init(root_cert, perosnal_cert, personal_pwd, _info);
            }
            catch
            {
            }
            return ret;
        }

        static public int KVMDeinit()
        {
            int ret = -1;
            ret = KVM_Deinit();
            return ret;
        }

        static public int KVMSetCertificates(string root_cert, string perosnal_cert, string personal_pwd)
        {
            int ret = -1;
            ret = KVM_SetCertificates(root_cert, perosnal_cert, personal_pwd);
            return ret;
        }

        static public int KVMStart(ref ushort port)
        {
            int ret = -1;
            // port is passed by reference, so the native call can read it and write back a value
            // that the caller sees.
            ret = KVM_Start(ref port);
            return ret;
        }

        static public int KVMStop()
        {
            int ret = -1;
            ret = KVM_Stop();
            return ret;
        }
    }
}
