/*
 * Drives a Serial-over-LAN session through the native IMRSDK.dll functions declared here. The
 * library is initialized once per process, and the device is registered as a client whose id is
 * kept for the later calls. The session is then opened with the user name and password marshalled
 * into a fixed-size structure. Send and Receive work only while that session is open; CloseSOL
 * ends the session, and Dispose also removes the client afterwards.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace ManageabilityStack
{
    /// <summary>
    /// A Serial-over-LAN session with a device through the redirection library (IMRSDK.dll):
    /// the device is added as a client, then a SOL session is opened on the redirection port
    /// (16994, or 16995 with TLS), and text is sent and received through it.
    /// </summary>
    public class AmtRedirectorWrapper
    {
        /// <summary>
        /// Values the library returns that are not listed here still pass through as plain numbers
        /// of this type.
        /// </summary>
        public enum IMRResult
        {
            IMR_RES_OK = 0,
            IMR_RES_ERROR = 1,
            IMR_RES_INVALID_PARAMETER = 2,
            IMR_RES_NOT_INITIALIZED = 3,
            IMR_RES_ALREADY_INITIALIZED = 4,
            IMR_RES_SOCKET_ERROR = 6,
            IMR_RES_SESSION_CLOSED = 12,
            IMR_RES_TLS_CONNECTION_FAILED = 26,
            IMR_RES_UNKNOWN = 0xFFFF,
        }

        public class SOCKSProxy
        {
            public string server;
            public ushort port;
            public string user;
            public string password;
        }

        /// <summary>
        /// Sequential ANSI layout with two fixed 128-character fields, passed by reference to the
        /// library as one block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct TCPSessionParams
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string user_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string user_pswd;
        }

        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_Init(IntPtr version, string ini_file);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_AddClient(int type, string ip, IntPtr guid, out uint client_id);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_RemoveClient(uint client_id);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_SOLOpenTCPSession(uint client_id, ref TCPSessionParams param, IntPtr timeouts, IntPtr loopback);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_SOLCloseSession(uint client_id);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_SOLSendText(uint client_id, byte[] data, int len);
        [DllImport("IMRSDK.dll")] private static extern IMRResult IMR_SOLReceiveText(uint client_id, byte[] data, ref int len);

        private const int CLI_TCP = 1;
        private const int CLI_TLS = 2;
        /// <summary>
        /// Process-wide and shared by all instances; set once IMR_Init succeeds or reports that it
        /// already ran.
        /// </summary>
        private static bool initialized = false;

        private string host, user, password;
        private bool tls;
        private X509Certificate2 certificate;
        private SOCKSProxy proxy;
        private uint clientId;
        /// <summary>
        /// clientId is meaningful only while clientAdded is true; solOpen gates Send and Receive.
        /// </summary>
        private bool clientAdded = false, solOpen = false;

        public AmtRedirectorWrapper(string host, string user, string password, bool tls, X509Certificate2 certificate, SOCKSProxy proxy)
        {
            this.host = host;
            this.user = user;
            this.password = password;
            this.tls = tls;
            this.certificate = certificate;
            this.proxy = proxy;
        }

        /// <summary>
        /// True when the redirection library can be loaded and initialized.
        /// </summary>
        public static bool CheckRedirectionWrapper()
        {
            // The P/Invoke call loads the DLL on first use, so a missing library or function shows
            // up here as an exception and reads as false.
            try { return Init() == IMRResult.IMR_RES_OK; }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }

        private static IMRResult Init()
        {
            if (initialized) return IMRResult.IMR_RES_OK;
            IMRResult r = IMR_Init(IntPtr.Zero, "imrsdk.ini");
            // ALREADY_INITIALIZED counts as success, so a library started elsewhere in the process
            // is reused.
            if (r == IMRResult.IMR_RES_OK || r == IMRResult.IMR_RES_ALREADY_INITIALIZED) { initialized = true; r = IMRResult.IMR_RES_OK; }
            return r;
        }

        public IMRResult OpenSOL()
        {
            IMRResult r = Init();
            if (r != IMRResult.IMR_RES_OK) return r;
            // The client is added once, so reopening after CloseSOL reuses the same clientId.
            if (!clientAdded)
            {
                // tls picks the client type, CLI_TLS (2) or CLI_TCP (1).
                r = IMR_AddClient(tls ? CLI_TLS : CLI_TCP, host, IntPtr.Zero, out clientId);
                if (r != IMRResult.IMR_RES_OK) return r;
                clientAdded = true;
            }
            TCPSessionParams p = new TCPSessionParams();
            p.user_name = user;
            p.user_pswd = password;
            // IntPtr.Zero is passed for the timeout and loopback arguments.
            r = IMR_SOLOpenTCPSession(clientId, ref p, IntPtr.Zero, IntPtr.Zero);
            // Only a successful open enables Send and Receive.
            solOpen = (r == IMRResult.IMR_RES_OK);
            AmtDebugForm.LogEvent(this, solOpen ? AmtDebugForm.EventType.Information : AmtDebugForm.EventType.CallFailed, "SOL open " + host + ": " + r);
            return r;
        }

        public IMRResult Send(byte[] data)
        {
            // Before OpenSOL succeeds, or after CloseSOL, this returns IMR_RES_SESSION_CLOSED
            // without calling the library.
            if (!solOpen) return IMRResult.IMR_RES_SESSION_CLOSED;
            return IMR_SOLSendText(clientId, data, data.Length);
        }

        /// <summary>
        /// Bytes received into buf (0 when none are waiting), or -1 once the session is closed.
        /// </summary>
        public int Receive(byte[] buf)
        {
            if (!solOpen) return -1;
            // len goes in as the buffer's capacity and comes back as the number of bytes written.
            int len = buf.Length;
            IMRResult r = IMR_SOLReceiveText(clientId, buf, ref len);
            // Any library error reads as -1, the same as a closed session.
            if (r != IMRResult.IMR_RES_OK) return -1;
            return len;
        }

        public void CloseSOL()
        {
            if (solOpen) IMR_SOLCloseSession(clientId);
            // solOpen is cleared even when closing fails, so Send and Receive stop either way.
            solOpen = false;
        }

        public void Dispose()
        {
            // The session is closed before its client is removed.
            CloseSOL();
            if (clientAdded) IMR_RemoveClient(clientId);
            clientAdded = false;
        }
    }
}
