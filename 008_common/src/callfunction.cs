/*
 * Static helpers for a Windows Forms console. They cover Win32 imports and WM_USER-based message
 * numbers for other windows, marshalled structs for native interfaces, and utilities for local MAC
 * and IP lookup, ARP or nbtstat MAC lookup of other hosts, IPv4 text checks, folder sizes and port
 * probes. Several methods open a TcpClient to port 15996 or 15999, write one request, do a single
 * Read into a small buffer and cut the answer out of the reply text, returning a preset default on
 * any exception. Other methods write task files under Application.StartupPath: XML files listing
 * software rows, target IPs, a start time, a send type and a command, and per-client text files of
 * software sections. ReadConsoleConfig loads CControlOrder.Timeout from a console configuration
 * file.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Net;
using System.Diagnostics;
using System.Management;
using System.Text;
using System.Collections;
using PublicResource;
namespace common
{


	/// <summary>
	/// All members are static and no instance state exists. The public constants and the public
	/// static field My_AgentControl are shared by every caller in the process.
	/// </summary>
	public class callfunction
	{
        /// <summary>
        /// Private window messages are numbered from WM_USER (0x0400) so they stay clear of
        /// system-defined messages. WM_MSG is 0x0400 + 101 = 0x0465, and each following constant
        /// adds one, up to WM_USER + 114.
        /// </summary>
        public const int WM_USER = 0x0400;
        public const int WM_MSG = WM_USER + 101;//内网扫描 WM_USER = 0400 + 101
        public const int WM_MSGSoftware = WM_USER + 102;//内网扫描
        public const int WM_MSGFloatForm = WM_USER + 103;//替换PushMessage
        public const int WM_MSGFrmRecord = WM_USER + 104;//为了替换PushMessage消息里面与接收策略、文档备份历史记录界面的消息传递
        public const int WM_MSGFrmDevices = WM_USER + 105;// 为了替换PushMessage消息里面的与设备审计界面消息传递
        public const int WM_MSGSoftwareEnable = WM_USER + 106;
        public const int WM_MSGFloatFormAdddata = WM_USER + 107;//为了实时审计历史记录数据的显示
        public const int WM_MSGUser = WM_USER + 108; //为了检测客户端与服务器的连接状态
        public const int WM_MSGSoftStakeout = WM_USER + 109; //为了软件桩界面的实时显示
        public const int WM_MSGSiteStakeout = WM_USER + 110;//为了网站桩界面的实时显示
        public const int WM_MSGNetFlowStakeout = WM_USER + 111;//为了审计网站界面推送消息的实时显示
        public const int WM_MSGSoftStakeoutReport = WM_USER + 112; //为了软件桩报警界面的实时信息显示
        public const int WM_MSGSiteStakeoutReport = WM_USER + 113;//为了网站桩报警界面的实时信息显示
        public const int WM_MSGNetFlowStakeoutReport = WM_USER + 114;//为了审计网站报警界面的实时信息显示
        /// <summary>
        /// FindWindow returns the window handle as an int, zero when no window matches. That value
        /// is what SendMessage takes as hwnd together with one of the message numbers above.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int SendMessage(int hwnd, int Msg, int wparam, int lparam);
        public const int My_Message = 74;

        /// <summary>
        /// Loaded from the string resources for CommonFrm during static initialization. Because it
        /// is not readonly, any caller can replace it.
        /// </summary>
        public static string My_AgentControl = ResourceLib.GetString("callfunction.My_AgentControl", typeof(CommonFrm));

        /// <summary>
        /// SendARP takes both addresses as the 32-bit values produced by inet_addr. mac receives
        /// the hardware bytes in its low-order bytes, and length is the buffer size going in and
        /// the byte count coming out.
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "SendARP")]
        public static extern int SendARP(int dest, int host, ref Int64 mac, ref Int32 length);

        /// <summary>
        /// Turns dotted IPv4 text into a network-byte-order int, the form SendARP expects.
        /// </summary>
        [DllImport("Ws2_32.dll", EntryPoint = "inet_addr")]
        public static extern int inet_addr(string ip);

        /// <summary>
        /// Changes the process working directory, so relative paths opened afterwards resolve
        /// against cdir.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool SetCurrentDirectoryA(string cdir);

        #region 后台BIN文件里的函数

        /// <summary>
        /// 从ARP表中得到所有ip地址对应的所有信息
        /// </summary>
        /// <param name="sip">ip地址</param>
        /// <param name="scommunity">团体名</param>
        /// <returns></returns>
        [DllImport("IpScan.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern string get_arp_table(string sip, string scommunity);

        #endregion

        #region 推送客户端杀毒dll
        /// <summary>
        /// Native call taking a target host, an account name, a password and the integer iostype.
        /// Its int result is handed back to the caller unchanged.
        /// </summary>
        [DllImport("PushInstallDll.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int AgentSetup(string strIP, string strUser, string strPass, int iostype);
        #endregion

        #region  接口结构体 和 接口定义

        /// <summary>
        /// Delegate type for native callbacks that receive one int handle and return an int.
        /// </summary>
        public delegate int  CallBack(int handle);

        /// <summary>
        /// Sequential layout keeps fields in declared order, so these structs map field by field
        /// onto native memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _hardware
        {
            public int count;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _transMissions
        {
            public int count;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _hardwareInfo
        {
            /// <summary>
            /// ByValTStr stores each string inline as a fixed buffer of SizeConst characters, so
            /// this struct holds 128 + 64 + 256 + 256 characters. Longer text is cut to fit, with
            /// the last slot kept for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string nodeParent;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
             public string name; 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
             public string type; 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
             public string data; 
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _files
        {
            public int isExecute;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string file;
        };
        /// <summary>
        /// These fields have no access modifier and so are private; code outside the struct can
        /// neither set nor read them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _software
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            string programTitle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            string programClass;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            string filename;
            int operationType;
        };

        [StructLayout(LayoutKind.Sequential)]
        public struct _softwares
        {
            int count;
            /// <summary>
            /// mySoftwares is one embedded _software, not an array, so the native layout is count
            /// followed by exactly one entry.
            /// </summary>
            _software mySoftwares;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _destpath
        {
            /// <summary>
            /// Without MarshalAs this string is marshalled as a pointer to separate string memory,
            /// not as an inline buffer.
            /// </summary>
            public string destpath; 
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _transferFiles
        {
            /// <summary>
            /// beginTime is an inline buffer of 25 characters: room for 24 plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string beginTime;
            public int fileCount;
            public int targetUserCount;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _userID
        {
            public string userID;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _userIP
        {
            public string userIP;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _stringData
        {
            public int dwSize;
            public int cbSize;
            public string strpath;
        };
        [StructLayout(LayoutKind.Sequential)]
        public struct _usbControl
        {
            public int nStatus;
            public int nIndex;
        };
        #endregion ! 接口结构体 和 接口定义

        #region 驱逐侠相关
        /// <summary>
        /// Reads the file line by line in the system default code page, drops empty lines and
        /// passes the rest to InitializeControl. An empty file returns at once, and a missing file
        /// is created empty. Any exception while reading or parsing is swallowed, leaving
        /// CControlOrder.Timeout unchanged.
        /// </summary>
        public static void ReadConsoleConfig(string sfilepath)//初始化控制台程序配置
        {
            if (System.IO.File.Exists(sfilepath))
            {
                try
                {
                    FileInfo finfo = new FileInfo(sfilepath);
                    if (finfo.Length == 0) return;
                    FileStream fs = new FileStream(sfilepath, FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                    string fword;
                    ArrayList arfword = new ArrayList();
                    while ((fword = sr.ReadLine()) != null)
                    {
                        if (fword != "")
                        {
                            arfword.Add(fword);
                        }
                    }
                    sr.Close();
                    fs.Close();
                    InitializeControl(arfword);

                }
                catch
                {
                }
            }
            else
            {
                // The new file has no content, so the next call takes the zero-length early
                // return.
                System.IO.File.Create(sfilepath);
            }
        }
        /// <summary>
        /// Control方法
        /// </summary>
        /// <param name="arrstr">字符串数组集合</param>
        private static void InitializeControl(System.Collections.ArrayList arrstr)
        {
            // Each line is split at its first ':' into a key and a value, and the value is split
            // at ';'. Only the first ConnOverTime line is used, with its first value taken as
            // seconds. Example: "ConnOverTime:30;x" gives sarr[0] = "30" and Timeout = 30000 ms. A
            // line with no ':' makes Substring throw, which ends the loop and is swallowed by
            // ReadConsoleConfig's catch.
            for (int i = 0; i < arrstr.Count; i++)
            {
                string stemp = "";
                string spra = "";
                string sval = "";
                stemp = arrstr[i].ToString();
                spra = stemp.Substring(0, stemp.IndexOf(":"));
                sval = stemp.Substring(stemp.IndexOf(":") + 1);
                string[] sarr = sval.Split(new char[] { ';' });
                if (spra == "ConnOverTime")
                {
                    CControlOrder.Timeout = int.Parse(sarr[0].ToString()) * 1000;
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// 获取当前机器mac地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            // Queries WMI for Win32_NetworkAdapterConfiguration instances. It returns the
            // MacAddress of the first one whose IPEnabled is true, in the text form WMI gives. The
            // result is an empty string if none matches or the query throws.
            string str = "";
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo["IPEnabled"].ToString() == "True")
                    {
                        str = mo["MacAddress"].ToString();
                        break;
                    }
                }

                return str;
            }
            catch
            {

               return str="";
            }
        }
        //获取本机IP地址  
        public static string GetIPdress()
        {
            // The loop breaks after its first pass, so only the first entry of the host's DNS
            // address list is returned. The result is an empty string when that list is empty or
            // the lookup throws.
            string str = "";
            try
            {
                IPAddress[] ips = null;
                string MyIP = Dns.GetHostName();  
                ips = Dns.GetHostByName(MyIP).AddressList;
                for (int i = 0; i < ips.Length; i++)
                {
                    str = ips[i].ToString();
                    break;
                }
                return str;
            }
            catch
            {
                return str="";
            }
        }

        //获取本机所有IP地址
        public static ArrayList GetIPdressArr()
        {
            // Collects every address DNS lists for this host as text. If the lookup throws, the
            // list comes back empty.
            ArrayList alip = new ArrayList();
            try
            {
                IPAddress[] ips = Dns.GetHostByName(Dns.GetHostName()).AddressList;
                for (int i = 0; i < ips.Length; i++)
                {
                    alip.Add(ips[i].ToString());
                }
                return alip;
            }
            catch
            {
                return alip;
            }
        }

        /// <summary>
        /// 根据IP地址获取mac地址
        /// </summary>
        /// <param name="strIp"></param>
        /// <returns></returns>
        public static string GetNetCardAddress(string strIp)
        {
            // Uses this machine's first listed address as the ARP source and asks SendARP for the
            // hardware address of strIp. If SendARP fills nothing, MacAddr stays 0 and the result
            // is 00-00-00-00-00-00.
            try
            {
                IPHostEntry localMachine = Dns.GetHostByName(System.Environment.MachineName);
                int MyIp = inet_addr(localMachine.AddressList[0].ToString());

                int DestIP = inet_addr(strIp);

                Int64 MacAddr = 0;

                int PhyAddrLen = 6;
                SendARP(DestIP, MyIp, ref MacAddr, ref PhyAddrLen);


                // SendARP leaves the first MAC byte in the lowest byte of MacAddr, so the hex
                // string is read two digits at a time from its end. Example: MacAddr
                // 0x5E4D3C2B1A00 gives "5E4D3C2B1A00", which reads back as 00-1A-2B-3C-4D-5E.
                // PadLeft restores leading zeros that Convert.ToString drops.
                string mac = Convert.ToString(MacAddr, 16).PadLeft(12, '0').ToUpper();
                StringBuilder ipStr = new StringBuilder();
                int newlenth = 12;
                for (int i = 0; i < 6; i++)
                {
                    if (i < 5)
                    {
                        ipStr.Append(mac.Substring(newlenth - 2, 2) + "-");
                    }
                    else
                    {
                        ipStr.Append(mac.Substring(newlenth - 2, 2));
                    }
                    newlenth -= 2;
                }
                return ipStr.ToString();
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception carrying the original message; the original
                // exception type and stack trace are not kept.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 通过nbtstat根据IP地址获取mac地址
        /// </summary>
        /// <param name="strIp"></param>
        /// <returns></returns>
        public static string GetNetCardAddress2(string strIp)
        {
            // Runs nbtstat -a against strIp, with double quotes removed and null treated as empty.
            // It searches the output for "MAC Address = " and takes the 17 characters after that
            // 14-character marker, the XX-XX-XX-XX-XX-XX form. The result is an empty string when
            // the marker is missing or starts the output.
            string mac = "";
            Process process = new Process();
            process.StartInfo.FileName = "nbtstat";
            process.StartInfo.Arguments = "-a \"" + (strIp ?? "").Replace("\"", "") + "\"";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe while this thread waits for it to end.
            string output = process.StandardOutput.ReadToEnd();
            int index = output.IndexOf("MAC Address = ");
            if (index > 0)
            {
                mac = output.Substring(index + 14, 17);
            }
            process.WaitForExit();
            return mac.Trim();
        }

        /// <summary>
        ///检验是否是IP地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool isIPAddress(string ip)
        {
            string input = ip;
            string[] parts = input.Split('.');

            if (parts.Length != 4)
            {
                return false;
            }

            for (int i = 0; i < 4; i++)
            {
                if (parts[i].Length > 3)
                {
                    return false;
                }
                if (!(parts[i].Length > 0))
                {
                    return false;
                }
                System.Text.Encoding code = System.Text.Encoding.ASCII;
                for (int j = 0; j < parts[i].Length; j++)
                {
                    string cT = "";

                    cT = parts[i].Substring(j, 1);
                    byte[] byteArray = code.GetBytes(cT);
                    // Bytes 48 to 57 are the ASCII codes of '0' to '9'. The ASCII encoder turns
                    // any non-ASCII character into '?' (63), so such characters are rejected too.
                    if (byteArray[0] > 57 || byteArray[0] < 48)
                    {
                        return false;
                    }

                }

                // By this point the part is one to three digits, so Convert.ToInt32 cannot fail
                // and only the upper bound needs checking.
                if (Convert.ToInt32(parts[i]) > 255)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sums file lengths in bytes under path, recursing into every subdirectory. A path that is
        /// not an existing directory counts as 0. Exceptions such as denied access to a subfolder
        /// are not caught and reach the caller.
        /// </summary>
        public static long GetFilesSize(string path)
        {
            long len = 0;


            if (!System.IO.Directory.Exists(path))
                return len;
            System.IO.DirectoryInfo Folder = new System.IO.DirectoryInfo(path);
            System.IO.FileSystemInfo[] fileInfos = Folder.GetFileSystemInfos();
            foreach (System.IO.FileSystemInfo info in fileInfos)
            {
                if (info is System.IO.DirectoryInfo)
                {
                    len += GetFilesSize(info.FullName);
                }
                else
                {
                    len += ((System.IO.FileInfo)info).Length;
                }
            }

            return len;
        }

        /// <summary>
        /// 判断某台机器上是否打开了某一个端口
        /// </summary>
        /// <param name="sip"></param>
        /// <param name="iport"></param>
        /// <returns></returns>
        public static bool TestPortOpen(string sip,int iport)
        {
            // The TcpClient constructor connects synchronously, so true means a TCP connection to
            // sip:iport was accepted and then closed. Any failure, including an unresolvable host,
            // returns false after the system connect timeout.
            try
            {
                TcpClient client = new TcpClient(sip, iport);
                client.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取数据库中的用户数
        /// </summary>
        /// <param name="dbip">数据库服务器IP</param>
        /// <returns></returns>
        public static int GetDogNumDB(string dbip)
        {
            // Sends a fixed ASCII request padded with spaces to port 15996 and reads one reply of
            // at most 50 bytes, with a 30-second receive timeout. The number is the text between
            // the first '>' at or after index 2 and the next '<'. Example: a reply such as
            // "<Clientnum>12<Clientnum-END>" (28 characters, over 24) gives IndexOf 10, stempa
            // "12<Clientnum-END>" and the result 12. A short reply, an empty number or any
            // exception returns 0.
            int inum = 0;
            int iport = 15996;
            try
            {
                TcpClient MyTcpClient = new TcpClient(dbip, iport);
                byte[] AS = Encoding.ASCII.GetBytes("<Clientnum>num<Clientnum-END>                     ");//与服务器通信命令
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 30000;
                ServerStream.Write(AS, 0, AS.Length);
                AS = new byte[50];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果
                string stempa = "";
                string snums = "";
                if (result != "" && result != null)
                {
                    if (result.Length > 24)
                    {
                        stempa = result.Substring(result.IndexOf('>', 2) + 1);
                        snums = stempa.Substring(0, stempa.IndexOf('<'));
                    }
                }
                if (snums != "" && snums != null)
                {
                    inum = int.Parse(snums);
                }
                return inum;
            }
            catch
            {
                return inum;
            }
        }

        /// <summary>
        /// Second天数
        /// </summary>
        /// <param name="dbip">数据库ip</param>
        /// <returns>-2异常，-1无限制，0不可用，>0剩余天数</returns>
        public static int GetDatenumDB(string dbip)
        {
            // Same exchange and cutting rule as GetDogNumDB, with a different request, a 17-byte
            // buffer and a length threshold of 14 characters. The -2 start value is returned
            // whenever anything in the exchange or parsing throws.
            int idate = -2;
            int iport = 15996;
            try
            {
                TcpClient MyTcpClient = new TcpClient(dbip, iport);
                byte[] AS = Encoding.Default.GetBytes("<DAY><DAY-END> ");
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 30000;
                ServerStream.Write(AS, 0, AS.Length);
                // The 17-byte buffer bounds the reply. For example, a 16-character reply such as
                // "<DAY>30<DAY-END>" fits: IndexOf gives 4, stempa is "30<DAY-END>" and the result
                // is 30.
                AS = new byte[17];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果
                string stempa = "";
                string sdays = "";
                if (result != "" && result != null)
                {
                    if (result.Length > 14)
                    {
                        stempa = result.Substring(result.IndexOf('>', 2) + 1);
                        sdays = stempa.Substring(0, stempa.IndexOf('<'));
                    }
                }
                if (sdays != "" || sdays != null)
                {
                    idate = int.Parse(sdays);
                }
                return idate;
            }
            catch
            {
                return idate;
            }
        }
        /// <summary>
        /// 获取授权信息
        /// </summary>
        /// <param name="dbip"></param>
        /// <returns></returns>
        public static string GetLicenseInfo(string dbip)
        {
            // Sends a fixed request token to port 15996 and reads up to 30 bytes. When the reply
            // is longer than 20 characters, the text between the first '>' from index 2 and the
            // next '<' is returned unchanged. Otherwise, or on any exception, the default
            // "-2;-1;0" is returned.
            string sresult = "-2;-1;0";
            int iport = 15996;
            try
            {
                TcpClient MyTcpClient = new TcpClient(dbip, iport);
                byte[] AS = Encoding.Default.GetBytes("DorbeBexDM");
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 30000;
                ServerStream.Write(AS, 0, AS.Length);
                AS = new byte[30];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果
                string stempa = "";
                string sdays = "";
                if (result != "" && result != null)
                {
                    if (result.Length > 20)
                    {
                        stempa = result.Substring(result.IndexOf('>', 2) + 1);
                        sdays = stempa.Substring(0, stempa.IndexOf('<'));
                    }
                }
                if (sdays != "" && sdays != null)
                {
                    sresult = sdays;
                }
                return sresult;
            }
            catch
            {
                return sresult;
            }
        }
        /// <summary>
        /// 获取数据库中的虚拟目录信息
        /// </summary>
        /// <param name="dbip">数据库服务器IP</param>
        /// <returns></returns>
        public static string GetVDirinformation(string dbip)
        {
            // Returns the raw reply, up to 2000 bytes from one Read decoded with the default code
            // page. The result is "|||" when the reply is empty or the exchange throws. The
            // receive timeout 200 * 100 is 20000 ms.
            string str = "|||";
            int iport = 15996;
            try
            {
                TcpClient MyTcpClient = new TcpClient(dbip, iport);
                byte[] AS = Encoding.Default.GetBytes("<FTP><FTP-END>      ");
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 200 * 100;
                ServerStream.Write(AS, 0, AS.Length);
                AS = new byte[2000];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果
                if (result != "" && result != null)
                {
                    str = result;
                }
                return str;
            }
            catch
            {
                return str;
            }
        }

        /// <summary>
        /// 获取虚拟目录的大小
        /// </summary>
        /// <param name="sdir">目录名称</param>
        /// <returns></returns>
        public static string GetVDirinformationFilesSize(string dbip, string sdir)
        {
            // Wraps sdir in DIR tags and right-pads the request with spaces to 300 characters;
            // "abc" becomes the 17-character "<DIR>abc<DIR-END>" plus 283 spaces. A longer request
            // is sent unpadded. The reply, at most 20 bytes, is returned as text, or "0" on an
            // empty reply or any exception.
            string str = "0";
            string sTemp = "";
            int iport = 15996;
            try
            {
                TcpClient MyTcpClient = new TcpClient(dbip, iport);
                sTemp = "<DIR>" + sdir + "<DIR-END>";
                for (int icount = sTemp.Length; icount < 300; icount++)
                {
                    sTemp += " ";
                }
                byte[] AS = Encoding.Default.GetBytes(sTemp);
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 200 * 100;
                ServerStream.Write(AS, 0, AS.Length);
                AS = new byte[20];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果
                if (result != "" && result != null)
                {
                    str = result;
                }
                return str;
            }
            catch
            {
                return str;
            }
        }


        /// <summary>
        /// 发送指令到安全分析服务暂时支持的指令
        /// SendiAMTMessageL;–启动审计
        ///SendiAMTMessageL;–启动审计
        ///SendiAMTMessageT;--停止审计
        ///SendiAMTMessageC|||:--监控类型
        ///SendiAMTMessageO|||:--审计设备
        /// </summary>
        /// <param name="sdbserver"></param>
        /// <returns></returns>
        public static bool SendiAMTMessage(string sdbserver, string ssend)
        {
            // Sends ssend unchanged to port 15999 with a 40-second receive timeout and reads up to
            // 200 bytes. Only a reply of exactly four characters is parsed: "True" or "true" gives
            // true, while "False" (five characters) and anything else leave false. A
            // four-character reply that is not a boolean makes bool.Parse throw, which also
            // returns false.
            bool bresult = false;
            int iport = 15999;
            try
            {
                TcpClient MyTcpClient = new TcpClient(sdbserver, iport);
                byte[] AS = Encoding.Default.GetBytes(ssend);
                System.Net.Sockets.NetworkStream ServerStream = MyTcpClient.GetStream();
                MyTcpClient.ReceiveTimeout = 40000;
                ServerStream.Write(AS, 0, AS.Length);
                AS = new byte[200];
                int bytes_read = ServerStream.Read(AS, 0, AS.Length);
                MyTcpClient.Close();
                string result = string.Empty;
                result = Encoding.Default.GetString(AS, 0, bytes_read);//接受结果   //获取serve端返回信息
                if (result.Length == 4)
                {
                    bresult = bool.Parse(result);
                }
                return bresult;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// Builds StartupPath\DistributePackage\softblack\{svtaskidn}.xml, creating both folders as
        /// needed and deleting any old file of that name first; if that delete fails, nothing is
        /// written and false is returned. Under transmit the document holds softwares, ips,
        /// starttime, datatype and Command in that order. It is written indented and, since no
        /// encoding is given, as UTF-8.
        /// </summary>
        public static bool SoftwareWriterXmlFile(string sCommand,string svtaskidn,ListView listviewh,string sdatetime, string datetype,ArrayList aluserip)
        {
            XmlTextWriter myXmlWrt = null;
            string path = Application.StartupPath + "\\DistributePackage\\softblack";
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\DistributePackage"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\DistributePackage");
                }
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                if (File.Exists(path + "\\" + svtaskidn + ".xml"))
                {
                    try
                    {
                        System.IO.File.Delete(path + "\\" + svtaskidn + ".xml");
                    }
                    catch
                    {
                        return false;
                    }
                }
                myXmlWrt = new XmlTextWriter(path + "\\" + svtaskidn + ".xml", null);
                myXmlWrt.Formatting = Formatting.Indented;
                myXmlWrt.WriteStartDocument();
                myXmlWrt.WriteStartElement("transmit");

                myXmlWrt.WriteStartElement("softwares");
                for (int i = 0; i < listviewh.Items.Count; i++)
                {
                    // Each row becomes one software element: subitem 0, "<EOF>", the row index and
                    // ';', subitem 1, "<EOF>", then subitem 2. Example: row 0 with "a.exe",
                    // "Demo", "x:1" gives a.exe<EOF>0;Demo<EOF>x:1, stored with the angle brackets
                    // escaped as &lt; and &gt;. Every item needs at least three subitems.
                    string sValue = listviewh.Items[i].SubItems[0].Text
                                + "<EOF>" + i.ToString() + ";"
                                + listviewh.Items[i].SubItems[1].Text + "<EOF>"
                                + listviewh.Items[i].SubItems[2].Text;
                    string sElementName = "software";
                    myXmlWrt.WriteElementString(sElementName, sValue);
                }
                myXmlWrt.WriteEndElement();//softwares

                myXmlWrt.WriteStartElement("ips");
                for (int i = 0; i < aluserip.Count; i++)
                {
                    string sElementName = "ip";
                    myXmlWrt.WriteElementString(sElementName, aluserip[i].ToString());
                }
                myXmlWrt.WriteEndElement();//ips
                myXmlWrt.WriteElementString("starttime", sdatetime);//开始时间
                myXmlWrt.WriteElementString("datatype", datetype);//发送类型 循环定时发送执行一次发送
                myXmlWrt.WriteElementString("Command", sCommand);//指令
                myXmlWrt.WriteEndElement();//transmit
                myXmlWrt.WriteEndDocument();
                myXmlWrt.Close();
                return true;
            }
            catch
            {
                // On failure the writer is closed, the partial file is removed and false is
                // returned; an error from that delete is ignored. WriteEndDocument closes any
                // elements still open before Close.
                if (myXmlWrt != null)
                {
                    myXmlWrt.WriteEndDocument();
                    myXmlWrt.Close();
                }
                string spath = path + "\\" + svtaskidn + ".xml";
                if (File.Exists(spath))
                {
                    try
                    {
                        System.IO.File.Delete(spath);
                    }
                    catch
                    {
                    }
                }
                return false;
            }
        }

        //使用datatable方式
        public static bool SoftwareWriterXmlFile(string sCommand, string svtaskidn, DataTable dtBlackList, string sdatetime, string datetype, ArrayList aluserip)
        {
            // Writes the same file and layout as the ListView overload, taking the three values
            // from columns 0, 1 and 2 of each row. A DBNull cell becomes an empty string through
            // ToString.
            XmlTextWriter myXmlWrt = null;
            string path = Application.StartupPath + "\\DistributePackage\\softblack";
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\DistributePackage"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\DistributePackage");
                }
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                if (File.Exists(path + "\\" + svtaskidn + ".xml"))
                {
                    try
                    {
                        System.IO.File.Delete(path + "\\" + svtaskidn + ".xml");
                    }
                    catch
                    {
                        return false;
                    }
                }
                myXmlWrt = new XmlTextWriter(path + "\\" + svtaskidn + ".xml", null);
                myXmlWrt.Formatting = Formatting.Indented;
                myXmlWrt.WriteStartDocument();
                myXmlWrt.WriteStartElement("transmit");

                myXmlWrt.WriteStartElement("softwares");
                for (int i = 0; i < dtBlackList.Rows.Count; i++)
                {
                    string sValue = dtBlackList.Rows[i][0].ToString()
                                + "<EOF>" + i.ToString() + ";"
                                + dtBlackList.Rows[i][1].ToString() + "<EOF>"
                                + dtBlackList.Rows[i][2].ToString();
                    string sElementName = "software";
                    myXmlWrt.WriteElementString(sElementName, sValue);
                }
                myXmlWrt.WriteEndElement();//softwares

                myXmlWrt.WriteStartElement("ips");
                for (int i = 0; i < aluserip.Count; i++)
                {
                    string sElementName = "ip";
                    myXmlWrt.WriteElementString(sElementName, aluserip[i].ToString());
                }
                myXmlWrt.WriteEndElement();//ips
                myXmlWrt.WriteElementString("starttime", sdatetime);//开始时间
                myXmlWrt.WriteElementString("datatype", datetype);//发送类型 循环定时发送执行一次发送
                myXmlWrt.WriteElementString("Command", sCommand);//指令
                myXmlWrt.WriteEndElement();//transmit
                myXmlWrt.WriteEndDocument();
                myXmlWrt.Close();
                return true;
            }
            catch
            {
                if (myXmlWrt != null)
                {
                    myXmlWrt.WriteEndDocument();
                    myXmlWrt.Close();
                }
                string spath = path + "\\" + svtaskidn + ".xml";
                if (File.Exists(spath))
                {
                    try
                    {
                        System.IO.File.Delete(spath);
                    }
                    catch
                    {
                    }
                }
                return false;
            }
        }

        public static bool SoftwareBlackWriterTXTFile(string Clientip, ListView lvBlack)
        {
            string path = Application.StartupPath + "\\soft";
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string sip = Clientip;
                string sipon = sip.Replace('.', '_');
                if (File.Exists(path + "\\" + sipon + ".txt"))
                {
                    try
                    {
                        System.IO.File.Delete(path + "\\" + sipon + ".txt");
                    }
                    catch
                    {
                        return false;
                    }

                }
                FileStream fs;
                StreamWriter sw;
                try
                {
                    fs = File.Create(path + "\\" + sipon + ".txt");
                    sw = new StreamWriter(fs, System.Text.Encoding.Default);

                    for (int i = 0; i < lvBlack.Items.Count; i++)
                    {
                        string spra = "";//软件节点
                        string sspra1 = "FileDescription=";//文件描述
                        string sspra2 = "forbid=";//禁用值
                        string sspra3 = "Hacked=0";//黑白名单特征
                        string strval = "";
                        // Each item yields a four-line section: [subitem 0], FileDescription= plus
                        // subitem 1, forbid= plus the part of subitem 2 after its first ':', and a
                        // fixed Hacked=0. Example: "x:1" gives forbid=1. Text without ':' is
                        // copied whole, because IndexOf returns -1 and the substring starts at 0.
                        spra = "[" + lvBlack.Items[i].SubItems[0].Text + "]";//节点
                        sspra1 += lvBlack.Items[i].SubItems[1].Text;//文件描述

                        strval = lvBlack.Items[i].SubItems[2].Text;
                        strval = strval.Substring(strval.IndexOf(':') + 1);
                        sspra2 += strval;
                        sw.WriteLine(spra);
                        sw.WriteLine(sspra1);
                        sw.WriteLine(sspra2);
                        sw.WriteLine(sspra3);

                    }
                    // The closing [Current Run Process] section with SUM=0 follows the entries and
                    // is written even when the list is empty.
                    sw.WriteLine("[Current Run Process]");
                    sw.WriteLine("SUM=0");

                    sw.Close();
                    fs.Close();
                    return true;
                }
                catch
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same file name rule, replacement handling and section layout as the ListView overload,
        /// reading columns 0, 1 and 2 of each row.
        /// </summary>
        public static bool SoftwareBlackWriterTXTFile(string Clientip, DataTable dtBlackList)
        {
            string path = Application.StartupPath + "\\soft";
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string sip = Clientip;
                string sipon = sip.Replace('.', '_');
                if (File.Exists(path + "\\" + sipon + ".txt"))
                {
                    try
                    {
                        System.IO.File.Delete(path + "\\" + sipon + ".txt");
                    }
                    catch
                    {
                        return false;
                    }

                }
                FileStream fs;
                StreamWriter sw;
                try
                {
                    fs = File.Create(path + "\\" + sipon + ".txt");
                    sw = new StreamWriter(fs, System.Text.Encoding.Default);

                    for (int i = 0; i < dtBlackList.Rows.Count; i++)
                    {

                        string spra = "";//软件节点
                        string sspra1 = "FileDescription=";//文件描述
                        string sspra2 = "forbid=";//禁用值
                        string sspra3 = "Hacked=0";//黑白名单特征
                        string strval = "";
                        spra = "[" + dtBlackList.Rows[i][0].ToString() + "]";//节点
                        sspra1 += dtBlackList.Rows[i][1].ToString();//文件描述
                        strval = dtBlackList.Rows[i][2].ToString();
                        strval = strval.Substring(strval.IndexOf(':') + 1);
                        sspra2 += strval;
                        sw.WriteLine(spra);//节点
                        sw.WriteLine(sspra1);//文件描述
                        sw.WriteLine(sspra2);//行为
                        sw.WriteLine(sspra3);//特征
                    }
                    sw.WriteLine("[Current Run Process]");
                    sw.WriteLine("SUM=0");

                    sw.Close();
                    fs.Close();
                    return true;
                }
                catch
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 备份软件「内网方式」网址审计功能新增方法
        /// </summary>
        /// <returns></returns>
        public static bool WriterXmlFilePolicy(string sCommand, string sid, string spath, ArrayList alip, string smsg, string sdatetime, string datetype)
        {
            // The target folder comes from spath, yet StartupPath\DistributePackage is still
            // created; the file is {sid}.xml inside spath. Under transmit the document holds ips,
            // information (smsg), starttime, datatype and Command. Like the software writers, it
            // deletes an old file first and removes a partial file on failure.
            XmlTextWriter myXmlWrt = null;
            string path = spath;
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\DistributePackage"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\DistributePackage");
                }
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string sipon = sid;
                if (File.Exists(path + "\\" + sipon + ".xml"))
                {
                    try
                    {
                        System.IO.File.Delete(path + "\\" + sipon + ".xml");
                    }
                    catch
                    {
                        return false;
                    }

                }
                myXmlWrt = new XmlTextWriter(path + "\\" + sipon + ".xml", null);
                myXmlWrt.Formatting = Formatting.Indented;
                myXmlWrt.WriteStartDocument();
                myXmlWrt.WriteStartElement("transmit");
                myXmlWrt.WriteStartElement("ips");
                for (int i = 0; i < alip.Count; i++)
                {
                    string sElementName = "ip";
                    myXmlWrt.WriteElementString(sElementName, alip[i].ToString());
                }
                myXmlWrt.WriteEndElement();//ips				

                myXmlWrt.WriteElementString("information", smsg);//被推送的信息
                myXmlWrt.WriteElementString("starttime", sdatetime);//开始时间
                myXmlWrt.WriteElementString("datatype", datetype);//发送类型 循环定时发送执行一次发送
                myXmlWrt.WriteElementString("Command", sCommand);//指令
                myXmlWrt.WriteEndElement();//transmit

                myXmlWrt.WriteEndDocument();
                myXmlWrt.Close();
                return true;
            }
            catch
            {
                if (myXmlWrt != null)
                {
                    myXmlWrt.WriteEndDocument();
                    myXmlWrt.Close();
                }
                string spatha = path + "\\" + sid + ".xml";
                if (File.Exists(spatha))
                {
                    try
                    {
                        System.IO.File.Delete(spatha);
                    }
                    catch
                    {
                    }
                }
                return false;
            }
        }
    }
}
