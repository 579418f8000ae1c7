using System;
using System.IO;


namespace nordaRex
{
	/// <summary>
	/// 启动关闭itControlService
	/// </summary>
	public sealed class ControlServiceTimer : DMS.Common.BaseTimer
	{
		private const string _ctrl_serv_name = "DorbeBex_Control Service";

		public ControlServiceTimer(int interval) : base(interval) {}

		/// <summary>
		/// Starts the control service on every tick. When itControlService.txt exists in the
		/// DorbeBex_DM folder, the service is restarted instead.
		/// </summary>
		protected override void OnTimer()
		{
			G.StartService(_ctrl_serv_name);

			//系统目录
			string sysdir = Environment.SystemDirectory;

			//在64位操作系统上运行的32位应用程序
			if(Directory.Exists(sysdir.Replace("system32","SysWOW64")))
			{
				sysdir = sysdir.Replace("system32","SysWOW64");
			}

            if( File.Exists(sysdir + "\\DorbeBex\\DorbeBex_DM\\itControlService.txt") )
            {
                G.RestartService(_ctrl_serv_name);
            }
		}
	}
}
