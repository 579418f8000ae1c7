/*
 * Sends numbered control commands to remote hosts over TCP and turns their replies into status
 * codes, saved files and list-view rows. Every constructor fills _send with fixed-layout command
 * records, either one shared record or one per host. The three string-array constructors also size
 * _tag so that ControlHost and HostIfoInform can store one reply per host, and the other four read
 * the application folder from the registry. Soft, GroupSoft, BanSoft and BanGroupSoft send
 * _send[0] and read a 132-byte tagMessage whose iStatus is treated as the length of a file that
 * follows. They write that file under the application folder and hand it to LoadSoft, LoadBanSoft
 * or ReadRecord for display. StructToBytes and BytesToStruct convert the structs to and from raw
 * bytes, and the shared field f carries the open output file from a fetch loop to its error
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;

namespace ZaltaLin
{
    /// <summary>
    ///控制指令结构类
    /// </summary>
    /// 
    public class CControlOrder
    {
        #region 结构定义
        /// <summary>
        /// 发送控制指令消息结构
        /// </summary>
        /// 
        public struct sendMessage
        {
            /// <summary>
            /// Each ByValTStr field is marshalled as a fixed ANSI character block holding at most
            /// SizeConst-1 characters plus a terminator, so longer strings are cut. This struct
            /// therefore becomes 128 + 128 + 256 = 512 bytes in StructToBytes, and that is the
            /// exact size written to the socket for every command.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand;  //控制指令
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string guid;       //主机的GUID
            /// <summary>
            /// This is twice the size of the other two fields because the deploy constructor packs
            /// a value, a semicolon and a destination path into it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ip;         //主机的ip
        }

        /// <summary>
        /// 收到信息结构
        /// </summary>
        /// 
        public struct tagMessage
        {
            /// <summary>
            /// In marshalled form this struct is 128 characters followed by a 4-byte int at offset
            /// 128, for 132 bytes in all. That is why the receive buffers in Soft, GroupSoft,
            /// BanSoft and BanGroupSoft are 132 bytes, and why Control reads the status at string
            /// index 128.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand; //控制指令
            public int iStatus;      //返回状态
        }

        /// <summary>
        /// 收到信息软件结构
        /// </summary>
        ///
        public struct softMessage
        {
            /// <summary>
            /// Marshalled, this is 4 + 260 + 260 = 524 bytes. The methods here only create one to
            /// call GetType on it.
            /// </summary>
            public int bHacked; //是否禁用软件
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;  //软件Exe文件名
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szFileDescription;  //软件描述名
        }

        #endregion 结构定义

        #region  变量定义
        /// <summary>
        /// This is static, so it is shared by every instance and by every later connection. The
        /// value is in milliseconds: it is applied as the TcpClient ReceiveTimeout, and
        /// HostIfoInforms divides it by 1000 to send a value in seconds.
        /// </summary>
        private static int _timeout = 20000;        //主机返回信息超时时间定义
        private StatusBar statusbar;                //状态栏指针
        private ListView listview;                  //软件列表视图指针
        private ListView lvhack;                    //禁用软件列表视图指针
        /// <summary>
        /// This is shared by the fetch methods and their catch blocks, so that an exception thrown
        /// partway through writing still lets the handler close whichever file was opened last.
        /// </summary>
        private FileStream f = null;                //保存软件列表的文件指针
        /// <summary>
        /// When true, fetched data is saved as soft\&lt;name&gt;.txt and parsed into software
        /// lists. When false, it is saved as Record\Agent\&lt;name&gt;.log and shown through
        /// ReadRecord.
        /// </summary>
        private bool _bsoft = true;                    //是否软件管理标志
        /// <summary>
        /// This is filled from the registry value "Application" by the four non-array constructors.
        /// It is the root for every file path built in Soft, GroupSoft, BanSoft and BanGroupSoft.
        /// </summary>
        private string apppath;                     //应用程序路径
        private string[] _hostName;                 //主机名
        private string _orderNum;                   //控制指令

        private string[] _hostID;
        /// <summary>
        /// This holds one entry per host, indexed like _hostName. Only the three string-array
        /// constructors allocate it, and Control and HostIfoInforms write into it by index.
        /// </summary>
        private tagMessage[] _tag;                   //返回信息
        /// <summary>
        /// The list-view constructors hold a single record here that is sent to every host. The
        /// string-array constructors hold one record per host, all carrying the same command text.
        /// </summary>
        private sendMessage[] _send;                 //发送信息
        /// <summary>
        /// This must be assigned through GeneralSoftwaredt before LoadBanSoft runs, because that
        /// method reads its rows and removes from it the rows it matches.
        /// </summary>
        private DataTable _GeneralSoftwaredt;        //禁用软件
        /// <summary>
        /// Only the deploy-file constructor assigns this. Otherwise it stays empty, and
        /// HostIfoInforms still tries to connect to it.
        /// </summary>
        private string sdbserverip = "";
        #endregion 变量定义

        #region 构造函数
        /// <summary>
        /// 构造函数，专供软件管理功能使用
        /// </summary>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="parahostname">主机名</param>
        /// <param name="parasoft">是否为软件管理功能</param>
        /// <param name="paralistview">列表视图指针</param>
        public CControlOrder(string paraordernum, string parahostname, bool parasoft, ListView paralistview)
        {
            // Only the command is filled in, and guid and ip are empty. The marshalled 512-byte
            // record therefore carries the command followed by zero-filled blocks.
            this._send = new sendMessage[1];
            this._send[0].szCommand = paraordernum;
            this._send[0].guid = "";
            this._send[0].ip = "";

            _hostName = new string[1];
            this._hostName[0] = parahostname;
            bSoft = parasoft;
            this.listview = paralistview;

            // This is the registry key that holds the application folder, relative to
            // HKEY_LOCAL_MACHINE.
            string szRegPath = "SOFTWARE\\DorbeBex\\DeskManager";
            string str = Environment.GetFolderPath(Environment.SpecialFolder.System);
            // A SysWOW64 folder next to system32 marks a 64-bit Windows. In that case the key is
            // looked up under Wow6432Node, which is where values written for 32-bit programs are
            // kept.
            if (Directory.Exists(str.Replace("system32", "SysWOW64")))
            {
                szRegPath = "SOFTWARE\\Wow6432Node\\DorbeBex\\DeskManager";
            }
            Microsoft.Win32.RegistryKey HKEY_LOCAL_MACHINE = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey myKey;
            myKey = HKEY_LOCAL_MACHINE.OpenSubKey(szRegPath);

            // The value is converted with ToString and kept as the folder under which the soft and
            // Record\Agent subfolders are built.
            this.apppath = myKey.GetValue("Application").ToString();
        }

        /// <summary>
        /// 构造函数，专供软件管理功能使用
        /// </summary>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="parahostname">主机名</param>
        /// <param name="parasoft">是否为软件管理功能</param>
        public CControlOrder(string paraordernum, ArrayList parahostname, bool parasoft)
        {
            // Like the single-host form, this keeps one shared command record. GroupSoft and
            // BanGroupSoft send _send[0] to every host in the list.
            this._send = new sendMessage[1];
            this._send[0].szCommand = paraordernum;
            this._send[0].guid = "";
            this._send[0].ip = "";

            this._hostName = new string[parahostname.Count];

            bSoft = parasoft;

            for (int i = 0; i < parahostname.Count; i++)
            {
                this._hostName[i] = parahostname[i].ToString();
            }
            string szRegPath = "SOFTWARE\\DorbeBex\\DeskManager";
            string str = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (Directory.Exists(str.Replace("system32", "SysWOW64")))
            {
                szRegPath = "SOFTWARE\\Wow6432Node\\DorbeBex\\DeskManager";
            }
            Microsoft.Win32.RegistryKey HKEY_LOCAL_MACHINE = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey myKey;
            myKey = HKEY_LOCAL_MACHINE.OpenSubKey(szRegPath);

            this.apppath = myKey.GetValue("Application").ToString();
        }

        /// <summary>
        /// 构造函数，专供硬件管理功能使用
        /// </summary>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="parahostname">主机名</param>
        /// <param name="parastatus">状态栏指针</param>
        /// <param name="paralistview">列表视图指针</param>
        /// <param name="parahack">禁用列表视图指针</param>
        public CControlOrder(string paraordernum, string parahostname, StatusBar parastatus, ListView paralistview, ListView parahack)
        {
            // This form keeps the status bar and both list views that Soft, BanSoft, LoadSoft and
            // LoadBanSoft write to.
            this._send = new sendMessage[1];
            this._send[0].szCommand = paraordernum;
            this._send[0].guid = "";
            this._send[0].ip = "";

            _hostName = new string[1];
            this._hostName[0] = parahostname;

            this.statusbar = parastatus;
            this.listview = paralistview;
            this.lvhack = parahack;
            string szRegPath = "SOFTWARE\\DorbeBex\\DeskManager";
            string str = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (Directory.Exists(str.Replace("system32", "SysWOW64")))
            {
                szRegPath = "SOFTWARE\\Wow6432Node\\DorbeBex\\DeskManager";
            }
            Microsoft.Win32.RegistryKey HKEY_LOCAL_MACHINE = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey myKey;
            myKey = HKEY_LOCAL_MACHINE.OpenSubKey(szRegPath);

            this.apppath = myKey.GetValue("Application").ToString();
        }

        /// <summary>
        /// 构造函数，专供硬件管理功能使用
        /// </summary>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="parahostname">主机名</param>
        /// <param name="parastatus">状态栏指针</param>
        /// <param name="paralistview">列表视图指针</param>
        /// <param name="parahack">禁用列表视图指针</param>
        public CControlOrder(string paraordernum, ArrayList parahostname, StatusBar parastatus, ListView paralistview, ListView parahack)
        {
            this._send = new sendMessage[1];
            this._send[0].szCommand = paraordernum;
            this._send[0].guid = "";
            this._send[0].ip = "";

            // Multi-host version of the previous constructor. There is still only one _send entry,
            // and the loop only copies host names.
            this._hostName = new string[parahostname.Count];
            for (int i = 0; i < parahostname.Count; i++)
            {
                this._hostName[i] = parahostname[i].ToString();
            }

            this.statusbar = parastatus;
            this.listview = paralistview;
            this.lvhack = parahack;
            string szRegPath = "SOFTWARE\\DorbeBex\\DeskManager";
            string str = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (Directory.Exists(str.Replace("system32", "SysWOW64")))
            {
                szRegPath = "SOFTWARE\\Wow6432Node\\DorbeBex\\DeskManager";
            }
            Microsoft.Win32.RegistryKey HKEY_LOCAL_MACHINE = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey myKey;
            myKey = HKEY_LOCAL_MACHINE.OpenSubKey(szRegPath);
            this.apppath = myKey.GetValue("Application").ToString();
        }

        /// <summary>
        /// 构造函数，专供其余功能调用
        /// </summary>
        /// <param name="parahostname">主机名</param>
        /// <param name="paraordernum">控制指令</param>
        public CControlOrder(string[] parahostname, string paraordernum)
        {
            // This keeps the caller's array object itself, so later changes the caller makes to
            // its elements are seen here.
            _hostName = parahostname;
            _orderNum = paraordernum;

            // _tag and _send are sized to the host count so that ControlHost and HostIfoInform can
            // use index i for both the request and the reply of host i.
            _tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];

            // Every host gets the same command text, with guid and ip left empty.
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = "";
                _send[i].ip = "";

            }
        }

        /// <summary>
        /// 构造函数，专供其余功能调用
        /// </summary>
        /// <param name="parahostname">主机名</param>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="guid">主机的guid</param>
        /// <param name="ip">要保存文件的服务器ip</param>
        public CControlOrder(string[] parahostname, string paraordernum, string guid, string ip)
        {
            _hostName = parahostname;

            _tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];

            // The same guid and ip are copied into each host's record, so per-host values cannot
            // be given through this constructor.
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip;

            }
        }

        /// <summary>
        /// 构造函数，专供部署文件功能调用
        /// </summary>
        /// <param name="parahostname">主机名</param>
        /// <param name="paradestpath">部署的目标路径</param>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="guid">主机的guid</param>
        /// <param name="ip">部署的本地文件路径</param>
        /// <param name="dbserverip">要保存文件的服务器ip</param>
        public CControlOrder(string[] parahostname, string[] paradestpath, string paraordernum, string guid, string ip, string dbserverip)
        {
            _hostName = parahostname;

            _tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];

            for (int i = 0; i < _hostName.Length; i++)
            {
                string paralocalfile = "";
                // paradestpath is indexed by host position, so it needs at least as many entries
                // as parahostname. An empty entry falls back to the fixed default download folder.
                if (paradestpath[i] == "")
                {
                    paralocalfile = ";C:\\DorbeBex\\DorbeBex_DM\\ftpdownload";
                }
                else
                {
                    paralocalfile = ";" + paradestpath[i];
                }
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                // The value is ip, then a semicolon, then the destination. For example, ip "A"
                // with destination "D:\\x" gives "A;D:\\x". The ip block holds 255 characters when
                // marshalled, so a longer result is cut in StructToBytes.
                _send[i].ip = ip + paralocalfile;
            }
            // This is the only place sdbserverip is set, which makes this the constructor that
            // prepares HostIfoInform for use.
            this.sdbserverip = dbserverip;
        }
        #endregion 构造函数

        #region 属性定义
        /// <summary>
        /// This switches the fetch methods between the software-list files and the agent log files.
        /// </summary>
        public bool bSoft
        {
            get
            {
                return _bsoft;
            }
            set
            {
                _bsoft = value;
            }
        }
        /// <summary>
        /// 主机返回信息超时时间定义
        /// </summary>
        /// <returns></returns>
        public static int Timeout
        {
            get
            {
                return _timeout;
            }
            // This is a static setter, so a change made through any instance affects all instances
            // and all later connections.
            set
            {
                _timeout = value;
            }
        }

        /// <summary>
        /// 主机名
        /// </summary>
        /// <returns></returns>
        public string[] HostName
        {
            get
            {
                return _hostName;
            }
            // Replacing the host array does not resize _send or _tag. ControlHost and
            // HostIfoInform index all three arrays with the same positions.
            set
            {
                _hostName = value;
            }
        }

        /// <summary>
        /// 控制指令
        /// </summary>
        /// <returns></returns>
        public string OrderNum
        {
            get
            {
                return _orderNum;
            }
            set
            {
                _orderNum = value;
            }
        }

        /// <summary>
        /// 返回信息
        /// </summary>
        /// <returns></returns>
        public tagMessage[] Tag
        {
            set
            {
                this._tag = value;
            }
            get
            {
                return this._tag;
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <returns></returns>
        public sendMessage[] Send
        {
            set
            {
                this._send = value;
            }
            get
            {
                return this._send;
            }
        }

        public string[] HostID
        {
            get
            {
                return _hostID;
            }
            set
            {
                _hostID = value;
            }
        }

        /// <summary>
        /// 禁用软件
        /// </summary>
        /// <returns></returns>
        public DataTable GeneralSoftwaredt
        {
            get
            {
                return _GeneralSoftwaredt;
            }
            // This stores the reference it is given. LoadBanSoft removes rows from this same
            // DataTable, so whoever passed it in sees those rows disappear.
            set
            {
                _GeneralSoftwaredt = value;
            }

        }
        #endregion 属性定义

        #region 硬件管理函数
        /// <summary>
        /// 硬件管理功能使用
        /// </summary>
        public void ControlHost()
        {
            char[] szRecMsg = new char[132];

            // With several hosts, each host is handled with its own record. A single host is
            // always sent its record. An empty host array does nothing.
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    // With more than one host, only these fixed command codes are dispatched.
                    // Hosts with any other code are skipped, and their _tag entry keeps its
                    // default, with iStatus 0 and a null szCommand.
                    if (_send[i].szCommand == "6404" || _send[i].szCommand == "6405" || _send[i].szCommand == "6409"
                     || _send[i].szCommand == "6410" || _send[i].szCommand == "6400" || _send[i].szCommand == "6418" || _send[i].szCommand == "6422")
                        Control(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
                Control(_hostName[0], _send[0], 0);
        }

        /// <summary>
        /// 硬件管理功能使用
        /// </summary>
        /// <param name="parahostname">主机</param>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="i">下标值</param>
        private void Control(string parahostname, sendMessage paraordernum, int i)
        {
            try
            {
                // Each call opens its own connection to port 15994 on the host. A reply slower
                // than Timeout milliseconds makes Read throw, which the catch turns into status 0.
                TcpClient client = new TcpClient(parahostname, 15994);
                client.ReceiveTimeout = Timeout;
                NetworkStream stream = client.GetStream();



                //发送控制指令
                byte[] sendBytes = StructToBytes(paraordernum);
                // The request is the 512-byte marshalled sendMessage.
                stream.Write(sendBytes, 0, sendBytes.Length);

                //接收返回信息
                byte[] recBytes = new byte[1024];
                // A single Read of up to 1024 bytes is taken as the whole reply and decoded with
                // the system ANSI code page.
                int bytes = stream.Read(recBytes, 0, recBytes.Length);
                string str = System.Text.Encoding.Default.GetString(recBytes, 0, bytes);
                // The first 127 characters are the command text. A reply shorter than 127
                // characters makes Substring throw, which leads to status 0.
                this._tag[i].szCommand = str.Substring(0, 127).ToString().Trim();
                // Index 128 is where the int field begins in the 132-byte tagMessage layout. Only
                // that one character is used, through its character code. For example, a byte of 1
                // there gives iStatus 1.
                char ch = System.Convert.ToChar(str.Substring(128, 1));
                this._tag[i].iStatus = System.Convert.ToInt16(ch);

                //关闭TcpClient连接
                stream.Close();
                client.Close();
            }
            catch (Exception)
            {
                // Any failure, including a refused connection, a timeout or a short reply, is
                // reported only as iStatus 0, and szCommand is left as it was.
                _tag[i].iStatus = 0;
            }
        }

        /// <summary>
        /// 硬件管理功能使用
        /// </summary>
        public void HostIfoInform()
        {
            char[] szRecMsg = new char[132];
            // With more than one host, only records whose command is "6435" are sent. A single
            // host is always sent.
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    if (_send[i].szCommand == "6435")
                        HostIfoInforms(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
                HostIfoInforms(_hostName[0], _send[0], 0);
        }

        /// <summary>
        /// 硬件管理功能使用
        /// </summary>
        /// <param name="parahostname">主机</param>
        /// <param name="paraordernum">控制指令</param>
        /// <param name="i">下标值</param>
        private void HostIfoInforms(string parahostname, sendMessage paraordernum, int i)
        {
            try
            {
                // The timeout is sent in seconds. For example, the default 20000 ms becomes 20.
                int TimerOut = Timeout / 1000;
                int ServerResult = 0;//正常用0
                int ServerPort = 15999;
                try
                {
                    // The request goes to the server address saved by the deploy constructor on
                    // port 15999, not to the host itself. The host address is only carried inside
                    // the message.
                    TcpClient Server = new TcpClient(sdbserverip, ServerPort);
                    // This is a tagged text message holding the command, the host address, the
                    // fixed host port 15994, the guid, the packed ip/path value and the timeout.
                    string Sendmsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END><CLIENTIP>" + parahostname + "<CLIENTIP-END><PORT>15994<PORT-END><CLIENTGUID>"
                    + paraordernum.guid + "<CLIENTGUID-END><CLIENTIP2>" + paraordernum.ip + "<CLIENTIP2-END><TIMEOUT>" + TimerOut + "<TIMEOUT-END>";
                    int clength = Sendmsg.Length;
                    // The message is padded with spaces to 350 characters. For example, a
                    // 300-character message gets 50 spaces. A message longer than 350 characters
                    // is sent as it is, without being cut.
                    for (int j = clength; j < 350; j++)
                    {
                        Sendmsg += " ";
                    }
                    // Encoding.ASCII replaces any non-ASCII character, such as one in a
                    // destination path, with '?'.
                    Byte[] asciiSendBytes = System.Text.Encoding.ASCII.GetBytes(Sendmsg);
                    NetworkStream stream = Server.GetStream();
                    // The server is given 30 seconds to answer, regardless of Timeout.
                    Server.ReceiveTimeout = 30000;
                    stream.Write(asciiSendBytes, 0, asciiSendBytes.Length);

                    asciiSendBytes = new byte[10];
                    // The answer is read as up to 10 ASCII bytes holding a decimal number.
                    int bytesi = stream.Read(asciiSendBytes, 0, asciiSendBytes.Length);
                    Server.Close();
                    string ret = string.Empty;
                    ret = System.Text.Encoding.ASCII.GetString(asciiSendBytes, 0, bytesi);
                    if (ret != "" && ret != null)
                    {
                        // int.Parse accepts surrounding whitespace. Any other non-numeric text
                        // throws, and the inner catch turns that into 0.
                        ServerResult = int.Parse(ret);
                    }
                }
                catch
                {
                    ServerResult = 0;
                }
                // The result is stored whether or not the exchange worked. szCommand records the
                // command that was sent, not text returned by the server.
                _tag[i].iStatus = ServerResult;
                _tag[i].szCommand = paraordernum.szCommand;
            }
            catch (Exception)
            {
                // This covers failures outside the inner try, such as i being out of range for
                // _tag.
                _tag[i].iStatus = 0;
            }
        }
        #endregion 硬件管理函数

        #region 一般用户的功能函数

        #region 一般用户功能软件列表函数
        /// <summary>
        /// 软件管理功能使用
        /// </summary>
        public void Soft()
        {
            try
            {
                softMessage struSoft = new softMessage();
                tagMessage strutag = new tagMessage();
                Type typestrutag = strutag.GetType();
                Type typestruSoft = struSoft.GetType();

                //获取主机Ip,文件保存时赋值为文件名
                string tempIP = _hostName[0];
                string FileName = tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP;//得到要读取的文件名

                // The connection uses the same port and receive timeout as Control.
                TcpClient client = new TcpClient(_hostName[0].ToString(), 15994);
                client.ReceiveTimeout = Timeout;
                NetworkStream stream = client.GetStream();
                //发送请求指令
                byte[] writeBytes = StructToBytes(_send[0]);
                // The request is the shared command record _send[0].
                stream.Write(writeBytes, 0, writeBytes.Length);

                //获取客户端反馈软件列表状态
                byte[] readBytes = new byte[132];
                // The first 132 bytes of the reply are unpacked as a tagMessage.
                int bytess = stream.Read(readBytes, 0, readBytes.Length);
                object tagobj = BytesToStruct(readBytes, strutag.GetType());
                strutag = (tagMessage)tagobj;
                stream.Flush();
                // iStatus has two jobs. Zero means the host has nothing to send, and any other
                // value is the byte length of the file that follows.
                if (strutag.iStatus == 0)
                {
                    stream.Close();
                    // statusbar is only set by the two hardware constructors, so this method is
                    // meant for instances built with them.
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.Soft.msg1", typeof(FrmDispacke));
                    return;
                }

                if (bSoft)
                {
                    // The old file is deleted first, so opening in Append mode starts an empty
                    // file instead of adding to stale data.
                    if (File.Exists(apppath + "\\soft\\" + FileName + ".txt"))
                    {
                        File.Delete(apppath + "\\soft\\" + FileName + ".txt");
                    }
                    f = new FileStream(apppath + "\\soft\\" + FileName + ".txt", FileMode.Append, FileAccess.Write);
                }
                else
                {
                    if (File.Exists(apppath + "\\Record\\Agent\\" + FileName + ".log"))
                    {
                        File.Delete(apppath + "\\Record\\Agent\\" + FileName + ".log");
                    }
                    f = new FileStream(apppath + "\\Record\\Agent\\" + FileName + ".log", FileMode.Append, FileAccess.Write);
                }
                //写入软件列表文件
                Byte[] Szfilebyte = new Byte[1024 * 4];
                // Chunks of up to 4096 bytes are copied until the stream ends or the file reaches
                // iStatus bytes. For example, iStatus 10000 is reached after reads of 4096, 4096
                // and 1808 bytes.
                while ((bytess = stream.Read(Szfilebyte, 0, Szfilebyte.Length)) > 0)
                {
                    f.Write(Szfilebyte, 0, bytess);
                    f.Flush();
                    stream.Flush();
                    if (f.Length == strutag.iStatus)
                    {
                        f.Close();
                        break;
                    }
                }
                // A FileStream that was already closed inside the loop is not affected by this
                // second Close.
                if (f != null)
                {
                    f.Close();
                }

                // The saved file is parsed only after it has been fully written and closed,
                // because LoadSoft and ReadRecord open it again by path.
                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.Soft.msg2", typeof(FrmDispacke));
                    LoadSoft(apppath + "\\soft\\" + FileName + ".txt");
                }
                else
                {
                    ReadRecord(apppath + "\\Record\\Agent\\" + FileName + ".log",true);
                }
                stream.Close();
                client.Close();
            }
            catch (Exception)
            {
                // f is the shared field, so this closes whichever file the failed step had open.
                if (f != null)
                {
                    f.Close();
                }
                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.Soft.msg3", typeof(FrmDispacke));
                }
                else
                {
                    MessageBox.Show(ResourceLib.GetString("CControlOrder.Soft.msg4", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.Soft.msg5", typeof(FrmDispacke)),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 软件管理功能使用
        /// </summary>
        public void GroupSoft()
        {
            try
            {
                softMessage struSoft = new softMessage();
                tagMessage strutag = new tagMessage();
                Type typestrutag = strutag.GetType();
                Type typestruSoft = struSoft.GetType();
                // Each host is handled in turn. The address-to-file-name step runs before the
                // inner try, so a badly formed address escapes to the outer catch and stops the
                // remaining hosts.
                for (int j = 0; j < _hostName.Length; j++)
                {
                    //获取主机Ip,文件保存时赋值为文件名
                    string tempIP = _hostName[j];
                    string FileName = tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP;//得到要读取的文件名

                    // The status bar names the host that is currently being fetched.
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.GroupSoft.msg1", typeof(FrmDispacke)) + _hostName[j] + ResourceLib.GetString("CControlOrder.GroupSoft.msg2", typeof(FrmDispacke));

                    // A failure for one host is swallowed here, so the loop moves on to the next
                    // host.
                    try
                    {
                        TcpClient client = new TcpClient(_hostName[j].ToString(), 15994);
                        client.ReceiveTimeout = Timeout;
                        NetworkStream stream = client.GetStream();
                        //发送请求指令
                        byte[] writeBytes = StructToBytes(_send[0]);
                        // Every host receives the same _send[0] record. Unlike Soft, there is no
                        // early return on iStatus 0.
                        stream.Write(writeBytes, 0, writeBytes.Length);


                        //获取客户端反馈软件列表状态
                        byte[] readBytes = new byte[132];
                        int bytess = stream.Read(readBytes, 0, readBytes.Length);
                        object tagobj = BytesToStruct(readBytes, strutag.GetType());
                        strutag = (tagMessage)tagobj;
                        stream.Flush();

                        // The storage path is chosen by bSoft in the same way as in Soft.
                        if (bSoft)
                        {
                            if (File.Exists(apppath + "\\soft\\" + FileName + ".txt"))
                            {
                                File.Delete(apppath + "\\soft\\" + FileName + ".txt");
                            }
                            f = new FileStream(apppath + "\\soft\\" + FileName + ".txt", FileMode.Append, FileAccess.Write);
                        }
                        else
                        {
                            if (File.Exists(apppath + "\\Record\\Agent\\" + FileName + ".log"))
                            {
                                File.Delete(apppath + "\\Record\\Agent\\" + FileName + ".log");
                            }
                            f = new FileStream(apppath + "\\Record\\Agent\\" + FileName + ".log", FileMode.Append, FileAccess.Write);
                        }
                        //记录软件的列表
                        Byte[] Szfilebyte = new Byte[1024 * 4];
                        // The stop rule is the same as in Soft: end of stream or a file length
                        // equal to iStatus.
                        while ((bytess = stream.Read(Szfilebyte, 0, Szfilebyte.Length)) > 0)
                        {
                            f.Write(Szfilebyte, 0, bytess);
                            f.Flush();
                            stream.Flush();
                            if (f.Length == strutag.iStatus)
                            {
                                f.Close();
                                break;
                            }
                        }
                        if (f != null)
                            f.Close();
                        //读取软件列表并显示在列表中
                        if (bSoft)
                        {
                            LoadSoft(apppath + "\\soft\\" + FileName + ".txt");
                        }
                        else
                        {
                            // ReadRecord clears listview, so the rows already shown are copied out
                            // first.
                            ListViewItem[] prev = new ListViewItem[listview.Items.Count];
                            listview.Items.CopyTo(prev, 0);
                            ReadRecord(apppath + "\\Record\\Agent\\" + FileName + ".log", true);
                            // From the second host on, the earlier rows are put back at the top in
                            // their old order, and the new host's rows follow them. For the first
                            // host the snapshot is dropped.
                            if (j > 0)
                            {
                                for (int k = 0; k < prev.Length; k++)
                                {
                                    listview.Items.Insert(k, prev[k]);
                                }
                            }
                        }

                        //关闭TcpClient连接
                        stream.Close();
                        client.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                listview.Tag = _hostName.Length;
                for (int j = 0; j < _hostName.Length; j++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[j];
                }
                statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.GroupSoft.msg3", typeof(FrmDispacke));
            }
            catch (Exception)
            {
                // This handles errors outside the per-host try, such as a host address without
                // enough dots.
                if (f != null)
                {
                    f.Close();
                }
                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.GroupSoft.msg4", typeof(FrmDispacke));
                }
                else
                {
                    MessageBox.Show(ResourceLib.GetString("CControlOrder.GroupSoft.msg5", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.GroupSoft.msg6", typeof(FrmDispacke)),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }

        }

        /// <summary>
        /// 读取软件列表
        /// </summary>
        /// <param name="path">客户端路径</param>
        public void LoadSoft(string path)
        {
            // The file is read as system ANSI text.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.Default);
            string s;
            // flag is true until a line containing "Current Run Process" is seen. Entries before
            // that line go to lvhack, and entries after it go to listview.
            bool flag = true;
            while ((s = sr.ReadLine()) != null)
            {
                bool exist = false;
                statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.LoadSoft.msg1", typeof(FrmDispacke));
                // Only lines containing ".exe" or ".EXE" start an entry. Every other line is only
                // checked for the section marker.
                if (s.IndexOf(".exe") != -1 || s.IndexOf(".EXE") != -1)
                {
                    if (flag)
                    {
                        // The first and last characters around the executable name are dropped,
                        // and the plain name is also kept in Tag for the duplicate check.
                        ListViewItem item1 = new ListViewItem(s.Substring(1, s.Length - 2));
                        item1.Tag = item1.SubItems[0].Text;
                        // An entry counts as a duplicate when an existing lvhack row already has
                        // the same executable name in column 1.
                        for (int i = 0; i < lvhack.Items.Count; i++)
                        {
                            if (item1.Tag.ToString() == lvhack.Items[i].SubItems[1].Text.ToString())
                            {
                                exist = true;
                                break;
                            }
                        }
                        // The line after an executable may begin a description. The 16 characters
                        // of "FileDescription=" are skipped. When a description is found, column 0
                        // becomes the description, column 1 becomes the executable name, and Tag
                        // becomes 1.
                        if ((s = sr.ReadLine()) != null)
                        {
                            if (!(s.IndexOf("FileDescription=") == -1))
                            {
                                byte[] szRecMsg = Encoding.Default.GetBytes(s.Substring(16));//设置编码格式 
                                item1.SubItems[0].Text = System.Text.Encoding.Default.GetString(szRecMsg);//从字节数组解码字符集
                                item1.SubItems.Add(item1.Tag.ToString());
                                item1.Tag = 1;
                            }
                        }
                        // The next line is always consumed as the third line of the entry. Its
                        // first seven characters are skipped. A line containing "forbid" adds a
                        // labelled value, or an empty column when nothing follows the seven
                        // characters. Any other line adds the remainder with a different label.
                        if ((s = sr.ReadLine()) != null) if (!(s.IndexOf("forbid") == -1))
                            {
                                s = s.Substring(7);
                                if (s.Length != 0)
                                {
                                    item1.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadSoft.msg2", typeof(FrmDispacke)) + s);
                                }
                                else
                                {
                                    item1.SubItems.Add("");
                                }
                            }
                            else
                            {
                                s = s.Substring(7);
                                item1.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadSoft.msg3", typeof(FrmDispacke)) + s);
                            }
                        // An entry is added only when no existing row has the same executable
                        // name, so fetching twice does not double the list.
                        if (!exist)
                        {
                            lvhack.Items.Add(item1);
                        }
                    }
                    else
                    {
                        // In the running-process section an entry is the executable line plus an
                        // optional description line, with no third line.
                        ListViewItem item = new ListViewItem(s.Substring(1, s.Length - 2));
                        item.Tag = item.SubItems[0].Text;
                        for (int i = 0; i < listview.Items.Count; i++)
                        {
                            if (item.Tag.ToString() == listview.Items[i].SubItems[1].Text.ToString())
                            {
                                exist = true;
                                break;
                            }
                        }

                        // Running processes take only a description line. Without one, the item
                        // keeps the executable name in column 0 and column 1.
                        if ((s = sr.ReadLine()) != null) if (!(s.IndexOf("FileDescription=") == -1))
                            {
                                byte[] szRecMsg = Encoding.Default.GetBytes(s.Substring(16));//设置编码格式
                                item.SubItems[0].Text = Encoding.Default.GetString(szRecMsg);//从字节数组解码字符集
                                item.SubItems.Add(item.Tag.ToString());
                                item.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadSoft.msg4", typeof(FrmDispacke)));
                                item.Tag = 0;
                            }
                        // This keeps column 1 holding the executable name in every case, because
                        // both the duplicate check and the "DMS" filter read that column.
                        if (item.SubItems.Count < 2)
                            item.SubItems.Add(item.Tag.ToString());
                        // Rows whose display name contains any of these substrings are skipped.
                        // Their continue also skips the section-marker check below.
                        if (item.SubItems[0].Text.Trim().IndexOf("LSA") != -1 || item.SubItems[0].Text.Trim().IndexOf("Generic Host") != -1 || item.SubItems[0].Text.Trim().IndexOf("Windows Explorer") != -1
                                || item.SubItems[0].Text.Trim().IndexOf("Windows User") != -1 || item.SubItems[0].Text.Trim().IndexOf("WMI") != -1 || item.SubItems[0].Text.Trim().IndexOf("Services and Controller") != -1
                                || item.SubItems[0].Text.Trim().IndexOf("installer") != -1 || item.SubItems[0].Text.Trim().IndexOf("Run a DLL") != -1)
                            continue;
                        else if (!exist && item.SubItems[1].Text.Trim().IndexOf("DMS") == -1){
                            // A row is added only if no existing row has the same executable name
                            // and the executable name does not contain "DMS".
                            listview.Items.Add(item);
                        }
                    }
                }
                // This check runs on the last line read in this pass, which can be a description
                // or forbid line rather than the line that started the pass.
                if (!(s.IndexOf("Current Run Process") == -1))
                {
                    flag = false;
                }
            }
            statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.LoadSoft.msg5", typeof(FrmDispacke));
            sr.Close();
            // The list is tagged with the single host's address. GroupSoft overwrites this tag
            // with its count-and-addresses form.
            listview.Tag = _hostName[0].ToString();
        }

        /// <summary>
        /// 软件管理功能使用
        /// </summary>
        public void BanSoft()
        {
            try
            {
                softMessage struSoft = new softMessage();
                tagMessage strutag = new tagMessage();
                Type typestrutag = strutag.GetType();
                Type typestruSoft = struSoft.GetType();

                //获取主机Ip,文件保存时赋值为文件名
                string tempIP = _hostName[0];
                string FileName = tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                FileName = FileName + "_" + tempIP;//得到要读取的文件名

                TcpClient client = new TcpClient(_hostName[0].ToString(), 15994);
                client.ReceiveTimeout = Timeout;
                NetworkStream stream = client.GetStream();
                //发送请求指令
                byte[] writeBytes = StructToBytes(_send[0]);
                stream.Write(writeBytes, 0, writeBytes.Length);

                //获取客户端反馈软件列表状态
                byte[] readBytes = new byte[132];
                int bytess = stream.Read(readBytes, 0, readBytes.Length);
                object tagobj = BytesToStruct(readBytes, strutag.GetType());
                strutag = (tagMessage)tagobj;
                stream.Flush();
                // As in Soft, a zero status means no file follows, so the method stops after
                // reporting it.
                if (strutag.iStatus == 0)
                {
                    stream.Close();
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanSoft.msg1", typeof(FrmDispacke));
                    return;
                }
                if (bSoft)
                {
                    if (File.Exists(apppath + "\\soft\\" + FileName + ".txt"))
                    {
                        File.Delete(apppath + "\\soft\\" + FileName + ".txt");
                    }
                    f = new FileStream(apppath + "\\soft\\" + FileName + ".txt", FileMode.Append, FileAccess.Write);
                }
                else
                {
                    if (File.Exists(apppath + "\\Record\\Agent\\" + FileName + ".log"))
                    {
                        File.Delete(apppath + "\\Record\\Agent\\" + FileName + ".log");
                    }
                    f = new FileStream(apppath + "\\Record\\Agent\\" + FileName + ".log", FileMode.Append, FileAccess.Write);
                }
                //写入软件列表文件
                Byte[] Szfilebyte = new Byte[1024 * 4];
                while ((bytess = stream.Read(Szfilebyte, 0, Szfilebyte.Length)) > 0)
                {
                    f.Write(Szfilebyte, 0, bytess);
                    f.Flush();
                    stream.Flush();
                    if (f.Length == strutag.iStatus)
                    {
                        f.Close();
                        break;
                    }
                }
                if (f != null)
                {
                    f.Close();
                }

                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanSoft.msg2", typeof(FrmDispacke));
                    // The same fetched file is parsed by LoadBanSoft instead of LoadSoft, which
                    // shows forbidden entries together with the rows of GeneralSoftwaredt.
                    LoadBanSoft(apppath + "\\soft\\" + FileName + ".txt");
                }
                else
                {
                    ReadRecord(apppath + "\\Record\\Agent\\" + FileName + ".log", true);
                }

                //关闭TcpClient连接

                stream.Close();
                client.Close();
            }
            catch (Exception)
            {
                if (f != null)
                {
                    f.Close();
                }
                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanSoft.msg3", typeof(FrmDispacke));
                }
                else
                {
                    MessageBox.Show(ResourceLib.GetString("CControlOrder.BanSoft.msg4", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.BanSoft.msg5", typeof(FrmDispacke)),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 软件管理功能使用
        /// </summary>
        public void BanGroupSoft()
        {
            try
            {
                softMessage struSoft = new softMessage();
                tagMessage strutag = new tagMessage();
                Type typestrutag = strutag.GetType();
                Type typestruSoft = struSoft.GetType();
                // As in GroupSoft, the address-to-file-name step runs outside the per-host try, so
                // a malformed address ends the whole loop.
                for (int j = 0; j < _hostName.Length; j++)
                {
                    //获取主机Ip,文件保存时赋值为文件名
                    string tempIP = _hostName[j];
                    string FileName = tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP.Substring(0, tempIP.IndexOf("."));
                    tempIP = tempIP.Remove(0, tempIP.IndexOf(".") + 1);
                    FileName = FileName + "_" + tempIP;//得到要读取的文件名

                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanGroupSoft.msg1", typeof(FrmDispacke)) + _hostName[j] + ResourceLib.GetString("CControlOrder.BanGroupSoft.msg2", typeof(FrmDispacke));
                    
                    // A failure for one host is swallowed so that the remaining hosts are still
                    // fetched.
                    try
                    {
                        TcpClient client = new TcpClient(_hostName[j].ToString(), 15994);
                        client.ReceiveTimeout = Timeout;
                        NetworkStream stream = client.GetStream();
                        //发送请求指令
                        byte[] writeBytes = StructToBytes(_send[0]);
                        // All hosts receive the shared _send[0] record.
                        stream.Write(writeBytes, 0, writeBytes.Length);


                        //获取客户端反馈软件列表状态
                        byte[] readBytes = new byte[132];
                        int bytess = stream.Read(readBytes, 0, readBytes.Length);
                        object tagobj = BytesToStruct(readBytes, strutag.GetType());
                        strutag = (tagMessage)tagobj;
                        stream.Flush();

                        if (bSoft)
                        {
                            if (File.Exists(apppath + "\\soft\\" + FileName + ".txt"))
                            {
                                File.Delete(apppath + "\\soft\\" + FileName + ".txt");
                            }
                            f = new FileStream(apppath + "\\soft\\" + FileName + ".txt", FileMode.Append, FileAccess.Write);
                        }
                        else
                        {
                            if (File.Exists(apppath + "\\Record\\Agent\\" + FileName + ".log"))
                            {
                                File.Delete(apppath + "\\Record\\Agent\\" + FileName + ".log");
                            }
                            f = new FileStream(apppath + "\\Record\\Agent\\" + FileName + ".log", FileMode.Append, FileAccess.Write);
                        }
                        //记录禁用软件的列表
                        Byte[] Szfilebyte = new Byte[1024 * 4];
                        while ((bytess = stream.Read(Szfilebyte, 0, Szfilebyte.Length)) > 0)
                        {
                            f.Write(Szfilebyte, 0, bytess);
                            f.Flush();
                            stream.Flush();
                            if (f.Length == strutag.iStatus)
                            {
                                f.Close();
                                break;
                            }
                        }
                        if (f != null)
                        {
                            f.Close();
                        }

                        //读取禁用软件列表并显示在列表中
                        if (bSoft)
                        {
                            LoadBanSoft(apppath + "\\soft\\" + FileName + ".txt");
                        }
                        else {
                            ReadRecord(apppath + "\\Record\\Agent\\" + FileName + ".log", true);
                        }

                        //关闭TcpClient连接
                        stream.Close();
                        client.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                // The tag is set the same way as in GroupSoft, so two hosts give "2/" followed by
                // both addresses.
                listview.Tag = _hostName.Length;
                for (int j = 0; j < _hostName.Length; j++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[j];
                }
                statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanGroupSoft.msg3", typeof(FrmDispacke));
            }
            catch (Exception)
            {
                if (f != null)
                {
                    f.Close();
                }
                if (bSoft)
                {
                    statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.BanGroupSoft.msg4", typeof(FrmDispacke));
                }
                else
                {
                    MessageBox.Show(ResourceLib.GetString("CControlOrder.BanGroupSoft.msg5", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.BanGroupSoft.msg6", typeof(FrmDispacke)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

        }

        /// <summary>
        /// 读取软件列表
        /// </summary>
        /// <param name="path">客户端路径</param>
        public void LoadBanSoft(string path)
        {
            // Only the part of the file before "Current Run Process" is used. Running processes
            // are ignored here.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.Default);
            string s;
            bool exist;
            while ((s = sr.ReadLine()) != null)
            {
                // The loop stops at the section marker, so every executable entry handled below
                // comes from the forbidden part.
                if (!(s.IndexOf("Current Run Process") == -1)) break;
                exist = false;
                statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.LoadBanSoft.msg1", typeof(FrmDispacke));
                if (s.IndexOf(".exe") != -1 || s.IndexOf(".EXE") != -1)
                {
                    ListViewItem item1 = new ListViewItem(s.Substring(1, s.Length - 2));
                    item1.Tag = item1.SubItems[0].Text;
                    // Each executable found on the host is removed from the DataTable. Whatever
                    // rows remain afterwards are the entries the host does not already have.
                    if (_GeneralSoftwaredt.Rows.Count > 0)
                    {
                        // Single quotes are doubled because the name is placed inside a quoted
                        // DataTable filter expression. For example, a'b.exe becomes 'a''b.exe'.
                        // Only the first matching row is removed.
                        DataRow[] deleteRows = _GeneralSoftwaredt.Select("SoftwareEXEName = '" + item1.Tag.ToString().Replace("'", "''") + "'");
                        if (deleteRows.Length > 0)
                        {
                            _GeneralSoftwaredt.Rows.Remove(deleteRows[0]);
                        }
                    }
                    // The duplicate check against lvhack column 1 is the same as in LoadSoft.
                    for (int i = 0; i < lvhack.Items.Count; i++)
                    {
                        if (item1.Tag.ToString() == lvhack.Items[i].SubItems[1].Text.ToString())
                        {
                            exist = true;
                            break;
                        }
                    }
                    // The description line is handled as in LoadSoft: the 16-character prefix is
                    // skipped, column 1 is set to the executable name, and Tag becomes 1.
                    if ((s = sr.ReadLine()) != null)
                    {
                        if (!(s.IndexOf("FileDescription=") == -1))
                        {
                            byte[] szRecMsg = Encoding.Default.GetBytes(s.Substring(16));//设置编码格式 
                            item1.SubItems[0].Text = System.Text.Encoding.Default.GetString(szRecMsg);//从字节数组解码字符集
                            item1.SubItems.Add(item1.Tag.ToString());
                            item1.Tag = 1;
                        }
                    }
                    // The third line of the entry is handled as in LoadSoft, with its first seven
                    // characters skipped and the remainder added under one of two labels.
                    if ((s = sr.ReadLine()) != null) 
                        if (!(s.IndexOf("forbid") == -1))
                        {
                            s = s.Substring(7);
                            if (s.Length != 0)
                            {
                                item1.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadBanSoft.msg2", typeof(FrmDispacke)) + s);
                            }
                            else
                            {
                                item1.SubItems.Add("");
                            }
                        }
                        else
                        {
                            s = s.Substring(7);
                            item1.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadBanSoft.msg3", typeof(FrmDispacke)) + s);
                        }
                    if (!exist)
                    {
                        lvhack.Items.Add(item1);
                    }
                }
            }
            // Each remaining table row becomes a listview row with the software name, the
            // executable name and a fixed label.
            for (int i = 0; i < _GeneralSoftwaredt.Rows.Count; i++)
            {
                ListViewItem item2 = new ListViewItem(_GeneralSoftwaredt.Rows[i]["SoftwareName"].ToString());
                item2.SubItems.Add(_GeneralSoftwaredt.Rows[i]["SoftwareEXEName"].ToString());
                item2.SubItems.Add(ResourceLib.GetString("CControlOrder.LoadBanSoft.msg4", typeof(FrmDispacke)));
                // Here exist means "should be added". It becomes false when listview already has a
                // row with the same executable name in column 1.
                exist = true;
                item2.Tag = item2.SubItems[1].Text;
                for (int j = 0; j < listview.Items.Count; j++)
                {
                    if (item2.Tag.ToString() == listview.Items[j].SubItems[1].Text.ToString())
                    {
                        exist = false;
                        break;
                    }
                }
                if (exist)
                {
                    listview.Items.Add(item2);
                }
            }
            statusbar.Panels[2].Text = ResourceLib.GetString("CControlOrder.LoadBanSoft.msg5", typeof(FrmDispacke));
            sr.Close();
            // The list is tagged with the first host's address. BanGroupSoft replaces this after
            // its loop.
            listview.Tag = _hostName[0].ToString();
        }
         #endregion 一般用户功能软件列表函数

        #region 一般用户功能记录函数
        /// <summary>
        /// Fills listview from a text log where each line is one row. bagent chooses between
        /// warning about a missing file and creating an empty one.
        /// </summary>
        private void ReadRecord(string parapath, bool bagent)
        {
            // listview is cleared before anything else, so it ends up empty when the file is
            // missing, empty or unreadable. GroupSoft relies on this and restores earlier rows
            // itself.
            this.listview.Items.Clear();
            try
            {
                this.listview.Items.Clear();
                // When bagent is true, a missing file produces a message box and the method
                // returns. Otherwise an empty file is created, and the length check below then
                // returns at once.
                if (!File.Exists(parapath))
                {
                    if (bagent)
                    {
                        MessageBox.Show(ResourceLib.GetString("CControlOrder.ReadRecord.msg1", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.ReadRecord.msg2", typeof(FrmDispacke)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        File.Create(parapath);
                    }
                }
                FileInfo fs = new FileInfo(parapath);
                // An empty file leaves the list empty and shows no message.
                if (fs.Length == 0)
                    return;
                FileStream fsr = new FileStream(parapath, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fsr, System.Text.Encoding.Default);
                string record;
                while ((record = sr.ReadLine()) != null)
                {
                    //读取记录并显示在表中
                    if (record != "")
                    {
                        // Column 0 ends at the first space at or after index 12, so it may itself
                        // contain a space. For example, "0123456789 12345 X Y" gives "0123456789
                        // 12345", then "X", then "Y". A non-empty line with no space at index 12
                        // or later throws, which the catch reports.
                        ListViewItem item = new ListViewItem(record.Substring(0, record.IndexOf(" ", 12)));
                        listview.Items.Add(item);
                        record = record.Substring(record.IndexOf(" ", 12) + 1);
                        // The rest of the line is split at each single space into further columns.
                        // Two spaces in a row produce an empty column.
                        while (record.IndexOf(" ") != -1)
                        {
                            item.SubItems.Add(record.Substring(0, record.IndexOf(" ")));
                            record = record.Substring(record.IndexOf(" ") + 1);
                        }
                        // The text after the last space becomes the final column.
                        item.SubItems.Add(record);
                    }
                }

                //关闭文件读取流
                sr.Close();
                fsr.Close();
            }
            catch
            {
                // Any failure while reading stops the import. Rows added before the failure stay
                // in the list.
                MessageBox.Show(ResourceLib.GetString("CControlOrder.ReadRecord.msg3", typeof(FrmDispacke)), ResourceLib.GetString("CControlOrder.ReadRecord.msg4", typeof(FrmDispacke)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion 一般用户功能记录函数

        #endregion 一般用户的函数

        #region 公共函数


        /// <summary>
        ///将结构转换为字节数组］
        /// </summary>
        /// <param name="structObj">要转换的结构</param>
        /// <returns></returns>
        public static byte[] StructToBytes(object structObj)
        {
            // The size comes from the marshalled layout, not the managed one. For example,
            // sendMessage gives 512 bytes.
            int size = Marshal.SizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // StructureToPtr writes each string as ANSI into its fixed block, cutting anything
                // past SizeConst-1 characters. The buffer is freshly allocated, so there is no old
                // content to release.
                Marshal.StructureToPtr(structObj, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally
            {
                // The unmanaged buffer is freed even if marshalling throws, so the only thing
                // returned is the managed byte array.
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// 字节转结构］
        /// </summary>
        /// <param name="bytes">要转换的字节</param>
        /// <param name="strcutType">字节中包含的结构类型］</param>
        /// <returns></returns>
        public static object BytesToStruct(byte[] bytes, Type strcutType)
        {
            // The number of bytes read is set by the target type, not by the array. A tagMessage
            // takes 132 bytes.
            int size = Marshal.SizeOf(strcutType);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // The array must hold at least Marshal.SizeOf(strcutType) bytes, or Marshal.Copy
                // throws. The fetch methods pass 132-byte buffers for this reason.
                Marshal.Copy(bytes, 0, buffer, size);
                // The struct comes back boxed as an object, and callers cast it to the type they
                // passed in.
                return Marshal.PtrToStructure(buffer, strcutType);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        #endregion
    }
}
