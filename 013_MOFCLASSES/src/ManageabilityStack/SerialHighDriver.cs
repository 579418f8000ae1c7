/*
 * Wraps a lower-level serial driver, built over either a redirector port or a network stream, and
 * re-raises its character, escape, packet and special events as its own events. Outbound, it
 * offers terminal escape writers and a queue of named data blocks. A background thread started in
 * the constructor drains that queue, sending each block as a name packet, a size packet, chunk
 * packets and an end packet, each framed as an escape sequence ending in '@'. Inbound packets with
 * the same command numbers are reassembled into blocks and delivered through
 * ProcessDataBlockEvent. Dispose stops the thread before releasing the driver.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Collections;

namespace ManageabilityStack
{
    public class SerialHighDriver
    {
        public delegate void ProcessCharHandler(SerialHighDriver sender, byte c);
        public event ProcessCharHandler ProcessCharEvent;

        /// <summary>
        /// Each value is the final character of an ANSI-style escape sequence, so a received code
        /// byte can be cast straight to this enum.
        /// </summary>
        public enum EscCode
        {
            ClearScreen = ((int)'J'),
            MoveCursor = ((int)'H'),
            ScreenAttribs = ((int)'m'),
            KeyUp = ((int)'A'),
            KeyDown = ((int)'B'),
            KeyRight = ((int)'C'),
            KeyLeft = ((int)'D'),
            EraseLine = ((int)'K'),
            ResetDevice = ((int)'c'),
            EnableLineWrap = ((int)'h'),
            DisableLineWrap = ((int)'l'),
        }

        public delegate void ProcessEscapeHandler(SerialHighDriver sender, EscCode code, int[] args);
        public event ProcessEscapeHandler ProcessEscapeEvent;

        public delegate void ProcessDataBlockProgressHandler(SerialHighDriver sender, bool inbound, string name, int total, int current);
        public event ProcessDataBlockProgressHandler ProcessDataBlockProgressEvent;

        public delegate void ProcessDataBlockHandler(SerialHighDriver sender, string name, byte[] data);
        public event ProcessDataBlockHandler ProcessDataBlockEvent;

        /// <summary>
        /// ProcessSpecialEventSink converts from SerialLowDriver.SpecialCommand by a plain cast, so
        /// these values must match that enum numerically.
        /// </summary>
        public enum SpecialCommand
        {
            REPAINT = 0,
            DISCONNECT = 1,
        }
        public delegate void ProcessSpecialHandler(SerialHighDriver sender, SpecialCommand command);
        public event ProcessSpecialHandler ProcessSpecialEvent;

        /// <summary>
        /// LOOP_TIMEOUT is the sleep in milliseconds when there is nothing to send or the buffer is
        /// full. PACKET_SIZE caps the payload bytes per chunk packet. The watermark is the pending
        /// outbound byte count at or above which the loop stops sending.
        /// </summary>
        private const int LOOP_TIMEOUT = 100;
        private const int PACKET_SIZE = 50;
        private const int WRITEBUFFER_WATERMARK = 1024;

        private SerialLowDriver serial;
        private Thread serialThread;

        public FileStream RawCaptureStream // Set to non-null to capture all incomming data
        {
            get { return serial.RawCaptureStream; }
            set { serial.RawCaptureStream = value; }
        }

        /// <summary>
        /// Hooks the four low-level events before starting the sending thread, so the thread runs
        /// from construction on; Start must still be called to start the low driver.
        /// </summary>
        public SerialHighDriver(AmtRedirectorWrapper port)
        {
            serial = new SerialLowDriver(port);
            serial.ProcessCharEvent += new SerialLowDriver.ProcessCharHandler(ProcessCharEventSink);
            serial.ProcessEscapeEvent += new SerialLowDriver.ProcessEscapeHandler(ProcessEscapeEventSink);
            serial.ProcessPacketEvent += new SerialLowDriver.ProcessPacketHandler(ProcessPacketEventSink);
            serial.ProcessSpecialEvent += new SerialLowDriver.ProcessSpecialHandler(ProcessSpecialEventSink);
            serialThread = new Thread(new ThreadStart(SerialLoop));
            serialThread.Start();
        }

        /// <summary>
        /// Same setup as the port constructor, but over a network stream.
        /// </summary>
        public SerialHighDriver(NetworkStream NetStream)
        {
            serial = new SerialLowDriver(NetStream);
            serial.ProcessCharEvent += new SerialLowDriver.ProcessCharHandler(ProcessCharEventSink);
            serial.ProcessEscapeEvent += new SerialLowDriver.ProcessEscapeHandler(ProcessEscapeEventSink);
            serial.ProcessPacketEvent += new SerialLowDriver.ProcessPacketHandler(ProcessPacketEventSink);
            serial.ProcessSpecialEvent += new SerialLowDriver.ProcessSpecialHandler(ProcessSpecialEventSink);
            serialThread = new Thread(new ThreadStart(SerialLoop));
            serialThread.Start();
        }

        /// <summary>
        /// Lets the sending thread notice the exit flag and waits for it to finish. Then it
        /// unhooks the events and disposes the low driver.
        /// </summary>
        public void Dispose()
        {
            // The null check makes a second Dispose do nothing. exitting must be set before Join,
            // because SerialLoop only returns after it sees the flag; without it Join would block
            // forever.
            if (serial != null)
            {
                exitting = true;
                serialThread.Join();
                serialThread = null;
                // Removing with a new delegate works because delegates to the same method on the
                // same instance compare equal.
                serial.ProcessCharEvent -= new SerialLowDriver.ProcessCharHandler(ProcessCharEventSink);
                serial.ProcessEscapeEvent -= new SerialLowDriver.ProcessEscapeHandler(ProcessEscapeEventSink);
                serial.ProcessPacketEvent -= new SerialLowDriver.ProcessPacketHandler(ProcessPacketEventSink);
                serial.ProcessSpecialEvent -= new SerialLowDriver.ProcessSpecialHandler(ProcessSpecialEventSink);
                serial.Dispose();
                serial = null;
            }
        }

        public AmtRedirectorWrapper.IMRResult Start()
        {
            // After Dispose there is no low driver, so this returns the unknown result instead of
            // throwing.
            if (serial == null) return AmtRedirectorWrapper.IMRResult.IMR_RES_UNKNOWN;
            return serial.Start();
        }

        /// <summary>
        /// exitting is written by Dispose and read by the sending thread. PendingBlocks is a FIFO
        /// queue shared between WriteDataBlock callers and SerialLoop, guarded by locking on
        /// itself.
        /// </summary>
        private bool exitting = false;
        private ArrayList PendingBlocks = new ArrayList();

        /// <summary>
        /// One queued outbound block: the source array and the slice of it to send.
        /// </summary>
        private class TransferBlock
        {
            public string name;
            public byte[] data;
            public int offset;
            public int length;
        }
        /// <summary>
        /// State of the block being sent, used by SerialLoop: CurrentBlockPtr is the next index
        /// into data and CurrentBlockSize the bytes still to send.
        /// </summary>
        TransferBlock CurrentBlock = null;
        int CurrentBlockPtr = 0;
        int CurrentBlockSize = 0;

        /// <summary>
        /// Runs on serialThread. On each pass below the watermark it starts the next queued block
        /// if none is in progress, then sends one chunk. For a 120-byte block this gives name (1),
        /// size "120" (2), then chunks (3) of 50, 50 and 20 bytes on three passes, then end (4).
        /// </summary>
        private void SerialLoop()
        {
            while (exitting == false)
            {
                if (serial.BytesToWrite < WRITEBUFFER_WATERMARK)
                {
                    byte[] temp;

                    if (CurrentBlock == null)
                    {
                        // The header packets are written while the queue lock is held, so a
                        // dequeued block's name and size go out before its first chunk.
                        lock (PendingBlocks)
                        {
                            if (PendingBlocks.Count > 0)
                            {
                                CurrentBlock = (TransferBlock)PendingBlocks[0];
                                PendingBlocks.RemoveAt(0);
                                CurrentBlockPtr = CurrentBlock.offset;
                                CurrentBlockSize = CurrentBlock.length;

                                temp = Encoding.UTF8.GetBytes(CurrentBlock.name);
                                WritePacket(0x00000001, temp);
                                temp = Encoding.UTF8.GetBytes(CurrentBlockSize.ToString());
                                WritePacket(0x00000002, temp);
                                // A zero-length block, including one queued with null data, is
                                // closed at once with the end packet and sends no chunks.
                                if (CurrentBlockSize == 0)
                                {
                                    WritePacket(0x00000004, null);
                                    CurrentBlock = null;
                                    CurrentBlockPtr = 0;
                                }
                            }
                            else
                            {
                                // An empty queue makes the loop sleep while still holding the
                                // queue lock, so a WriteDataBlock caller can wait up to
                                // LOOP_TIMEOUT.
                                if (exitting) return;
                                Thread.Sleep(LOOP_TIMEOUT);
                            }
                        }
                    }

                    if (CurrentBlock != null)
                    {
                        // The smaller of PACKET_SIZE and the remaining count, so the last chunk
                        // carries the remainder.
                        int len = Math.Min(PACKET_SIZE, CurrentBlockSize);
                        temp = new byte[len];
                        Array.Copy(CurrentBlock.data, CurrentBlockPtr, temp, 0, len);
                        WritePacket(0x00000003, temp);
                        CurrentBlockPtr += len;
                        CurrentBlockSize -= len;
                        // Reported after each chunk with inbound false, the block length as total
                        // and bytes sent as current, e.g. 100 of 120 after the second chunk.
                        if (ProcessDataBlockProgressEvent != null) ProcessDataBlockProgressEvent(this, false, CurrentBlock.name, CurrentBlock.length, CurrentBlock.length - CurrentBlockSize);
                        if (CurrentBlockSize == 0)
                        {
                            WritePacket(0x00000004, null);
                            CurrentBlock = null;
                            CurrentBlockPtr = 0;
                        }
                    }
                }
                else
                {
                    if (exitting) return;
                    Thread.Sleep(LOOP_TIMEOUT);
                }
            }
        }

        private void ProcessCharEventSink(SerialLowDriver sender, byte c)
        {
            if (ProcessCharEvent != null) ProcessCharEvent(this, c);
        }

        private void ProcessEscapeEventSink(SerialLowDriver sender, byte code, int[] args)
        {
            // 'f' is treated as MoveCursor since it takes the same row;column arguments as 'H'.
            if (code == 'f') code = (byte)EscCode.MoveCursor; // Alternative to Esc[rowNum;colNumH
            // Code bytes with no matching EscCode member are still cast and passed on with their
            // numeric value.
            if (ProcessEscapeEvent != null) ProcessEscapeEvent(this, (EscCode)code, args);
        }

        /// <summary>
        /// Reassembly state for the inbound block, filled by packets in the order name, size,
        /// chunks, end.
        /// </summary>
        string inboundBlockName = null;
        int inboundBlockSize = 0;
        MemoryStream inboundBlock = null;

        /// <summary>
        /// Decodes the command numbers that SerialLoop and Ping send. Commands not listed are
        /// ignored.
        /// </summary>
        private void ProcessPacketEventSink(SerialLowDriver sender, int command, byte[] data)
        {
            switch ((int)command)
            {
                case 0x001: // New inbound block, name
                    inboundBlockName = Encoding.UTF8.GetString(data);
                    break;
                case 0x002: // New inbound block, size
                    // The size arrives as decimal text. Creating a new stream here discards any
                    // partial earlier block.
                    inboundBlockSize = Int32.Parse(Encoding.UTF8.GetString(data));
                    inboundBlock = new MemoryStream();
                    if (ProcessDataBlockProgressEvent != null) ProcessDataBlockProgressEvent(this, true, inboundBlockName, inboundBlockSize, (int)inboundBlock.Length);
                    break;
                case 0x003: // New inbound block, another chunk
                    // A chunk with no preceding size packet still gets a buffer, so its data is
                    // kept.
                    if (inboundBlock == null) inboundBlock = new MemoryStream();
                    inboundBlock.Write(data, 0, data.Length);
                    if (ProcessDataBlockProgressEvent != null) ProcessDataBlockProgressEvent(this, true, inboundBlockName, inboundBlockSize, (int)inboundBlock.Length);
                    break;
                case 0x004: // End of new inbound block
                    // The block is delivered only if a name has been received. The name is not
                    // cleared afterwards, so a later block without a name packet reuses it.
                    if ((inboundBlockName != null) && (ProcessDataBlockEvent != null)) ProcessDataBlockEvent(this, inboundBlockName, inboundBlock.ToArray());
                    inboundBlock = null;
                    inboundBlockSize = 0;
                    break;
                case 0x005: // End of new inbound block, fast-exit
                    // Packets 5, 6, 7 and quit are reported through the data block event with a
                    // fixed name and null data, so handlers must check the name before using data.
                    if (ProcessDataBlockEvent != null) ProcessDataBlockEvent(this, "EXIT", null);
                    inboundBlock = null;
                    inboundBlockSize = 0;
                    break;
                case 0x006: // Ping recieved
                    if (ProcessDataBlockEvent != null) ProcessDataBlockEvent(this, "PING", null);
                    // A ping is answered at once with a pong packet (7).
                    WritePacket(0x00000007, null);
                    break;
                case 0x007: // Pong recieved
                    if (ProcessDataBlockEvent != null) ProcessDataBlockEvent(this, "PONG", null);
                    break;
                case 0x7fffffff: // Protocol quit
                    if (ProcessDataBlockEvent != null) ProcessDataBlockEvent(this, "QUIT", null);
                    inboundBlock = null;
                    inboundBlockSize = 0;
                    break;
            }
        }

        private void ProcessSpecialEventSink(SerialLowDriver sender, SerialLowDriver.SpecialCommand command)
        {
            if (ProcessSpecialEvent != null) ProcessSpecialEvent(this, (SpecialCommand)command);
        }

        public void Ping()
        {
            WritePacket(0x00000006, null);
        }

        /// <summary>
        /// Frames a packet as ESC [ command ; length @ followed by the payload; e.g. command 3 with
        /// 50 bytes is the text ESC[3;50@ then 50 raw bytes. Holding the lock across both writes
        /// keeps header and payload adjacent, and the nested locks in WriteEsc and Write succeed
        /// because Monitor locks are reentrant.
        /// </summary>
        private void WritePacket(int command, byte[] data)
        {
            lock (serial)
            {
                // Null or empty data sends length 0 and no payload.
                if ((data != null) && (data.Length > 0))
                {
                    WriteEsc((byte)'@', command, data.Length);
                    this.Write(data);
                }
                else
                {
                    WriteEsc((byte)'@', command, 0);
                }
            }
        }

        /// <summary>
        /// The Write and WriteEsc overloads lock on the low driver object so their output and the
        /// sending thread's packets do not interleave mid-sequence.
        /// </summary>
        public void Write(byte text)
        {
            lock (serial)
            {
                serial.Write(text);
            }
        }

        public void Write(string text)
        {
            lock (serial)
            {
                serial.Write(text);
            }
        }

        public void Write(byte[] buffer)
        {
            lock (serial)
            {
                serial.Write(buffer);
            }
        }

        public void WriteEsc(byte code)
        {
            lock (serial)
            {
                serial.Write(new byte[] { 27, (byte)'[', code });
            }
        }

        /// <summary>
        /// Builds ESC [ args code; args is inserted as given, e.g. "2;5".
        /// </summary>
        public void WriteEsc(byte code, string args)
        {
            lock (serial)
            {
                serial.Write("" + (char)27 + '[' + args + (char)code);
            }
        }

        public void WriteEsc(byte code, int arg)
        {
            lock (serial)
            {
                serial.Write("" + (char)27 + '[' + arg.ToString() + (char)code);
            }
        }

        /// <summary>
        /// Arguments are joined by ';', e.g. code 'H' with 5 and 10 gives ESC[5;10H.
        /// </summary>
        public void WriteEsc(byte code, int arg1, int arg2)
        {
            lock (serial)
            {
                serial.Write("" + (char)27 + '[' + arg1.ToString() + ';' + arg2.ToString() + (char)code);
            }
        }

        public void WriteEsc(byte code, int arg1, int arg2, int arg3)
        {
            lock (serial)
            {
                serial.Write("" + (char)27 + '[' + arg1.ToString() + ';' + arg2.ToString() + ';' + arg3.ToString() + (char)code);
            }
        }

        /// <summary>
        /// Sends ESC[2J, where 2 selects the whole screen.
        /// </summary>
        public void WriteClearScreen()
        {
            WriteEsc((byte)'J', 2);
        }
        /// <summary>
        /// The key writers send fixed byte sequences straight to the low driver.
        /// </summary>
        public void WriteKeyUp()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'A' });
        }
        public void WriteKeyDown()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'B' });
        }
        public void WriteKeyRight()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'C' });
        }
        public void WriteKeyLeft()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'D' });
        }
        public void WriteKeyHome()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'H' });
        }
        public void WriteKeyEnd()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'K' });
        }
        public void WriteKeyInsert()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'@' });
        }
        public void WriteKeyDelete()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'P' });
        }
        public void WriteKeyPageUp()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'?' });
        }
        public void WriteKeyPageDown()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'/' });
        }
        /// <summary>
        /// Function keys use ESC [ O followed by one letter.
        /// </summary>
        public void WriteKeyF1()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'P' });
        }
        public void WriteKeyF2()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'Q' });
        }
        public void WriteKeyF3()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'w' });
        }
        public void WriteKeyF4()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'x' });
        }
        public void WriteKeyF5()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'t' });
        }
        public void WriteKeyF6()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'u' });
        }
        public void WriteKeyF7()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'q' });
        }
        public void WriteKeyF8()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'r' });
        }
        public void WriteKeyF9()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'p' });
        }
        public void WriteKeyF10()
        {
            serial.Write(new byte[] { 27, (byte)'[', (byte)'O', (byte)'M' });
        }

        /// <summary>
        /// Packs the key state into a seven-byte big-endian record and queues it as a block named
        /// "SKEY", so SerialLoop sends it rather than this call. Byte 0 is 1 for press and 0 for
        /// release; bytes 1 to 6 hold control, key and scan, high byte first, e.g. control 0x0102
        /// becomes 0x01, 0x02.
        /// </summary>
        public void WriteSpecialKey(bool press, ushort control, ushort key, ushort scan)
        {
            byte[] data = new byte[7];
            if (press) data[0] = (byte)0x01;
            data[1] = (byte)(control >> 8);
            data[2] = (byte)(control & 0xFF);
            data[3] = (byte)(key >> 8);
            data[4] = (byte)(key & 0xFF);
            data[5] = (byte)(scan >> 8);
            data[6] = (byte)(scan & 0xFF);
            WriteDataBlock("SKEY", data);
        }
        /// <summary>
        /// The press calls pass control 0, while the release calls pass a nonzero control value.
        /// </summary>
        public void WriteAltDown()
        { 
            WriteSpecialKey(true, 0x00, 0x00, 0x12); 
        }
        public void WriteAltUp()
        {
            WriteSpecialKey(false, 0x02, 0x00, 0x12);
        }
        public void WriteCtrlDown()
        {
            WriteSpecialKey(true, 0x00, 0x00, 0x11);
        }
        public void WriteCtrlUp()
        {
            WriteSpecialKey(false, 0x08, 0x00, 0x11);
        }

        /// <summary>
        /// Stores a reference to the array, not a copy, so changes made before SerialLoop sends it
        /// change what is sent. Null data is queued with length 0.
        /// </summary>
        public void WriteDataBlock(string name, byte[] data)
        {
            TransferBlock newBlock = new TransferBlock();
            newBlock.name = name;
            newBlock.data = data;
            newBlock.offset = 0;
            if (data != null)
            {
                newBlock.length = data.Length;
            }
            else
            {
                newBlock.length = 0;
            }
            lock (PendingBlocks) PendingBlocks.Add(newBlock);
        }

        /// <summary>
        /// Queues only the slice starting at offset for length bytes. The range is not checked
        /// here; SerialLoop reads it with Array.Copy.
        /// </summary>
        public void WriteDataBlock(string name, byte[] data, int offset, int length)
        {
            TransferBlock newBlock = new TransferBlock();
            newBlock.name = name;
            newBlock.data = data;
            newBlock.offset = offset;
            newBlock.length = length;
            lock (PendingBlocks) PendingBlocks.Add(newBlock);
        }

        public void ReplayStream(FileStream stream)
        {
            // Hands the stream to the low driver; does nothing after Dispose.
            if (serial != null) serial.ReplayStream(stream);
        }
    }
}
