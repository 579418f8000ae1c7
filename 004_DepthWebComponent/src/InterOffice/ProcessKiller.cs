/*
 * Ends running processes found by name, either by closing their titled windows or by killing them.
 * CloseWindows and KillProcess both look up processes with ProcessName and pass each one to a
 * protected finder. The finder walks the process's threads and has NativeWIN32 enumerate each
 * thread's windows through a callback. Each callback compares a window title with
 * ProcessWindowText and sends matching windows a system close command. The forced path first
 * stores the process in m_Process, because the callback gets no process argument and must kill it
 * after the close message. Set ProcessName, and ProcessWindowText where needed, before calling
 * either public method.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Depth.Web.Component.InterOffice
{
	/// <summary>
	/// 根据进程名结束进程
	/// </summary>
	public class ProcessKiller
	{
		private string m_ProcessName;	//进程名称
		private string m_ProcessWindowText;//进程Window对象名称
		/// <summary>
		/// Written by FindProcessToKill just before window enumeration and read only by
		/// MyEnumThreadProcessProc.
		/// </summary>
		private System.Diagnostics.Process m_Process;	//要结束的进程
		
		public ProcessKiller()
		{
		}

		public string ProcessName
		{
			get
			{
				return m_ProcessName;
			}
			set
			{
				m_ProcessName = value;
			}
		}

		public string ProcessWindowText
		{
			get
			{
				return m_ProcessWindowText;
			}
			set
			{
				m_ProcessWindowText = value;
			}
		}

		/// <summary>
		/// 关闭进程所属窗口
		/// </summary>
		public void CloseWindows()
		{
			// Any exception while listing processes or closing windows is swallowed, so processes
			// after a failing one are left alone.
			try
			{
				System.Diagnostics.Process[] allProcess = System.Diagnostics.Process.GetProcessesByName(ProcessName);	//根据进程名称得到进程数组
				foreach (System.Diagnostics.Process tt in allProcess)
				{
					FindWindowToClose(tt);
				}
			}
			catch{}
		}

		/// <summary>
		/// 通过遍历进程名为ProcessName的的所有进程，传入FindProcessToKill方法进行相应关闭
		/// </summary>
		public void  KillProcess()
		{
			// Only InvalidOperationException is caught, and its message goes to the console. Each
			// process's own work is wrapped in FindProcessToKill's catch-all, so this mostly
			// guards the process lookup.
			try
			{
				System.Diagnostics.Process[] allProcess = System.Diagnostics.Process.GetProcessesByName(ProcessName);	//根据进程名称得到进程数组
				foreach (System.Diagnostics.Process tt in allProcess)
				{
					FindProcessToKill(tt);
				}
			}
			catch(InvalidOperationException e)
			{	Console.WriteLine(e.Message);}
		}

		/// <summary>
		/// 找出所属进程含有窗口的进程，通过关闭该窗口，优雅的关闭进程
		/// </summary>
		protected void FindWindowToClose(System.Diagnostics.Process p)
		{
			try 
			{
				System.Diagnostics.ProcessThreadCollection currentThreads = p.Threads;

				int i; 
				NativeWIN32.EnumThreadProc ewp;	//定义转换delegate
                
				foreach(System.Diagnostics.ProcessThread thd in currentThreads)
				{
					i = thd.Id;
					// A fresh delegate is made for each thread. EnumThreadWindows calls it once
					// per top-level window of that thread, with IntPtr.Zero as lParam.
					ewp = new NativeWIN32.EnumThreadProc(this.MyEnumThreadWindowsProc);
					NativeWIN32.EnumThreadWindows(i, ewp, System.IntPtr.Zero);
				}
			}
			catch{}
		}

		/// <summary>
		/// 找出所属进程含有窗口的进程，发送所属窗口件为WM_SYSCOMMAND,wParam为SC_CLOSE，lParam为空的消息，并结束该进程；
		/// 如果未设置ProcessWindowText，直接调用该进程的Kill()
		/// </summary>
		protected void FindProcessToKill(System.Diagnostics.Process p)
		{
			try 
			{
				// With no window text set, the process is killed at once and its windows are never
				// looked at.
				if(ProcessWindowText == null)	//未设置窗口名称则直接结束进程
				{
					p.Kill();
					return;
				}
				m_Process = p;
				System.Diagnostics.ProcessThreadCollection currentThreads = p.Threads;

				int i; 
				NativeWIN32.EnumThreadProc ewp;	//定义转换delegate
				
				foreach(System.Diagnostics.ProcessThread thd in currentThreads)
				{
					i = thd.Id;
					ewp = new NativeWIN32.EnumThreadProc(this.MyEnumThreadProcessProc);
					NativeWIN32.EnumThreadWindows(i, ewp, System.IntPtr.Zero);
				}
			}
			catch{}
		}

 
		//  call back function
		
		private bool MyEnumThreadWindowsProc(IntPtr hwnd, IntPtr lParam)
		{
			try
			{
				NativeWIN32.STRINGBUFFER title;
				NativeWIN32.GetWindowText(hwnd, out title, 256);

				string t = title.szText;

				if(t.Length == 0)		// Handle only windows with a title
					return true;

				// Prefix match: a title "Book1 - Editor" matches ProcessWindowText "Book1", but
				// "My Book1" does not.
				if(t.StartsWith(ProcessWindowText))
				{
					// SC_CLOSE through WM_SYSCOMMAND asks the window to close as if its close
					// command were chosen, so the application may still prompt or refuse.
					NativeWIN32.SendMessage(hwnd, NativeWIN32.WM_SYSCOMMAND, (int)NativeWIN32.SCConstants.SC_CLOSE, IntPtr.Zero.ToInt32());
				}
				return true;
			}
			catch
			{
				// Returning false stops enumerating the rest of this thread's windows after an
				// exception.
				return false;
			}
		}

		//强制关闭的回调函数
		private bool MyEnumThreadProcessProc(IntPtr hwnd, IntPtr lParam)
		{
			try
			{
				NativeWIN32.STRINGBUFFER title;
				NativeWIN32.GetWindowText(hwnd, out title, 256);

				string t = title.szText;

				if(t.Length == 0)		// Handle only windows with a title
					return true;

				if(t.StartsWith(ProcessWindowText))
				{
					NativeWIN32.SendMessage(hwnd, NativeWIN32.WM_SYSCOMMAND, (int)NativeWIN32.SCConstants.SC_CLOSE, IntPtr.Zero.ToInt32());
					// The kill follows the close message for each matching window, whether or not
					// the window actually closed.
					m_Process.Kill();
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
