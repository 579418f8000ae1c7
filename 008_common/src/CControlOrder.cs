/*
 * Sends numbered commands to agent hosts through a relay server at sdbserverip on TCP port 15999.
 * It records each host's reply status, and it downloads per-host process lists, logs, whitelists
 * and site files, which it parses into the caller's ListViews. A constructor fills the parallel
 * arrays _hostName and _send, and some overloads also allocate _tag or _tagaddcomputer; the
 * Control* methods then walk those arrays by index and store each reply in the slot with the same
 * index. The fetch methods stream a reply into a file under the application folder and pass the
 * path to a Load* or ReadRecord parser, so the file is the hand-off between network and UI.
 * Progress goes to status bar panel 2, the optional progress bar and a message to the owning form,
 * while the public stopgetsoftGen flag is polled between hosts, and callers must pick an overload
 * that supplied every field the chosen method uses and set GeneralSoftwaredt before LoadBanSoft or
 * LoadBanSoft2.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using PublicResource;

namespace common
{
    public partial class CControlOrder
    {
        /// <summary>
        /// Panel 2 of this bar receives the progress, result and error text of the software,
        /// whitelist, fetch and Load* methods, so those methods need one of the overloads that pass
        /// a status bar.
        /// </summary>
        private StatusBar statusbar;
        /// <summary>
        /// Target for entries that follow the "Current Run Process" marker and for reference-table
        /// rows, and for log rows in ReadRecord; the single-host fetches store the host name in its
        /// Tag, the group methods a count-and-names string.
        /// </summary>
        private ListView listview;
        /// <summary>
        /// Target for entries listed before the "Current Run Process" marker in a downloaded file;
        /// each parser skips an entry whose name is already in an existing item (first column, or
        /// second for LoadSoftWhite).
        /// </summary>
        private ListView lvhack;
        /// <summary>
        /// Owner form; when a fetch finishes, stops or fails, its handle is passed together with
        /// 1130, 100 and 200 to callfunction.SendMessage.
        /// </summary>
        private Form frmsoftware;
        /// <summary>
        /// Optional; group loops set Value to i + 1 for host index i, so its Maximum must be at
        /// least the host count (plus SetBlackListcount in ControlHostSoftware), because
        /// ProgressBar throws for values outside Minimum..Maximum.
        /// </summary>
        private ProgressBar progressbar;
        /// <summary>
        /// Application.StartupPath, the root of the soft, soft\white, Record\Agent and
        /// Record\SiteFile folders that downloaded files are written to.
        /// </summary>
        private string apppath;
        /// <summary>
        /// Download target shared by Soft, GroupSoft, SoftWhite and GroupSoftWhite, held as a field
        /// so their catch blocks can close whatever file was open; ReadRecord and GetSiteFile
        /// declare a local f that hides it. Closing an already closed FileStream has no further
        /// effect, so the second Close after each copy loop adds nothing.
        /// </summary>
        private FileStream f = null;

        /// <summary>
        /// Static, so setting Timeout changes it for every instance. The value is in milliseconds:
        /// the fetch methods use it directly as ReceiveTimeout, while command messages send Timeout
        /// / 1000 whole seconds, e.g. 20000 gives 20 and 1500 gives 1.
        /// </summary>
        private static int _timeout = 20000;
        /// <summary>
        /// Host addresses sent in CLIENTIP. In the Control* methods index i pairs with _send[i] and
        /// result slot [i]; the Group* fetch methods use _send[0] for every host.
        /// </summary>
        private string[] _hostName;
        /// <summary>
        /// Set only by the per-host guid overload and the OrderNum property.
        /// </summary>
        private string _orderNum;
        /// <summary>
        /// Decides what Soft and GroupSoft treat the download as: true writes soft\&lt;host&gt;.txt
        /// and parses it with LoadSoft, false writes Record\Agent\&lt;host&gt;.log and shows it
        /// with ReadRecord. SoftWhite parses its file only when this is true.
        /// </summary>
        private bool _bsoft = true;
        /// <summary>
        /// Held only for callers through HostID.
        /// </summary>
        private string[] _hostID;
        /// <summary>
        /// One result per host: szCommand echoes the command sent and iStatus holds the parsed
        /// reply, 0 meaning no reply, an unreadable one or an exception. Only the string-array
        /// overloads allocate it, so the Control* and ControlSoftware* methods need one of those.
        /// </summary>
        private tagMessage[] _tag;
        /// <summary>
        /// Allocated only by the overload with the bool parameter; ControlAddComputer fills slot 0
        /// with the status and three address fields split from the text reply.
        /// </summary>
        private tagMessageAddcomputer[] _tagaddcomputer;
        /// <summary>
        /// Per-host request whose fields are reused under different tags: Control sends guid as
        /// CLIENTGUID and ip as CLIENTIP2, ControlSoftware sends guid as EXENAME and ip as
        /// SOFTWARENAME, and the fetch methods marshal the whole struct as one 512-byte block.
        /// </summary>
        private sendMessage[] _send;

        /// <summary>
        /// Reference software table with SoftwareEXEName and SoftwareName columns. LoadBanSoft
        /// deletes each row whose exe name it finds in the file, so the table changes with use and
        /// a later call sees fewer rows.
        /// </summary>
        private System.Data.DataTable _GeneralSoftwaredt;

        /// <summary>
        /// Polled once per host by the group methods and once after the header reply in Soft and
        /// SoftWhite; setting it to true from outside makes the next check post the end message,
        /// show the stop text and return.
        /// </summary>
        public bool stopgetsoftGen = false;
        //黑名单下发进度计数
        public int SetBlackListcount = 0;

        //数据库IP
        private string sdbserverip = "";

        /// <summary>
        /// Native entry points bound with stdcall and ANSI strings; their parameters line up with
        /// the fields the TCP methods write into each tagged message: command, client IP, port,
        /// guid, second IP and timeout.
        /// </summary>
        [DllImport("comm.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SetCommand(string sip, int iport, string scommand, string sguid,
               string sip2, int itimeout);

        [DllImport("comm.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern string AddClient(string sip, int iport, string scommand, string sguid,
               string sip2, int itimeout);

        [DllImport("comm.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SetCommand_1(string sip, int iport, string scommand, string sguid,
               string sip2, int itimeout);


        /// <summary>
        /// Request block marshaled by StructToBytes. Structs default to ANSI marshaling, so the
        /// three fixed strings take 128 + 128 + 256 = 512 bytes, and ByValTStr keeps at most
        /// SizeConst - 1 characters plus a terminating null, cutting longer values.
        /// </summary>
        public struct sendMessage
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string guid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ip;
        };
        /// <summary>
        /// Reply header: 128 bytes of text plus a 4-byte int gives 132 bytes, the size of the reply
        /// buffers in the fetch methods. In a fetch, iStatus is the number of payload bytes that
        /// follow and 0 means there is nothing to receive.
        /// </summary>
        public struct tagMessage
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand;
            public int iStatus;

        }
        /// <summary>
        /// Layout of 4 + 260 + 260 = 524 bytes; the fetch methods take only its Type and marshal
        /// nothing with it.
        /// </summary>
        public struct softMessage
        {
            public int bHacked;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szFileDescription;
        }

        /// <summary>
        /// Result of ControlAddComputer. Only szCommand carries a marshaling size; the three
        /// address strings are filled from the split text reply and are never passed through
        /// BytesToStruct.
        /// </summary>
        public struct tagMessageAddcomputer
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCommand;
            public int iStatus;
            public string snetym;
            public string snetwg;
            public string smacaddr;
        }

        /// <summary>
        /// Single host with a list view but no status bar, progress bar or result array; the
        /// request ip is the host name, and the flag becomes bSoft.
        /// </summary>
        public CControlOrder(string paraordernum, string parahostname, bool parasoft, ListView paralistview, string dbserverip)
        {
            _send = new sendMessage[1];
            _send[0].szCommand = paraordernum;
            _send[0].guid = "";
            _send[0].ip = parahostname;

            _hostName = new string[1];
            _hostName[0] = parahostname;

            this._bsoft = parasoft;
            this.listview = paralistview;
            this.apppath = Application.StartupPath;

            this.stopgetsoftGen = false;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// Host list from an ArrayList, each entry turned into text with ToString, so a null entry
        /// throws here. Only one request entry is built, with an empty ip that GroupSoft and
        /// GroupSoftWhite overwrite per host.
        /// </summary>
        public CControlOrder(string paraordernum, System.Collections.ArrayList parahostname, bool parasoft, string dbserverip)
        {
            _send = new sendMessage[1];
            _send[0].szCommand = paraordernum;
            _send[0].guid = "";
            _send[0].ip = "";

            _hostName = new string[parahostname.Count];

            this._bsoft = parasoft;
            for (int i = 0; i < parahostname.Count; i++)
            {
                _hostName[i] = parahostname[i].ToString();
            }

            this.apppath = Application.StartupPath;

            this.stopgetsoftGen = false;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// Single host with the UI targets that Soft, BanSoft, BanLocalizeSoft and SoftWhite report
        /// to; _tag stays null.
        /// </summary>
        public CControlOrder(string paraordernum, string parahostname, StatusBar parastatus, ListView paralistview, ListView parahack, Form frmtemp,string dbserverip)
        {
            _send = new sendMessage[1];
            _send[0].szCommand = paraordernum;
            _send[0].guid = "";
            _send[0].ip = parahostname;

            _hostName = new string[1];
            _hostName[0] = parahostname;

            this.statusbar = parastatus;
            this.listview = paralistview;
            this.lvhack = parahack;
            this.apppath = Application.StartupPath;
            this.frmsoftware = frmtemp;

            this.stopgetsoftGen = false;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// Group form with UI targets but no server address, so sdbserverip keeps its initializer,
        /// and no progress bar is set.
        /// </summary>
        public CControlOrder(string paraordernum, System.Collections.ArrayList parahostname, StatusBar parastatus, ListView paralistview, ListView parahack, Form frmtemp)
        {
            _send = new sendMessage[1];
            _send[0].szCommand = paraordernum;
            _send[0].guid = "";
            _send[0].ip = "";

            _hostName = new string[parahostname.Count];
            for (int i = 0; i < parahostname.Count; i++)
            {
                _hostName[i] = parahostname[i].ToString();
            }

            this.statusbar = parastatus;
            this.listview = paralistview;
            this.lvhack = parahack;
            this.apppath = Application.StartupPath;
            this.frmsoftware = frmtemp;

            this.stopgetsoftGen = false;
        }

        /// <summary>
        /// One command, guid and ip copied into a request per host, plus a result slot per host; no
        /// relay address is stored.
        /// </summary>
        public CControlOrder(string[] parahostname, string paraordernum, string guid, string ip, StatusBar parastatus, Form frmtemp)
        {
            this._hostName = parahostname;
            this._tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip;
            }
            this.statusbar = parastatus;
            this.frmsoftware = frmtemp;

        }

        /// <summary>
        /// Group fetch form: like the ArrayList overload with UI, plus the progress bar the loops
        /// advance and the relay address.
        /// </summary>
        public CControlOrder(string paraordernum, System.Collections.ArrayList parahostname, StatusBar parastatus, ListView paralistview, ListView parahack, Form frmtemp, ProgressBar paraprogressbar, string dbserverip)
        {
            _send = new sendMessage[1];
            _send[0].szCommand = paraordernum;
            _send[0].guid = "";
            _send[0].ip = "";

            _hostName = new string[parahostname.Count];
            for (int i = 0; i < parahostname.Count; i++)
            {
                _hostName[i] = parahostname[i].ToString();
            }

            this.statusbar = parastatus;
            this.listview = paralistview;
            this.lvhack = parahack;
            this.apppath = Application.StartupPath;
            this.frmsoftware = frmtemp;

            this.stopgetsoftGen = false;

            this.progressbar = paraprogressbar;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// Array form suited to ControlHostSoftware and ControlHostSoftwareWhite: result slots,
        /// status bar and progress bar, with the relay address kept in sdbserverip.
        /// </summary>
        public CControlOrder(string[] parahostname, string paraordernum, string guid, string ip, StatusBar parastatus, Form frmtemp, ProgressBar paraprogressbar, string dbserverip)
        {
            _hostName = parahostname;
            this._tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip;
            }
            this.statusbar = parastatus;
            this.frmsoftware = frmtemp;
            this.progressbar = paraprogressbar;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// Per-host guids; guid needs at least as many entries as hosts or indexing throws. The
        /// relay address goes both into sdbserverip and into each request's ip.
        /// </summary>
        public CControlOrder(string[] parahostname, string[] guid, string paraordernum,string dbserverip)
        {
            this._hostName = parahostname;
            this._orderNum = paraordernum;
            _tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = (string)guid[i];
                _send[i].ip = dbserverip;
            }

            this.apppath = Application.StartupPath;

            sdbserverip = dbserverip;
        }

        /// <summary>
        /// The ip argument serves twice, as each request's ip and as the relay address.
        /// </summary>
        public CControlOrder(string[] parahostname, string paraordernum, string guid, string ip)
        {
            this._hostName = parahostname;
            this._tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip;
            }

            sdbserverip = ip;
        }

        /// <summary>
        /// Per-host guids with an empty request ip; the ip argument becomes only the relay address.
        /// </summary>
        public CControlOrder(string[] parahostname, string paraordernum, string[] guid, string ip)
        {
            this._hostName = parahostname;
            this._tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid[i];
                _send[i].ip = "";
            }
            sdbserverip = ip;
        }

        /// <summary>
        /// The bool only selects this overload. It allocates _tagaddcomputer instead of _tag and
        /// stores no relay address, because ControlAddComputer connects to each request's own ip.
        /// </summary>
        public CControlOrder(string[] parahostname, string paraordernum, string guid, string ip,bool btest)
        {
            this._hostName = parahostname;
            _tagaddcomputer = new tagMessageAddcomputer[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip;
            }
        }

        /// <summary>
        /// Appends a destination path to each request's ip after a semicolon: ip "A" with path
        /// "D:\dl" becomes "A;D:\dl", and an empty path is replaced by the fixed default.
        /// paradestpath needs an entry per host; a null entry concatenates as empty and gives just
        /// "A;".
        /// </summary>
        public CControlOrder(string[] parahostname, string[] paradestpath, string paraordernum, string guid, string ip, string dbserverip)
        {
            this._hostName = parahostname;
            this._tag = new tagMessage[_hostName.Length];
            _send = new sendMessage[_hostName.Length];
            for (int i = 0; i < _hostName.Length; i++)
            {
                string sfilepath = "";
                if (paradestpath[i] == "")
                {
                    sfilepath = ";C:\\DorbeBex\\DorbeBex_DM\\ftpdownload";
                }
                else
                {
                    sfilepath = ";"+ paradestpath[i];
                }
                _send[i].szCommand = paraordernum;
                _send[i].guid = guid;
                _send[i].ip = ip + sfilepath;
            }

            sdbserverip = dbserverip;
        }

        public bool bSoft
        {
            get { return _bsoft; }
            set { _bsoft = value; }
        }

        /// <summary>
        /// Static property over _timeout; a change applies to all instances, including requests
        /// already built, because each method reads it when it sends.
        /// </summary>
        public static int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public string[] HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public string OrderNum
        {
            get { return _orderNum; }
            set { _orderNum = value; }
        }

        /// <summary>
        /// Read after a Control* call to get each host's status, in host order.
        /// </summary>
        public tagMessage[] Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public tagMessageAddcomputer[] TagAddcomputer
        {
            get { return _tagaddcomputer; }
            set { _tagaddcomputer = value; }
        }

        public sendMessage[] Send
        {
            get { return _send; }
            set { _send = value; }
        }

        public string[] HostID
        {
            get { return _hostID; }
            set { _hostID = value; }
        }

        /// <summary>
        /// Must be set before LoadBanSoft or LoadBanSoft2, which read it and, in LoadBanSoft,
        /// remove rows from it.
        /// </summary>
        public DataTable GeneralSoftwaredt
        {
            get { return _GeneralSoftwaredt; }
            set { _GeneralSoftwaredt = value; }
        }

        #region 过程
        #region 控制过程

        /// <summary>
        /// Runs Control for each host in order on the calling thread, so the call blocks for each
        /// connect plus up to 30 s per reply. The one-host and many-host branches do the same work;
        /// with no hosts nothing runs.
        /// </summary>
        public void ControlHost()
        {
            char[] replybuff = new char[132];
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    Control(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
            {
                Control(_hostName[0], _send[0], 0);
            }
        }

        /// <summary>
        /// Sends one tagged text command to the relay, reads a short reply and stores its integer
        /// value in slot i. A failure in connecting, writing, reading or parsing gives status 0, so
        /// callers cannot tell those causes apart.
        /// </summary>
        private void Control(string parahostname, sendMessage paraordernum, int i)
        {
            #region C++代码
            try
            {
               
                // Integer division gives whole seconds, rounded down.
                int iTimeOut = Timeout / 1000;
                int retVal = 0;
                // Relay port; the PORT tag below carries 15994 separately inside the message.
                int iPort = 15999;
                try
                {
                    //######连接服务器修改######
                    TcpClient client = new TcpClient(sdbserverip, iPort);
                    //#########################################
                    string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                    sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                    sSendMsg += "<PORT>15994<PORT-END>";   //端口不用修改
                    sSendMsg += "<CLIENTGUID>" + paraordernum.guid + "<CLIENTGUID-END>";  //guid
                    sSendMsg += "<CLIENTIP2>" + paraordernum.ip + "<CLIENTIP2-END>"; //要配置客户端IP
                    sSendMsg += "<TIMEOUT>" + iTimeOut + "<TIMEOUT-END>";  //客户端超时时间

                    // Pads with spaces to 218 characters; a longer message is sent as is, not cut.
                    // Example: a 150-character message gets 68 spaces. The count is in characters,
                    // so multi-byte text under Encoding.Default can push the byte length past 218.
                    int ilength = sSendMsg.Length;

                    for (; ilength < 218; ilength++)
                    {
                        sSendMsg += " ";
                    }
                    // Encoding.Default is the system ANSI code page, the same one used to decode
                    // the reply.
                    byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                    NetworkStream nStream = client.GetStream();
                    // Set after connecting and before the read; a read that waits past 30 s
                    // throws, and the inner catch turns that into status 0.
                    client.ReceiveTimeout = 1000 * 30;
                    nStream.Write(bsSendMsg, 0, bsSendMsg.Length);

                    // Reuses the variable as a 10-byte reply buffer. A single Read may return
                    // fewer bytes than the relay sent, and only what that one call returned is
                    // decoded.
                    bsSendMsg = new byte[10];
                    int ireadlength=nStream.Read(bsSendMsg, 0, bsSendMsg.Length);
                    client.Close();

                    string retRead=string.Empty;
                    retRead=System.Text.Encoding.Default.GetString(bsSendMsg, 0, ireadlength);
                    // The reply must be an integer, optionally signed and with surrounding white
                    // space: "1" gives 1, non-numeric text throws and becomes 0, and a zero-byte
                    // read leaves 0.
                    if (retRead != "" && retRead != null)
                        retVal = int.Parse(retRead);
                }
                catch
                {
                    retVal = 0;
                }
                // Written after the inner try, so a failed exchange still records 0 together with
                // the command it answered.
                _tag[i].iStatus = retVal;
                _tag[i].szCommand = paraordernum.szCommand;
            }
            catch (System.Exception ee)
            {
                // Only the status is reset here; szCommand keeps whatever it held.
                _tag[i].iStatus = 0;
            }

            #endregion
        }

        /// <summary>
        /// With several hosts only entries whose command is "6452" are sent, and the rest keep a
        /// default slot (status 0, no command); a single host is sent whatever command it holds.
        /// </summary>
        public void ControlHostIPBindMAC()
        {
            #region IPBindMAC
            char[] replybuff = new char[132];
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    if (_send[i].szCommand == "6452")//绑定IP对应MAC地址
                        ControlIPBindMAC(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
            {
                ControlIPBindMAC(_hostName[0], _send[0], 0);
            }
            #endregion
        }

        /// <summary>
        /// Same exchange as Control, but the message has no CLIENTIP2 field and is padded to 220
        /// characters, so the request's ip is not sent.
        /// </summary>
        private void ControlIPBindMAC(string parahostname, sendMessage paraordernum, int i)
        {
            
            #region C++代码
            try
            {

                int iTimeOut = Timeout / 1000;
                int retVal = 0;
                int iPort = 15999;
                try
                {
                    //######连接服务器修改######
                    TcpClient client = new TcpClient(sdbserverip, iPort);
                    //#########################################
                    string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                    sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                    sSendMsg += "<PORT>15994<PORT-END>";   //端口不用修改
                    sSendMsg += "<CLIENTGUID>" + paraordernum.guid + "<CLIENTGUID-END>";  //guid
                    sSendMsg += "<TIMEOUT>" + iTimeOut + "<TIMEOUT-END>";  //客户端超时时间

                    int ilength = sSendMsg.Length;

                    // Example: a 180-character message gets 40 spaces; longer messages go out
                    // unpadded.
                    for (; ilength < 220; ilength++)
                    {
                        sSendMsg += " ";
                    }

                    byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                    NetworkStream nStream = client.GetStream();
                    client.ReceiveTimeout = 1000 * 30;
                    nStream.Write(bsSendMsg, 0, bsSendMsg.Length);


                    bsSendMsg = new byte[10];
                    int ireadlength = nStream.Read(bsSendMsg, 0, bsSendMsg.Length);
                    client.Close();

                    string retRead = string.Empty;
                    retRead = System.Text.Encoding.Default.GetString(bsSendMsg, 0, ireadlength);
                    if (retRead != "" && retRead != null)
                        retVal = int.Parse(retRead);
                }
                catch
                {
                    retVal = 0;
                }
                _tag[i].iStatus = retVal;
                _tag[i].szCommand = paraordernum.szCommand;
            }
            catch (System.Exception ee)
            {
                _tag[i].iStatus = 0;
            }
            #endregion
        }

        /// <summary>
        /// Same pattern as ControlHostIPBindMAC, filtering on "6435" when there are several hosts
        /// and sending any command for a single host.
        /// </summary>
        public void HostIfoInform()
        {
            
            char[] replybuff = new char[132];
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    if (_send[i].szCommand == "6435")//主机信息下发
                        HostIfoInforms(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
            {
                HostIfoInforms(_hostName[0], _send[0], 0);
            }
        }

        /// <summary>
        /// Same fields as Control, including CLIENTIP2, but padded to 350 characters.
        /// </summary>
        private void HostIfoInforms(string parahostname, sendMessage paraordernum, int i)
        {
            #region C++代码
            try
            {
                int iTimeOut = Timeout / 1000;
                int retVal = 0;
                int iPort = 15999;
                try
                {
                    //######连接服务器修改######
                    TcpClient client = new TcpClient(sdbserverip, iPort);
                    //#########################################
                    string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                    sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                    sSendMsg += "<PORT>15994<PORT-END>";   //端口不用修改
                    sSendMsg += "<CLIENTGUID>" + paraordernum.guid + "<CLIENTGUID-END>";  //guid
                    sSendMsg += "<CLIENTIP2>" + paraordernum.ip + "<CLIENTIP2-END>"; //要配置客户端IP
                    sSendMsg += "<TIMEOUT>" + iTimeOut + "<TIMEOUT-END>";  //客户端超时时间

                    int ilength = sSendMsg.Length;

                    // Example: a 200-character message gets 150 spaces to reach 350.
                    for (; ilength < 350; ilength++)
                    {
                        sSendMsg += " ";
                    }

                    byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                    NetworkStream nStream = client.GetStream();
                    client.ReceiveTimeout = 1000 * 30;
                    nStream.Write(bsSendMsg, 0, bsSendMsg.Length);


                    bsSendMsg = new byte[10];
                    int ireadlength = nStream.Read(bsSendMsg, 0, bsSendMsg.Length);
                    client.Close();

                    string retRead = string.Empty;
                    retRead = System.Text.Encoding.Default.GetString(bsSendMsg, 0, ireadlength);
                    if (retRead != "" && retRead != null)
                        retVal = int.Parse(retRead);
                }
                catch
                {
                    retVal = 0;
                }
                _tag[i].iStatus = retVal;
                _tag[i].szCommand = paraordernum.szCommand;
            }
            catch (System.Exception ee)
            {
                _tag[i].iStatus = 0;
            }
            #endregion
        }

        //获取终端双网卡信息
        public void ControlHostAddComputer()
        {
            // Only the one-host case is handled; with zero or several hosts nothing is sent and
            // the result array is untouched.
            if (_hostName.Length == 1)
            {
                ControlAddComputer(_hostName[0], _send[0], 0);
            }
        }
        /// <summary>
        /// Unlike the other commands it connects to the request's ip rather than sdbserverip and
        /// expects a text reply of the form status;a;b;c. Example: "1;X;Y;Z" sets iStatus 1, snetwg
        /// "X", snetym "Y" and smacaddr "Z". Any exception, including fewer than four fields or a
        /// non-numeric status, resets all four values to 0 and empty text.
        /// </summary>
        private void ControlAddComputer(string parahostname,sendMessage paraordernum, int i) 
        {
            #region C++代码
            try
            {

                int iTimeOut = Timeout / 1000;
                string rertmp = "";
                int iPort = 15999;
                //######连接服务器修改######
                TcpClient client = new TcpClient(paraordernum.ip, iPort);
                //#########################################
                string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                sSendMsg += "<PORT>15994<PORT-END>";   //端口不用修改
                sSendMsg += "<CLIENTGUID>" + paraordernum.guid + "<CLIENTGUID-END>";  //guid
                sSendMsg += "<CLIENTIP2>" + paraordernum.ip + "<CLIENTIP2-END>"; //要配置客户端IP
                sSendMsg += "<TIMEOUT>" + iTimeOut + "<TIMEOUT-END>";  //客户端超时时间

                // Padding is counted in bytes here: the byte length is measured once and that many
                // spaces are added to reach 260 bytes, e.g. 210 bytes gets 50 spaces. The loop
                // bound stays fixed while spaces are added because bsSendMsg is re-encoded only
                // afterwards.
                byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                for (int k = 0; k < (260 - bsSendMsg.Length); k++)
                {
                    sSendMsg += " ";
                }
                bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                NetworkStream nStream = client.GetStream();
                //添加超时时间30s
                client.ReceiveTimeout = 1000 * 30;
                nStream.Write(bsSendMsg, 0, bsSendMsg.Length);

                // Up to 200 bytes from one Read; a longer reply is cut where that call stopped.
                byte[] byStatusData = new byte[200];  //回复状态信息
                int ireadlength = nStream.Read(byStatusData, 0, byStatusData.Length);
                client.Close();
                string retRead = string.Empty;
                retRead = System.Text.Encoding.Default.GetString(byStatusData, 0, ireadlength);
                if (retRead != "" && retRead != null)
                    rertmp = retRead;
                // An empty reply leaves rertmp empty, Split yields one empty field, and int.Parse
                // throws into the catch.
                string[] retTemp = rertmp.Split(';');
                _tagaddcomputer[i].iStatus = int.Parse(retTemp[0]);
                _tagaddcomputer[i].szCommand = paraordernum.szCommand;
                _tagaddcomputer[i].snetwg = retTemp[1];
                _tagaddcomputer[i].snetym = retTemp[2];
                _tagaddcomputer[i].smacaddr = retTemp[3];
            }
            catch (System.Exception ee)
            {
                _tagaddcomputer[i].iStatus = 0;
                _tagaddcomputer[i].szCommand = paraordernum.szCommand;
                _tagaddcomputer[i].snetwg = "";
                _tagaddcomputer[i].snetym = "";
                _tagaddcomputer[i].smacaddr = "";
            }
            #endregion
        }

        #endregion
        #endregion

        #region C++代码

        /// <summary>
        /// With several hosts, entries with command "6422" first move the progress bar to i + 1 +
        /// SetBlackListcount, and only "6418" or "6422" entries are sent; the rest keep a default
        /// slot. A single host is sent whatever its command.
        /// </summary>
        public void ControlHostSoftware()
        {
            char[] replybuff = new char[132];
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    if (_send[i].szCommand == "6422")
                    {
                        #region 进度条
                        try
                        {
                            if (progressbar != null)
                            {
                                // Example: SetBlackListcount 5 and i = 2 set Value to 8. The 10 ms
                                // sleep lets the bar repaint, and the empty catch keeps an
                                // out-of-range value from stopping the loop.
                                progressbar.Value = i + 1 + SetBlackListcount;
                                Thread.Sleep(10);
                            }
                        }
                        catch { }
                        #endregion
                    }
                    if (_send[i].szCommand == "6418" || _send[i].szCommand == "6422")
                        ControlSoftware(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
            {
                ControlSoftware(_hostName[0], _send[0], 0);
            }
        }

        /// <summary>
        /// Sends one software-list command and writes before-and-after text to status panel 2. The
        /// success text needs a positive reply; zero, negative and exception cases show the failure
        /// text.
        /// </summary>
        private void ControlSoftware(string parahostname, sendMessage paraordernum, int i)
        {
            string shostname = "";
            // shostname is the request ip up to the first '<': "abc<x>" gives "abc", and a value
            // without '<' is used whole.
            if (paraordernum.ip.IndexOf('<') < 0)
            {
                shostname = paraordernum.ip;
            }
            else
            {
                shostname = paraordernum.ip.Substring(0, paraordernum.ip.IndexOf('<'));
            }
            try
            {
                // "6418" and "6422" each pick their own lead text; any other command leaves the
                // panel unchanged before sending.
                if (paraordernum.szCommand == "6418")
                {
                    string sbanlist = ResourceLib.GetString("CControlOrder.setting",typeof(CommonFrm));
                    //增加*进程*官方拦截名单
                    string sPro = ResourceLib.GetString("CControlOrder.softHeak", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sbanlist + parahostname + sPro;
                }
                if (paraordernum.szCommand == "6422")
                {
                    string sbanlistrm = ResourceLib.GetString("CControlOrder.cancing", typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.softHeak", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sbanlistrm + parahostname + sPro;
                }

                int iTimeOut = Timeout / 1000;
                int retVal = 0;
                int iPort = 15999;
                try
                {
                    //######连接服务器修改######
                    TcpClient client = new TcpClient(sdbserverip, iPort);
                    //#########################################
                    string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                    sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                    sSendMsg += "<PORT>15994<PORT-END>";   //端口不用修改
                    sSendMsg += "<EXENAME>" + paraordernum.guid + "<EXENAME-END>";
                    sSendMsg += "<SOFTWARENAME>" + paraordernum.ip + "<SOFTWARENAME-END>";
                    sSendMsg += "<TIMEOUT>" + iTimeOut + "<TIMEOUT-END>";  //客户端超时时间

                    // Padding by bytes to 400, measured once before the loop, e.g. 310 bytes gets
                    // 90 spaces.
                    byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);

                    for (int k = 0; k < (400 - bsSendMsg.Length); k++)
                    {
                        sSendMsg += " ";
                    }

                    bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                    NetworkStream nStream = client.GetStream();
                    // 20 s here, unlike the 30 s of the other command methods.
                    client.ReceiveTimeout = 1000 * 20;
                    nStream.Write(bsSendMsg, 0, bsSendMsg.Length);

                    bsSendMsg = new byte[10];
                    int ireadlength = nStream.Read(bsSendMsg, 0, bsSendMsg.Length);
                    client.Close();

                    string retRead = string.Empty;
                    retRead = System.Text.Encoding.Default.GetString(bsSendMsg, 0, ireadlength);
                    if (retRead != "" && retRead != null)
                        retVal = int.Parse(retRead);
                }
                catch
                {
                    retVal = 0;
                }

                _tag[i].iStatus = retVal;
                _tag[i].szCommand = paraordernum.szCommand;

                // Only a positive status counts as success; zero and negative replies take the
                // failure branch.
                if (_tag[i].iStatus > 0)
                {
                    if (paraordernum.szCommand == "6418")
                    {
                        string sList = ResourceLib.GetString("CControlOrder.blackList", typeof(CommonFrm));
                        string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                        string sSuccess = ResourceLib.GetString("CControlOrder.setSucess", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sSuccess;
                    }
                    if (paraordernum.szCommand == "6422")
                    {
                        string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                        string sPro = ResourceLib.GetString("CControlOrder.heakCancelSuccess", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sDev + parahostname + sPro;
                    }
                }
                else
                {
                    if (paraordernum.szCommand == "6418")
                    {
                        string sList = ResourceLib.GetString("CControlOrder.blackList", typeof(CommonFrm));
                        string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                        string sFiled = ResourceLib.GetString("CControlOrder.setFail", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sFiled;

                    }
                    if (paraordernum.szCommand == "6422")
                    {

                        string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                        string sPro = ResourceLib.GetString("CControlOrder.heakCanceFiled", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sDev + parahostname + sPro;
                    }
                }
            }
            catch (System.Exception ee)
            {
                // Exceptions outside the inner try, such as from the status bar or resource
                // lookups, also record status 0 and show the failure text.
                _tag[i].iStatus = 0;

                if (paraordernum.szCommand == "6418")
                {
                    string sList = ResourceLib.GetString("CControlOrder.blackList", typeof(CommonFrm));
                    string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                    string sFiled = ResourceLib.GetString("CControlOrder.setFail", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sFiled;

                }
                if (paraordernum.szCommand == "6422")
                {

                    string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.heakCanceFiled", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDev + parahostname + sPro;
                }
            }
        }
        #endregion

        #region 控制过程
        /// <summary>
        /// Unlike ControlHostSoftware, every entry moves the progress bar to i + 1 whether or not
        /// it is sent; only "6458" and "6459" entries are sent, and a single host is sent whatever
        /// its command.
        /// </summary>
        public void ControlHostSoftwareWhite()
        {
            char[] replybuff = new char[132];
            if (_hostName.Length > 1)
            {
                for (int i = 0; i < _hostName.Length; i++)
                {
                    #region 进度条
                    try
                    {
                        if (progressbar != null)
                        {
                            progressbar.Value = i + 1;
                            Thread.Sleep(10);
                        }
                    }
                    catch { }
                    #endregion

                    if (_send[i].szCommand == "6458" || _send[i].szCommand == "6459")
                        ControlSoftwareWhite(_hostName[i], _send[i], i);
                }
            }
            else if (_hostName.Length == 1)
            {
                ControlSoftwareWhite(_hostName[0], _send[0], 0);
            }
        }

        #endregion
        #region C++代码

        /// <summary>
        /// Same flow as ControlSoftware, but the message carries only COMMAND, CLIENTIP and PORT;
        /// guid and ip are not sent, and ip only feeds shostname for the status text.
        /// </summary>
        private void ControlSoftwareWhite(string parahostname, sendMessage paraordernum, int i)
        {
            string shostname = "";
            if (paraordernum.ip.IndexOf('<') < 0)
            {
                shostname = paraordernum.ip;
            }
            else
            {
                shostname = paraordernum.ip.Substring(0, paraordernum.ip.IndexOf('<'));
            }
            try
            {
                if (paraordernum.szCommand == "6458")
                {
                    string sbanlist = ResourceLib.GetString("CControlOrder.setting", typeof(CommonFrm));
                    string softwhitelist = ResourceLib.GetString("CControlOrder.softWarewhiteList", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sbanlist + parahostname + softwhitelist;
                }
                if (paraordernum.szCommand == "6459")
                {
                    string sbanlistrm = ResourceLib.GetString("CControlOrder.cancing", typeof(CommonFrm));
                    string softwhitelist = ResourceLib.GetString("CControlOrder.softWarewhiteList", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sbanlistrm + parahostname + softwhitelist;
                }

                int iTimeOut = Timeout / 1000;
                int retVal = 0;
                int iPort = 15999;
                try
                {
                    //######连接服务器修改######
                    TcpClient client = new TcpClient(sdbserverip, iPort);
                    //#########################################
                    string sSendMsg = "<COMMAND>" + paraordernum.szCommand + "<COMMAND-END>"; //协议方法
                    sSendMsg += "<CLIENTIP>" + parahostname + "<CLIENTIP-END>";   //客户端IP
                    sSendMsg += "<PORT>15994<PORT-END>>";

                    // Pads to 105 characters, e.g. a 70-character message gets 35 spaces.
                    int iSendMsgLength = sSendMsg.Length;
                    for (; iSendMsgLength < 105; iSendMsgLength++)
                    {
                        sSendMsg += " ";
                    }
                    byte[] bsSendMsg = System.Text.Encoding.Default.GetBytes(sSendMsg);
                    NetworkStream nStream = client.GetStream();
                    // 20 s receive timeout, as in ControlSoftware.
                    client.ReceiveTimeout = 1000 * 20;
                    nStream.Write(bsSendMsg, 0, bsSendMsg.Length);

                    bsSendMsg = new byte[10];
                    int ireadlength = nStream.Read(bsSendMsg, 0, bsSendMsg.Length);
                    client.Close();

                    string retRead = string.Empty;
                    retRead = System.Text.Encoding.Default.GetString(bsSendMsg, 0, ireadlength);
                    if (retRead != "" && retRead != null)
                        retVal = int.Parse(retRead);
                }
                catch
                {
                    retVal = 0;
                }

                _tag[i].iStatus = retVal;
                _tag[i].szCommand = paraordernum.szCommand;

                // Positive status picks the success text; zero or negative the failure text.
                if (_tag[i].iStatus > 0)
                {
                    if (paraordernum.szCommand == "6458")
                    {
                        string sList = ResourceLib.GetString("CControlOrder.whiteList", typeof(CommonFrm));
                        string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                        string sSuccess = ResourceLib.GetString("CControlOrder.setSucess", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sSuccess;
                    }
                    if (paraordernum.szCommand == "6459")
                    {
                        string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                        string sPro = ResourceLib.GetString("CControlOrder.whiteListCancelSuccess", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sDev + parahostname + sPro;
                    }
                }
                else
                {
                    if (paraordernum.szCommand == "6458")
                    {
                        string sList = ResourceLib.GetString("CControlOrder.whiteList", typeof(CommonFrm));
                        string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                        string sFiled = ResourceLib.GetString("CControlOrder.setFail", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sFiled;
                    }
                    if (paraordernum.szCommand == "6459")
                    {
                        string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                        string sPro = ResourceLib.GetString("CControlOrder.whiteListCancelFiled", typeof(CommonFrm));
                        statusbar.Panels[2].Text = sDev + parahostname + sPro;
                    }
                }
            }
            catch (System.Exception ee)
            {
                _tag[i].iStatus = 0;
                if (paraordernum.szCommand == "6458")
                {
                    string sList = ResourceLib.GetString("CControlOrder.whiteList", typeof(CommonFrm));
                    string sAt = ResourceLib.GetString("CControlOrder.at", typeof(CommonFrm));
                    string sFiled = ResourceLib.GetString("CControlOrder.setFail", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sList + shostname + sAt + parahostname + sFiled;
                }
                if (paraordernum.szCommand == "6459")
                {
                    string sDev = ResourceLib.GetString("CControlOrder.device", typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.whiteListCancelFiled", typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDev + parahostname + sPro;
                }
            }
        }

        #endregion

        #region 获取主机软件
        /// <summary>
        /// Fetches one file for host 0: sends _send[0] as a 512-byte block, reads a 132-byte header
        /// whose iStatus is the payload length, streams the payload into a file and then parses it.
        /// The stop flag is checked only after the header arrives, so the request has already
        /// reached the relay.
        /// </summary>
        public void Soft()
        {
            TcpClient client = null;
            NetworkStream nStream = null;
            try
            {
                tagMessage tagMess = new tagMessage();
                Type temp = new softMessage().GetType();
                Type tagMesstemp = tagMess.GetType();

                //事先发送一信息用来计数。
                string sTmp = _hostName[0];
                // File name from the host with dots turned into underscores: "pc.lab" becomes
                // "pc_lab".
                string sfilename = sTmp.Replace('.', '_');
                client = new TcpClient(sdbserverip, 15999);
                // Timeout is used in milliseconds here, not divided as in the command methods.
                client.ReceiveTimeout = Timeout;
                nStream = client.GetStream();
                nStream.WriteTimeout = 20000;
                byte[] bmessage = StructToBytes(_send[0]);
                nStream.Write(bmessage, 0, bmessage.Length);
                byte[] bReply = new byte[132];
                // One Read may return fewer than 132 bytes; BytesToStruct still reads the whole
                // buffer, whose unread bytes stay zero.
                int retbytes = nStream.Read(bReply, 0, bReply.Length);

                if (stopgetsoftGen == true)//停止获取
                {
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion

                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg;
                    return;
                }

                object tmpObj = BytesToStruct(bReply, tagMess.GetType());
                tagMess = (tagMessage)tmpObj;
                nStream.Flush();
                // A zero length means no data: the stream is closed, the done text is shown and
                // the form is told, with no file written.
                if (tagMess.iStatus == 0)
                {
                    nStream.Close();
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                    return;
                }

                if (bSoft)
                {//获取进程信息
                    // Deleting first and then opening in Append mode gives a fresh file each time,
                    // so an earlier download for the same host does not mix in.
                    if (!Directory.Exists(apppath + "\\soft"))
                    {
                        Directory.CreateDirectory(apppath + "\\soft");
                    }
                    if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                    {
                        File.Delete(apppath + "\\soft\\" + sfilename + ".txt");
                    }
                    f = new FileStream(apppath + "\\soft\\" + sfilename + ".txt",
                        FileMode.Append, FileAccess.Write);
                }
                else
                {//获取日志信息
                    if (!Directory.Exists(apppath + "\\Record"))
                    {
                        Directory.CreateDirectory(apppath + "\\Record");
                    }
                    if (!Directory.Exists(apppath + "\\Record\\Agent"))
                    {
                        Directory.CreateDirectory(apppath + "\\Record\\Agent");
                    }

                    if (File.Exists(apppath + "\\Record\\Agent\\" + sfilename + ".log"))
                    {
                        File.Delete(apppath + "\\Record\\Agent\\" + sfilename + ".log");
                    }
                    f = new FileStream(apppath + "\\Record\\Agent\\" + sfilename + ".log",
                        FileMode.Append, FileAccess.Write);
                }
                // Chunk size is the payload length capped at 16 KB: 50000 bytes are read in
                // 16384-byte chunks, 3000 bytes in one 3000-byte chunk. A negative length throws
                // here and ends in the catch.
                byte[] byresult = new byte[Math.Min(tagMess.iStatus, 1024 * 16)];
                // Stops when the relay closes the stream or the file reaches the announced length;
                // bytes past that length in the last chunk are kept.
                while ((retbytes = nStream.Read(byresult, 0, byresult.Length)) > 0)
                {
                    f.Write(byresult, 0, retbytes);
                    f.Flush();
                    nStream.Flush();
                    if (f.Length >= tagMess.iStatus)
                    {
                        f.Close();
                        break;
                    }
                }
                if (f != null)
                    f.Close();

                nStream.Close();
                client.Close();
                // Process lists are parsed into both list views and the host name goes to
                // listview.Tag; logs are shown by ReadRecord, which replaces listview's items.
                if (bSoft)
                {
                    //读取文件
                    LoadSoft(apppath + "\\soft\\" + sfilename + ".txt");
                    listview.Tag = _hostName[0].ToString();
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                }
                else
                {
                    ReadRecord(apppath + "\\Record\\Agent\\" + sfilename + ".log", true);
                }
            }
            catch
            {
                // Any failure closes what was opened, then reports on the status bar for process
                // lists or in a message box for logs.
                if (f != null)
                    f.Close();
                if (nStream != null)
                    nStream.Close();
                if (client != null)
                    client.Close();
                if (bSoft)
                {
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                }
                else
                {
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                    string hasText=ResourceLib.GetString("CControlOrder.systemTips",typeof(CommonFrm));
                    MessageBox.Show(sDeviceMsg, hasText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Fetches one file per host in order, each over its own connection, by writing the host
        /// into _send[0].ip before marshaling, so afterwards _send[0].ip holds the last host. A
        /// failure for one host is swallowed and the loop moves on; the stop flag or an exception
        /// outside the per-host try ends it early.
        /// </summary>
        public void GroupSoft()
        {
            TcpClient client = null;
            NetworkStream nStream = null;
            try
            {
                tagMessage tagMess = new tagMessage();
                Type temp = new softMessage().GetType();
                Type tagMesstemp = tagMess.GetType();
                //事先发送一信息用来计数。
                for (int i = 0; i < _hostName.Length; i++)
                {
                    #region 进度条
                    if (progressbar != null)
                    {
                        // Value i + 1 for host index i, so after three hosts it reads 3.
                        progressbar.Value = i + 1;
                    }
                    #endregion
                    // When the stop flag is seen, the form is told and the loop returns at once.
                    if (stopgetsoftGen == true)//停止获取
                    {
                        #region 进度条
                        if (frmsoftware != null)
                        {
                            callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                        }
                        #endregion

                        string sDeviceMsg = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                        statusbar.Panels[2].Text = sDeviceMsg;
                        return;
                    }

                    string sggwork = _hostName[i];
                    string sfilename = sggwork.Replace('.', '_');

                    // Shows which host is being fetched before the connection is opened, so a slow
                    // connect leaves that host's name on the panel.
                    string sGetting = ResourceLib.GetString("CControlOrder.getting",typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.softInforMation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sGetting + _hostName[i] + sPro;
                    try
                    {
                        client = new TcpClient(sdbserverip, 15999);
                        client.ReceiveTimeout = Timeout;
                        nStream = client.GetStream();
                        nStream.WriteTimeout = 20000;
                        // The host replaces the request ip, which is what the relay reads to pick
                        // the target.
                        _send[0].ip = _hostName[i].ToString();
                        byte[] bmessage = StructToBytes(_send[0]);
                        nStream.Write(bmessage, 0, bmessage.Length);
                        byte[] bReply = new byte[132];
                        int retbytes = nStream.Read(bReply, 0, bReply.Length);
                        object tmpObj = BytesToStruct(bReply, tagMess.GetType());
                        tagMess = (tagMessage)tmpObj;
                        nStream.Flush();
                        if (bSoft)
                        {//获取进程信息

                            if (!Directory.Exists(apppath + "\\soft"))
                            {
                                Directory.CreateDirectory(apppath + "\\soft");
                            }
                            if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                            {
                                File.Delete(apppath + "\\soft\\" + sfilename + ".txt");
                            }
                            f = new FileStream(apppath + "\\soft\\" + sfilename + ".txt",
                                FileMode.Append, FileAccess.Write);
                        }
                        else
                        {//获取日志信息
                            if (!Directory.Exists(apppath + "\\Record"))
                            {
                                Directory.CreateDirectory(apppath + "\\Record");
                            }
                            if (!Directory.Exists(apppath + "\\Record\\Agent"))
                            {
                                Directory.CreateDirectory(apppath + "\\Record\\Agent");
                            }

                            if (File.Exists(apppath + "\\Record\\Agent\\" + sfilename + ".log"))
                            {
                                File.Delete(apppath + "\\Record\\Agent\\" + sfilename + ".log");
                            }
                            f = new FileStream(apppath + "\\Record\\Agent\\" + sfilename + ".log",
                                FileMode.Append, FileAccess.Write);
                        }
                        // Same 16 KB chunk cap and copy loop as Soft.
                        byte[] byresult = new byte[Math.Min(tagMess.iStatus, 1024 * 16)];
                        while ((retbytes = nStream.Read(byresult, 0, byresult.Length)) > 0)
                        {
                            f.Write(byresult, 0, retbytes);
                            f.Flush();
                            nStream.Flush();
                            if (f.Length >= tagMess.iStatus)
                            {
                                f.Close();
                                break;
                            }
                        }

                        if (f != null)
                            f.Close();
                        nStream.Close();
                        client.Close();

                        if (bSoft)
                        {
                            //读取文件
                            LoadSoft(apppath + "\\soft\\" + sfilename + ".txt");
                        }
                        else
                        {
                            ReadRecord(apppath + "\\Record\\Agent\\" + sfilename + ".log", true);
                        }
                        // 50 ms pause before the next host.
                        System.Threading.Thread.Sleep(50);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // Tag becomes the host count followed by each host after a slash: hosts "a" and
                // "b" give "2/a/b". The first assignment stores an int, and adding "/" turns the
                // Tag into a string.
                listview.Tag = _hostName.Length;
                for (int i = 0; i < _hostName.Length; i++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[i];
                }

                string sGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = sGetOver;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch (System.Exception ee)
            {
                // Reached only by failures outside the per-host try; open resources are closed and
                // the error is reported.
                if (f != null)
                    f.Close();
                if (nStream != null)
                    nStream.Close();
                if (client != null)
                    client.Close();
                if (bSoft)
                {
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                }
                else
                {
                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                    string hasText = ResourceLib.GetString("CControlOrder.systemTips",typeof(CommonFrm));
                    MessageBox.Show(sDeviceMsg, hasText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region 读取文件信息
        /// <summary>
        /// Parses a process file into two lists. Lines containing ']' are entry headers such as
        /// "[app.exe]", whose first and last characters are cut to give "app.exe". Headers before
        /// the "Current Run Process" line go to lvhack with a FileDescription line and a time line;
        /// later headers go to listview with a FileDescription line and the allow text. An entry
        /// already present by name is still read but not added.
        /// </summary>
        public void LoadSoft(string path)
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sTemp;
                // True until the marker line is seen; selects which list the following entries go
                // to.
                bool bHack = true;
                while ((sTemp = sr.ReadLine()) != null)
                {
                    bool bsame = false;
                    string sanasis = ResourceLib.GetString("CControlOrder.analyinProcingInformation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sanasis;
                    // A line is a header when it has ']' and is not the marker line; a header
                    // shorter than two characters makes Substring throw, which ends parsing with
                    // the error text.
                    if (sTemp.IndexOf("]") != -1 && sTemp.IndexOf("Current Run Process") == -1)
                    {
                        if (bHack)
                        {
                            ListViewItem lvTemp;
                            lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                            // Tag holds the name until a FileDescription line replaces it with 1
                            // here (or 0 in the listview branch).
                            lvTemp.Tag = lvTemp.SubItems[0].Text;
                            for (int i = 0; i < lvhack.Items.Count; i++)
                            {
                                if (lvTemp.Tag.ToString() == lvhack.Items[i].SubItems[0].Text.ToString())
                                {
                                    bsame = true;
                                    break;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("FileDescription=") != -1)
                                {
                                    // 16 is the length of "FileDescription="; the value
                                    // round-trips through Encoding.Default, which leaves
                                    // characters of that code page unchanged.
                                    byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                    lvTemp.SubItems.Add(System.Text.Encoding.Default.GetString(bTemp));
                                    lvTemp.Tag = 1;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("forbid") != -1)
                                {
                                    // Drops the first seven characters of the time line; a
                                    // non-empty rest is shown after the stop-time text, an empty
                                    // rest as an empty column. A line shorter than seven
                                    // characters throws into the catch.
                                    sTemp = sTemp.Substring(7);
                                    if (sTemp.Length != 0)
                                    {
                                        string strTip = ResourceLib.GetString("CControlOrder.stopTime",typeof(CommonFrm));
                                        lvTemp.SubItems.Add(strTip + sTemp);
                                    }
                                    else
                                    {
                                        lvTemp.SubItems.Add("");
                                    }
                                }
                                else
                                {
                                    // Lines without "forbid" are shown as allowed times, also with
                                    // the first seven characters dropped.
                                    sTemp = sTemp.Substring(7);
                                    string strTip = ResourceLib.GetString("CControlOrder.alowTime",typeof(CommonFrm));
                                    lvTemp.SubItems.Add(strTip + sTemp);
                                }
                            }
                            if (!bsame)
                            lvhack.Items.Add(lvTemp);

                        }
                        else
                        {
                            ListViewItem lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                            lvTemp.Tag = lvTemp.SubItems[0].Text;
                            for (int i = 0; i < listview.Items.Count; i++)
                            {
                                if (lvTemp.Tag.ToString() == listview.Items[i].SubItems[0].Text.ToString())
                                {
                                    bsame = true;
                                    break;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("FileDescription=") != -1)
                                {
                                    byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                    lvTemp.SubItems.Add(System.Text.Encoding.Default.GetString(bTemp));
                                    string strTip = ResourceLib.GetString("CControlOrder.alow",typeof(CommonFrm));
                                    lvTemp.SubItems.Add(strTip);
                                    lvTemp.Tag = 0;
                                }
                            }
                            if (!bsame)
                            listview.Items.Add(lvTemp);
                        }

                    }
                    // Tested on whatever line sTemp holds last, which after an entry is the final
                    // line read for it.
                    if (sTemp.IndexOf("Current Run Process") != -1)
                    {
                        bHack = false;
                    }
                }
                string hsGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = hsGetOver;
                fs.Close();
                sr.Close();
            }
            catch
            {
                fs.Close();
                sr.Close();
                string hsLoadingErrorMessage = ResourceLib.GetString("CControlOrder.loadingErrorMessage",typeof(CommonFrm));
                statusbar.Panels[2].Text = hsLoadingErrorMessage;
            }
        }
        #endregion
        #region 获取黑名单
        /// <summary>
        /// Builds the blacklist view for host 0 from the file an earlier Soft fetch left in the
        /// soft folder, with no network traffic; without that file only the reference table is
        /// listed.
        /// </summary>
        public void BanSoft()
        {
            try
            {
                string sTmp = _hostName[0];
                string sfilename = sTmp.Replace('.', '_');

                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                {
                    //读取文件
                    LoadBanSoft(apppath + "\\soft\\" + sfilename + ".txt");
                }
                else
                {
                    LoadBanSoft2();

                }
                // Set on both paths so the view records which host it shows.
                listview.Tag = _hostName[0].ToString();
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch
            {
                string sMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                statusbar.Panels[2].Text = sMsg;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
        }
        #endregion
        #region 获取黑名单(多台机器)
        /// <summary>
        /// Group form of BanSoft: for each host it reads that host's saved file, or lists the
        /// reference table when none exists, then writes the count/host Tag as in GroupSoft.
        /// Reference rows already listed are skipped by the name check in LoadBanSoft2.
        /// </summary>
        public void BanGroupSoft()
        {
            try
            {
                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                for (int i = 0; i < _hostName.Length; i++)
                {
                    #region 进度条
                    if (progressbar != null)
                    {
                        progressbar.Value = i + 1;
                    }
                    #endregion

                    if (stopgetsoftGen == true)//停止获取
                    {
                        #region 进度条
                        if (frmsoftware != null)
                        {
                            callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                        }
                        #endregion

                        string sStopGet = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                        statusbar.Panels[2].Text = sStopGet;
                        return;
                    }
                    string sggwork = _hostName[i];
                    string sfilename = sggwork.Replace('.', '_');

                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.getting",typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.softHeak",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg + _hostName[i] + sPro;
                    // Each found file is parsed into the same lists, so entries from all hosts
                    // accumulate, with duplicates dropped by name.
                    if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                    {
                        //读取文件
                        LoadBanSoft(apppath + "\\soft\\" + sfilename + ".txt");
                    }
                    else
                    {
                        LoadBanSoft2();
                    }
                    System.Threading.Thread.Sleep(50);
                }
                listview.Tag = _hostName.Length;
                for (int i = 0; i < _hostName.Length; i++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[i];
                }

                string sGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = sGetOver;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch
            {
                string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                statusbar.Panels[2].Text = sDeviceMsg;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
        }

        #endregion
        #region 读取文件黑名单信息
        /// <summary>
        /// Reads the part of a process file before the marker line into lvhack, removing each name
        /// it finds from the reference table, then lists the remaining reference rows in listview.
        /// _GeneralSoftwaredt must be set, since every header reads it.
        /// </summary>
        public void LoadBanSoft(string path)
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sTemp;
                while ((sTemp = sr.ReadLine()) != null)
                {

                    // Everything after the marker is ignored here, unlike LoadSoft.
                    if (sTemp.IndexOf("Current Run Process") != -1)
                    {
                        break;
                    }
                    bool bsame = false;
                    string sanasis = ResourceLib.GetString("CControlOrder.analyinProcingInformation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sanasis;
                    if (sTemp.IndexOf("]") != -1 && sTemp.IndexOf("Current Run Process") == -1)
                    {
                        ListViewItem lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                        lvTemp.Tag = lvTemp.SubItems[0].Text;
                        #region 移除标准参考软件中已在黑名单中的软件
                        if (_GeneralSoftwaredt.Rows.Count > 0)
                        {
                            // Single quotes are doubled for the DataTable filter, so a name o'x
                            // becomes 'o''x'. Only the first matching row is removed.
                            DataRow[] rows = _GeneralSoftwaredt.Select("SoftwareEXEName = '" + lvTemp.Tag.ToString().Replace("'", "''") + "'");
                            if (rows.Length > 0)
                            {
                                _GeneralSoftwaredt.Rows.Remove(rows[0]);
                            }
                        }
                        #endregion
                        for (int i = 0; i < lvhack.Items.Count; i++)
                        {
                            if (lvTemp.Tag.ToString() == lvhack.Items[i].SubItems[0].Text.ToString())
                            {

                                bsame = true;
                                break;
                            }
                        }
                        if ((sTemp = sr.ReadLine()) != null)
                        {
                            if (sTemp.IndexOf("FileDescription=") != -1)
                            {
                                byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                lvTemp.SubItems.Add(System.Text.Encoding.Default.GetString(bTemp));
                                lvTemp.Tag = 1;
                                
                            }
                        }
                        if ((sTemp = sr.ReadLine()) != null)
                        {
                            if (sTemp.IndexOf("forbid") != -1)
                            {
                                sTemp = sTemp.Substring(7);
                                if (sTemp.Length != 0)
                                {
                                    string strTip = ResourceLib.GetString("CControlOrder.stopTime",typeof(CommonFrm));
                                    lvTemp.SubItems.Add(strTip + sTemp);
                                }
                                else
                                {
                                    lvTemp.SubItems.Add("");
                                }
                            }
                            else
                            {
                                sTemp = sTemp.Substring(7);
                                string strTip = ResourceLib.GetString("CControlOrder.alowTime",typeof(CommonFrm));
                                lvTemp.SubItems.Add(strTip + sTemp);
                            }
                        }
                        if (!bsame)
                        {
                            lvhack.Items.Add(lvTemp);
                        }
                    }
                }

                #region 添加标准参考软件
                // Adds each remaining reference row whose exe name is not already in listview's
                // first column; bSame stays true when no existing item matches.
                for (int i = 0; i < _GeneralSoftwaredt.Rows.Count; i++)
                {
                    ListViewItem lvTemp = new ListViewItem(_GeneralSoftwaredt.Rows[i]["SoftwareEXEName"].ToString());
                    lvTemp.SubItems.Add(_GeneralSoftwaredt.Rows[i]["SoftwareName"].ToString());
                    string strTip = ResourceLib.GetString("CControlOrder.alow",typeof(CommonFrm));
                    lvTemp.SubItems.Add(strTip);
                    bool bSame = true;
                    lvTemp.Tag = lvTemp.SubItems[0].Text;
                    for (int k = 0; k < listview.Items.Count; k++)
                    {
                        if (lvTemp.Tag.ToString() == listview.Items[k].SubItems[0].Text.ToString())
                        {

                            bSame = false;
                            break;
                        }
                    }
                    if (bSame)
                    {
                        // Tag 0, the same value LoadSoft gives allowed entries.
                        lvTemp.Tag = 0;
                        listview.Items.Add(lvTemp);
                    }
                }
                #endregion
                string shsgetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = shsgetOver;
                fs.Close();
                sr.Close();
            }
            catch
            {
                fs.Close();
                sr.Close();
                string sLoadingErrorMessage = ResourceLib.GetString("CControlOrder.loadingErrorMessage",typeof(CommonFrm));
                statusbar.Panels[2].Text = sLoadingErrorMessage;
            }
        }

        /// <summary>
        /// Lists every reference row that listview does not already hold, without reading any file;
        /// the table itself is not changed.
        /// </summary>
        public void LoadBanSoft2()
        {
            try
            {
                int i;
                for (i = 0; i < _GeneralSoftwaredt.Rows.Count; i++)
                {
                    ListViewItem lvTemp = new ListViewItem(_GeneralSoftwaredt.Rows[i]["SoftwareEXEName"].ToString());
                    lvTemp.SubItems.Add(_GeneralSoftwaredt.Rows[i]["SoftwareName"].ToString());
                    string strTip = ResourceLib.GetString("CControlOrder.alow",typeof(CommonFrm));
                    lvTemp.SubItems.Add(strTip);
                    bool bSame = true;
                    lvTemp.Tag = lvTemp.SubItems[0].Text;
                    for (int k = 0; k < listview.Items.Count; k++)
                    {
                        if (lvTemp.Tag.ToString() == listview.Items[k].SubItems[0].Text.ToString())
                        {

                            bSame = false;
                            break;
                        }
                    }
                    if (bSame)
                    {
                        lvTemp.Tag = 0;
                        listview.Items.Add(lvTemp);
                    }
                }
                string shsGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = shsGetOver;
            }
            catch
            {
                string sLoadingErrorMessage = ResourceLib.GetString("CControlOrder.loadingErrorMessage",typeof(CommonFrm));
                statusbar.Panels[2].Text = sLoadingErrorMessage;
            }
        }
        #endregion
        #region 获取本地化黑名单
        /// <summary>
        /// Like BanSoft but parses with LoadBanLocalizeSoft, which leaves the reference table
        /// alone; with no saved file only the done text is shown.
        /// </summary>
        public void BanLocalizeSoft()
        {
            try
            {
                string sTmp = _hostName[0];
                string sfilename = sTmp.Replace('.', '_');
                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                {
                    //读取文件
                    LoadBanLocalizeSoft(apppath + "\\soft\\" + sfilename + ".txt");
                }
                else
                {
                    string sMsg = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sMsg;
                }
                listview.Tag = _hostName[0].ToString();
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch
            {
                string sMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                statusbar.Panels[2].Text = sMsg;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
        }
        #endregion

        #region 获取本地化黑名单(多台机器)
        /// <summary>
        /// Group form of BanLocalizeSoft; hosts without a saved file are skipped without a message.
        /// </summary>
        public void BanGroupLocalizeSoft()
        {
            try
            {
                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                for (int i = 0; i < _hostName.Length; i++)
                {
                    #region 进度条
                    if (progressbar != null)
                    {
                        progressbar.Value = i + 1;
                    }
                    #endregion
                    if (stopgetsoftGen == true)//停止获取
                    {
                        #region 进度条
                        if (frmsoftware != null)
                        {
                            callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                        }
                        #endregion
                        string sStopGet = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                        statusbar.Panels[2].Text = sStopGet;
                        return;
                    }
                    string sggwork = _hostName[i];
                    string sfilename = sggwork.Replace('.', '_');

                    string sDeviceMsg = ResourceLib.GetString("CControlOrder.getting",typeof(CommonFrm));
                    string sPro = ResourceLib.GetString("CControlOrder.softHeak",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sDeviceMsg + _hostName[i] + sPro;
                    if (File.Exists(apppath + "\\soft\\" + sfilename + ".txt"))
                    {
                        //读取文件
                        LoadBanLocalizeSoft(apppath + "\\soft\\" + sfilename + ".txt");
                    }
                    System.Threading.Thread.Sleep(50);
                }
                listview.Tag = _hostName.Length;
                for (int i = 0; i < _hostName.Length; i++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[i];
                }
                string sMsg = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = sMsg;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch
            {
                string sDeviceMsg = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                statusbar.Panels[2].Text = sDeviceMsg;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
        }
        #endregion
        #region 读取文件黑名单信息
        /// <summary>
        /// Same parsing as the first part of LoadBanSoft, into lvhack only, without touching the
        /// reference table or listview.
        /// </summary>
        public void LoadBanLocalizeSoft(string path)
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sTemp;
                while ((sTemp = sr.ReadLine()) != null)
                {

                    if (sTemp.IndexOf("Current Run Process") != -1)
                    {
                        break;
                    }
                    bool bsame = false;
                    string sanasis = ResourceLib.GetString("CControlOrder.analyinProcingInformation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sanasis;
                    if (sTemp.IndexOf("]") != -1 && sTemp.IndexOf("Current Run Process") == -1)
                    {
                        ListViewItem lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                        lvTemp.Tag = lvTemp.SubItems[0].Text;
                        for (int i = 0; i < lvhack.Items.Count; i++)
                        {
                            if (lvTemp.Tag.ToString() == lvhack.Items[i].SubItems[0].Text.ToString())
                            {
                                bsame = true;
                                break;
                            }
                        }
                        if ((sTemp = sr.ReadLine()) != null)
                        {
                            if (sTemp.IndexOf("FileDescription=") != -1)
                            {
                                byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                lvTemp.SubItems.Add(System.Text.Encoding.Default.GetString(bTemp));
                                lvTemp.Tag = 1;
                            }
                        }
                        if ((sTemp = sr.ReadLine()) != null)
                        {
                            if (sTemp.IndexOf("forbid") != -1)
                            {
                                sTemp = sTemp.Substring(7);
                                if (sTemp.Length != 0)
                                {
                                    string strTip = ResourceLib.GetString("CControlOrder.stopTime",typeof(CommonFrm));
                                    lvTemp.SubItems.Add(strTip + sTemp);
                                }
                                else
                                {
                                    lvTemp.SubItems.Add("");
                                }
                            }
                            else
                            {
                                sTemp = sTemp.Substring(7);
                                string strTip = ResourceLib.GetString("CControlOrder.alowTime",typeof(CommonFrm));
                                lvTemp.SubItems.Add(strTip + sTemp);
                            }
                        }
                        if (!bsame)
                        {
                            lvhack.Items.Add(lvTemp);
                        }
                    }
                }
                string shsGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = shsGetOver;
                fs.Close();
                sr.Close();
            }
            catch
            {
                fs.Close();
                sr.Close();
                string sLoadingErrorMessage = ResourceLib.GetString("CControlOrder.loadingErrorMessage",typeof(CommonFrm));
                statusbar.Panels[2].Text = sLoadingErrorMessage;
            }
        }
        #endregion

        #region 发送命令
        /// <summary>
        /// Whitelist counterpart of Soft, saving into soft\white. The file is parsed only when
        /// bSoft is true; otherwise it stays on disk and the form is not told.
        /// </summary>
        public void SoftWhite()
        {
            TcpClient client = null;
            NetworkStream nStream = null;
            try
            {
                tagMessage tagMess = new tagMessage();
                Type temp = new softMessage().GetType();
                Type tagMesstemp = tagMess.GetType();

                //事先发送一信息用来计数。
                string sTmp = _hostName[0];
                string sfilename = sTmp.Replace('.', '_');
                client = new TcpClient(sdbserverip, 15999);
                client.ReceiveTimeout = Timeout;
                nStream = client.GetStream();
                nStream.WriteTimeout = 20000;
                byte[] bmessage = StructToBytes(_send[0]);
                nStream.Write(bmessage, 0, bmessage.Length);
                byte[] bReply = new byte[132];
                int retbytes = nStream.Read(bReply, 0, bReply.Length);

                #region 进度条
                // Checked after the header read, as in Soft.
                if (stopgetsoftGen == true)
                {
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }

                    string sStopGet = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sStopGet;
                    return;
                }
                #endregion



                object tmpObj = BytesToStruct(bReply, tagMess.GetType());
                tagMess = (tagMessage)tmpObj;
                nStream.Flush();
                if (tagMess.iStatus == 0)
                {
                    nStream.Close();
                    string ssameOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                    statusbar.Panels[2].Text = ssameOver;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                    return;
                }
                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                //添加白名单路径创建
                if (!Directory.Exists(apppath + "\\soft\\white"))
                {
                    Directory.CreateDirectory(apppath + "\\soft\\white");
                }
                
                if (File.Exists(apppath + "\\soft\\white\\" + sfilename + ".txt"))
                {
                    File.Delete(apppath + "\\soft\\white\\" + sfilename + ".txt");
                }
                f = new FileStream(apppath + "\\soft\\white\\" + sfilename + ".txt",
                   FileMode.Append, FileAccess.Write);
                // Same 16 KB cap as Soft: a 20000-byte payload is read in chunks of 16384 and
                // 3616.
                byte[] byresult = new byte[Math.Min(tagMess.iStatus, 1024 * 16)];
                while ((retbytes = nStream.Read(byresult, 0, byresult.Length)) > 0)
                {
                    f.Write(byresult, 0, retbytes);
                    f.Flush();
                    nStream.Flush();
                    // Completion needs the file length to equal the announced length exactly;
                    // otherwise the loop keeps reading until the relay closes the stream.
                    if (f.Length == tagMess.iStatus)
                    {
                        f.Close();
                        break;
                    }
                }
                if (f != null)
                    f.Close();

                nStream.Close();
                client.Close();
                if (bSoft)
                {
                    //读取白名单路径
                    LoadSoftWhite(apppath + "\\soft\\white\\" + sfilename + ".txt");
                    listview.Tag = _hostName[0].ToString();
                    string sGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sGetOver;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                }
            }
            catch
            {
                if (f != null)
                    f.Close();
                if (nStream != null)
                    nStream.Close();
                if (client != null)
                    client.Close();
                string sCannotGetInfgoalMachine = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                statusbar.Panels[2].Text = sCannotGetInfgoalMachine;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
        }

        /// <summary>
        /// Whitelist counterpart of GroupSoft: one connection per host with _send[0].ip set to the
        /// host, files under soft\white, and each file parsed with LoadSoftWhite whatever bSoft
        /// holds.
        /// </summary>
        public void GroupSoftWhite()
        {
            TcpClient client = null;
            NetworkStream nStream = null;
            try
            {
                tagMessage tagMess = new tagMessage();
                Type temp = new softMessage().GetType();
                Type tagMesstemp = tagMess.GetType();
                #region 添加黑白名单临时文件夹
                // Folders are made once before the loop, since every host writes into soft\white.
                if (!Directory.Exists(apppath + "\\soft"))
                {
                    Directory.CreateDirectory(apppath + "\\soft");
                }
                //添加本批计算机白名单路径创建
                if (!Directory.Exists(apppath + "\\soft\\white"))
                {
                    Directory.CreateDirectory(apppath + "\\soft\\white");
                }

                #endregion
                for (int i = 0; i < _hostName.Length; i++)
                {
                    #region 进度条
                    if (progressbar != null)
                    {
                        progressbar.Value = i + 1;
                    }
                    #endregion
                    if (stopgetsoftGen == true)//停止获取
                    {
                        #region 进度条
                        if (frmsoftware != null)
                        {
                            callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                        }
                        #endregion

                        string sStopGet = ResourceLib.GetString("CControlOrder.stopGet",typeof(CommonFrm));
                        statusbar.Panels[2].Text = sStopGet;
                        return;
                    }

                    string sggwork = _hostName[i];
                    string sfilename = sggwork.Replace('.', '_');

                    string sgetingwork = ResourceLib.GetString("CControlOrder.getting",typeof(CommonFrm));
                    string sSoftInfromation = ResourceLib.GetString("CControlOrder.softInforMation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sgetingwork + _hostName[i] + sSoftInfromation;
                    try
                    {
                        client = new TcpClient(sdbserverip, 15999);
                        client.ReceiveTimeout = Timeout;
                        nStream = client.GetStream();
                        nStream.WriteTimeout = 20000;
                        // As in GroupSoft, the request carries the current host in its ip field.
                        _send[0].ip = _hostName[i].ToString();
                        byte[] bmessage = StructToBytes(_send[0]);
                        nStream.Write(bmessage, 0, bmessage.Length);
                        byte[] bReply = new byte[132];
                        int retbytes = nStream.Read(bReply, 0, bReply.Length);
                        object tmpObj = BytesToStruct(bReply, tagMess.GetType());
                        tagMess = (tagMessage)tmpObj;
                        nStream.Flush();

                        if (File.Exists(apppath + "\\soft\\white\\" + sfilename + ".txt"))
                        {
                            File.Delete(apppath + "\\soft\\white\\" + sfilename + ".txt");
                        }
                        f = new FileStream(apppath + "\\soft\\white\\" + sfilename + ".txt",
                           FileMode.Append, FileAccess.Write);
                        byte[] byresult = new byte[Math.Min(tagMess.iStatus, 1024 * 16)];
                        while ((retbytes = nStream.Read(byresult, 0, byresult.Length)) > 0)
                        {
                            f.Write(byresult, 0, retbytes);
                            f.Flush();
                            nStream.Flush();
                            if (f.Length == tagMess.iStatus)
                            {
                                f.Close();
                                break;
                            }
                        }
                        if (f != null)
                            f.Close();
                        nStream.Close();
                        client.Close();
                        // Parsed right after each download, so entries from all hosts collect in
                        // the same two lists.
                        LoadSoftWhite(apppath + "\\soft\\white\\" + sfilename + ".txt");
                        System.Threading.Thread.Sleep(50);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                // Same count/host Tag format as GroupSoft, e.g. "2/a/b".
                listview.Tag = _hostName.Length;
                for (int i = 0; i < _hostName.Length; i++)
                {
                    listview.Tag = listview.Tag + "/" + _hostName[i];
                }
                string sGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = sGetOver;
                #region 进度条
                if (frmsoftware != null)
                {
                    callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                }
                #endregion
            }
            catch (System.Exception ee)
            {
                if (f != null)
                    f.Close();
                if (nStream != null)
                    nStream.Close();
                if (client != null)
                    client.Close();
                {
                    string sCannotGetInfgoalMachine = ResourceLib.GetString("CControlOrder.cannotGetInfgoalMachine",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sCannotGetInfgoalMachine;
                    #region 进度条
                    if (frmsoftware != null)
                    {
                        callfunction.SendMessage(frmsoftware.Handle.ToInt32(), 1130, 100, 200);
                    }
                    #endregion
                }
            }
        }
        #endregion
        #region 文件信息
        /// <summary>
        /// Parses a whitelist file. Entries hold the description in the first column and the exe
        /// name in the second, so duplicates are found by comparing the header name with column 1
        /// of existing items. Before the marker, entries go to lvhack with description, name, user
        /// and time; after it, to listview with description, name, user and the ban-on text.
        /// </summary>
        public void LoadSoftWhite(string path)
        {
            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sTemp;
                bool bHack = true;
                while ((sTemp = sr.ReadLine()) != null)
                {
                    bool bsame = false;
                    string sanasis = ResourceLib.GetString("CControlOrder.analyinProcingInformation",typeof(CommonFrm));
                    statusbar.Panels[2].Text = sanasis;
                    if (sTemp.IndexOf("]") != -1 && sTemp.IndexOf("Current Run Process") == -1)
                    {
                        if (bHack)
                        {
                            ListViewItem lvTemp;
                            lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                            lvTemp.Tag = lvTemp.SubItems[0].Text;
                            for (int i = 0; i < lvhack.Items.Count; i++)
                            {
                                // Compares with column 1, where this parser puts the exe name.
                                if (lvTemp.Tag.ToString() == lvhack.Items[i].SubItems[1].Text.ToString())
                                {
                                    bsame = true;
                                    break;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("FileDescription=") != -1)
                                {
                                    byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                    // The description replaces the header text in column 0, and
                                    // the header text, still held in Tag, moves to column 1.
                                    lvTemp.SubItems[0].Text = System.Text.Encoding.Default.GetString(bTemp);
                                    lvTemp.SubItems.Add(lvTemp.Tag.ToString());
                                    lvTemp.Tag = 1;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("UserName=") != -1)
                                {
                                    // 9 is the length of "UserName="; an empty value leaves the
                                    // user column empty, and a line without that prefix makes it
                                    // read Administrator.
                                    sTemp = sTemp.Substring(9);
                                    if (sTemp.Length != 0)
                                    {
                                        lvTemp.SubItems.Add(sTemp);
                                    }
                                    else
                                    {
                                        lvTemp.SubItems.Add("");
                                    }
                                }
                                else
                                {
                                    lvTemp.SubItems.Add("Administrator");
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                // Only lines containing "forbid" add a time column, shown after
                                // the allow-time text; other lines add none.
                                if (sTemp.IndexOf("forbid") != -1)
                                {
                                    sTemp = sTemp.Substring(7);
                                    if (sTemp.Length != 0)
                                    {
                                        string strTip = ResourceLib.GetString("CControlOrder.alowTime",typeof(CommonFrm));
                                        lvTemp.SubItems.Add(strTip + sTemp);
                                    }
                                    else
                                    {
                                        lvTemp.SubItems.Add("");
                                    }
                                }                                
                            }
                            if (!bsame)
                                lvhack.Items.Add(lvTemp);

                        }
                        else
                        {
                            ListViewItem lvTemp = new ListViewItem(sTemp.Substring(1, sTemp.Length - 2));
                            lvTemp.Tag = lvTemp.SubItems[0].Text;
                            for (int i = 0; i < listview.Items.Count; i++)
                            {
                                if (lvTemp.Tag.ToString() == listview.Items[i].SubItems[1].Text.ToString())
                                {
                                    bsame = true;
                                    break;
                                }
                            }
                            if ((sTemp = sr.ReadLine()) != null)
                            {
                                if (sTemp.IndexOf("FileDescription=") != -1)
                                {
                                    byte[] bTemp = System.Text.Encoding.Default.GetBytes(sTemp.Substring(16));
                                    lvTemp.SubItems[0].Text = System.Text.Encoding.Default.GetString(bTemp);
                                    lvTemp.SubItems.Add(lvTemp.Tag.ToString());
                                    // Here the user line is read only when a FileDescription line
                                    // was found, and an empty user value also becomes
                                    // Administrator.
                                    if ((sTemp = sr.ReadLine()) != null)
                                    {
                                        if (sTemp.IndexOf("UserName=") != -1)
                                        {
                                            sTemp = sTemp.Substring(9);
                                            if (sTemp.Length != 0)
                                            {
                                                lvTemp.SubItems.Add(sTemp);
                                            }
                                            else
                                            {
                                                lvTemp.SubItems.Add("Administrator");
                                            }
                                        }
                                        else
                                        {
                                            lvTemp.SubItems.Add("Administrator");
                                        }
                                    }
                                    // Listview entries get the ban-on text as their last column
                                    // and Tag 0.
                                    string strTip = ResourceLib.GetString("CControlOrder.banon",typeof(CommonFrm));
                                    lvTemp.SubItems.Add(strTip);
                                    lvTemp.Tag = 0;
                                }
                            }

                            if (!bsame)
                                listview.Items.Add(lvTemp);
                        }
                        
                    }
                    // Tested on the last line read, as in LoadSoft.
                    if (sTemp.IndexOf("Current Run Process") != -1)
                    {
                        bHack = false;
                    }
                }
                string sGetOver = ResourceLib.GetString("CControlOrder.getOver",typeof(CommonFrm));
                statusbar.Panels[2].Text = sGetOver;
                fs.Close();
                sr.Close();
            }
            catch
            {
                fs.Close();
                sr.Close();
                string sLoadingErrorMessage = ResourceLib.GetString("CControlOrder.loadingErrorMessage",typeof(CommonFrm));
                statusbar.Panels[2].Text = sLoadingErrorMessage;
            }
        }
        #endregion

        #region 获取日志操作 --读取文件信息
        /// <summary>
        /// 读取文件信息
        /// </summary>
        /// <param name="parapath">文件路径</param>
        /// <param name="bagent">日志文件不存在时是否提示更新</param>
        private void ReadRecord(string parapath, bool bagent)
        {
            // Cleared before the try so a missing or empty file still leaves the view empty.
            listview.Items.Clear();

            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                listview.Items.Clear();
                if (!File.Exists(parapath))//日志文件不存在
                {
                    if (bagent)
                    {
                        string scommand = ResourceLib.GetString("CControlOrder.pleasUpdateLog", typeof(PublicResource.CommonFrm));
                        string hasText = ResourceLib.GetString("CControlOrder.systemTips", typeof(PublicResource.CommonFrm));
                        MessageBox.Show(scommand, hasText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // For non-agent calls a missing file is created empty, after which the
                    // zero-length check returns.
                    File.Create(parapath);
                }
                //读取日志信息
                FileInfo f = new FileInfo(parapath);
                // An empty file shows nothing and is not opened.
                if (f.Length == 0)
                    return;

                fs = new FileStream(parapath, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs, System.Text.Encoding.Default);
                string sTemp;
                while ((sTemp = sr.ReadLine()) != null)
                {
                    if (sTemp != "")
                    {
                        // A line is a record only when ';' appears after its first character; the
                        // first non-empty line without one, or starting with ';', ends reading.
                        // Empty lines are skipped.
                        if (sTemp.IndexOf(';') > 0)
                        {
                            try
                            {
                                // Fields 0 to 3 fill four columns, e.g. "a;b;c;d". The item is
                                // added before its columns, so a shorter line such as "a;b" stays
                                // as a partial row when the missing index throws and is swallowed.
                                string[] temp = sTemp.Split(';');
                                ListViewItem item = new ListViewItem(temp[0]);
                                listview.Items.Add(item);

                                item.SubItems.Add(temp[1]);
                                item.SubItems.Add(temp[2]);
                                item.SubItems.Add(temp[3]);
                            }
                            catch { }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                sr.Close();
                fs.Close();
            }
            catch
            {
                // Read errors end with a stop-icon message box after closing the reader and
                // stream.
                sr.Close();
                fs.Close();
                string sMessage = ResourceLib.GetString("CControlOrder.readLogFailed",typeof(PublicResource.CommonFrm));
                string caption = ResourceLib.GetString("CControlOrder.systemTips",typeof(PublicResource.CommonFrm));
                MessageBox.Show(sMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion

        #region 获取网站文件
        /// <summary>
        /// Requests the site file for host 0 and saves it as Record\SiteFile\&lt;host&gt;.html. The
        /// host is copied into the request's guid before it is marshaled, the 132-byte header gives
        /// the length, and a zero length ends the call without creating a file. Unlike Soft, the
        /// file name keeps the host's dots.
        /// </summary>
        public void GetSiteFile()
        {
            _send[0].guid = _hostName[0];

            TcpClient client = null;
            NetworkStream nStream = null;
            try
            {
                client = new TcpClient(sdbserverip, 15999);
                client.ReceiveTimeout = Timeout;
                nStream = client.GetStream();
                nStream.WriteTimeout = 20000;
                byte[] bmessage = StructToBytes(_send[0]);
                nStream.Write(bmessage, 0, bmessage.Length);
                //读出响应信息
                byte[] bReply = new byte[132];
                int retbytes = nStream.Read(bReply, 0, bReply.Length);
                tagMessage tagMess = new tagMessage();
                object tmpObj = BytesToStruct(bReply, tagMess.GetType());
                tagMess = (tagMessage)tmpObj;
                nStream.Flush();
                if (tagMess.iStatus == 0)
                {
                    nStream.Close();
                    client.Close();
                    return;
                }

                //由下发的GUID为传递的主机IP
                string sip = _hostName[0];

                //在SiteFile目录中创建主机名对应的文件
                if (!Directory.Exists(apppath + "\\Record\\SiteFile"))
                {
                    Directory.CreateDirectory(apppath + "\\Record\\SiteFile");
                }
                if (File.Exists(apppath + "\\Record\\SiteFile\\" + sip + ".html"))
                {
                    File.Delete(apppath + "\\Record\\SiteFile\\" + sip + ".html");
                }
                // OpenWrite after the delete starts a new file.
                FileStream f = System.IO.File.OpenWrite(apppath + "\\Record\\SiteFile\\" + sip + ".html");

                try
                {
                    int total = 0;
                    int nullcount = 0;
                    // Reads in 16 KB blocks until the announced total is reached, e.g. 40000 bytes
                    // arrive as 16384, 16384 and 7232; a new buffer is allocated on every pass.
                    while (total < tagMess.iStatus)
                    {
                        byte[] _body = new byte[1024 * 16];
                        int count = nStream.Read(_body, 0, _body.Length);
                        f.Write(_body, 0, count);
                        total = total + count;
                        // Zero-byte reads are counted and each waits 2 ms; the sixth one forces
                        // total to the target, so the loop ends with whatever arrived.
                        if (count == 0)
                        {
                            nullcount = nullcount + 1;
                            System.Threading.Thread.Sleep(2);
                            if (nullcount > 5)
                            {
                                total = tagMess.iStatus;
                            }
                        }
                    }
                }
                catch
                {
                    // The finally block still closes the file and connection on this early return.
                    return;
                }
                finally
                {
                    f.Close();
                    nStream.Close();
                    client.Close();
                }
            }
            catch
            {
                // Only reached when the connect, request or header step fails, before any file is
                // opened.
                if (nStream != null)
                    nStream.Close();
                if (client != null)
                    client.Close();
            }
        }
        #endregion

        #region 静态方法
        /// <summary>
        /// Copies a struct's marshaled layout into a byte array through unmanaged memory sized by
        /// Marshal.SizeOf; for sendMessage that is 512 bytes. fDeleteOld is false because the block
        /// is freshly allocated, and the finally block frees it even when marshaling throws.
        /// </summary>
        public static byte[] StructToBytes(object structObj)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(structObj);
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                //将结构体拷到分配好的内存空间
                Marshal.StructureToPtr(structObj, structPtr, false);
                //创建byte数组
                byte[] bytes = new byte[size];
                //从内存空间拷到byte数组
                Marshal.Copy(structPtr, bytes, 0, size);
                //返回byte数组
                return bytes;
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(structPtr);
            }
        }
        /// <summary>
        /// Inverse of StructToBytes: copies exactly SizeOf(type) bytes from the start of the array
        /// into unmanaged memory and reads the struct back, 132 bytes for tagMessage. An array
        /// shorter than that size makes Marshal.Copy throw; extra bytes are ignored.
        /// </summary>
        public static object BytesToStruct(byte[] bytes, Type strcutType)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(strcutType);
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                //将byte数组拷到分配好的内存空间
                Marshal.Copy(bytes, 0, structPtr, size);
                //将内存空间转换为目标结构体
                return Marshal.PtrToStructure(structPtr, strcutType);
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(structPtr);
            }
        }
        #endregion
    }
}
