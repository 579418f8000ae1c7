/*
 * Finds Intel AMT devices by walking an IPv4 range on a background thread and probing each address
 * with a plain HTTP GET. A device counts as found when a Server header of the reply names Intel
 * AMT or a switchbox, and the version is parsed from that header. Callers follow progress through
 * OnDiscoveryEvent, which fires on the scan thread. The other classes hold MPS proxy details and
 * the saved list entries for computers, switchboxes and MPS servers, and they turn those entries
 * back into live objects.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ManageabilityStack
{
    /// <summary>
    /// Scans an IPv4 address range for Intel AMT devices: each address gets an unauthenticated
    /// HTTP request on the given port, and a reply whose Server header names Intel AMT (or a
    /// switchbox) is a found computer. Events are raised on the scan thread.
    /// </summary>
    public class AmtDiscovery
    {
        /// <summary>
        /// A scan raises Start once, then Found or EndIp for each address it probes, then Stop once
        /// it ends or is stopped.
        /// </summary>
        public enum AmtDiscoveryEvent { Start, Stop, Found, EndIp }

        public class AmtDiscoveredComputer
        {
            public IPEndPoint EndPoint;
            public string Hostname;
            public string Info;
            public bool IsMobile;
            public bool UseTls;
            public uint AmtRev;
            public uint AmtRevMin;
            public IPHostEntry Entry;
        }

        public delegate void AmtDiscoveryEventHandler(AmtDiscovery sender, IPEndPoint endpoint, AmtDiscoveryEvent e, AmtDiscoveredComputer computer);
        public event AmtDiscoveryEventHandler OnDiscoveryEvent;

        private Thread scanThread = null;
        /// <summary>
        /// Stop sets this from the caller's thread and the scan loop reads it, so it is volatile to
        /// make the change visible there.
        /// </summary>
        private volatile bool stopping = false;
        /// <summary>
        /// Milliseconds, used both as the connect wait and as the read timeout, so one dead address
        /// can cost roughly twice this value.
        /// </summary>
        public int Timeout = 1000;

        /// <summary>
        /// This turns false just before the Stop event fires, so a Stop handler already sees the
        /// scan as finished.
        /// </summary>
        public bool IsRunning { get { return scanThread != null; } }

        /// <summary>
        /// Number of addresses after start up to end (end - start); negative when end is lower.
        /// </summary>
        public static long GetAddressDiff(IPAddress start, IPAddress end)
        {
            return (long)ToUInt(end) - (long)ToUInt(start);
        }

        private static uint ToUInt(IPAddress a)
        {
            byte[] b = a.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        public void Start(IPAddress start, IPAddress end, int port)
        {
            // A Start call made while a scan is running is ignored rather than restarting the scan
            // with the new range.
            if (scanThread != null) return;
            stopping = false;
            uint first = ToUInt(start), last = ToUInt(end);
            scanThread = new Thread(() => Scan(first, last, port));
            // As a background thread, the scan does not keep the process alive on exit.
            scanThread.IsBackground = true;
            scanThread.Start();
        }

        public void Stop()
        {
            // The loop checks this only between addresses, so the probe already under way finishes
            // first.
            stopping = true;
        }

        private void Raise(IPEndPoint ep, AmtDiscoveryEvent e, AmtDiscoveredComputer c)
        {
            // Handlers run on the scan thread, so UI code must marshal the call to its own thread.
            if (OnDiscoveryEvent != null) OnDiscoveryEvent(this, ep, e, c);
        }

        private void Scan(uint first, uint last, int port)
        {
            Raise(null, AmtDiscoveryEvent.Start, null);
            // The range includes both ends; if first is greater than last, no address is probed
            // and only Start and Stop are raised.
            for (uint a = first; a <= last && !stopping; a++)
            {
                IPEndPoint ep = new IPEndPoint(new IPAddress(new byte[] { (byte)(a >> 24), (byte)(a >> 16), (byte)(a >> 8), (byte)a }), port);
                AmtDiscoveredComputer c = Probe(ep);
                if (c != null) Raise(ep, AmtDiscoveryEvent.Found, c); else Raise(ep, AmtDiscoveryEvent.EndIp, null);
                // Without this check, a++ at uint.MaxValue would wrap to 0 and keep a <= last true
                // forever.
                if (a == uint.MaxValue) break;
            }
            scanThread = null;
            Raise(null, AmtDiscoveryEvent.Stop, null);
        }

        /// <summary>
        /// "Server: Intel(R) Active Management Technology 6.2.30" gives AmtRev 6, AmtRevMin 2.
        /// </summary>
        private AmtDiscoveredComputer Probe(IPEndPoint ep)
        {
            string server = null;
            try
            {
                using (TcpClient tcp = new TcpClient())
                {
                    IAsyncResult r = tcp.BeginConnect(ep.Address, ep.Port, null, null);
                    // Waits up to Timeout for the connection; a refused or slow host gives null,
                    // which the scan reports as EndIp.
                    if (!r.AsyncWaitHandle.WaitOne(Timeout) || !tcp.Connected) return null;
                    tcp.EndConnect(r);
                    tcp.ReceiveTimeout = Timeout;
                    NetworkStream s = tcp.GetStream();
                    byte[] req = Encoding.ASCII.GetBytes("GET /index.htm HTTP/1.1\r\nHost: " + ep.Address + "\r\nConnection: close\r\n\r\n");
                    s.Write(req, 0, req.Length);
                    StringBuilder head = new StringBuilder();
                    byte[] buf = new byte[1024];
                    int n;
                    while (head.ToString().IndexOf("\r\n\r\n") < 0 && (n = s.Read(buf, 0, buf.Length)) > 0) head.Append(Encoding.ASCII.GetString(buf, 0, n));
                    // If several Server lines appear, the last one wins; Substring(7) drops the
                    // "Server:" prefix.
                    foreach (string line in head.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None))
                        if (line.StartsWith("Server:", StringComparison.OrdinalIgnoreCase)) server = line.Substring(7).Trim();
                }
            }
            catch (Exception) { return null; }
            // This match is case-sensitive, and a reply without a matching Server header is
            // treated the same as no device.
            if (server == null || (server.IndexOf("Intel(R) Active Management Technology") < 0 && server.IndexOf("Switchbox") < 0)) return null;

            AmtDiscoveredComputer c = new AmtDiscoveredComputer();
            c.EndPoint = ep;
            c.Info = server;
            // TLS is assumed only on port 16993; any other port is marked plain.
            c.UseTls = (ep.Port == 16993);
            string[] words = server.Split(' ');
            // The version comes from the last space-separated word; if that word is not numeric,
            // TryParse fails and both revisions stay 0.
            string[] v = words[words.Length - 1].Split('.');
            uint x;
            if (v.Length > 0 && uint.TryParse(v[0], out x)) c.AmtRev = x;
            if (v.Length > 1 && uint.TryParse(v[1], out x)) c.AmtRevMin = x;
            // For example, 2.5 and 4.0 are marked mobile, while 2.1 and 6.2 are not.
            c.IsMobile = ((c.AmtRev == 2) && (c.AmtRevMin >= 5)) || (c.AmtRev == 4);
            c.Hostname = ep.Address.ToString();
            // Reverse DNS replaces the address with a host name when it succeeds; when a
            // SocketException occurs, Hostname keeps the address text.
            try { c.Entry = Dns.GetHostEntry(ep.Address); c.Hostname = c.Entry.HostName; } catch (SocketException) { }
            return c;
        }
    }

    /// <summary>
    /// A management presence server (MPS): the HTTP and SOCKS proxy through which its computers
    /// are reached.
    /// </summary>
    public class AmtMpsServer
    {
        public string Name;
        public ushort HttpPort;
        public ushort SocksPort;
        public string Username;
        public string Password;
        public ArrayList Computers = new ArrayList();

        public AmtMpsServer(string name, ushort httpPort, ushort socksPort, string username, string password)
        {
            Name = name; HttpPort = httpPort; SocksPort = socksPort; Username = username; Password = password;
        }

        public void AddComputer(AmtSystem system)
        {
            // SetMPS runs on every call, even for a system already listed; only the list insert is
            // skipped for a duplicate, as judged by Equals.
            system.SetMPS(Name, HttpPort, SocksPort, Username, Password);
            if (!Computers.Contains(system)) Computers.Add(system);
        }
    }

    /// <summary>
    /// The saved form of a computer, a switchbox or an MPS (Hostname "~~MPS~~", the server in
    /// MpsName) in the console's list; the password is kept only when the user asked for it.
    /// </summary>
    [Serializable]
    public class AmtSerialSystemSettings
    {
        /// <summary>
        /// Stored in Hostname to tell an MPS entry apart from a computer entry. This is needed
        /// because the MPS entry also sets Switchbox to true, so readers must check the marker
        /// first.
        /// </summary>
        public const string MpsMarker = "~~MPS~~";

        public bool Switchbox;
        public string Hostname;
        public int Port;
        public string Username;
        public string Password;
        public bool RememberPassword;
        public bool UseTls;
        public string Description;
        public string MpsName;
        public ushort MpsHttpPort;
        public ushort MpsSocksPort;
        public AmtSerialSystemSettings[] MpsComputers;

        public AmtSerialSystemSettings() { }

        public AmtSerialSystemSettings(AmtSystem system)
        {
            Switchbox = false;
            Hostname = system.HostName;
            Port = system.Port;
            Username = system.Username;
            RememberPassword = system.RememberPassword;
            // When RememberPassword is off, Password stays null in the saved entry.
            if (RememberPassword) Password = system.Password;
            UseTls = system.UseTls;
            Description = system.Description;
        }

        public AmtSerialSystemSettings(AmtSwitchBox switchbox)
        {
            Switchbox = true;
            Hostname = switchbox.HostName;
            Port = switchbox.Port;
            Username = switchbox.Username;
            RememberPassword = switchbox.RememberPassword;
            if (RememberPassword) Password = switchbox.Password;
            UseTls = switchbox.UseTls;
        }

        public AmtSerialSystemSettings(AmtMpsServer mps)
        {
            Switchbox = true;
            Hostname = MpsMarker;
            MpsName = mps.Name;
            MpsHttpPort = mps.HttpPort;
            MpsSocksPort = mps.SocksPort;
            Username = mps.Username;
            // The MPS password is stored whether or not any remember flag is set.
            Password = mps.Password;
            ArrayList list = new ArrayList();
            // Each computer goes through the AmtSystem constructor, so its password is saved
            // according to its own RememberPassword.
            foreach (AmtSystem s in mps.Computers) list.Add(new AmtSerialSystemSettings(s));
            MpsComputers = (AmtSerialSystemSettings[])list.ToArray(typeof(AmtSerialSystemSettings));
        }

        public AmtSystem GetSystem()
        {
            AmtSystem system = new AmtSystem(Hostname, Port, Username, Password, RememberPassword, false);
            system.UseTls = UseTls;
            system.Description = Description;
            return system;
        }

        public AmtSwitchBox GetSwitchbox()
        {
            return new AmtSwitchBox(Hostname, Port, Username, Password, UseTls, RememberPassword);
        }

        public AmtMpsServer GetMPS()
        {
            // Any entry that lacks the marker or an MPS name gives null, so this also serves as
            // the check for whether an entry is an MPS.
            if (Hostname != MpsMarker || MpsName == null) return null;
            AmtMpsServer mps = new AmtMpsServer(MpsName, MpsHttpPort, MpsSocksPort, Username, Password);
            // Each saved computer is rebuilt with GetSystem and then passed through AddComputer,
            // which applies this server's proxy settings to it again.
            if (MpsComputers != null) foreach (AmtSerialSystemSettings s in MpsComputers) mps.AddComputer(s.GetSystem());
            return mps;
        }
    }
}
