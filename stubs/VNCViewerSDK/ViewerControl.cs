// Stand-in for the outside VNC viewer SDK's WinForms control (EldaLio.VNCViewerControl): it runs a
// VNCViewer session on a worker thread, draws the remote frame (scaled to the control when docked
// to fill, else at its own size with scroll bars) and sends the keyboard and mouse to the server.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EldaLio.VNCViewerSDK;

namespace EldaLio.VNCViewerControl
{
    public class VNCViewerControl : UserControl
    {
        private readonly VNCViewer _viewer = new VNCViewer();
        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
        private Thread _session;
        private VNCPointerDeviceButton _buttons;

        public VNCViewerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.Black;
            DisplayUpdatesEnabled = true;
            _parameters["PreferredEncoding"] = "Raw";
            _viewer.FrameUpdated += delegate { if (DisplayUpdatesEnabled && IsHandleCreated) BeginInvoke((MethodInvoker)Invalidate); };
            _viewer.OnServerInitCallback += delegate { if (IsHandleCreated) BeginInvoke((MethodInvoker)delegate { AutoScrollMinSize = _viewer.DesktopSize; Focus(); }); };
        }

        public IVNCViewerEvents ViewerEvents { get { return _viewer; } }
        public VNCViewer Viewer { get { return _viewer; } }
        public bool DisplayUpdatesEnabled { get; set; }
        public Size ServerDesktopDisplaySize { get { return _viewer.DesktopSize; } }

        /// <summary>Connects to "host", "host:display" (below 100) or "host:port"; the default port is 5900.</summary>
        public void Connect(string server)
        {
            Disconnect();
            string host = server;
            int port = 5900;
            int colon = server.LastIndexOf(':');
            if (colon > 0)
            {
                host = server.Substring(0, colon);
                port = int.Parse(server.Substring(colon + 1));
                if (port < 100) port += 5900;
            }
            string proxy = GetParameter("ProxyType") == "socks" ? GetParameter("ProxyServer") : null;
            _session = new Thread(() => _viewer.Run(host, port, proxy)) { IsBackground = true, Name = "VNC viewer" };
            _session.Start();
        }

        public void Disconnect()
        {
            if (_session == null) return;
            _viewer.Close();
            _session.Join(2000);
            _session = null;
        }

        public void RefreshScreen()
        {
            if (_viewer.Connected) _viewer.RequestUpdate(false);
            Invalidate();
        }

        public void SetParameter(string name, string value) { _parameters[name] = value; }

        public string GetParameter(string name)
        {
            string v;
            return _parameters.TryGetValue(name, out v) ? v : string.Empty;
        }

        public int GetProperty(VNCViewerProperty property)
        {
            switch (property)
            {
                case VNCViewerProperty.Width: return ClientSize.Width;
                case VNCViewerProperty.Height: return ClientSize.Height;
                default: return _viewer.LastEncoding;
            }
        }

        public void SetPixelFormat(System.Drawing.Imaging.PixelFormat format)
        {
            _viewer.SetPixelFormat(format);
        }

        private bool Scaled { get { return Dock == DockStyle.Fill; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Bitmap frame = _viewer.Frame;
            if (frame == null) return;
            lock (frame)
            {
                if (Scaled) e.Graphics.DrawImage(frame, new Rectangle(Point.Empty, ClientSize));
                else e.Graphics.DrawImage(frame, AutoScrollPosition.X, AutoScrollPosition.Y, frame.Width, frame.Height);
            }
        }

        private Point ToRemote(Point p)
        {
            Size d = _viewer.DesktopSize;
            if (Scaled && ClientSize.Width > 0 && ClientSize.Height > 0)
                return new Point(p.X * d.Width / ClientSize.Width, p.Y * d.Height / ClientSize.Height);
            return new Point(p.X - AutoScrollPosition.X, p.Y - AutoScrollPosition.Y);
        }

        private static VNCPointerDeviceButton Button(MouseButtons b)
        {
            return b == MouseButtons.Left ? VNCPointerDeviceButton.Left : b == MouseButtons.Right ? VNCPointerDeviceButton.Right : b == MouseButtons.Middle ? VNCPointerDeviceButton.Middle : VNCPointerDeviceButton.None;
        }

        protected override void OnMouseMove(MouseEventArgs e) { Point p = ToRemote(e.Location); _viewer.SendPointerEvent(_buttons, p.X, p.Y); }
        protected override void OnMouseDown(MouseEventArgs e) { Focus(); _buttons |= Button(e.Button); OnMouseMove(e); }
        protected override void OnMouseUp(MouseEventArgs e) { _buttons &= ~Button(e.Button); OnMouseMove(e); }

        protected override bool IsInputKey(Keys keyData) { return true; }

        protected override void OnKeyDown(KeyEventArgs e) { SendKey(VNCKeyEventType.KeyDown, e); }
        protected override void OnKeyUp(KeyEventArgs e) { SendKey(VNCKeyEventType.KeyUp, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { e.Handled = true; }

        private void SendKey(VNCKeyEventType type, KeyEventArgs e)
        {
            uint sym = EldaLio.VNCViewerSDK.VNCViewerSDK.SpecialKeyToXKeySymbol((uint)e.KeyCode);
            if (sym == 0 && e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) sym = (uint)(e.Shift ? 'A' : 'a') + (uint)(e.KeyCode - Keys.A);
            else if (sym == 0 && e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) sym = '0' + (uint)(e.KeyCode - Keys.D0);
            else if (sym == 0 && e.KeyCode == Keys.Space) sym = ' ';
            _viewer.SendKeyEvent(type, sym);
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { _viewer.Silent = true; Disconnect(); }
            base.Dispose(disposing);
        }
    }
}
