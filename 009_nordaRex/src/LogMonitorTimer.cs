/*
 * Restarts the control service according to the local hour. During hours 4 and 5 it restarts only
 * if itControl_log.txt at the system drive root is larger than 50 MiB. During hours 7, 13 and 19
 * it restarts unconditionally. Each attempt has its own try, so a failure is logged and the later
 * hour checks still run. How often a window is hit depends on the interval passed to the
 * constructor.
 */
using System;
using System.IO;

using DMS.Common;

namespace nordaRex
{
	/// <summary>
	/// g日志文件监视程序
	/// </summary>
	public sealed class LogMonitorTimer : BaseTimer
	{
		private const string _ctrl_serv_name = "DorbeBex_Control Service";

		public LogMonitorTimer(int interval) : base(interval) {}

		protected override void OnTimer()
		{
			//系统目录
			string sysdir = Environment.SystemDirectory;
			//系统盘
			string systray = sysdir.Substring(0,sysdir.IndexOf("\\")+1);
			// systray is everything up to and including the first backslash, e.g.
			// C:\Windows\system32 gives C:\; the SysWOW64 swap below does not change systray.
			if(Directory.Exists(sysdir.Replace("system32","SysWOW64")))
			{
				sysdir = sysdir.Replace("system32","SysWOW64");
			}

			int nowHour = DateTime.Now.Hour;
			// The lower bound is strict and the upper bound inclusive, so only hours 4 and 5
			// match; hour 3 does not.
			if((nowHour > 3) && (nowHour <= 5))
			{
				try
				{
					FileInfo fi = new FileInfo(systray + "itControl_log.txt");
					// 50*1024*1024 = 52428800 bytes. If the file is missing, Length throws, and
					// the catch logs it instead of restarting.
					if(fi.Length > 50*1024*1024)
					{
						G.RestartService(_ctrl_serv_name);
					}
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("LogMonitorTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
				}
			}

			// Only hour 7 passes this test, just as the two blocks below match only hours 13 and
			// 19.
			if((nowHour > 6) && (nowHour <= 7))
			{
				try
				{
					G.RestartService(_ctrl_serv_name);
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("LogMonitorTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
				}
			}

			if((nowHour > 12) && (nowHour <= 13))
			{
				try
				{
					G.RestartService(_ctrl_serv_name);
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("LogMonitorTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
				}
			}

			if((nowHour > 18) && (nowHour <= 19))
			{
				try
				{
					G.RestartService(_ctrl_serv_name);
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("LogMonitorTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
				}
			}

		
		}

	}
}
