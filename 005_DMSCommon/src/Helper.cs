using System;
using System.Text;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace DMS.Common
{
    /// <summary>
    /// Wire helpers of the server: fixed-size structs to and from bytes, text tags such as
    /// &lt;DAY&gt;n&lt;DAY-END&gt;, and sends in the system ANSI encoding.
    /// </summary>
    public sealed class Helper
    {
        /// <summary>
        /// The size comes from the marshalled layout, so ByValTStr fields give a fixed length
        /// whatever the string lengths.
        /// </summary>
        public static byte[] StructToBytes(object structObj)
        {
            int size = Marshal.SizeOf(structObj);
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structObj, structPtr, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(structPtr, bytes, 0, size);
                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// bytes must be at least Marshal.SizeOf(strcutType) long, or the copy throws.
        /// </summary>
        public static object BytesToStruct(byte[] bytes, Type strcutType)
        {
            int size = Marshal.SizeOf(strcutType);
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, structPtr, size);
                return Marshal.PtrToStructure(structPtr, strcutType);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// Text between the start tag and the next end tag after it; "" when either is missing. An
        /// empty start tag means from the beginning of the message.
        /// </summary>
        public static string ParseMessage(string message, string start, string end)
        {
            int begin = message.IndexOf(start);
            if (begin < 0) return "";
            begin += start.Length;
            int stop = message.IndexOf(end, begin);
            if (stop < 0) return "";
            return message.Substring(begin, stop - begin);
        }

        public static void Send(Socket socket, string message)
        {
            byte[] bytes = Encoding.Default.GetBytes(message);
            socket.Send(bytes, 0, bytes.Length, SocketFlags.None);
        }

        public static void Send(Socket socket, object structObj)
        {
            byte[] bytes = StructToBytes(structObj);
            socket.Send(bytes, 0, bytes.Length, SocketFlags.None);
        }

        public static void Send(NetworkStream stream, object structObj)
        {
            byte[] bytes = StructToBytes(structObj);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
