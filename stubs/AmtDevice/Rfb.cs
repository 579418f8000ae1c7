// Part of the Intel AMT device stand-in: the KVM port (5900). It speaks RFB 3.8 (3.3/3.7 too):
// VNC authentication with the RFB password of IPS_KVMRedirectionSettingData, then a plain
// 640x480 frame buffer in the pixel format the viewer asks for; key, pointer and cut-text events
// are read and dropped. Connections are refused while KVM or port 5900 is disabled in the state.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace AmtDevice
{
    public class Rfb
    {
        /// <summary>
        /// The frame buffer has a fixed 640x480 size here, whereas a real Intel AMT device reports
        /// the resolution of the host's current display in ServerInit.
        /// </summary>
        const int Width = 640, Height = 480;
        readonly Store store;
        TcpListener listener;

        public Rfb(Store store)
        {
            this.store = store;
        }

        public void Start(string host, int port)
        {
            listener = new TcpListener(IPAddress.Parse(host), port);
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "rfb" }.Start();
        }

        public void Stop()
        {
            try { listener.Stop(); } catch (Exception) { }
        }

        void Loop()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() => { try { Session(c); } catch (Exception) { } finally { c.Close(); } }) { IsBackground = true }.Start();
            }
        }

        bool Enabled(out string password)
        {
            lock (store.Sync)
            {
                XElement kvm = store.First("IPS_KVMRedirectionSettingData");
                XElement sap = store.First("CIM_KVMRedirectionSAP");
                password = kvm == null ? "" : Store.Get(kvm, "RFBPassword") ?? "";
                string state = sap == null ? null : Store.Get(sap, "EnabledState");
                return kvm != null && Store.Get(kvm, "Is5900PortEnabled") == "true" && (state == "2" || state == "6");
            }
        }

        void Session(TcpClient c)
        {
            string password;
            if (!Enabled(out password)) return;
            Serve(c.GetStream(), password);
        }

        // One RFB session on a stream. A null password means no VNC authentication: the KVM
        // session over the redirection port, whose user has signed in there (see KvmSession.cs).
        public void Serve(Stream s, string password)
        {
            BinaryReader r = new BinaryReader(s);
            Write(s, Encoding.ASCII.GetBytes("RFB 003.008\n"));
            string version = Encoding.ASCII.GetString(r.ReadBytes(12));
            bool v33 = version.StartsWith("RFB 003.003");
            if (password == null)
            {
                if (v33) Write(s, U32(1));
                else { Write(s, new byte[] { 1, 1 }); if (r.ReadByte() != 1) return; Write(s, U32(0)); }
            }
            else if (v33) Write(s, U32(2));
            else
            {
                Write(s, new byte[] { 1, 2 });
                if (r.ReadByte() != 2) return;
            }
            if (password != null)
            {
                byte[] challenge = new byte[16];
                new Random().NextBytes(challenge);
                Write(s, challenge);
                byte[] answer = r.ReadBytes(16);
                if (!Equal(answer, Encrypt(password, challenge)))
                {
                    Write(s, U32(1));
                    if (version.StartsWith("RFB 003.008")) { byte[] why = Encoding.ASCII.GetBytes("Authentication failed"); Write(s, U32((uint)why.Length)); Write(s, why); }
                    return;
                }
                Write(s, U32(0));
            }
            r.ReadByte(); // ClientInit (shared flag)
            byte[] format = { 32, 24, 0, 1, 0, 255, 0, 255, 0, 255, 16, 8, 0, 0, 0, 0 };
            byte[] name = Encoding.ASCII.GetBytes("Intel(r) AMT KVM");
            MemoryStream init = new MemoryStream();
            init.Write(U16(Width), 0, 2); init.Write(U16(Height), 0, 2); init.Write(format, 0, 16);
            init.Write(U32((uint)name.Length), 0, 4); init.Write(name, 0, name.Length);
            Write(s, init.ToArray());
            XElement usingPort = KvmSession.Begin(store);
            try
            {
            while (true)
            {
                switch (r.ReadByte())
                {
                    case 0: r.ReadBytes(3); format = r.ReadBytes(16); break;               // SetPixelFormat
                    case 2: r.ReadByte(); r.ReadBytes(4 * ReadU16(r)); break;              // SetEncodings
                    case 3:                                                                 // FramebufferUpdateRequest
                        bool incremental = r.ReadByte() != 0;
                        int x = ReadU16(r), y = ReadU16(r), w = ReadU16(r), h = ReadU16(r);
                        // An incremental request always gets an empty FramebufferUpdate (zero
                        // rectangles) after half a second, because this frame never changes; a
                        // real AMT device answers with the regions of the host's screen that have
                        // changed.
                        if (incremental) { Thread.Sleep(500); Write(s, new byte[] { 0, 0, 0, 0 }); }
                        else Write(s, Update(format, x, y, Math.Min(w, Width - x), Math.Min(h, Height - y)));
                        break;
                    // A real AMT KVM session passes key and pointer events on to the host as
                    // keyboard and mouse input; here nothing reaches any host.
                    case 4: r.ReadBytes(7); break;                                          // KeyEvent
                    case 5: r.ReadBytes(5); break;                                          // PointerEvent
                    case 6: r.ReadBytes(3); r.ReadBytes((int)ReadU32(r)); break;            // ClientCutText
                    default: return;
                }
            }
            }
            finally { KvmSession.End(store, usingPort); }
        }

        // One raw rectangle of the frame (a dark blue screen) in the viewer's pixel format.
        static byte[] Update(byte[] f, int x, int y, int w, int h)
        {
            if (w < 0) w = 0;
            if (h < 0) h = 0;
            int bpp = f[0] / 8;
            bool bigEndian = f[2] != 0;
            int rmax = (f[4] << 8) | f[5], gmax = (f[6] << 8) | f[7], bmax = (f[8] << 8) | f[9];
            uint pixel = (uint)((0 * rmax / 255) << f[10]) | (uint)((32 * gmax / 255) << f[11]) | (uint)((96 * bmax / 255) << f[12]);
            byte[] one = new byte[bpp];
            for (int i = 0; i < bpp; i++) one[bigEndian ? bpp - 1 - i : i] = (byte)(pixel >> (8 * i));
            MemoryStream m = new MemoryStream();
            m.Write(new byte[] { 0, 0 }, 0, 2); m.Write(U16(1), 0, 2);
            m.Write(U16(x), 0, 2); m.Write(U16(y), 0, 2); m.Write(U16(w), 0, 2); m.Write(U16(h), 0, 2); m.Write(U32(0), 0, 4);
            for (int i = 0; i < w * h; i++) m.Write(one, 0, bpp);
            return m.ToArray();
        }

        // VNC authentication: DES of the challenge, keyed with the password's first 8 bytes, each bit-reversed.
        static byte[] Encrypt(string password, byte[] challenge)
        {
            byte[] key = new byte[8];
            byte[] p = Encoding.ASCII.GetBytes(password);
            for (int i = 0; i < 8 && i < p.Length; i++)
            {
                byte b = p[i], o = 0;
                for (int j = 0; j < 8; j++) if ((b & (1 << j)) != 0) o |= (byte)(0x80 >> j);
                key[i] = o;
            }
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.None;
                ICryptoTransform t;
                try { t = des.CreateEncryptor(key, null); }
                catch (CryptographicException) { return new byte[16]; } // a weak key: no answer fits
                return t.TransformFinalBlock(challenge, 0, 16);
            }
        }

        static bool Equal(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        static void Write(Stream s, byte[] b) { s.Write(b, 0, b.Length); }
        static byte[] U16(int v) { return new[] { (byte)(v >> 8), (byte)v }; }
        static byte[] U32(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static int ReadU16(BinaryReader r) { byte[] b = r.ReadBytes(2); return (b[0] << 8) | b[1]; }
        static uint ReadU32(BinaryReader r) { byte[] b = r.ReadBytes(4); return (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]); }
    }
}
