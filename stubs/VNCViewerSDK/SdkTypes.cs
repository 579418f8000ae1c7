// Stand-in for the outside VNC viewer SDK: the types that its native function table
// (007_EldaLioVNCViewerSDKNative/src/VNCSDK.cs) and the KVM viewer name.
using System;
using System.Runtime.InteropServices;

namespace EldaLio.VNCViewerSDK
{
    /// <summary>
    /// Properties of a running viewer session that vncViewerGetProperty reads.
    /// </summary>
    public enum VNCViewerProperty
    {
        Width = 1,
        Height = 2,
        ProtocolEncoding = 3,
    }

    /// <summary>
    /// Pointer button mask of vncViewerSendPointerEvent (RFB button bits).
    /// </summary>
    [Flags]
    public enum VNCPointerDeviceButton : byte
    {
        None = 0,
        Left = 1,
        Middle = 2,
        Right = 4,
        ScrollUp = 8,
        ScrollDown = 16,
    }

    /// <summary>
    /// RFB pixel format, as the server announces it and vncViewerSetPixelFormat sets it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VNCPixelFormat
    {
        public Byte bitsPerPixel;
        public Byte depth;
        public Byte bigEndianFlag;
        public Byte trueColorFlag;
        public UInt16 redMax;
        public UInt16 greenMax;
        public UInt16 blueMax;
        public Byte redShift;
        public Byte greenShift;
        public Byte blueShift;
    }

    /// <summary>
    /// The callbacks a viewer is created with (vncViewerCreate): native function pointers the
    /// SDK calls on session events; an IntPtr.Zero slot is not called.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Callbacks
    {
        public IntPtr pServerInitCallback;
        public IntPtr pDesktopResizeCallback;
        public IntPtr pErrorCallback;
        public IntPtr pDisplayUpdateCallback;
    }
}
