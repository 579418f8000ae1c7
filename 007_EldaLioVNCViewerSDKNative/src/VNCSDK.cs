/*
 * Describes, for interop, a native function table: a sequential struct whose first four integers
 * hold version numbers and whose remaining pointer-sized fields hold native function addresses,
 * together with delegate types giving typed signatures for some of those entries. Not every table
 * entry has a matching delegate here, for example the string allocation, key-symbol reverse
 * mapping and protocol-extension entries.
 */
using System;
using System.Runtime.InteropServices;

namespace EldaLio.VNCViewerSDK.Native
{
	/// <summary>
	/// Sequential layout ties field order to the native struct, so reordering, inserting or
	/// removing a field shifts every later offset and misreads the table.
	/// </summary>
	[StructLayoutAttribute(LayoutKind.Sequential)]
	internal struct SDK
	{
		public Int32 versionMajor;
		public Int32 versionMinor;
		public Int32 versionPatch;
		public Int32 versionBuild;

		/// <summary>
		/// Each IntPtr is a raw function address whose width follows the process bitness, so the
		/// offsets of the later fields differ between 32-bit and 64-bit processes.
		/// </summary>
		public IntPtr vncViewerSDKUninitialize;
		public IntPtr vncAllocString;
		public IntPtr vncFreeString;
		public IntPtr vncGenerateRSAKeys;
		public IntPtr vncViewerCreate;
		public IntPtr vncViewerDestroy;
		public IntPtr vncViewerStart;
		public IntPtr vncViewerStop;
		public IntPtr vncViewerGetProperty;
		public IntPtr vncViewerGetParameter;
		public IntPtr vncViewerSetParameter;
		public IntPtr vncViewerIterateParameterNames;
		public IntPtr vncViewerSetContext;
		public IntPtr vncViewerGetContext;
		public IntPtr vncViewerSetPixelFormat;
		public IntPtr vncSpecialKeyToXKeySymbol;
		public IntPtr vncXKeySymbolToSpecialKey;
		public IntPtr vncUnicodeToXKeySymbol;
		public IntPtr vncXKeySymbolToUnicode;
		public IntPtr vncViewerSendKeyEvent;
		public IntPtr vncViewerSendPointerEvent;
		public IntPtr vncViewerEnableDisplayUpdates;
		public IntPtr vncViewerRegisterProtocolExtension;
		public IntPtr vncViewerUnregisterProtocolExtension;
		public IntPtr vncViewerGetProtocolExtensionByName;
		public IntPtr vncViewerSendExtensionMessage;
		public IntPtr vncViewerRegisterRectangleDecoder;
		public IntPtr vncViewerSendClientCutText;
	};

	internal delegate void ViewerSDKUninitialize();

	internal delegate IntPtr ViewerCreate(ref Callbacks pCallbacks, UInt32 callbacksSize, Int32 createDesktopWindow);
	internal delegate void ViewerDestroy(IntPtr pViewer);
	/// <summary>
	/// The server name travels as a raw pointer rather than a marshaled string, so the caller must
	/// provide native memory and keep it alive for the call.
	/// </summary>
	internal delegate void ViewerStart(IntPtr pViewer, IntPtr serverName);
	internal delegate void ViewerStop(IntPtr pViewer);
	internal delegate Int32 ViewerGetProperty(IntPtr pViewer, VNCViewerProperty property);
	internal delegate IntPtr ViewerGetParameter(IntPtr pViewer, IntPtr parameter);
	internal delegate Int32 ViewerSetParameter(IntPtr pViewer, IntPtr parameter, IntPtr newValue);
	internal delegate void ViewerSetContext(IntPtr pViewer, IntPtr pContext);
	internal delegate void ViewerSetPixelFormat(IntPtr pViewer, ref VNCPixelFormat pPixelFormat);
	internal delegate UInt32 SpecialKeyToXKeySymbol(UInt32 platformSpecificKeySymbol);
	internal delegate UInt32 UnicodeToXKeySymbol(UInt32 unicodeCharacter);
	internal delegate void ViewerSendKeyEvent(IntPtr pViewer, byte keyDown, UInt32 keySymbol);
	internal delegate void ViewerSendPointerEvent(IntPtr pViewer, VNCPointerDeviceButton buttonMask, UInt16 x, UInt16 y);
	internal delegate void ViewerEnableDisplayUpdates(IntPtr pViewer, byte enable);
	/// <summary>
	/// Clipboard text is passed as a pointer plus an explicit length instead of a marshaled string.
	/// </summary>
	internal delegate void ViewerSendClientCutText(IntPtr pViewer, IntPtr clipboardText, UInt32 clipboardTextLength);
}
