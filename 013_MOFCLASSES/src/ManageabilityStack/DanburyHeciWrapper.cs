/*
 * Talks to a HECI driver through native functions in HeciWrapper.dll. The constructor runs
 * Connect, which initializes the library with the HECI GUID and then issues two buffered IOCTLs:
 * the first fills major, minor, hotfix and build, and the second sends the DTGD GUID and fills
 * maxMessageLength and protocolVersion. After that, SendHeciMessage copies a byte array into
 * unmanaged memory to send it, and ReceiveMessage passes a caller-owned buffer straight through.
 * Connect and Disconnect serialize on MasterLock, while send and receive do not take it.
 */
using System;
using System.Runtime.InteropServices;

namespace ManageabilityStack
{
    public class DanburyHeciWrapper
    {
        public static Guid HECI = new Guid("{E2D1FF34-3458-49A9-88DA-8E6915CE9BE5}");
        public static Guid DTGD = new Guid("{3125AAE9-6477-4B33-ACBA-19BDB5BC63DC}");

        /// <summary>
        /// ANY_ACCESS and SPECIAL_ACCESS share 0, while read and write are single bits, so
        /// combining them gives 3.
        /// </summary>
        private enum FILE_ACCESS
        {
            ANY_ACCESS = 0,
            SPECIAL_ACCESS = 0,
            FILE_READ_ACCESS = 1,
            FILE_WRITE_ACCESS = 2
        }
        private enum METHOD
        {
            BUFFERED = 0,
            IN_DIRECT = 1,
            OUT_DIRECT = 2,
            NEITHER = 3
        }
        /// <summary>
        /// Members after HECI_STATUS_GENERAL_ERROR count up by one from 0x2000, so
        /// HECI_STATUS_LOCATE_DEVICE_ERROR is 0x2001 and HECI_STATUS_BUFFER_NOT_EMPTY is 0x2016.
        /// </summary>
        public enum HECISTATUS
        {
            HECI_STATUS_OK = 0,
            HECI_STATUS_GENERAL_ERROR = 0x2000,
            HECI_STATUS_LOCATE_DEVICE_ERROR,
            HECI_STATUS_MEMORY_ACCESS_ERROR,
            HECI_STATUS_WRITE_REGISTER_ERROR,
            HECI_STATUS_MEMORY_ALLOCATION_ERROR,
            HECI_STATUS_BUFFER_OVEREFLOW_ERROR,
            HECI_STATUS_NOT_ENOUGH_MEMORY,
            HECI_STATUS_MSG_TRANSMISSION_ERROR,
            HECI_STATUS_VERSION_MISMATCH,
            HECI_STATUS_UNEXPECTED_INTERRUPT_REASON,
            HECI_STATUS_TIMEOUT_ERROR,
            HECI_STATUS_UNEXPECTED_RESPONSE,
            HECI_STATUS_UNKNOWN_MESSAGE,
            HECI_STATUS_CANNOT_FOUND_HOST_CLIENT,
            HECI_STATUS_CANNOT_FOUND_ME_CLIENT,
            HECI_STATUS_CLIENT_ALREADY_CONNECTED,
            HECI_STATUS_NO_FREE_CONNECTION,
            HECI_STATUS_ILLEGAL_PARAMETER,
            HECI_STATUS_FLOW_CONTROL_ERROR,
            HECI_STATUS_NO_MESSAGE,
            HECI_STATUS_BUFFER_TOO_LARGE,
            HECI_STATUS_BUFFER_TOO_SMALL,
            HECI_STATUS_BUFFER_NOT_EMPTY
        }

        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_Init")]
        private static extern int HECI_Init(byte[] guid);
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_Deinit")]
        private static extern void HECI_Deinit();
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_doIoctl")]
        private static extern int HECI_doIoctl(int code, IntPtr inbuf, int inlen, IntPtr outbuf, int outlen);
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_ReceiveMessage")]
        private static extern int HECI_ReceiveMessage(IntPtr buffer, int len, int timeout);
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_SendMessage")]
        private static extern int HECI_SendMessage(IntPtr buffer, int len, int timeout);
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_GetBufferSize")]
        private static extern ulong HECI_GetBufferSize();
        [DllImport("HeciWrapper.dll", EntryPoint = "HECI_GetHandle")]
        private static extern IntPtr HECI_GetHandle();

