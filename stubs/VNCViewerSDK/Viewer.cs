// Stand-in for the outside VNC viewer SDK (EldaLio.VNCViewerSDK): the event interface, callback
// delegates, enums and the key-symbol helper the KVM viewer (015) uses, and VNCViewer, a small
// managed RFB 3.8/3.3 client (VNC or no authentication, raw encoding) that VNCViewerControl drives.
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace EldaLio.VNCViewerSDK
{
    public enum VNCViewerStatus
    {
        None = 0,
        ConnectionClosed = 1,
        ConnectionFailed = 2,
        AuthenticationFailed = 3,
        ProtocolError = 4,
    }

    public enum VNCKeyEventType
    {
        KeyDown = 0,
        KeyUp = 1,
    }

    public enum VNCEncoding
    {
        Raw = 0,
        CopyRect = 1,
        RRE = 2,
        Hextile = 5,
        ZRLE = 16,
    }

    public delegate void VNCViewerServerInitCallbackHandler(IVNCViewerEvents sender, Size desktopSize, string desktopName, VNCPixelFormat serverNativePixelFormat);
    public delegate void VNCViewerStatusCallbackHandler(IVNCViewerEvents sender, VNCViewerStatus status, string closeReason);
    public delegate void VNCViewerCredentialsCallbackHandler(IVNCViewerEvents sender, bool usernameRequired, out string username, bool passwordRequired, out string password);
    public delegate void VNCViewerDesktopResizeCallbackHandler(IVNCViewerEvents sender, Size size);

    public interface IVNCViewerEvents
    {
        event VNCViewerServerInitCallbackHandler OnServerInitCallback;
        event VNCViewerStatusCallbackHandler OnStatusCallback;
        event VNCViewerCredentialsCallbackHandler OnCredentialsCallback;
        event VNCViewerDesktopResizeCallbackHandler OnDesktopResizeCallback;
    }

    public static class VNCViewerSDK
    {
        /// <summary>Windows virtual-key code to X key symbol (the keys without a character).</summary>
        public static uint SpecialKeyToXKeySymbol(uint key)
        {
            switch ((Keys)key)
            {
                case Keys.Back: return 0xFF08;
                case Keys.Tab: return 0xFF09;
                case Keys.Return: return 0xFF0D;
                case Keys.Escape: return 0xFF1B;
                case Keys.Insert: return 0xFF63;
                case Keys.Delete: return 0xFFFF;
                case Keys.Home: return 0xFF50;
                case Keys.End: return 0xFF57;
                case Keys.PageUp: return 0xFF55;
                case Keys.PageDown: return 0xFF56;
                case Keys.Left: return 0xFF51;
                case Keys.Up: return 0xFF52;
                case Keys.Right: return 0xFF53;
                case Keys.Down: return 0xFF54;
                case Keys.ShiftKey: case Keys.LShiftKey: return 0xFFE1;
                case Keys.RShiftKey: return 0xFFE2;
                case Keys.ControlKey: case Keys.LControlKey: return 0xFFE3;
                case Keys.RControlKey: return 0xFFE4;
                case Keys.Menu: case Keys.LMenu: return 0xFFE9;
                case Keys.RMenu: return 0xFFEA;
                case Keys.LWin: return 0xFFEB;
                case Keys.RWin: return 0xFFEC;
            }
            if (key >= (uint)Keys.F1 && key <= (uint)Keys.F12) return 0xFFBE + key - (uint)Keys.F1;
            return 0;
        }
    }

    /// <summary>One RFB session: handshake, then frame buffer updates drawn into Frame.</summary>
    public class VNCViewer : IVNCViewerEvents
    {
        public event VNCViewerServerInitCallbackHandler OnServerInitCallback;
        public event VNCViewerStatusCallbackHandler OnStatusCallback;
        public event VNCViewerCredentialsCallbackHandler OnCredentialsCallback;
        public event VNCViewerDesktopResizeCallbackHandler OnDesktopResizeCallback;

        /// <summary>Raised (on the session thread) after a rectangle was drawn into Frame.</summary>
        public event EventHandler FrameUpdated;

        private readonly object _sendLock = new object();
        private Stream _stream;
        private TcpClient _tcp;
        private bool _closing;
        // Set once the handshake is done: input events and format changes are sent only then.
        private bool _ready;
        // The pixel format the viewer asked for: 32 bpp little-endian true colour unless set.
        private byte[] _format = { 32, 24, 0, 1, 0, 255, 0, 255, 0, 255, 16, 8, 0, 0, 0, 0 };

        public Bitmap Frame { get; private set; }
        public Size DesktopSize { get; private set; }
        public int LastEncoding { get; private set; }
        /// <summary>Set when the owner is gone: the end of the session is then not reported.</summary>
        public bool Silent { get; set; }
        public bool Connected { get { return _ready && _stream != null && !_closing; } }

        /// <summary>Connects and runs the session until it ends; every end is reported through OnStatusCallback.</summary>
        public void Run(string host, int port, string socksProxy)
        {
            _closing = false;
            _ready = false;
            VNCViewerStatus status = VNCViewerStatus.ConnectionFailed;
            string reason;
            try
            {
                _tcp = Open(host, port, socksProxy);
                _stream = _tcp.GetStream();
                status = VNCViewerStatus.ProtocolError;
                string why = Handshake();
                if (why != null) { status = VNCViewerStatus.AuthenticationFailed; throw new IOException(why); }
                status = VNCViewerStatus.ConnectionClosed;
                Loop();
                reason = "The connection was closed by the server.";
            }
            catch (Exception e)
            {
                reason = _closing ? "The connection was closed." : e.Message;
            }
            Close();
            if (OnStatusCallback != null && !Silent) OnStatusCallback(this, status, reason);
        }

        private static TcpClient Open(string host, int port, string socksProxy)
        {
            if (string.IsNullOrEmpty(socksProxy)) return new TcpClient(host, port);
            // SOCKS 5, no authentication, CONNECT by host name.
            int colon = socksProxy.LastIndexOf(':');
            TcpClient c = new TcpClient(socksProxy.Substring(0, colon), int.Parse(socksProxy.Substring(colon + 1)));
            NetworkStream s = c.GetStream();
            s.Write(new byte[] { 5, 1, 0 }, 0, 3);
            byte[] b = ReadExactly(s, 2);
            if (b[1] != 0) throw new IOException("The SOCKS proxy refused the connection.");
            byte[] name = Encoding.ASCII.GetBytes(host);
            MemoryStream m = new MemoryStream();
            m.Write(new byte[] { 5, 1, 0, 3, (byte)name.Length }, 0, 5); m.Write(name, 0, name.Length);
            m.WriteByte((byte)(port >> 8)); m.WriteByte((byte)port);
            s.Write(m.ToArray(), 0, (int)m.Length);
            b = ReadExactly(s, 5);
            if (b[1] != 0) throw new IOException("The SOCKS proxy could not reach " + host + ":" + port);
            ReadExactly(s, (b[3] == 3 ? b[4] : b[3] == 4 ? 15 : 3) + 2);
            return c;
        }

        private string Handshake()
        {
            string version = Encoding.ASCII.GetString(Read(12));
            if (!version.StartsWith("RFB ")) throw new IOException("Not an RFB server.");
            bool v38 = string.CompareOrdinal(version, "RFB 003.007") >= 0;
            Send(Encoding.ASCII.GetBytes(v38 ? "RFB 003.008\n" : "RFB 003.003\n"));
            int type;
            if (v38)
            {
                byte[] types = Read(Read(1)[0]);
                if (types.Length == 0) return Encoding.ASCII.GetString(Read((int)U32(Read(4))));
                type = Array.IndexOf(types, (byte)2) >= 0 ? 2 : Array.IndexOf(types, (byte)1) >= 0 ? 1 : -1;
                if (type < 0) return "No supported security type.";
                Send(new[] { (byte)type });
            }
            else type = (int)U32(Read(4));
            if (type == 2)
            {
                string user = null, password = null;
                if (OnCredentialsCallback != null) OnCredentialsCallback(this, false, out user, true, out password);
                Send(Encrypt(password ?? "", Read(16)));
            }
            if (type == 2 || v38)
            {
                if (U32(Read(4)) != 0)
                    return v38 ? Encoding.ASCII.GetString(Read((int)U32(Read(4)))) : "Authentication failed";
            }
            Send(new byte[] { 1 });                                    // ClientInit, shared
            byte[] init = Read(24);
            DesktopSize = new Size((init[0] << 8) | init[1], (init[2] << 8) | init[3]);
            VNCPixelFormat native = new VNCPixelFormat
            {
                bitsPerPixel = init[4], depth = init[5], bigEndianFlag = init[6], trueColorFlag = init[7],
                redMax = (ushort)((init[8] << 8) | init[9]), greenMax = (ushort)((init[10] << 8) | init[11]), blueMax = (ushort)((init[12] << 8) | init[13]),
                redShift = init[14], greenShift = init[15], blueShift = init[16],
            };
            string name = Encoding.UTF8.GetString(Read((int)U32(new[] { init[20], init[21], init[22], init[23] })));
            Frame = new Bitmap(DesktopSize.Width, DesktopSize.Height);
            SendPixelFormat();
            Send(new byte[] { 2, 0, 0, 1, 0, 0, 0, 0 });               // SetEncodings: Raw
            RequestUpdate(false);
            _ready = true;
            if (OnServerInitCallback != null) OnServerInitCallback(this, DesktopSize, name, native);
            return null;
        }

        private void Loop()
        {
            while (true)
            {
                byte kind = Read(1)[0];
                if (kind == 0)                                          // FramebufferUpdate
                {
                    byte[] h = Read(3);
                    int count = (h[1] << 8) | h[2];
                    for (int i = 0; i < count; i++) Rectangle();
                    if (FrameUpdated != null) FrameUpdated(this, EventArgs.Empty);
                    RequestUpdate(true);
                }
                else if (kind == 1) { Read(5); int n = ((Read(1)[0]) << 8); n |= Read(1)[0]; Read(6 * n); }
                else if (kind == 2) { }                                  // Bell
                else if (kind == 3) { Read(3); Read((int)U32(Read(4))); }
                else throw new IOException("Unknown server message " + kind);
            }
        }

        private void Rectangle()
        {
            byte[] r = Read(12);
            int x = (r[0] << 8) | r[1], y = (r[2] << 8) | r[3], w = (r[4] << 8) | r[5], h = (r[6] << 8) | r[7];
            int encoding = (int)U32(new[] { r[8], r[9], r[10], r[11] });
            if (encoding == -223)                                       // DesktopSize pseudo-encoding
            {
                DesktopSize = new Size(w, h);
                Frame = new Bitmap(w, h);
                if (OnDesktopResizeCallback != null) OnDesktopResizeCallback(this, DesktopSize);
                return;
            }
            if (encoding != 0) throw new IOException("Unsupported encoding " + encoding);
            LastEncoding = encoding;
            int bpp = _format[0] / 8;
            byte[] data = Read(w * h * bpp);
            int rmax = (_format[4] << 8) | _format[5], gmax = (_format[6] << 8) | _format[7], bmax = (_format[8] << 8) | _format[9];
            Bitmap frame = Frame;
            lock (frame)
            {
                for (int j = 0; j < h; j++)
                    for (int i = 0; i < w; i++)
                    {
                        uint p = 0;
                        for (int k = 0; k < bpp; k++) p |= (uint)data[(j * w + i) * bpp + k] << (8 * k);
                        if (x + i < frame.Width && y + j < frame.Height)
                            frame.SetPixel(x + i, y + j, Color.FromArgb(
                                (int)((p >> _format[10]) & rmax) * 255 / Math.Max(rmax, 1),
                                (int)((p >> _format[11]) & gmax) * 255 / Math.Max(gmax, 1),
                                (int)((p >> _format[12]) & bmax) * 255 / Math.Max(bmax, 1)));
                    }
            }
        }

        /// <summary>Asks the server for the given colour depth (a System.Drawing pixel format).</summary>
        public void SetPixelFormat(System.Drawing.Imaging.PixelFormat format)
        {
            switch (format)
            {
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb565: _format = new byte[] { 16, 16, 0, 1, 0, 31, 0, 63, 0, 31, 11, 5, 0, 0, 0, 0 }; break;
                case System.Drawing.Imaging.PixelFormat.Format16bppRgb555: _format = new byte[] { 16, 15, 0, 1, 0, 31, 0, 31, 0, 31, 10, 5, 0, 0, 0, 0 }; break;
                case System.Drawing.Imaging.PixelFormat.Format8bppIndexed: _format = new byte[] { 8, 8, 0, 1, 0, 7, 0, 7, 0, 3, 0, 3, 6, 0, 0, 0 }; break;
                default: _format = new byte[] { 32, 24, 0, 1, 0, 255, 0, 255, 0, 255, 16, 8, 0, 0, 0, 0 }; break;
            }
            if (Connected) { SendPixelFormat(); RequestUpdate(false); }
        }

        private void SendPixelFormat()
        {
            byte[] m = new byte[20];
            Array.Copy(_format, 0, m, 4, 16);
            Send(m);
        }

        public void RequestUpdate(bool incremental)
        {
            Send(new byte[] { 3, (byte)(incremental ? 1 : 0), 0, 0, 0, 0, (byte)(DesktopSize.Width >> 8), (byte)DesktopSize.Width, (byte)(DesktopSize.Height >> 8), (byte)DesktopSize.Height });
        }

        public void SendKeyEvent(VNCKeyEventType type, uint keySymbol)
        {
            if (!Connected || keySymbol == 0) return;
            Send(new byte[] { 4, (byte)(type == VNCKeyEventType.KeyDown ? 1 : 0), 0, 0, (byte)(keySymbol >> 24), (byte)(keySymbol >> 16), (byte)(keySymbol >> 8), (byte)keySymbol });
        }

        public void SendPointerEvent(VNCPointerDeviceButton buttons, int x, int y)
        {
            if (!Connected) return;
            Send(new byte[] { 5, (byte)buttons, (byte)(x >> 8), (byte)x, (byte)(y >> 8), (byte)y });
        }

        public void Close()
        {
            _closing = true;
            _ready = false;
            try { if (_tcp != null) _tcp.Close(); } catch (Exception) { }
            _tcp = null;
            _stream = null;
        }

        private void Send(byte[] b)
        {
            Stream s = _stream;
            if (s == null) return;
            lock (_sendLock) s.Write(b, 0, b.Length);
        }

        private byte[] Read(int n)
        {
            return ReadExactly(_stream, n);
        }

        private static byte[] ReadExactly(Stream s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) throw new IOException("The connection was closed.");
                got += k;
            }
            return b;
        }

        private static uint U32(byte[] b) { return (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]); }

        // VNC authentication: DES of the challenge, keyed with the password's first 8 bytes bit-reversed.
        private static byte[] Encrypt(string password, byte[] challenge)
        {
            byte[] key = new byte[8];
            byte[] p = Encoding.ASCII.GetBytes(password);
            for (int i = 0; i < 8 && i < p.Length; i++)
                for (int j = 0; j < 8; j++)
                    if ((p[i] & (1 << j)) != 0) key[i] |= (byte)(0x80 >> j);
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
    }
}
