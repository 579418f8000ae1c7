/*
 * Removes an installed Windows program from the local machine. Main first checks a local SQL
 * Server for the program's database, ends the sessions using it and refuses to go on if a session
 * still shows a certain wait type, then calls UninstallService. UninstallService clears leftovers
 * that an earlier run placed in the dmtemp folder and asks for confirmation through the
 * Frmuninstall dialog. On OK it removes an FTP virtual directory, kills and unregisters Windows
 * services, deletes program files and registry data, and starts msiexec on the program's uninstall
 * entry. The static helpers match services by trimmed display name in one ServiceController
 * snapshot and build paths under a program directory below System32 or SysWOW64. Files that cannot
 * be deleted are moved into dmtemp, where the next run's first step deletes them, and failures to
 * delete or move files are caught and only written to the console.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceProcess;
using System.Threading;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.Data.OleDb;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;

namespace uninstall
{
    class Uninstaller
    {
        /// <summary>
        /// UI culture name, read once when the class is first used. Every console line and message
        /// box uses the English text only when this is exactly "en-US"; any other culture, such as
        /// "en-GB" or "zh-CN", gets the Chinese text.
        /// </summary>
        private static string sLanguagetemp = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

        /// <summary>
        /// Main shows a message box and, through UninstallService, a modal dialog with ShowDialog.
        /// Windows Forms needs the thread to be a single-threaded apartment for that.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // True only when the count query finds the database. It is passed to UninstallService
            // and from there to the dialog's bsqlconn field.
            bool bnew = false;
            // Set just before each UninstallService call inside the try. The catch below runs the
            // uninstall only while this is still false. An exception thrown from inside
            // UninstallService therefore does not start a second uninstall; it is swallowed.
            bool bcalled = false;
            string strpath = "";
            SqlCommand Command;
            SqlConnection Connection;
            // One list is reused for three result sets in turn: the Int32 database count, the
            // Int16 session ids to kill, and the wait-type strings of the sessions still left. It
            // is cleared between uses so that an index never reads a value left from an earlier
            // query.
            ArrayList spid = new System.Collections.ArrayList();
            Uninstaller clsuninstall = new Uninstaller();

            try
            {
                // Connects to the default local instance with Windows authentication. The current
                // database is master, so this connection's own session never appears in the
                // session queries below, which filter on the target database's dbid. Its own id is
                // therefore never passed to KILL.
                strpath = @"packet size=4096;integrated security=SSPI;data source=(local) ;persist security info=False;initial catalog=master";  //数据库连接
                Connection = new SqlConnection(strpath);
                // If no local server answers or the login fails, Open throws. The catch at the end
                // then runs the uninstall with the database flag false.
                Connection.Open();

                //判断是否已经安装
                Command = new SqlCommand("SELECT count(*) FROM sysdatabases WHERE  sysdatabases.Name='SVDesktopManager'", Connection);
                // COUNT(*) returns exactly one row, so this loop adds a single Int32: 0 when the
                // database is absent and 1 when it exists.
                SqlDataReader drdatabase = Command.ExecuteReader();
                while (drdatabase.Read())
                {
                    spid.Add(drdatabase.GetInt32(0));
                }
                drdatabase.Close();
                // Holds one count value when the query returned its row. The database path is
                // taken only when that value is above zero; otherwise the no-database uninstall
                // runs.
                if (spid.Count > 0)
                {
                    if (int.Parse(spid[0].ToString()) > 0)
                    {
                        bnew = true;
                        // The service and file removal runs only after the database sessions
                        // have been checked below, and its result is not used.
                        spid.Clear();

                        #region 查找正在使用DM的进程
                        // Lists the ids of sessions whose current database is the target. The spid
                        // column is a smallint, which is why GetInt16 is used and why the list
                        // then holds boxed Int16 values; GetInt32 on that column would throw
                        // InvalidCastException.
                        Command = new SqlCommand("SELECT spid FROM sysprocesses ,sysdatabases WHERE sysprocesses.dbid=sysdatabases.dbid AND sysdatabases.Name='SVDesktopManager'", Connection);
                        SqlDataReader dr = Command.ExecuteReader();
                        while (dr.Read())
                        {
                            spid.Add(dr.GetInt16(0));
                        }
                        dr.Close();

                        //KILL查找到的进程
                        for (int i = 0; i < spid.Count; i++)
                        {
                            Command = new SqlCommand(string.Format("KILL {0}", spid[i].ToString()), Connection);
                            Command.ExecuteNonQuery();
                        }
                        spid.Clear();

                        //检查是否还有控制台连接DM数据库
                        Command = new SqlCommand("SELECT lastwaittype FROM sysprocesses ,sysdatabases WHERE sysprocesses.dbid=sysdatabases.dbid AND sysdatabases.Name='SVDesktopManager'", Connection);
                        SqlDataReader dr2 = Command.ExecuteReader();
                        while (dr2.Read())
                        {
                            spid.Add(dr2.GetString(0));
                        }
                        dr2.Close();
                        // The connection is closed before the check below, so it is not held open
                        // while a message box or the uninstall dialog waits for the user.
                        Connection.Close();

                        // One remaining session whose wait type, with surrounding white space
                        // trimmed, equals the literal is enough to stop. The user is told to close
                        // every console, and Main returns.
                        for (int i = 0; i < spid.Count; i++)
                        {
                            if (spid[i].ToString().Trim() == "WRITELOG\0")
                            {
                                if (sLanguagetemp == "en-US")
                                {
                                    MessageBox.Show("There are still Consoles connecting with DM database, please exit all Consoles then uninstall DM database!", "Prompt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    MessageBox.Show("还有控制台连接到DM数据库，请退出所有控制台再卸载DM数据库！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                // Returning here leaves every service, file and registry entry in
                                // place. UninstallService has not been called, and the catch block
                                // is not reached.
                                return;
                            }
                        }
                        bcalled = true;
                        bool bbserver = clsuninstall.UninstallService(bnew);
                        spid.Clear();
                        #endregion         
                    }
                    else
                    {
                        //不存在数据库的情况
                        bnew = false;
                        // The database name is not in sysdatabases, so the uninstall runs with the
                        // flag false and the dialog gets bsqlconn false.
                        bcalled = true;
                        clsuninstall.UninstallService(bnew);
                    }
                }
                else
                {
                    //删除到不存在数据库的情况
                    bnew = false;
                    // Reached when the count query yields no row. The call is the same as when the
                    // database is absent.
                    bcalled = true;
                    clsuninstall.UninstallService(bnew);
                }
                spid.Clear();
            }
            catch
            {
                //删除到不存在数据库的情况
                if (!bcalled)
                {
                    // Any exception raised before an UninstallService call lands here, such as a
                    // failed connection, query or KILL, and the uninstall still runs without
                    // database handling. The caught exception itself is never reported.
                    bnew = false;
                    clsuninstall.UninstallService(bnew);
                }
            }
        }

        /// <summary>
        /// Returns true only when the user confirms, the dialog's ireturn is 0 and that branch runs
        /// to its end. The other confirmed branch and a cancelled dialog both return false. The
        /// dmtemp cleanup at the start runs even when the user then cancels.
        /// </summary>
        public bool UninstallService(bool bsqlconn)
        {
            bool b64bit = false;
            // When a SysWOW64 folder exists next to the system folder, the program directory is
            // taken under SysWOW64, and b64bit switches the registry paths below to their
            // Wow6432Node form.
            string tempss = System.Environment.GetFolderPath(Environment.SpecialFolder.System);  //C:\Windows\System32
            if (System.IO.Directory.Exists(tempss.Replace("system32", "SysWOW64")))
            {
                tempss = tempss.Replace("system32", "SysWOW64");
                b64bit = true;
            }
            // Program directory. The helpers below rebuild this same path from the system folder
            // they are given, or recompute it with the same SysWOW64 test.
            string lstring = tempss + "\\DorbeBex\\DorbeBex_DM";  //程序所在目录

            #region 开始删除临时文件夹内的exe文件
            //开始删除临时文件夹内的exe文件
            //删除临时文件夹内的information.exe文件
            if (System.IO.Directory.Exists(lstring + "\\dmtemp"))
            {
                if (System.IO.File.Exists(lstring + "\\dmtemp\\information.exe"))
                {
                    try
                    {
                        System.IO.File.Delete(lstring + "\\dmtemp\\information.exe");
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp information.exe delete succeeds");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 information.exe 删除成功");
                        }
                    }
                    catch
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp information.exe delete  fails");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 information.exe 删除失败");
                        }
                    }
                }
                //删除临时文件夹内的Control_Service.exe文件
                if (System.IO.File.Exists(lstring + "\\dmtemp\\Control_Service.exe"))
                {
                    try
                    {
                        Thread.Sleep(1000);
                        System.IO.File.Delete(lstring + "\\dmtemp\\Control_Service.exe");
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp Control_Service.exe delete succeeds");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 Control_Service.exe 删除成功");
                        }
                    }
                    catch
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp Control_Service.exe delete fails");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 Control_Service.exe 删除失败");
                        }
                    }
                }
                //删除临时文件夹内的DMS.Common.dll文件
                if (System.IO.File.Exists(lstring + "\\dmtemp\\DMS.Common.dll"))
                {
                    try
                    {
                        Thread.Sleep(1000);
                        System.IO.File.Delete(lstring + "\\dmtemp\\DMS.Common.dll");
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp DMS.Common.dll delete succeeds");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 DMS.Common.dll 删除成功");
                        }
                    }
                    catch
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Files in temporary file foler dmtemp DMS.Common.dll delete fails");
                        }
                        else
                        {
                            Console.WriteLine("临时文件夹dmtemp内文件 DMS.Common.dll 删除失败");
                        }
                    }
                }
            }

            #endregion

            #region 调用FRMuninstall窗口
            //调用FRMuninstall窗口
            Frmuninstall clsfrmuninstall = new Frmuninstall();
            // The database flag from Main is stored on the dialog before it opens, so the value is
            // in place while the dialog is shown.
            clsfrmuninstall.bsqlconn = bsqlconn;
            clsfrmuninstall.ShowDialog();
            #endregion

            // Only OK goes on. Any other dialog result returns false, and nothing is removed
            // beyond the dmtemp cleanup above.
            if (clsfrmuninstall.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                #region 确定删除
                if (sLanguagetemp == "en-US")
                {
                    Console.WriteLine("Checking virtual directory!");
                }
                else
                {
                    Console.WriteLine("正在检测虚拟目录 !");
                }
                //删除FTP虚拟目录
                DellVDir();
                #region 获取系统服务名
                ServiceController[] services1;
                // One snapshot of the installed services, taken after the dialog closes. Every
                // helper matches against it by trimmed display name, so a service registered after
                // this point is not seen.
                services1 = ServiceController.GetServices();  //获取系统服务名
                #endregion

                // Both branches remove the same services and files. With ireturn 0, dmonitor.exe
                // is deleted before the other files, the information registry key is left in place
                // and the method returns true. The other branch deletes dmonitor.exe last, runs
                // DellVDir again, deletes that key and returns false.
                if (clsfrmuninstall.ireturn == 0)  //有安装DMmonitor
                {
                    //卸载srvinfo监视服务
                    UninstallServiceNameDellFile("DorbeBex_nordaRex", "information.exe", services1, tempss);
                    # region 卸载后台服务
                    //卸载后台服务
                    UninstallServiceNameDellFile("DorbeBex_Control Service", "Control_Service.exe", services1, tempss);
                    // Deleted after both service executables have been handled. If the delete
                    // fails, the file is moved to dmtemp, where the next run's first step removes
                    // it.
                    DellFile("DMS.Common.dll", tempss);
                    //卸载web服务服务
                    UninstallApache("DMS_Apache", services1);
                    //卸载DMMiddleTranSport服务
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\DMMiddleTranSport.exe"))
                    {
                        // The helper stops and unregisters this service by running this
                        // executable, so it is called only when the file is present.
                        UninstallDMMiddleTranSport("DorbeBex_Transport", services1);
                    }
                    //关闭DMonitor，以便删除
                    Closedmonitor("dmonitor.exe");

                    // These five deletes ignore failures silently. Unlike DellFile they have no
                    // dmtemp fallback, so a locked file stays where it is.
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\dmonitor.exe"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\dmonitor.exe");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file dmonitor.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件dmonitor.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\dogcommon.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\dogcommon.dll");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file dogcommon.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件dogcommon.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe");//删除DMS_firewall.exe
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file DMS_firewall.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件DMS_firewall.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\df62.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\df62.dll");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file df62.dll succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件df62.dll成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\comm.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\comm.dll");//删除comm.dll
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file comm.dll succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件comm.dll成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    #endregion
                    try
                    {
                        // Fixed log paths at the root of drive C. File.Delete does not throw when
                        // the file is missing; the empty catch covers other errors, such as access
                        // denied.
                        System.IO.File.Delete(@"C:\nordaRex_log.txt");
                    }
                    catch
                    {
                    }
                    try
                    {
                        System.IO.File.Delete(@"C:\itControl_log.txt");
                    }
                    catch
                    {
                    }

                    #region 删除正在使用数据库的卸载项
                    // Uninstall entry named by the GUID. On 64-bit Windows the 32-bit registry
                    // view is reached through the Wow6432Node path. OpenSubKey returns null when
                    // the entry is absent, and then msiexec is not started.
                    string strUnstallregdbuse = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{08279BFC-1336-4875-9FDC-604E2174FDDD}";
                    if (b64bit)
                    {
                        strUnstallregdbuse = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{08279BFC-1336-4875-9FDC-604E2174FDDD}";
                    }
                    RegistryKey UninstallRegDbUse = Registry.LocalMachine;
                    RegistryKey UseUninstallRegDany = UninstallRegDbUse.OpenSubKey(strUnstallregdbuse);
                    if (UseUninstallRegDany != null)
                    {
                        // msiexec /X removes the Windows Installer product with that code.
                        // Process.Start does not wait, so this method returns while msiexec may
                        // still be running, and the Process object it returns is not kept.
                        Process.Start("msiexec", "/X {08279BFC-1336-4875-9FDC-604E2174FDDD}");
                    }
                    #endregion

                    return true;
                }
                else //没有安装DMmonitor
                {
                    //卸载srvinfo监视服务
                    UninstallServiceNameDellFile("DorbeBex_nordaRex", "information.exe", services1, tempss);
                    //卸载后台服务
                    UninstallServiceNameDellFile("DorbeBex_Control Service", "Control_Service.exe", services1, tempss);
                    DellFile("DMS.Common.dll", tempss);
                    //卸载web服务服务
                    UninstallApache("DMS_Apache", services1);
                    //卸载DMMiddleTranSport服务
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\DMMiddleTranSport.exe"))
                    {
                        UninstallDMMiddleTranSport("DorbeBex_Transport", services1);
                    }
                    //关闭DMonitor，以便删除
                    Closedmonitor("dmonitor.exe");
                    try
                    {
                        System.IO.File.Delete(@"C:\nordaRex_log.txt");
                    }
                    catch
                    {
                    }
                    try
                    {
                        System.IO.File.Delete(@"C:\itControl_log.txt");
                    }
                    catch
                    {
                    }
                    // In this branch the two log files were already deleted above, before these
                    // program files.
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\dogcommon.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\dogcommon.dll");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file dogcommon.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件dogcommon.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\DMS_firewall.exe");//删除DMS_firewall.exe
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file DMS_firewall.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件DMS_firewall.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\df62.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\df62.dll");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file df62.dll succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件df62.dll成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\comm.dll"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\comm.dll");//删除comm.dll
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file comm.dll succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件comm.dll成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    // dmonitor.exe is deleted last in this branch, after Closedmonitor has killed
                    // its process and the other files are gone.
                    if (System.IO.File.Exists(tempss + "\\DorbeBex\\DorbeBex_DM\\dmonitor.exe"))
                    {
                        try
                        {
                            System.IO.File.Delete(tempss + "\\DorbeBex\\DorbeBex_DM\\dmonitor.exe");
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file dmonitor.exe succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件dmonitor.exe成功");
                            }
                        }
                        catch
                        {
                        }
                    }

                    #region 删除虚拟目录及注册表项
                    // DellVDir runs a second time in this branch, right before its registry key is
                    // deleted. The first call, at the start of the OK path, already tried the same
                    // removal.
                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Checking virtual directory!");
                    }
                    else
                    {
                        Console.WriteLine("正在检测虚拟目录 !");
                    }
                    //删除FTP虚拟目录
                    DellVDir();

                    // This is the same key that DellVDir reads. The Wow6432Node form is chosen by
                    // the same SysWOW64 test as above.
                    string strregedit = @"SOFTWARE\DorbeBex\information";
                    if (b64bit)
                    {
                        strregedit = @"SOFTWARE\Wow6432Node\DorbeBex\information";
                    }
                    RegistryKey UninstallReg = Registry.LocalMachine;
                    // DeleteSubKey removes this key and its values. An absent key is ignored; it
                    // throws if the key still has child keys, and nothing here catches that exception.
                    UninstallReg.DeleteSubKey(strregedit, false);  //目录下所有的键值都会被删除
                    UninstallReg.Close();
                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Delete registry information succeeds");
                    }
                    else
                    {
                        Console.WriteLine("删除注册表项information成功");
                    }

                    Thread.Sleep(1000);

                    #endregion
                    #region 删除未使用数据库的卸载项

                    // Same uninstall-entry check as in the first branch. Here it follows the
                    // deletion of the information key.
                    string strUnstallregedit = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{08279BFC-1336-4875-9FDC-604E2174FDDD}";
                    if (b64bit)
                    {
                        strUnstallregedit = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{08279BFC-1336-4875-9FDC-604E2174FDDD}";
                    }
                    RegistryKey UninstallRegDb = Registry.LocalMachine;
                    RegistryKey UseUninstallRegD = UninstallRegDb.OpenSubKey(strUnstallregedit);
                    if (UseUninstallRegD != null)
                    {
                        Process.Start("msiexec", "/X {08279BFC-1336-4875-9FDC-604E2174FDDD}");
                    }
                    #endregion

                    // This branch returns false even after a full removal.
                    return false;
                }
                #endregion
            }
            else//退出卸载
            {
                return false;
            }

        }
        /// <summary>
        /// 卸载windowsservice服务
        /// </summary>
        public static void UninstallServiceName(string ServiceName, string exeName, ServiceController[] services1, string lstring)
        {
            for (int i = 0; i < services1.Length; i++)
            {
                if (services1[i].DisplayName.ToString().Trim() == ServiceName)
                {
                    if (services1[i].CanStop)
                    {
                        try
                        {
                            do
                            {
                                services1[i].Stop();//停止服务
                            }
                            while (services1[i].CanStop);//判断服务是否已经停止
                        }
                        catch
                        {
                        }
                        // The loop breaks only after a stoppable match. A matching service that
                        // cannot stop is passed over, and the search goes on.
                        break;
                    }
                }
            }
            RemoveService(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeName);//卸载服务
        }

        /// <summary>
        /// 卸载windowsservice服务并删除相关文件
        /// </summary>
        public static void UninstallServiceNameDellFile(string ServiceName, string exeName, ServiceController[] services1, string lstring)
        {
            string strsitepath = lstring + "\\DorbeBex\\DorbeBex_DM\\";  //程序所在目录
            for (int i = 0; i < services1.Length; i++)
            {
                if (services1[i].DisplayName.ToString().Trim() == ServiceName)
                {
                    // Kills the first running process whose name plus ".exe" equals exeName, then
                    // waits two seconds. For example, process Control_Service matches
                    // "Control_Service.exe". The comparison is case-sensitive, and an exception
                    // from Kill is not caught here.
                    Process[] processes = Process.GetProcesses();
                    foreach (Process Pr in processes)
                    {
                        string tempname = Pr.ProcessName + ".exe";

                        if (tempname == exeName)
                        {
                            Pr.Kill();
                            System.Threading.Thread.Sleep(2000);
                            break;
                        }
                    }

                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Checking service now " + services1[i].DisplayName.ToString());
                    }
                    else
                    {
                        Console.WriteLine("正在检查服务" + services1[i].DisplayName.ToString());
                    }

                    // Unregisters the service through the installer classes in the executable,
                    // which is why this step comes before the file is deleted below. RemoveService
                    // prints its own errors, and the success line that follows is printed either
                    // way.
                    RemoveService(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeName);//卸载服务

                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Uninstall service " + services1[i].DisplayName.ToString() + " succeeds");
                    }
                    else
                    {
                        Console.WriteLine("卸载服务" + services1[i].DisplayName.ToString() + "成功");
                    }

                    // If the executable still cannot be deleted, the catch moves it into dmtemp.
                    // The dmtemp cleanup at the start of the next UninstallService can then remove
                    // it.
                    if (File.Exists(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeName))
                    {
                        try
                        {
                            Thread.Sleep(1000);
                            File.Delete(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeName);
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file " + exeName + " succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件" + exeName + "成功");
                            }

                        }
                        catch
                        {
                            #region//如果删除失败，则系统安装没有正确取消注册服务，把相关文件移到dmtemp文件夹下
                            //如果删除失败，则系统安装没有正确取消注册服务，把相关文件移到dmtemp文件夹下
                            try
                            {
                                // With no dmtemp folder, the folder is created and the file moved
                                // into it. When dmtemp already exists, an older copy there is
                                // deleted first, because File.Move throws if the destination file
                                // exists. File.Delete does not throw for a missing file, so an
                                // empty dmtemp causes no error.
                                if (!Directory.Exists(strsitepath + "dmtemp"))
                                {
                                    Directory.CreateDirectory(strsitepath + "dmtemp");
                                    if (File.Exists(strsitepath + exeName))
                                    {
                                        File.Move(strsitepath + exeName, strsitepath + "dmtemp\\" + exeName);
                                        if (sLanguagetemp == "en-US")
                                        {
                                            Console.WriteLine("File " + exeName + " move to dmtemp succeeds");
                                        }
                                        else
                                        {
                                            Console.WriteLine("文件" + exeName + "移动到dmtemp成功");
                                        }

                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        File.Delete(strsitepath + "dmtemp\\" + exeName);
                                        if (sLanguagetemp == "en-US")
                                        {
                                            Console.WriteLine("Files in temporary file foler dmtemp" + exeName + " delete suceeds");
                                        }
                                        else
                                        {
                                            Console.WriteLine("临时文件夹dmtemp内文件" + exeName + "删除成功");
                                        }
                                        if (File.Exists(strsitepath + exeName))
                                        {
                                            File.Move(strsitepath + exeName, strsitepath + "dmtemp\\" + exeName);
                                            if (sLanguagetemp == "en-US")
                                            {
                                                Console.WriteLine("File " + exeName + " move to dmtemp succeeds");
                                            }
                                            else
                                            {
                                                Console.WriteLine("文件" + exeName + "移动到dmtemp成功");
                                            }

                                        }
                                    }
                                    catch
                                    {
                                        if (sLanguagetemp == "en-US")
                                        {
                                            Console.WriteLine("Files in temporary file foler dmtemp " + exeName + " delete fails");
                                        }
                                        else
                                        {
                                            Console.WriteLine("临时文件夹dmtemp内文件" + exeName + "删除失败");
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // Reached when creating dmtemp or moving the file fails outside
                                // the inner try. The file then stays in the program directory.
                                if (sLanguagetemp == "en-US")
                                {
                                    Console.WriteLine("File " + exeName + " move to dmtemp fails");
                                }
                                else
                                {
                                    Console.WriteLine("文件" + exeName + "移动到dmtemp失败");
                                }
                            }
                            #endregion
                        }
                    }

                    // Builds the installer's companion file names by keeping everything up to and
                    // including the last dot. For example, "information.exe" has its dot at index
                    // 11, so Substring(0, 12) gives "information." and the names become
                    // "information.InstallLog" and "information.InstallState". For a name with no
                    // dot, LastIndexOf gives -1 and the suffix is used alone.
                    string exeInstallLog = exeName.Substring(0, exeName.LastIndexOf('.') + 1) + "InstallLog";
                    string exeInstallState = exeName.Substring(0, exeName.LastIndexOf('.') + 1) + "InstallState";
                    // These files sit beside the executable. Each is deleted only if it is
                    // present, and failures are ignored.
                    if (File.Exists(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeInstallLog))
                    {
                        try
                        {
                            File.Delete(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeInstallLog);
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file " + exeInstallLog + " succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件" + exeInstallLog + "成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (File.Exists(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeInstallState))
                    {
                        try
                        {
                            File.Delete(lstring + "\\DorbeBex\\DorbeBex_DM\\" + exeInstallState);
                            if (sLanguagetemp == "en-US")
                            {
                                Console.WriteLine("Delete file " + exeInstallState + " succeeds");
                            }
                            else
                            {
                                Console.WriteLine("删除文件" + exeInstallState + "成功");
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Only the first service whose display name matches is handled.
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes a plain file from the program directory with the same delete-or-move-to-dmtemp
        /// fallback as UninstallServiceNameDellFile, but without looking up a service. If the file
        /// is missing, nothing is done and no message is printed.
        /// </summary>
        public static void DellFile(string FileName, string lstring)
        {
            string delldllname = FileName;
            string strsitepath = lstring + "\\DorbeBex\\DorbeBex_DM\\";
            if (File.Exists(lstring + "\\DorbeBex\\DorbeBex_DM\\" + delldllname))
            {
                //删除程序时，删除相关文件
                try
                {
                    Thread.Sleep(1000);
                    File.Delete(lstring + "\\DorbeBex\\DorbeBex_DM\\" + delldllname);
                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Delete file " + delldllname + " succeeds");
                    }
                    else
                    {
                        Console.WriteLine("删除文件" + delldllname + "成功");
                    }
                }
                catch
                {
                    #region//如果删除失败，则系统安装没有正确取消注册服务，把相关文件移到dmtemp文件夹下
                    //如果删除失败，则系统安装没有正确取消注册服务，把相关文件移到dmtemp文件夹下
                    try
                    {
                        // Same order as the service helper: create dmtemp and move the file, or
                        // clear an older copy from dmtemp and then move, since File.Move refuses
                        // an existing destination.
                        if (!Directory.Exists(strsitepath + "dmtemp"))
                        {
                            Directory.CreateDirectory(strsitepath + "dmtemp");
                            if (File.Exists(strsitepath + delldllname))
                            {
                                File.Move(strsitepath + delldllname, strsitepath + "dmtemp\\" + delldllname);
                                if (sLanguagetemp == "en-US")
                                {
                                    Console.WriteLine("File " + delldllname + " move to dmtemp succeeds");
                                }
                                else
                                {
                                    Console.WriteLine("文件" + delldllname + "移动到dmtemp成功");
                                }

                            }
                        }
                        else
                        {
                            try
                            {
                                File.Delete(strsitepath + "dmtemp\\" + delldllname);
                                if (sLanguagetemp == "en-US")
                                {
                                    Console.WriteLine("Files in temporary file foler dmtemp" + delldllname + " delete suceeds");
                                }
                                else
                                {
                                    Console.WriteLine("临时文件夹dmtemp内文件" + delldllname + "删除成功");
                                }
                                if (File.Exists(strsitepath + delldllname))
                                {
                                    File.Move(strsitepath + delldllname, strsitepath + "dmtemp\\" + delldllname);
                                    if (sLanguagetemp == "en-US")
                                    {
                                        Console.WriteLine("File " + delldllname + " move to dmtemp succeeds");
                                    }
                                    else
                                    {
                                        Console.WriteLine("文件" + delldllname + "移动到dmtemp成功");
                                    }

                                }
                            }
                            catch
                            {
                                if (sLanguagetemp == "en-US")
                                {
                                    Console.WriteLine("Files in temporary file foler dmtemp" + delldllname + " delete fails");
                                }
                                else
                                {
                                    Console.WriteLine("临时文件夹dmtemp内文件" + delldllname + "删除失败");
                                }
                            }
                        }
                    }
                    catch
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("File " + delldllname + " move to dmtemp fails");
                        }
                        else
                        {
                            Console.WriteLine("文件" + delldllname + "移动到dmtemp失败");
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Runs the uninstall step of the installer classes in the assembly at clientpath, with
        /// "/u" as the command line and a new install context. Any exception is caught and only its
        /// message is written, including one for a missing or unloadable file. Callers cannot tell
        /// whether the service was removed.
        /// </summary>
        public static void RemoveService(string clientpath)
        {
            try
            {
                AssemblyInstaller myassemblyinstaller = new AssemblyInstaller();
                myassemblyinstaller.UseNewContext = true;
                myassemblyinstaller.Path = clientpath;
                myassemblyinstaller.CommandLine = new string[] { "/u" };
                myassemblyinstaller.Uninstall(null);
                myassemblyinstaller.Dispose();
                return;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Acts only when a service with display name sname is in the snapshot, and only for the
        /// first match. It runs the web server executable under the program directory twice,
        /// hidden: once with -k shutdown and once with -k uninstall. Both runs name the service by
        /// a fixed literal, so sname only decides whether to act.
        /// </summary>
        public static void UninstallApache(string sname, ServiceController[] controllerArray1)
        {
            // The program directory is recomputed with the same SysWOW64 test as in
            // UninstallService rather than being passed in.
            string strwow64 = Environment.GetFolderPath(Environment.SpecialFolder.System);  //C:\Windows\System32
            if (System.IO.Directory.Exists(strwow64.Replace("system32", "SysWOW64")))
            {
                strwow64 = strwow64.Replace("system32", "SysWOW64");
            }
            string lstring = strwow64 + "\\DorbeBex\\DorbeBex_DM\\";  //程序所在目录
            for (int i = 0; i < controllerArray1.Length; i++)
            {
                if (controllerArray1[i].DisplayName.ToString().Trim() == sname)
                {
                    try
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Checking service now WEB SERVER ");
                        }
                        else
                        {
                            Console.WriteLine("正在检查服务 WEB SERVER ");
                        }
                        System.Threading.Thread.Sleep(1000);
                        Process p = new Process();
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = lstring + @"apache2dorbebex\bin\Apache";
                        psi.Arguments = string.Format(@"-k shutdown -n DMS_Apache");
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo = psi;
                        // The same Process object is started again after WaitForExit returns, so
                        // the uninstall run begins only once the shutdown run has exited. The
                        // success messages are printed right after Start, before the process
                        // exits, and no exit code is checked.
                        p.Start();
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Stop service WEB SERVER succeeds");
                        }
                        else
                        {
                            Console.WriteLine("停止服务 WEB SERVER 成功");
                        }
                        System.Threading.Thread.Sleep(1000);
                        p.WaitForExit();
                        psi.Arguments = string.Format(@"-k uninstall -n DMS_Apache");
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo = psi;
                        p.Start();
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Uninstall service WEB SERVER succeeds");
                        }
                        else
                        {
                            Console.WriteLine("卸载服务 WEB SERVER 成功");
                        }
                        System.Threading.Thread.Sleep(2000);
                        p.WaitForExit();
                    }
                    catch
                    {
                        // Any exception from either run lands here, for example a missing
                        // executable. The method still breaks out of the loop after the first
                        // match.
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Uninstall service WEB SERVER fails");
                        }
                        else
                        {
                            Console.WriteLine("卸载服务 WEB SERVER 失败");
                        }
                        System.Threading.Thread.Sleep(2000);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same pattern as UninstallApache, but this helper executable is run with -stop and then
        /// -uninstall. The caller starts this only after checking that the executable exists.
        /// </summary>
        public static void UninstallDMMiddleTranSport(string sname, ServiceController[] controllerArray1)
        {
            string strwow64 = Environment.GetFolderPath(Environment.SpecialFolder.System);  //C:\Windows\System32
            if (System.IO.Directory.Exists(strwow64.Replace("system32", "SysWOW64")))
            {
                strwow64 = strwow64.Replace("system32", "SysWOW64");
            }
            string lstring = strwow64 + "\\DorbeBex\\DorbeBex_DM\\";  //程序所在目录
            for (int i = 0; i < controllerArray1.Length; i++)
            {
                if (controllerArray1[i].DisplayName.ToString().Trim() == sname)
                {
                    try
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Checking DorbeBex_Transport Service");
                        }
                        else
                        {
                            Console.WriteLine("正在检查服务DorbeBex_Transport");
                        }
                        System.Threading.Thread.Sleep(1000);
                        Process p = new Process();
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.FileName = lstring + @"DMMiddleTranSport.exe";
                        psi.Arguments = "-stop";
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo = psi;
                        p.Start();
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Stop service DorbeBex_Transport succeeds");
                        }
                        else
                        {
                            Console.WriteLine("停止服务DorbeBex_Transport成功");
                        }
                        System.Threading.Thread.Sleep(1000);
                        p.WaitForExit();
                        psi.Arguments = "-uninstall";
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo = psi;
                        p.Start();
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Uninstall service DorbeBex_Transport succeeds");
                        }
                        else
                        {
                            Console.WriteLine("卸载服务 DorbeBex_Transport 成功");
                        }
                        System.Threading.Thread.Sleep(2000);
                        p.WaitForExit();
                    }
                    catch
                    {
                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Uninstall service DorbeBex_Transport fails");
                        }
                        else
                        {
                            Console.WriteLine("卸载服务 DorbeBex_Transport 失败");
                        }
                        System.Threading.Thread.Sleep(2000);
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Strips the extension to get the process name: "dmonitor.exe" becomes "dmonitor", which
        /// matches Process.ProcessName, since that has no extension. Only the first matching
        /// process is killed, followed by a two-second wait. For a name with no dot, LastIndexOf
        /// returns -1 and Substring throws; the empty catch swallows that, as it does any error
        /// from Kill.
        /// </summary>
        public static void Closedmonitor(string sname)
        {
            try
            {
                string strexename = sname.Substring(0, sname.LastIndexOf('.'));

                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process process in processes)
                {
                    if (process.ProcessName == strexename)
                    {
                        process.Kill();

                        if (sLanguagetemp == "en-US")
                        {
                            Console.WriteLine("Close service configuration management tools");
                        }
                        else
                        {
                            Console.WriteLine("关闭后台服务配置管理工具");
                        }
                        System.Threading.Thread.Sleep(2000);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes an FTP virtual directory whose server and name were stored in the information
        /// registry key. All four values must be present and non-empty; PhysicalPath and FTPPath
        /// are read only for that check.
        /// </summary>
        public static void DellVDir()
        {
            string physicalpath = "";
            string VDName = "";
            string ServerName = "";
            string FTPdiskname = "";

            string strregedit = @"SOFTWARE\DorbeBex\information";
            string strwow64 = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (System.IO.Directory.Exists(strwow64.Replace("system32", "SysWOW64")))
            {
                strregedit = @"SOFTWARE\Wow6432Node\DorbeBex\information";
            }
            // OpenSubKey returns null when the key is missing. GetValue on null, or ToString on a
            // missing value, then throws, and the catch reports a registry error and returns.
            RegistryKey checkserviceReg = Registry.LocalMachine.OpenSubKey(strregedit);
            try
            {
                ServerName = checkserviceReg.GetValue("ServerName").ToString();
                physicalpath = checkserviceReg.GetValue("PhysicalPath").ToString();
                VDName = checkserviceReg.GetValue("VDirName").ToString();
                FTPdiskname = checkserviceReg.GetValue("FTPPath").ToString();

                // An empty value in any of the four means no virtual directory was configured, so
                // nothing is removed.
                if (physicalpath == "" || VDName == "" || ServerName == "" || FTPdiskname == "")
                {
                    if (sLanguagetemp == "en-US")
                    {
                        Console.WriteLine("Not have configurated virtual directory!");
                    }
                    else
                    {
                        Console.WriteLine("没有配置过虚拟目录！");
                    }
                    return;
                }

            }
            catch
            {
                if (checkserviceReg != null)
                {
                    checkserviceReg.Close();
                }
                if (sLanguagetemp == "en-US")
                {
                    Console.WriteLine("Get registry information error!");
                }
                else
                {
                    Console.WriteLine("获取注册表项information出错！");
                }
                return;
            }
            try
            {
                System.DirectoryServices.DirectoryEntry ftpSv = new System.DirectoryServices.DirectoryEntry("IIS://" + ServerName + "/MSFTPSVC/1/Root");
                System.DirectoryServices.DirectoryEntries deries = ftpSv.Children;
                deries.Remove(deries.Find(VDName, ftpSv.SchemaClassName.ToString()));
                ftpSv.CommitChanges();
                if (sLanguagetemp == "en-US")
                {
                    Console.WriteLine("Delete virtual directory succeeds!");
                }
                else
                {
                    Console.WriteLine("删除虚拟目录成功！");
                }
            }
            catch
            {
                if (sLanguagetemp == "en-US")
                {
                    Console.WriteLine("Not found virtual directory to be deleted!");
                }
                else
                {
                    Console.WriteLine("没有找到要删除的虚拟目录！");
                }
            }
        }
    }
}
