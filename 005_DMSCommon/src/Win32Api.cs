using System;
using System.Net.Sockets;

namespace DMS.Common
{
    /// <summary>
    /// The server's calls that went to native libraries. The agent command is done here in managed
    /// code: a 512-byte SystemMaintenance.SendMessage to the agent, whose 132-byte reply carries the
    /// status. The licence functions stand in for the licence library, which cannot be had: they
    /// always refuse (no licence string, no time added).
    /// </summary>
    public sealed class Win32Api
    {
        /// <summary>
        /// Sends scommand with sguid and sip2 to the agent at sip:iport and returns the status of
        /// its reply; 0 when the agent cannot be reached or does not answer within itimeout seconds.
        /// </summary>
        public static int SetCommand(string sip, int iport, string scommand, string sguid, string sip2, int itimeout)
        {
            try
            {
                using (TcpClient client = new TcpClient(sip, iport))
                {
                    client.SendTimeout = itimeout * 1000;
                    client.ReceiveTimeout = itimeout * 1000;
                    NetworkStream stream = client.GetStream();
                    Helper.Send(stream, new SystemMaintenance.SendMessage() { szCommand = scommand, guid = sguid, ip = sip2 });
                    byte[] reply = new byte[132];
                    int got = 0, n;
                    while (got < reply.Length && (n = stream.Read(reply, got, reply.Length - got)) > 0)
                        got += n;
                    if (got < reply.Length) return 0;
                    return BitConverter.ToInt32(reply, 128);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int SetCommand_1(string sip, int iport, string scommand, string sguid, string sip2, int itimeout)
        {
            return SetCommand(sip, iport, scommand, sguid, sip2, itimeout);
        }

        /// <summary>Licence reader stand-in: leaves the buffer empty (no licence).</summary>
        public static void GetLicString(string licpath, ref byte buffer)
        {
        }

        /// <summary>Licence writer stand-in: refuses.</summary>
        public static bool IncreaseTimeFile(string licpath, string lic, long sumtime)
        {
            return false;
        }
    }
}