        public object MasterLock = new object();
        /// <summary>
        /// True only after HECI_Init returned 0, and cleared by Disconnect; a failed version query
        /// in Connect does not reset it.
        /// </summary>
        public bool supported = false;
        private decimal VersionCache = 0;

        public byte major;
        public byte minor;
        public byte hotfix;
        public UInt16 build;
        public int maxMessageLength;
        public byte protocolVersion;

        /// <summary>
        /// Packs an IOCTL code with the device type from bit 16, access at bit 14, function at bit
        /// 2 and method in the low bits. For device 0x8000, function 0x800, buffered, read|write:
        /// 0x80000000 | 0xC000 | 0x2000 | 0 = 0x8000E000; function 0x801 gives 0x8000E004.
        /// </summary>
        private int CTL_CODE(int DeviceType, int Function, METHOD Method, FILE_ACCESS Access)
        {
            return (DeviceType << 16) | ((int)Access << 14) | ((Function) << 2) | ((int)Method);
        }

        public decimal GetVersion() {
            return VersionCache;
        }

        public DanburyHeciWrapper()
        {
            Connect();
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void Connect()
        {
            lock (MasterLock)
            {
                // Only a zero result from HECI_Init counts as success; on any other result every
                // version field keeps its default of zero.
                supported = (HECI_Init(HECI.ToByteArray()) == 0);
                if (!supported) return;

                // One 5-byte buffer is the output for both IOCTLs, and each call must return
                // exactly 5, or else Connect frees its buffers and returns early.
                IntPtr OutBuffer = Marshal.AllocHGlobal(5);
                int ret = HECI_doIoctl(CTL_CODE(0x8000, 0x800, METHOD.BUFFERED, FILE_ACCESS.FILE_READ_ACCESS | FILE_ACCESS.FILE_WRITE_ACCESS), IntPtr.Zero, 0, OutBuffer, 5);
                if (ret != 5)
                {
                    Marshal.FreeHGlobal(OutBuffer);
                    return;
                }

                major = Marshal.ReadByte(OutBuffer, 0);
                minor = Marshal.ReadByte(OutBuffer, 1);
                hotfix = Marshal.ReadByte(OutBuffer, 2);
                build = (ushort)Marshal.ReadInt16(OutBuffer, 3);

                byte[] b = DTGD.ToByteArray();
                IntPtr InBuffer = Marshal.AllocHGlobal(b.Length);
                Marshal.Copy(b, 0, InBuffer, b.Length);
                // The 16 GUID bytes go in, and on success the same 5 output bytes are read as a
                // 32-bit length followed by a one-byte protocol version.
                ret = HECI_doIoctl(CTL_CODE(0x8000, 0x801, METHOD.BUFFERED, FILE_ACCESS.FILE_READ_ACCESS | FILE_ACCESS.FILE_WRITE_ACCESS), InBuffer, b.Length, OutBuffer, 5);
                if (ret != 5)
                {
                    Marshal.FreeHGlobal(OutBuffer);
                    Marshal.FreeHGlobal(InBuffer);
                    return;
                }

                maxMessageLength = Marshal.ReadInt32(OutBuffer, 0);
                protocolVersion = Marshal.ReadByte(OutBuffer, 4);

                Marshal.FreeHGlobal(OutBuffer);
                Marshal.FreeHGlobal(InBuffer);
                // Reached only when both IOCTLs returned 5.
                AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, "Connected to Danbury HECI driver.");
            }
        }

        private void Disconnect()
        {
            lock (MasterLock)
            {
                // With this guard, HECI_Deinit runs only after a successful init, and repeated
                // Dispose or Disconnect calls do nothing.
                if (supported)
                {
                    HECI_Deinit();
                    supported = false;
                }
            }
        }

        public int SendHeciMessage(byte[] buffer, int timeout)
        {
            // The native call gets a temporary unmanaged copy of the same length, which is freed
            // after HECI_SendMessage returns, and its result is passed back unchanged; a null
            // array throws at buffer.Length.
            IntPtr b = Marshal.AllocHGlobal(buffer.Length);
            Marshal.Copy(buffer, 0, b, buffer.Length);
            int r = HECI_SendMessage(b, buffer.Length, timeout);
            Marshal.FreeHGlobal(b);
            return r;
        }
        /// <summary>
        /// The caller allocates and frees buffer and must make it at least len bytes.
        /// </summary>
        public int ReceiveMessage(IntPtr buffer, int len, int timeout)
        {
            return HECI_ReceiveMessage(buffer, len, timeout);
        }
    }
}
