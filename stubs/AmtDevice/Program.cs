// Stand-in for one Intel AMT device on 127.0.0.1 (no AMT hardware is used). It keeps the device's
// state in memory (Store.cs, seeded from Seed.xml) and answers, from that state:
//  - HTTP (HttpPort, 16992) with Digest authentication: WS-Management at /wsman (WsMan.cs,
//    Methods*.cs) and the SOAP services (Soap*.cs);
//  - the redirection port (RedirectionPort, 16994): a serial-over-LAN peer (Redirection.cs);
//  - the KVM port (RfbPort, 5900): the RFB handshake and a plain frame buffer (Rfb.cs);
//  - the disk-encryption emulator port (DtPort, 10000) that AmtDanbury uses (Dt.cs).
// Settings come from AmtDevice.exe.config (appSettings) and can be overridden as key=value
// arguments; a port of 0 leaves that listener off. Usage: mono AmtDevice.exe [key=value ...];
// Ctrl+C stops it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;

namespace AmtDevice
{
    public class Device
    {
        public readonly Store Store = new Store();
        readonly Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        HttpServer http;
        Redirection redirection;
        Rfb rfb;
        Dt dt;

        public Device(IDictionary<string, string> overrides)
        {
            foreach (string k in ConfigurationManager.AppSettings.AllKeys) settings[k] = ConfigurationManager.AppSettings[k];
            if (overrides != null) foreach (KeyValuePair<string, string> kv in overrides) settings[kv.Key] = kv.Value;
        }

        public string Setting(string key, string fallback)
        {
            string v;
            return settings.TryGetValue(key, out v) && v != null ? v : fallback;
        }

        int Port(string key, int fallback)
        {
            return int.Parse(Setting(key, fallback.ToString()));
        }

        public void Start()
        {
            string seed = Setting("Seed", "Seed.xml");
            if (!Path.IsPathRooted(seed)) seed = Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), seed);
            Store.Load(seed);
            Store.SetAdmin(Setting("User", "admin"), Setting("Password", "P@ssw0rd"));
            string host = Setting("Address", "127.0.0.1");
            KvmSession.PortIndex = int.Parse(Setting("KvmPort", "0"));
            Methods methods = new Methods(Store);
            int port = Port("HttpPort", 16992);
            if (port != 0) { http = new HttpServer(Store, new WsMan(Store, methods), new Soap(Store, methods)); http.Start(host, port); }
            port = Port("RedirectionPort", 16994);
            if (port != 0) { redirection = new Redirection(Store); redirection.Start(host, port); }
            port = Port("RfbPort", 5900);
            if (port != 0) { rfb = new Rfb(Store); rfb.Start(host, port); }
            port = Port("DtPort", 10000);
            if (port != 0) { dt = new Dt(); dt.Start(host, port); }
        }

        public void Stop()
        {
            if (http != null) http.Stop();
            if (redirection != null) redirection.Stop();
            if (rfb != null) rfb.Stop();
            if (dt != null) dt.Stop();
        }

        public static int Main(string[] args)
        {
            Dictionary<string, string> overrides = new Dictionary<string, string>();
            foreach (string a in args)
            {
                int i = a.IndexOf('=');
                if (i <= 0) { Console.Error.WriteLine("usage: AmtDevice.exe [key=value ...]"); return 2; }
                overrides[a.Substring(0, i)] = a.Substring(i + 1);
            }
            Device device = new Device(overrides);
            device.Start();
            Console.WriteLine("AMT device stand-in on {0}: http {1}, redirection {2}, rfb {3}, dt {4}; user {5}. Ctrl+C stops it.",
                device.Setting("Address", "127.0.0.1"), device.Setting("HttpPort", "16992"), device.Setting("RedirectionPort", "16994"),
                device.Setting("RfbPort", "5900"), device.Setting("DtPort", "10000"), device.Setting("User", "admin"));
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            device.Stop();
            Console.WriteLine("stopped");
            return 0;
        }
    }
}
