/*
 * Hosts the Windows service that sets up one shared Logger, the periodic timers and the
 * TcpServer15996 listener. Main stores the system directory and the system drive root in statics
 * before ServiceBase.Run. OnStart uses them to create working folders, rotate the log, set or
 * clear the nordaRex.txt marker, and start every timer and the listener. OnStop stops the listener
 * and then the timers, and closes the logger.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;

using DMS.Common;
using Microsoft.Win32;

namespace nordaRex
{
	public class Service1 : System.ServiceProcess.ServiceBase
	{
        private Logger logger = null;
		//系统目录
		static string sysdir=	"";
		//系统盘
		static string sysTray = "";

        /// <summary>
        /// All timers are built when the service object is constructed and are started together in
        /// OnStart; each interval is in whatever unit BaseTimer uses.
        /// </summary>
        InitializeAgentStatusTimer initAgentStatus = new InitializeAgentStatusTimer(1500);
		QueryIpmacTimer queryIpmac = new QueryIpmacTimer(120);
        IpmacFileTimer ipmacFile = new IpmacFileTimer(15);
        ControlServiceTimer ctrlServ = new ControlServiceTimer(90);
        LogMonitorTimer logMonitor = new LogMonitorTimer(3600);
        ReadDbFileTimer readDbFile = new ReadDbFileTimer(40);

		TcpServer15996 tcp15996 = new TcpServer15996();
        LicenseTimer licenseT = new LicenseTimer(18000);

		private System.ComponentModel.Container components = null;

		#region 初始化
		public Service1()
		{
			// 该调用是 Windows.Forms 组件设计器所必需的。
			InitializeComponent();
		}

		// 请不要删除或更改下列方法, 它是组件设计器所必需的。
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.CanShutdown = true;
			this.ServiceName = "nordaRex";
		}
		#endregion
	
		#region 资源释放
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region 系统入口，main方法
		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		static void Main()
		{
			// The statics are filled before ServiceBase.Run so OnStart can use them. sysTray is
			// taken before the SysWOW64 swap, e.g. C:\Windows\system32 gives C:\.
			sysdir = Environment.SystemDirectory;
			//系统盘
			sysTray = sysdir.Substring(0,sysdir.IndexOf("\\")+1);
			// When SysWOW64 exists, paths such as DorbeBex\DorbeBex_DM are looked up there instead
			// of under system32.
			if(Directory.Exists(sysdir.Replace("system32","SysWOW64")))
			{
				sysdir = sysdir.Replace("system32","SysWOW64");
			}

			ServiceBase[] ServicesToRun;
			// 同一进程中可以运行多个用户服务。
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new Service1() };

			ServiceBase.Run(ServicesToRun);
		}
		#endregion

        /// <summary>
        /// Must run after the log rotation in OnStart so the new Logger writes to the current
        /// nordaRex_log.txt. The same instance is handed to Com, G, the listener and every timer.
        /// </summary>
        private void SetLogger()
        {
            logger = new Logger(sysTray + "nordaRex_log.txt");
            Com.Logger = logger;
            G.Logger = logger;
            tcp15996.Logger = logger;
            initAgentStatus.Logger = logger;
            ipmacFile.Logger = logger;
            queryIpmac.Logger = logger;
            ctrlServ.Logger = logger;
            logMonitor.Logger = logger;
            licenseT.Logger = logger;
            readDbFile.Logger = logger;
        }

		#region OnStart()
		protected override void OnStart(string[] args)
		{
            #region 创建日志目录
            // Each folder is created in its own try so one failure does not stop the others;
            // tmp_DMS is created before its tmp000x subfolders.
            try
            {
                if (!System.IO.Directory.Exists(sysTray + "tmp_DMS_log")) System.IO.Directory.CreateDirectory(sysTray + "tmp_DMS_log");
            }
            catch
            {
            }

            try
            {
                if (!System.IO.Directory.Exists(sysTray + "tmp_DMS")) System.IO.Directory.CreateDirectory(sysTray + "tmp_DMS");
            }
            catch
            {
            }

            try
            {
                if (!System.IO.Directory.Exists(sysTray + "tmp_DMS/tmp0009")) System.IO.Directory.CreateDirectory(sysTray + "tmp_DMS/tmp0009");
            }
            catch
            {
            }

            try
            {
                if (!System.IO.Directory.Exists(sysTray + "tmp_DMS/tmp0008")) System.IO.Directory.CreateDirectory(sysTray + "tmp_DMS/tmp0008");
            }
            catch
            {
            }

            try
            {
                if (!System.IO.Directory.Exists(sysTray + "tmp_DMS/tmp0007")) System.IO.Directory.CreateDirectory(sysTray + "tmp_DMS/tmp0007");
            }
            catch
            {
            }
            #endregion

            //启动防火墙程序
            try
            {
                // The firewall executable is launched only if it is present, and launch failures
                // are ignored.
                if (File.Exists(sysdir + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe"))
                {
                    System.Diagnostics.Process.Start(sysdir + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe");
                }
            }
            catch
            {
                
            }

			//备份日志文件
			try
			{
				FileInfo fi = new FileInfo(sysTray + "nordaRex_log.txt");
				if(fi.Exists)
				{
					// 52428800 bytes is 50 MiB. The log is moved to a timestamped name under
					// tmp_DMS_log and that copy is deleted at once, so the oversized log is
					// discarded and logging starts in a new file.
					if(fi.Length > 52428800)
					{
						string newFile = sysTray + "tmp_DMS_log\\"+ DateTime.Now.ToString("yyyy_MM_dd_HH_mm") +"_nordaRex_log.txt";
						File.Move(sysTray + "nordaRex_log.txt",newFile);
						File.Delete(newFile);
					}
				}
			}
			catch
			{
                // The main logger does not exist yet, so a rotation failure is recorded in
                // itControl_log.txt instead.
                Logger logger2 = new Logger(sysTray + "itControl_log.txt");
                logger2.Write(DMS.Common.ResourceLib.GetString("Service1.OnStart.msg1", typeof(DMS.Common.FrmInforMessage)));
			}

            SetLogger();
            
            logger.Write(DMS.Common.ResourceLib.GetString("Service1.OnStart.msg2", typeof(DMS.Common.FrmInforMessage)) + " DorbeBex_nordaRex3.0.0  ********** .NET2.0 Frame  **********");

			// nordaRex.txt exists exactly when the database test fails. The same file is also
			// created when the 15996 listener fails to start.
			if(!G.TestSqlConnection())
			{
				//标识数据库无法连通的标识
				if(!File.Exists(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt"))
				{
					File.Create(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt");
				}
			}
			else
			{
				if(File.Exists(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt"))
				{
					File.Delete(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt");
				}
			}

            // The timers start before the listener, so they keep running even if the listener
            // fails to start below.
            initAgentStatus.Start();

            ipmacFile.Start();
            queryIpmac.Start();
          
            ctrlServ.Start();
            logMonitor.Start();
            licenseT.Start();
            readDbFile.Start();

            if (!tcp15996.Start())
            {
                if (!File.Exists(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt"))
                {
                    File.Create(sysdir + "\\DorbeBex\\DorbeBex_DM\\nordaRex.txt");
                }
            }
            else
            {
                using(DMS.Common.SqlServerConnection dbConn = new DMS.Common.SqlServerConnection())
                {
                    try
                    {
                        dbConn.Open();

                        // Once the listener is up, tasks still recorded as running (TASK_STATUS=1,
                        // LAST_STATUS=1) are reset to TASK_STATUS=0 and LAST_STATUS=5, with the
                        // current time as LAST_END, formatted in the machine's current culture.
                        string strsql = "UPDATE SV_TASK SET TASK_STATUS =0,LAST_STATUS = 5,LAST_END='" + System.DateTime.Now.ToString() + "' WHERE TASK_STATUS =1 AND LAST_STATUS = 1";
                        dbConn.ExecuteNonQuery(strsql);

                        dbConn.Close();
                    } 
                    catch
                    {
                    } 
                }

                // This message is logged only when the listener started, after the task reset,
                // whether or not that reset succeeded.
                logger.Write(DMS.Common.ResourceLib.GetString("Service1.OnStart.msg3", typeof(DMS.Common.FrmInforMessage)));
            }
		}
		#endregion

		#region OnStop()
		protected override void OnStop()
		{
            try
            {
                // The listener stops first, then the timers. One try wraps all of it, so an
                // exception skips the remaining calls and leaves the logger open.
                tcp15996.Stop();

                initAgentStatus.Stop();

                queryIpmac.Stop();
                ipmacFile.Stop();
                ctrlServ.Stop();
                logMonitor.Stop();
                licenseT.Stop();
                readDbFile.Stop();

                logger.Write(DMS.Common.ResourceLib.GetString("Service1.OnStop.msg1", typeof(DMS.Common.FrmInforMessage)));
                logger.Write(DMS.Common.ResourceLib.GetString("Service1.OnStop.msg2", typeof(DMS.Common.FrmInforMessage)) + "  ********************************");

                logger.Close();
            }
            catch
            {
            }
		}
		#endregion
	}
}
