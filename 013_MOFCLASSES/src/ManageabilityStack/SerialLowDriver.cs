/*
 * Turns a byte stream from a redirection session or a network stream into terminal events, and
 * sends bytes back the same way. Start opens the session and runs ReceiveLoop on a background
 * thread; each chunk read is copied to RawCaptureStream when set and then fed to Parse. Parse
 * keeps its state in fields between calls, so a sequence split across two reads still parses, and
 * its events run on the thread that called Parse. Dispose sets exitting before closing the source,
 * so the read failure it causes ends the loop without a DISCONNECT event.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using System.Net.Sockets;

namespace ManageabilityStack
{
    /// <summary>
    /// The byte layer of a Serial-over-LAN terminal. Bytes come from a redirection session
    /// (AmtRedirectorWrapper) or a network stream; a receive thread splits them into plain
    /// characters, "Esc[args code" sequences and packets ("Esc[command;length@" then length
    /// bytes), raised through the four events. The end of the stream is a DISCONNECT.
    /// </summary>
    public class SerialLowDriver
    {
        public enum SpecialCommand
        {
            REPAINT = 0,
            DISCONNECT = 1,
        }

        public delegate void ProcessCharHandler(SerialLowDriver sender, byte c);
        public event ProcessCharHandler ProcessCharEvent;
        public delegate void ProcessEscapeHandler(SerialLowDriver sender, byte code, int[] args);
        public event ProcessEscapeHandler ProcessEscapeEvent;
        public delegate void ProcessPacketHandler(SerialLowDriver sender, int command, byte[] data);
        public event ProcessPacketHandler ProcessPacketEvent;
        public delegate void ProcessSpecialHandler(SerialLowDriver sender, SpecialCommand command);
        public event ProcessSpecialHandler ProcessSpecialEvent;

        /// <summary>
        /// When set, every received byte is also written here.
        /// </summary>
        public FileStream RawCaptureStream = null;

        private AmtRedirectorWrapper redirector;
        private NetworkStream stream;
        private Thread receiveThread;
        /// <summary>
        /// Set only by Dispose; the loop checks it on each pass and once more before raising
        /// DISCONNECT.
        /// </summary>
        private bool exitting = false;
        /// <summary>
        /// Changed only through Interlocked, because several threads may be writing at once.
        /// </summary>
        private int pending = 0;

        public SerialLowDriver(AmtRedirectorWrapper redirector)
        {
            this.redirector = redirector;
        }

        public SerialLowDriver(NetworkStream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Bytes handed to Write and not yet sent.
        /// </summary>
        public int BytesToWrite { get { return pending; } }

        public AmtRedirectorWrapper.IMRResult Start()
        {
            if (redirector != null)
            {
                AmtRedirectorWrapper.IMRResult r = redirector.OpenSOL();
                // On failure the receive thread is not started and the session's own code is
                // passed back.
                if (r != AmtRedirectorWrapper.IMRResult.IMR_RES_OK) return r;
            }
            else if (stream == null) return AmtRedirectorWrapper.IMRResult.IMR_RES_UNKNOWN;
            receiveThread = new Thread(new ThreadStart(ReceiveLoop));
            // A background thread does not keep the process alive on exit.
            receiveThread.IsBackground = true;
            receiveThread.Start();
            return AmtRedirectorWrapper.IMRResult.IMR_RES_OK;
        }

        public void Dispose()
        {
            exitting = true;
            if (redirector != null) redirector.CloseSOL();
            if (stream != null) stream.Close();
            stream = null;
        }

        public void Write(string text) { Write(Encoding.UTF8.GetBytes(text)); }
        public void Write(byte c) { Write(new byte[] { c }); }

        public void Write(byte[] data)
        {
            // Counted before the lock is taken, so bytes waiting for the lock also count; finally
            // removes them even when the send throws.
            Interlocked.Add(ref pending, data.Length);
            try
            {
                lock (this)
                {
                    if (redirector != null) redirector.Send(data);
                    else if (stream != null) stream.Write(data, 0, data.Length);
                }
            }
            finally { Interlocked.Add(ref pending, -data.Length); }
        }

        /// <summary>
        /// Feeds a capture made through RawCaptureStream back through the parser.
        /// </summary>
        public void ReplayStream(FileStream replay)
        {
            byte[] buf = new byte[4096];
            int n;
            while ((n = replay.Read(buf, 0, buf.Length)) > 0) Parse(buf, n);
        }

        private void ReceiveLoop()
        {
            byte[] buf = new byte[4096];
            while (!exitting)
            {
                int n;
                try { n = (redirector != null) ? redirector.Receive(buf) : stream.Read(buf, 0, buf.Length); }
                catch (Exception) { n = -1; }
                // A negative count or an exception ends the loop. A zero count ends it only for
                // the network stream, where zero means the peer closed.
                if (n < 0 || (n == 0 && redirector == null)) break;
                // For the redirector, zero means no data yet, so the loop waits 20 ms and reads
                // again.
                if (n == 0) { Thread.Sleep(20); continue; }
                // Bytes are captured before they are parsed, so ReplayStream can feed the same
                // bytes to Parse again.
                if (RawCaptureStream != null) RawCaptureStream.Write(buf, 0, n);
                Parse(buf, n);
            }
            // Raised on the receive thread only when the loop ended without Dispose.
            if (!exitting && ProcessSpecialEvent != null) ProcessSpecialEvent(this, SpecialCommand.DISCONNECT);
        }

        // Parser state, kept across reads.
        private int state = 0;               // 0 text, 1 after Esc, 2 in "Esc[", 3 packet payload
        /// <summary>
        /// Numbers already finished in the current "Esc[" sequence.
        /// </summary>
        private ArrayList args = new ArrayList();
        /// <summary>
        /// The number being read, or -1 when no digit has come since the last ';'.
        /// </summary>
        private int current = -1;
        private int packetCommand;
        private byte[] packetData;
        private int packetPtr;

        private void Parse(byte[] buf, int len)
        {
            for (int i = 0; i < len; i++)
            {
                byte b = buf[i];
                switch (state)
                {
                    case 0:
                        if (b == 27) state = 1;
                        else if (ProcessCharEvent != null) ProcessCharEvent(this, b);
                        break;
                    case 1:
                        // A new sequence starts, so the arguments of the previous one are dropped.
                        if (b == (byte)'[') { state = 2; args.Clear(); current = -1; }
                        else
                        {
                            state = 0;
                            // An Esc not followed by '[' is passed on as two plain characters, 27
                            // and then the byte.
                            if (ProcessCharEvent != null) { ProcessCharEvent(this, 27); ProcessCharEvent(this, b); }
                        }
                        break;
                    case 2:
                        // Decimal accumulation: "12" gives 1, then 12.
                        if (b >= (byte)'0' && b <= (byte)'9') current = (current < 0 ? 0 : current * 10) + (b - (byte)'0');
                        else if (b == (byte)';') { args.Add(current < 0 ? 0 : current); current = -1; }
                        else if (b == (byte)'?') { }
                        else
                        {
                            // An empty field counts as 0 and '?' is ignored. "Esc[;3H" gives code
                            // 'H' with args [0,3], and "Esc[?25h" gives 'h' with [25].
                            if (current >= 0) args.Add(current);
                            int[] a = (int[])args.ToArray(typeof(int));
                            state = 0;
                            // An '@' with fewer than two numbers is passed on as an ordinary
                            // escape sequence.
                            if (b == (byte)'@' && a.Length >= 2)
                            {
                                packetCommand = a[0];
                                // "Esc[2;7@" sets command 2 and a 7-byte buffer; a length of zero
                                // or less raises the packet at once with null data.
                                if (a[1] > 0) { packetData = new byte[a[1]]; packetPtr = 0; state = 3; }
                                else if (ProcessPacketEvent != null) ProcessPacketEvent(this, packetCommand, null);
                            }
                            else if (ProcessEscapeEvent != null) ProcessEscapeEvent(this, b, a);
                        }
                        break;
                    case 3:
                        // Payload bytes are stored as they are, Esc included, until the buffer is
                        // full, even across several reads.
                        packetData[packetPtr++] = b;
                        if (packetPtr == packetData.Length)
                        {
                            state = 0;
                            if (ProcessPacketEvent != null) ProcessPacketEvent(this, packetCommand, packetData);
                        }
                        break;
                }
            }
        }
    }
}
