/*
 * Static helpers for service upkeep: they test the database connection, delete files, stop and
 * start Windows services found by display name, update a license file and scan client computers.
 * DetectionClient reads client IPs from the database and inserts a change record for each IP whose
 * reverse DNS lookup gives a real host name. It then connects to each console IP listed in the
 * database, sends it a fixed-layout command struct, and deletes console entries it cannot reach.
 * The static Logger must be set first, because every method writes to it without a null check.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;

namespace DMS.Common
{
    public sealed class SystemMaintenance
    {
        #region const
        /// <summary>
        /// These two display names are compared in StopService to choose which process to kill
        /// after a failed stop.
        /// </summary>
        private const string _infomation = "DorbeBex_nordaRex";
        private const string _control = "DorbeBex_Control Service";

        private const string _ctrlexename = "Control_Service.exe";
        private const string _infoexename = "Information.exe";

        private const string _ctrlprocname = "Control_Service";
        private const string _infoprocname = "information";

        private const string _middleware = "DorbeBex_Transport";
        private const string _middlewareexename = "DMMiddleTranSport.exe";
        private const string _middlewarename = "DMMiddleTranSport";
        #endregion;

        #region 属性

        /// <summary>
        /// One logger is shared by all methods. While it is null, the first log call throws
        /// NullReferenceException, and a throw inside a catch block escapes the method.
        /// </summary>
        private static ILogger logger = null;
        public static ILogger Logger
        {
            set { logger = value; }
        }



        #endregion

        #region static public method

        #region TestDBConnection
        /// <summary>
        /// Opens a fresh connection and returns true when Open succeeds. Close is reached only on
        /// success; a failed Open has nothing to close and gives false.
        /// </summary>
        public static bool TestSqlConnection()
        {
            SqlServerConnection con = new SqlServerConnection();       
            try
            {
                con.Open();
                logger.Write(global::ResourceLib.GetString("G.TestSqlConnection.msg1",typeof(DMS.Common.FrmInforMessage)));
                con.Close();
                return true;
            }
            catch (System.Exception ex)
            {
                logger.Write(global::ResourceLib.GetString("G.TestSqlConnection.msg2", typeof(DMS.Common.FrmInforMessage)) + ex.Message);
                return false;
            }
        }
        #endregion
        #region method DeleteFile
        public static void DeleteFile(string fullfilepath)
        {
            try
            {
                System.IO.File.Delete(fullfilepath);
                // The resource message is used as a format string with the path as argument {0}.
                // File.Delete does not throw for a missing file, so that case is also logged here.
                logger.Write(global::ResourceLib.GetString("G.DeleteFile.msg1", typeof(DMS.Common.FrmInforMessage)), fullfilepath);

            }
            catch(System.Exception ex)
            {
                logger.Write(global::ResourceLib.GetString("G.DeleteFile.msg2",typeof(DMS.Common.FrmInforMessage)),fullfilepath,ex.Message);
            }
        }
        #endregion

        #region method RestartService
        /// <summary>
        /// StopService waits up to 40 s, or kills the process for the two known services, before
        /// Start is tried. If the service is still running, StartService just returns.
        /// </summary>
        public static void RestartService(string displayname)
        {
            StopService(displayname);
            StartService(displayname);
        }
        #endregion

        #region StartService
        public static void StartService(string displayname)
        {
            ServiceController sc = GetService(displayname);
            if (sc != null)
            {
                // A service that is already running needs nothing, and nothing is logged.
                if (sc.Status == ServiceControllerStatus.Running)
                    return ;
                try
                {
                    sc.Start();
                    // If the service isn't running within 40 seconds, WaitForStatus throws a
                    // timeout exception. That exception lands in the catch and is logged as a
                    // failure, even though the service may still come up later.
                    sc.WaitForStatus(ServiceControllerStatus.Running,new TimeSpan(0,0,40));
                    logger.Write(global::ResourceLib.GetString("G.StartService.msg1",typeof(DMS.Common.FrmInforMessage)) + displayname);
                }
                catch(System.Exception ex)
                {
                    logger.Write(global::ResourceLib.GetString("G.StartService.msg2",typeof(DMS.Common.FrmInforMessage)),displayname,ex.Message);
                }
            }
        }
        #endregion
        #region StopService
        public static void StopService(string displayname)
        {
            ServiceController sc = GetService(displayname);
            if (sc != null)
            {
                if (sc.Status == ServiceControllerStatus.Stopped)
                    return ;
                try
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 40));
                }
                catch  
                {
                    if (displayname == _control)
                    {
                        KillProcess(_ctrlprocname);
                    }            
                    else if (displayname == _infomation)
                    {
                        KillProcess(_infoprocname);
                    }
                }
            }
        }
        #endregion
        #region method KillProcess
        public static void KillProcess(string procname)
        {
            try
            {
                // GetProcessesByName takes the name without ".exe". Matching processes are killed
                // from last to first, and each one is waited on for up to 5 seconds.
                System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName(procname);
                int len = procs.Length;
                while (len > 0)
                {
                    System.Diagnostics.Process proc = procs[--len];
                    // The first Kill or wait that throws ends the loop, and the exception is
                    // swallowed.
                    proc.Kill();
                    proc.WaitForExit(5000);
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region GetDisplayName
        #region GetService

        public static ServiceController GetService(string displayname)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController sc in services)
            {
                // Display names are matched case-insensitively through ToLower, and the first
                // match wins; null means no service has that name. A null displayname throws.
                if (sc.DisplayName.ToLower() == displayname.ToLower())
                {
                    return sc;
                }
            }
            return null;
        }
        #endregion


        #endregion

        #region 更新授权时间
        /// <summary>
        /// Increate license time.
        /// </summary>
        /// <param name="sumtime">To Increate time , you can call Count() when runing DM , it will return the total time that runed.</param>
        public static void SetLicenseTime(long sumtime)
        {
            // The native call fills this 2048-byte buffer with a zero-terminated string; ref bb[0]
            // passes the address of its first byte.
            byte[] bb = new byte[2048];
            string sysdir = Environment.SystemDirectory;
            // Same SysWOW64 check as in SqlServerConnection, but here the directory itself is
            // swapped so the license path lands under SysWOW64 when that folder exists.
            if (Directory.Exists(sysdir.Replace("system32", "SysWOW64")))
            {
                sysdir = sysdir.Replace("system32", "SysWOW64");
            }
            string licpath = sysdir + @"\DorbeBex\DorbeBex_DM\DorbeBexDM.lic";
            Win32Api.GetLicString(licpath, ref bb[0]);
            int num;
            // Finds the first zero byte, so num becomes the string's length, or 2048 when there is
            // no terminator.
            for (num = 0; num < 2048; num++)
            {
                if (bb[num] == 0) { break; }
            }
            // A zero-length string means nothing was read, so the license file is left untouched
            // and nothing is logged.
            if (num == 0) { return; }
            byte[] dd = new byte[num];
            for (int i = 0; i < num; i++)
            {
                dd[i] = bb[i];
            }
            // The bytes are decoded with the system's default ANSI code page; under a single-byte
            // code page, 5 bytes give a 5-character string.
            char[] cc = System.Text.Encoding.Default.GetChars(dd);
            string msg = new string(cc);
            // The license text just read and the added time go to IncreaseTimeFile; its result
            // only decides which message is logged.
            if (Win32Api.IncreaseTimeFile(licpath, msg, sumtime))
            {
                logger.Write( global::ResourceLib.GetString("TcpServer15996.OnLicenseInfo.msg4",typeof(FrmInforMessage)));
            }
            else
            {
                logger.Write( global::ResourceLib.GetString("TcpServer15996.OnLicenseInfo.msg41", typeof(FrmInforMessage)));
            }          
        }
        #endregion


        #region 探测客户端IP地址变化
        public static void DetectionClient()
        {
            try
            {
                SqlServerConnection conn = new SqlServerConnection();
                try
                {
                    // A failed Open is logged and ends the scan, and the connection object is not
                    // closed.
                    conn.Open();
                }
                catch (System.Exception eex)
                {
                    logger.Write(global::ResourceLib.GetString("G.DetectionClient.msg2",typeof(FrmCSMessage)) + eex.Message);
                    return;
                }

                // Selects each distinct computer (id, IP) that has a processor-info row and
                // QueryStatus '0', sorted by IP; column 1 holds the IP.
                string sql = "Select DISTINCT a.id,a.computerip From DMO_computer a,DMO_processorinfo b Where a.id = b.computerid and a.QueryStatus='0' order by a.computerip";
                DataTable dt = null;
                try
                {
                    dt = conn.ReadDataTable(sql);
                    // Returning on an empty table matters because the do-while below reads row 0
                    // before it checks the count.
                    if (dt.Rows.Count <= 0)
                    {
                        conn.Close();                        
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    conn.Close();
                    logger.Write( global::ResourceLib.GetString("G.DetectionClient.msg3",typeof(FrmCSMessage))+ ex.Message);
                    return;
                }

                string Describe = global::ResourceLib.GetString("G.DetectionClient.msg4", typeof(FrmCSMessage));
                string Remark = global::ResourceLib.GetString("G.DetectionClient.msg5", typeof(FrmCSMessage));
                int i = 0;
                do
                {
                    string txt = Describe;

                    // i runs from 0 to Count−1, and the loop condition is checked only after each
                    // row.
                    string ip = dt.Rows[i][1].ToString();
                    try
                    {
                        // Reverse DNS lookup of the stored IP. An address that can't be resolved
                        // throws, and the empty catch below skips it.
                        IPHostEntry hostEntry = Dns.GetHostByAddress(ip);
                        string hostname = hostEntry.HostName;
                        // A record is made only when the lookup gave a real name: not empty, not
                        // the IP itself, and "in-addr.arpa" absent or before index 4. IndexOf
                        // returns −1 when the text is absent, which passes. "pc01.local" passes;
                        // "4.3.2.1.in-addr.arpa" has index 8 and fails.
                        if (hostname != "" && hostname.IndexOf("in-addr.arpa") < 4 && hostname != ip)
                        {
                            // ChangeInfo becomes the IP, a space, then the resource description.
                            txt = ip + " " + txt;
                            string sqldata = @"insert into ClientChangeInfo(ID,computerip,ChangeInfo,Updatetime,Remark,Updatetime2) 
                                                              values(@ID,@computerip,@ChangeInfo,@Updatetime,@Remark,@Updatetime2)";
                            SqlParameter[] parms = new SqlParameter[]
                            {
                                new SqlParameter("@ID", System.Guid.NewGuid().ToString()),
                                new SqlParameter("@computerip", ip),
                                new SqlParameter("@ChangeInfo", (object)txt ?? DBNull.Value),
                                new SqlParameter("@Updatetime", DateTime.Now.ToString()),
                                new SqlParameter("@Remark", (object)Remark ?? DBNull.Value),
                                new SqlParameter("@Updatetime2", DateTime.Now.ToShortDateString())
                            };
                            // A failed insert is swallowed, so one bad row doesn't stop the scan
                            // of the remaining IPs.
                            conn.ExecuteNonQuery(sqldata, parms);
                        }
                    }
                    catch
                    {
                    }

                } while (++i < dt.Rows.Count);

                //获取客户端连接的主机列表
                string[] serverip = null;
                try
                {
                    sql = "SELECT ConsoleIP FROM ConsoleIP";
                    // Any failure reading the console list leaves serverip null, and the method
                    // then closes the connection and returns.
                    DataTable dtip = conn.ReadDataTable(sql);
                    if (dtip.Rows.Count > 0)
                    {
                        serverip = new string[dtip.Rows.Count];
                        for (i = 0; i < dtip.Rows.Count; i++)
                        {
                            serverip[i] = dtip.Rows[i]["ConsoleIP"].ToString();
                        }
                    }

                }
                catch { }

                if (serverip == null)
                {
                    conn.Close();                   
                    return;
                }

                for (i = 0; i < serverip.Length; i++)
                {
                    // Empty entries are skipped without trying to connect.
                    if (serverip[i] == "")
                        continue;

                    TcpClient client = null;//一个 TCP 连接。为 REMOTE 主机上的端口连接提供同步阻塞功能
                    try
                    {
                        // Connects synchronously to port 15997. If the connection fails, that
                        // console's row is deleted, so later scans skip it.
                        client = new TcpClient(serverip[i], 15997);
                    }
                    catch
                    {
                        try
                        {
                            string delip = "DELETE FROM ConsoleIP WHERE ConsoleIP=@ConsoleIP";
                            conn.ExecuteNonQuery(delip, new SqlParameter[] { new SqlParameter("@ConsoleIP", serverip[i]) });
                        }
                        catch { }
                        continue;
                    }

                    NetworkStream stream = null;
                    try
                    {
                        stream = client.GetStream();//返回参数以进行发送和接收数据

                        // Send and receive are each limited to 20 seconds so a stalled peer can't
                        // hold the write forever.
                        stream.WriteTimeout = 20000;
                        stream.ReadTimeout = 20000;

                        // Sends command "6423" with an empty guid and ip; no reply is read.
                        byte[] Data = Helper.StructToBytes(new SendMessage() { szCommand = "6423", guid = "", ip = "" });

                        stream.Write(Data, 0, Data.Length);
                    }
                    finally
                    {
                        // The finally block closes the stream and client even when Write throws.
                        // That exception then reaches the outer catch, which logs it and ends the
                        // whole loop.
                        if (stream != null)
                            stream.Close();
                        client.Close();
                    }
                }


                // The connection is closed here only when the loop runs to completion.
                conn.Close();
            }
            catch (System.Exception e)
            {
                // Logs any failure not handled inside, such as a write timeout, as the resource
                // prefix followed by the exception message.
                logger.Write("{0}{1}",global::ResourceLib.GetString("G.DetectionClient.msg1",typeof(FrmCSMessage)),e.Message);
            }
        }
        #endregion

        #endregion

        #region struct SendMessage

        /// <summary>
        /// Fixed-layout message sent to consoles. ByValTStr with SizeConst makes each field exactly
        /// that many characters (128, 128 and 256), truncating longer strings to leave room for the
        /// terminating null.
        /// </summary>
        public struct SendMessage
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 128)]
            public string guid;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ip;
        }

        #endregion

    }
}
