/*
 * Declares the user32 calls and constants for enumerating a thread's windows, reading each title
 * and sending a close command.
 */
using System;
using System.Runtime.InteropServices;

namespace Depth.Web.Component.InterOffice
{
	/// <summary>
	/// ProcessKiller 所用的 user32 窗口函数
	/// </summary>
	public class NativeWIN32
	{
		public const int WM_SYSCOMMAND = 0x0112;

		public enum SCConstants
		{
			/// <summary>
			/// SendMessage(hwnd, WM_SYSCOMMAND, (int)SC_CLOSE, 0) asks the window to close as if
			/// chosen from its system menu.
			/// </summary>
			SC_CLOSE = 0xF060
		}

		public delegate bool EnumThreadProc(IntPtr hwnd, IntPtr lParam);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct STRINGBUFFER
		{
			/// <summary>
			/// GetWindowText writes into this fixed 256-character ANSI buffer, so nMaxCount must
			/// stay at most 256.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szText;
		}

		[DllImport("user32.dll")]
		public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadProc lpfn, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Ansi)]
		public static extern int GetWindowText(IntPtr hWnd, out STRINGBUFFER lpString, int nMaxCount);

		[DllImport("user32.dll", CharSet = CharSet.Ansi)]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
	}
}
