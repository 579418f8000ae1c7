namespace SD.DistributeEngine
{
	using System;
	using System.IO;
	using System.ServiceProcess;
	using System.Threading;
	using Microsoft.Win32;
	using common;
	using ZaltaLin;

	/// <summary>
	/// The Windows service DMS_diapachSoftwareS (named by DispackeInstaller). It picks up the task
	/// files the console writes under its DistributePackage folder (&lt;svtaskidn&gt;.xml), and once
	/// a task's start time has come runs it through FileTranscation: an FTP notice (console command
	/// "127") or the files pushed to each host through the server on 15996. The results go to
	/// SV_TASK_DIS and PACKAGE_USERIP (FileTranscation) and SV_TASK; the task file is then removed.
	/// </summary>
	public class DMS_diapachSoftwareS : ServiceBase
	{
		private Timer timer;
		private int running = 0;

		public DMS_diapachSoftwareS()
		{
			this.ServiceName = "DMS_diapachSoftwareS";
		}

		static void Main()
		{
			ServiceBase.Run(new ServiceBase[] { new DMS_diapachSoftwareS() });
		}

		protected override void OnStart(string[] args)
		{
			timer = new Timer(OnTimer, null, 0, 15000);
		}

		protected override void OnStop()
		{
			timer.Dispose();
		}

		private static RegistryKey OpenKey(string name)
		{
			string skey = @"SOFTWARE\DorbeBex\" + name;
			string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
			if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
			{
				skey = @"SOFTWARE\Wow6432Node\DorbeBex\" + name;
			}
			return Registry.LocalMachine.OpenSubKey(skey);
		}

		private void OnTimer(object state)
		{
			// one pass at a time: a long push must not be started twice by the next tick
			if (Interlocked.Exchange(ref running, 1) == 1)
				return;
			try
			{
				string sdbserverip;
				string apppath;
				using (RegistryKey rk = OpenKey("DeskManager"))
				{
					sdbserverip = rk.GetValue("DBServer").ToString();
					apppath = rk.GetValue("Application").ToString();
				}
				string taskpath = apppath + "\\DistributePackage";
				if (!Directory.Exists(taskpath))
					return;
				foreach (string xmlname in Directory.GetFiles(taskpath, "*.xml", SearchOption.AllDirectories))
				{
					CTransXmlRead xmlread = new CTransXmlRead();
					xmlread.XmlPath = xmlname;
					try
					{
						if (xmlread.ViewTime() > DateTime.Now)
							continue;
						RunTask(xmlname, xmlread, sdbserverip, apppath);
					}
					catch (Exception e)
					{
						Log(xmlname + " " + e.Message);
					}
					File.Delete(xmlname);
				}
			}
			catch (Exception e)
			{
				Log(e.Message);
			}
			finally
			{
				running = 0;
			}
		}

		/// <summary>
		/// Runs one task file: ips, userids, destpaths, files/file(filePath, exec), packageidn,
		/// starttime and Command. A task without files (a black list of
		/// callfunction.SoftwareWriterXmlFile) sends each host the list file the console wrote for
		/// it, soft\&lt;ip with '_'&gt;.txt beside DistributePackage.
		/// </summary>
		private static bool RunTask(string xmlname, CTransXmlRead xmlread, string sdbserverip, string apppath)
		{
			string svtaskidn = Path.GetFileNameWithoutExtension(xmlname);
			// FileTranscation takes the task id from the name after the last '\'
			xmlname = xmlname.Replace(Path.DirectorySeparatorChar, '\\');
			string[] hosts = xmlread.ViewHostIP();
			string[] ids = xmlread.LayoutReadeTreeNodeValue("userids", "");
			string[] dests = xmlread.LayoutReadeTreeNodeValue("destpaths", "");
			string[] files = xmlread.LayoutReadeNodeValue("files", "filePath");
			string[] execs = xmlread.LayoutReadeNodeValue("files", "exec");
			string packageidn = xmlread.LayoutReadeOtherNodeValue("packageidn");

			FileTranscation ft = new FileTranscation();
			ft.sdbserverip = sdbserverip;
			ft.PackageIDN = packageidn;
			ft.HostName = hosts;
			ft.HostNameID = new string[hosts.Length];
			ft.Destpath = new string[hosts.Length];
			for (int i = 0; i < hosts.Length; i++)
			{
				ft.HostNameID[i] = i < ids.Length ? ids[i] : "";
				ft.Destpath[i] = i < dests.Length ? dests[i] : "";
			}

			FileTranscation.UpdataWithParams("UPDATE SV_TASK SET TASK_STATUS = 1, LAST_STATUS = 1 WHERE SV_TASK_IDN = @p0", int.Parse(svtaskidn));
			bool bType = true;
			if (xmlread.LayoutReadeOtherNodeValue("Command") == "127")
			{
				string PhysicalPath, FTPPath, ServerName;
				using (RegistryKey rk = OpenKey("information"))
				{
					PhysicalPath = rk.GetValue("PhysicalPath").ToString();
					FTPPath = rk.GetValue("FTPPath").ToString();
					ServerName = rk.GetValue("ServerName").ToString();
				}
				decimal decsize = 0;
				string packagedir = Path.Combine(PhysicalPath, packageidn);
				if (Directory.Exists(packagedir))
					foreach (string f in Directory.GetFiles(packagedir, "*", SearchOption.AllDirectories))
						decsize += new FileInfo(f).Length;
				ft.InitialDateFTP(svtaskidn, packageidn, PhysicalPath, FTPPath, ServerName, xmlread.LayoutReadeOtherNodeValue("starttime"), decsize);
			}
			else if (files[0] != "")
			{
				ft.FilePath = new FileTranscation.FilePaths[files.Length];
				for (int i = 0; i < files.Length; i++)
					ft.FilePath[i] = NewFilePaths(files[i], i < execs.Length && execs[i] == "1" ? 1 : 0);
				bType = ft.FileTrans_old(xmlname);
			}
			else
			{
				string softpath = apppath + "\\soft\\";
				for (int i = 0; i < hosts.Length; i++)
				{
					ft.HostName = new string[] { hosts[i] };
					ft.HostNameID = new string[] { ids.Length > i ? ids[i] : "" };
					ft.Destpath = new string[] { dests.Length > i ? dests[i] : "" };
					ft.FilePath = new FileTranscation.FilePaths[] { NewFilePaths(softpath + hosts[i].Replace('.', '_') + ".txt", 0) };
					// the rows of the task are cleared once, before its first host; without btype
					// FileTranscation takes the bare task id
					ft.btype = i == 0;
					bType = ft.FileTrans_old(ft.btype ? xmlname : svtaskidn) && bType;
				}
			}
			// LAST_STATUS: 1 running (as nordaRex resets it), 2 done, 3 failed
			FileTranscation.UpdataWithParams("UPDATE SV_TASK SET TASK_STATUS = 0, LAST_STATUS = @p0, LAST_END = @p1 WHERE SV_TASK_IDN = @p2", bType ? 2 : 3, DateTime.Now, int.Parse(svtaskidn));
			return bType;
		}

		private static FileTranscation.FilePaths NewFilePaths(string filePath, int exec)
		{
			FileInfo fi = new FileInfo(filePath);
			if (!fi.Exists)
				return new FileTranscation.FilePaths(filePath, exec, 0, "", "", "", "");
			return new FileTranscation.FilePaths(filePath, exec, (int)fi.Length, "", fi.CreationTime.ToString(), fi.LastWriteTime.ToString(), fi.LastAccessTime.ToString());
		}

		private static void Log(string line)
		{
			try
			{
				string windir = Environment.SystemDirectory;
				File.AppendAllText(windir.Substring(0, windir.IndexOf(@"\") + 1) + "DisPackage.txt", DateTime.Now.ToString() + Environment.NewLine + line + Environment.NewLine);
			}
			catch
			{
			}
		}
	}
}
