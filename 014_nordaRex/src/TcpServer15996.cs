/*
 * Runs a TCP listener on port 15996 and routes each received message to a handler chosen only by
 * its byte length. The 512- and 944-byte messages are unmarshalled into structs, and the others
 * are decoded as text whose fields sit between tag pairs read with Helper.ParseMessage. Handlers
 * reply on the same socket, read or update SQL Server tables through a connection opened per
 * message, read the registry or a licence file, or stream an uploaded body into temp folders under
 * the system drive root. A 1024-byte header is handled on the thread pool with KeepSocket set, so
 * its socket outlives the read event until the upload is stored. Logger must be assigned before
 * Start, because every path writes to it without a null check.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using DMS.Common;
using DMS.Common.Net;
using System.Data;

namespace nordaRex
{
    /// <summary>
    /// 15996端口服务类
    /// </summary>
    public sealed class TcpServer15996:TcpServer
    {
        #region 属性定义
        /// <summary>
        /// Set only through the write-only Logger property and used unchecked by every handler, so
        /// it must be assigned before the server starts.
        /// </summary>
        private ILogger logger = null;
        public ILogger Logger
        {
            set { logger = value; }
        }
        //系统盘: the drive root of the system directory, where the timers keep tmp_DMS
        private static readonly string sysTray = Environment.SystemDirectory.Substring(0, Environment.SystemDirectory.IndexOf("\\") + 1);
        #endregion

        #region 构造函数
        /// <summary>
        /// The only place the error and read-complete handlers are attached, so every constructor
        /// must end up running this one.
        /// </summary>
        public TcpServer15996()
        {
            ///监听端口
            _port = 15996;
            ///处理网络异常
            this.OnError += new SocketErrorEventHandler(TcpServer15996_OnError);
            ///处理网络消息
            this.OnReadComplete += new ReadCompleteEventHandler(TcpServer15996_OnReadComplete);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the port and both event subscriptions
        /// exist before the backlog is stored.
        /// </summary>
        public TcpServer15996(int backlog): this()
        {
            _backlog = backlog;
        }
        #endregion

        #region 重载方法
        /// <summary>
        /// 开始监听
        /// </summary>
        /// <returns></returns>
        public override bool Start()
        {
            // A repeated Start is a no-op that reports success without logging again.
            if (this.isListening) return true;

            // The message is picked from the base Start result, but the method returns isListening
            // rather than that result.
            if (base.Start())
                logger.Write(ResourceLib.GetString("TcpServer15996.Start.msg1", typeof(FrmInforMessage))/*15996客户端连接端口开始数据侦听(端口:{0})*/, _port);
            else
                logger.Write(ResourceLib.GetString("TcpServer15996.Start.msg2", typeof(FrmInforMessage))/*****警告: 15996客户端连接端口开始数据侦听失败(端口:{0})*/, _port);
           return this.isListening;
        }

        /// <summary>
        /// 停止监听
        /// </summary>
        public override void Stop()
        {
            // Stopping a server that isn't listening does nothing and writes no log line.
            if (!this.isListening) return;

            ///停止监听
            base.Stop();

            logger.Write(ResourceLib.GetString("TcpServer15996.Stop.msg1", typeof(FrmInforMessage))/*stop15996客户端连接端口数据侦听(端口:{0})*/, _port);
        }
        #endregion
        #region 事件处理程序
        private void TcpServer15996_OnError(object sender, SocketErrorEventArgs e)
        {
            // Logs the exception message together with its TargetSite, the method that threw.
            logger.Write(ResourceLib.GetString("TcpServer15996.TcpServer15996_OnError.msg1", typeof(FrmInforMessage))/*服务端接收数据时发生错误：*/ + e.Exception.Message + e.Exception.TargetSite);
        }
        /// <summary>
        /// 读完成事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcpServer15996_OnReadComplete(object sender, ReadCompleteEventArgs e)
        {
            // Each known length selects exactly one handler. The checks are separate ifs, but no
            // two lengths are equal, so at most one branch runs per message.
            if (e.Length == 512)
            {
                //**试用业务软件通知nordarex状态
                this.OnNotifyStatus(e);
            }

            if (e.Length == 15)
            {
				//试用天数
                this.OnTryoutDays(e);
            }

            if (e.Length == 10)
            {
                //查询授权信息
                this.OnLicenseInfo(e);
            }

            if (e.Length == 50)
            {
                //读软件狗硬件中的计算机数目
                this.OnReadDogNumber(e);
            }

            // The return here is the only early exit. The catch-all check below excludes 256 as
            // well, so removing it would not change routing.
            if (e.Length == 256)
            {
                ///查询控制中心延时终端页面程序
                this.OnQueryConsoleIP(e);
                return;
            }

            if (e.Length == 128)
            {
                //心跳包，修改客户端IP地址
                this.OnClientAddressChanged(e);
            }

            if (e.Length == 60)
            {
                //取消IP-MAC绑定
                this.OnCancelIpmac(e);
            }
           

            if (e.Length == 120)
            {
                ///接受CLIENT文件头信息
                this.OnIpmacFileHead(e);
            }

            // Only this branch leaves the event thread. KeepSocket keeps the connection open after
            // the event, and OnClientInformationFile closes it in its finally block.
            if (e.Length == 1024)
            {
               // 异步接收文件
               e.KeepSocket = true;
               System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.OnClientInformationFile), e);
            }

            if (e.Length == 20)
            { 
                //查询ftp基本信息
                OnQueryFtpInfomation(e);
            }

            if (e.Length == 300)
            {
                OnQueryFtpFileSize(e);
            }

            if (e.Length == 800)
            {
                OnFtpDownloadInformation(e);
            }

            if (e.Length == 944)
            {
                OnDispatchFile(e);
            }

            // Any length not listed above, for example a 100-byte read, is logged and the
            // connection is shut down. A new handler's length must also be added to this exclusion
            // list.
            if (e.Length != 512 && e.Length != 15 && e.Length != 10 && e.Length != 50 && e.Length != 256 && e.Length != 128 && e.Length != 60 && e.Length != 120 && e.Length != 1024 && e.Length!=20 && e.Length!=300 && e.Length!=800 && e.Length!=944)
            {
                OnUnknownMessage(e);                
            }
        }
        #endregion
        #region 相应方法
        /// <summary>
        /// 客户端通知IP-MAC状态
        /// </summary>
        /// <param name="arg"></param>
        private void OnNotifyStatus(ReadCompleteEventArgs arg)
        {
            // The 512-byte payload is a fixed IPMACMessage layout. szCommand selects the branch
            // and guid is the computer id used in every query.
            IPMACMessage msg = (IPMACMessage)Helper.BytesToStruct(arg.Bytes, typeof(IPMACMessage));
            IPMACReturn ret;
            byte[] byData;

            // These two commands are acknowledged at once: the command is echoed with iStatus 1,
            // no database is touched, and send errors are ignored.
            if (msg.szCommand == "6446" || msg.szCommand == "6444")
            {
                //直接回应
                ret = new IPMACReturn();
                ret.szCommand = msg.szCommand;
                ret.iStatus = 1;
                try
                {
                    byData = Helper.StructToBytes(ret);
                    arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                }
                catch
                {
                }
                return;
            }

            // Commands other than the ones handled below are logged, then fall through with no
            // reply once the connection is disposed.
            logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg1", typeof(FrmInforMessage)), msg.szCommand, msg.guid);

            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    // If the database can't be opened, the method logs and returns without
                    // replying to the client.
                    conn.Open();
                }
                catch (Exception exct)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg2", typeof(FrmInforMessage)) + exct.Message);
                    return;
                }

                string sql;
                DataTable table;

                if (msg.szCommand == "7404")
                {
                    //查询是否已下发IP-MAC绑定
                    bool bound = false;
                    // A computer counts as bound when any row for its id has dlStatus 1 and
                    // DBinfor 2. OnIpmacFileHead sets DBinfor to 2 and OnCancelIpmac sets it to 1.
                    sql = "select * from computerIPMACDL where computerid='" + SqlText(msg.guid) + "' and dlStatus = 1 and DBinfor = 2";
                    try
                    {
                        table = conn.ReadDataTable(sql);
                        bound = table.Rows.Count > 0;
                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg3", typeof(FrmInforMessage)) + exct.Message);
                        // A failed query is treated as bound, so the client is told "6438" and the
                        // row is marked YES/TRUE.
                        bound = true;
                    }

                    ret = new IPMACReturn();
                    // The reply is sent before DMO_computer is updated, so a failed update only
                    // affects the stored flags, not what the client was told.
                    ret.szCommand = bound ? "6438" : "6437";
                    ret.iStatus = 1;
                    try
                    {
                        byData = Helper.StructToBytes(ret);
                        arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg4", typeof(FrmInforMessage)) + exct.Message);
                    }

                    try
                    {
                        // The stored IPDL/IPDLOK pair always mirrors the reply just sent: YES/TRUE
                        // with "6438", NO/FALSE with "6437".
                        if (bound)
                            sql = "update DMO_computer set IPDL='YES' , IPDLOK='TRUE' where id='" + SqlText(msg.guid) + "'";
                        else
                            sql = "update DMO_computer set IPDL='NO' , IPDLOK='FALSE' where id='" + SqlText(msg.guid) + "'";
                        conn.ExecuteNonQuery(sql);
                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg5", typeof(FrmInforMessage)) + exct.Message);
                    }
                    return;
                }

                if (msg.szCommand == "7403")
                {
                    //查询计算机的IP-MAC下载状态
                    sql = "select * from DMO_computer where id='" + SqlText(msg.guid) + "'";
                    // Starting from an empty table means a failed query takes the no-row branch
                    // and the client gets "6437".
                    table = new DataTable();
                    try
                    {
                        table = conn.ReadDataTable(sql);
                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg6", typeof(FrmInforMessage)) + exct.Message);
                    }

                    ret = new IPMACReturn();
                    ret.iStatus = 1;
                    if (table.Rows.Count > 0)
                    {
                        // All three columns must match for "6438". Any other combination answers
                        // "6437" and resets both IPDL and IPDLOK, which a later "7404" or "7403"
                        // query then reflects.
                        if (table.Rows[0]["IPDLtype"].ToString() == "6438" && table.Rows[0]["IPDL"].ToString() == "YES" && table.Rows[0]["IPDLOK"].ToString() == "TRUE")
                        {
                            ret.szCommand = "6438";
                            try
                            {
                                byData = Helper.StructToBytes(ret);
                                arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                                sql = "update DMO_computer set IPDLOK='TRUE' where id='" + SqlText(msg.guid) + "'";
                                conn.ExecuteNonQuery(sql);
                            }
                            catch (Exception exct)
                            {
                                logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg7", typeof(FrmInforMessage)) + exct.Message);
                            }
                        }
                        else
                        {
                            ret.szCommand = "6437";
                            try
                            {
                                byData = Helper.StructToBytes(ret);
                                arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                                sql = "update DMO_computer set IPDLOK='FALSE',IPDL='NO' where id='" + SqlText(msg.guid) + "'";
                                conn.ExecuteNonQuery(sql);
                                logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg8", typeof(FrmInforMessage)) + msg.guid + "   " + msg.ip);
                            }
                            catch (Exception exct)
                            {
                                logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg9", typeof(FrmInforMessage)) + msg.guid + "   " + msg.ip + exct.Message);
                            }
                        }
                    }
                    else
                    {
                        // An id with no DMO_computer row gets "6437" but no database update, since
                        // there is nothing to update.
                        ret.szCommand = "6437";
                        try
                        {
                            byData = Helper.StructToBytes(ret);
                            arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                            logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg10", typeof(FrmInforMessage)) + msg.guid + "   " + msg.ip);
                        }
                        catch (Exception exct)
                        {
                            logger.Write(ResourceLib.GetString("TcpServer15996.OnNotifyStatus.msg11", typeof(FrmInforMessage)) + msg.guid + "   " + msg.ip + exct.Message);
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// 查询试用天数
        /// </summary>
        /// <param name="arg"></param>
        private void OnTryoutDays(ReadCompleteEventArgs arg)
        {
            // -1 is what the client receives when CInstallTime reports no access or throws. For
            // example, a failure sends "<DAY>-1<DAY-END>".
            int nDay = -1;
            try
            {
                common.CInstallTime lit = new common.CInstallTime(0);
                if (lit.Access)
                {
                    nDay = lit.Day;
                }
            }
            catch (Exception exctry)
            {
                logger.Write(ResourceLib.GetString("TcpServer15996.OnTryoutDays.msg1", typeof(FrmInforMessage))/*获取时间出错*/ + exctry.Message);
            }

            // The reply is sent on every path, so the client always gets a day count, even if it
            // is -1.
            Helper.Send(arg.Socket, "<DAY>" + nDay + "<DAY-END>");
            logger.Write(ResourceLib.GetString("TcpServer15996.OnTryoutDays.msg2", typeof(FrmInforMessage))/*GetTryoutDay=*/ + nDay);
        }

        /// <summary>
        /// 查询授权信息: the licence text read from the licence file, or "-2;-1;0" (the console's
        /// no-licence values) when there is none.
        /// </summary>
        /// <param name="arg"></param>
        private void OnLicenseInfo(ReadCompleteEventArgs arg)
        {
            string sysdir = Environment.SystemDirectory;
            // The replacement is case-sensitive, so the path switches to SysWOW64 only when the
            // system path contains lowercase "system32" and that SysWOW64 folder exists.
            if (Directory.Exists(sysdir.Replace("system32", "SysWOW64")))
                sysdir = sysdir.Replace("system32", "SysWOW64");
            // The native call fills this 2048-byte buffer through a reference to its first
            // element, and the text is read up to its first zero byte.
            byte[] bb = new byte[2048];
            Win32Api.GetLicString(sysdir + @"\DorbeBex\DorbeBex_DM\DorbeBexDM.lic", ref bb[0]);
            int num = Array.IndexOf(bb, (byte)0);
            // A zero at index 0 means no text and gives "-2;-1;0". No zero at all decodes all 2048
            // bytes. Otherwise, if the first zero is at index 12, bytes 0 to 11 are decoded with
            // the system default code page.
            string szInfo = num == 0 ? "-2;-1;0" : Encoding.Default.GetString(bb, 0, num < 0 ? bb.Length : num);
            Helper.Send(arg.Socket, "<LIC>" + szInfo + "<LIC-END>");
            logger.Write(ResourceLib.GetString("TcpServer15996.OnLicenseInfo.msg1", typeof(FrmInforMessage)) + szInfo);
        }

        /// <summary>
        /// 查询软件狗硬件中存储的计算机数目
        /// </summary>
        /// <param name="arg"></param>
        private void OnReadDogNumber(ReadCompleteEventArgs arg)
        {
            // The whole 50-byte buffer is decoded, trailing padding included, and the literal
            // request marker is searched for anywhere in it.
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            int nNum=-1;
            try
            {
                if (szRecv.IndexOf("<Clientnum>num<Clientnum-END>") > -1)
                {
                    // This instance isn't read afterwards; only the static OrderSnmpNum is read,
                    // after the instance has been created.
                    OperateDog.dogcommon.ReadDogData readDogData = new OperateDog.dogcommon.ReadDogData();
                    nNum = OperateDog.dogcommon.ReadDogData.OrderSnmpNum;
                }
            }
            catch (Exception exct)
            {
                logger.Write(ResourceLib.GetString("TcpServer15996.OnReadDogNumber.msg1", typeof(FrmInforMessage))/*OnReadDogNumber方法中的发生异常 */ + exct.Message);
            }
            // The reply is sent even when the marker is absent or the read failed, carrying -1 in
            // those cases.
            Helper.Send(arg.Socket, "<Clientnum>" + nNum + "<Clientnum-END>");
            logger.Write(ResourceLib.GetString("TcpServer15996.OnReadDogNumber.msg2", typeof(FrmInforMessage))/*计算机数目*/ + nNum);
        }

        /// <summary>
        /// 查询控制中心IP地址
        /// </summary>
        /// <param name="arg"></param>
        private void OnQueryConsoleIP(ReadCompleteEventArgs arg)
        {
            string szRecv = Encoding.Default.GetString(arg.Bytes);


            // A 256-byte message without this marker gets no reply at all.
            if (szRecv.IndexOf("<EOF>IPConsole<EOF>") < 0)
                return;

            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    conn.Open();
                }
                catch (Exception exct)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnQueryConsoleIP.msg1", typeof(FrmInforMessage))/*连接数据库服务器失败 */ + exct.Message);
                    return;
                }

                string szRet = "";
                // The lookup key is the peer's socket address, not a value carried in the message.
                string szRemoteip = ((IPEndPoint)arg.Socket.RemoteEndPoint).Address.ToString();

                try
                {
                    string commandText = @"SELECT a.ConsoleIP
                                    FROM ConsoleIP a INNER JOIN
                                          ConsoleUserIPBound b ON a.ConsoleUser_Idn = b.ConsoleUser_Idn
                                    WHERE (b.IP = '" + SqlText(szRemoteip) + @"')"/*查询控制中心IP地址*/;
                    // Any exception from the query or from calling ToString on its result is
                    // swallowed, leaving szRet empty, so the client receives "<EOF><EOF>".
                    szRet = conn.ExecuteScalar(commandText).ToString();
                   
                }
                catch
                {
                }
                Helper.Send(arg.Socket, "<EOF>" + szRet + "<EOF>");
            }
        }

        /// <summary>
        /// 更改客户端IP地址
        /// </summary>
        /// <param name="arg"></param>
        private void OnClientAddressChanged(ReadCompleteEventArgs arg)
        {
 
            //首先给客户端回一个包表示握手成功
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            // The new address is taken from the connection itself. The message only supplies the
            // computer id between the computerid tags.
            string szRemoteip = ((IPEndPoint)arg.Socket.RemoteEndPoint).Address.ToString();
            string szID = Helper.ParseMessage(szRecv, "<computerid>", "<computerid-END>");

            // Without an id there is no echo and no update, so the client gets no handshake reply.
            if (szRemoteip == "" || szID == "") return;
            // The full received text is echoed back before the database work, so the client's
            // handshake succeeds even if the updates below fail.
            Helper.Send(arg.Socket, szRecv);
            
            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    conn.Open();
                }
                catch (Exception exct)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnClientAddressChanged.msg1", typeof(FrmInforMessage))/*连接数据库服务器失败 */ + exct.Message);
                    return;
                }
                string szSql;

                //更改客户端的IP 地址
                szSql = "update DMO_computer set computerip='" + SqlText(szRemoteip) + "' where id='" + SqlText(szID) + "'";

                // The same address is written to both DMO_computer and PACKAGE_USERIP, keyed by
                // the same id. Neither update is wrapped in try/catch.
                conn.ExecuteNonQuery(szSql);

                szSql = "UPDATE PACKAGE_USERIP SET USERIP = '" + SqlText(szRemoteip) + "' WHERE id ='" + SqlText(szID) + "'";
                conn.ExecuteNonQuery(szSql);

                logger.Write(ResourceLib.GetString("TcpServer15996.OnClientAddressChanged.msg2", typeof(FrmInforMessage))/*改变客户端的IP地址为:*/, szRemoteip, szRecv);
            }
        }

        /// <summary>
        /// 取消IP-MAC绑定
        /// </summary>
        /// <param name="arg"></param>
        private void OnCancelIpmac(ReadCompleteEventArgs arg)
        {
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg1", typeof(FrmInforMessage))/*接受计算机取消IP-MAC绑定的消息*/ + szRecv);
            // The IPMAC field holds either one computer's IP or the literal "AllCLIENT", which
            // cancels the binding for every computer.
            string szIP = Helper.ParseMessage(szRecv, "<IPMAC>", "<IPMAC-END>");//计算机IP
            string szCommand = Helper.ParseMessage(szRecv, "<COMMAND>", "<COMMAND-END>");//消息类型
            if (szIP == "AllCLIENT")
            {
                using (SqlServerConnection conn = new SqlServerConnection())
                { 
                    try
                        {
                        conn.Open();
                    }
                    catch (Exception exct)
                        {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg2", typeof(FrmInforMessage))/*连接数据库服务器失败 */ + exct.Message);
                        return;
                    }
                    // One batch resets IPDLtype on every computer and sets DBinfor back to 1 on
                    // the AllCLIENT row. This reverses what OnIpmacFileHead writes for
                    // "AllCLIENT.ini".
                    string sql = "update DMO_computer set IPDLtype='6437';\r\n                                    update ComputerIPMACDL set DBinfor=1 where DLID='AllCLIENT'";
                    try
                    {
                        conn.ExecuteNonQuery(sql);
                        // "True" goes out right after the batch, so the client doesn't wait for
                        // the file cleanup and per-computer cancellations that follow.
                        Helper.Send(arg.Socket, "True");
                        // Without the tmp0008 folder the method returns here, after "True" but
                        // before any per-computer cancellation.
                        if (!Directory.Exists(sysTray + "tmp_DMS/tmp0008"))
                            return;
                        string[] szFileFind = Directory.GetFiles(sysTray + "tmp_DMS/tmp0008", "*.ini");

                        foreach (string szFile in szFileFind)
                            {
                                string szName = Path.GetFileNameWithoutExtension(szFile);
                                // Matches files stored by OnIpmacFileHead with UPDATEID
                                // "AllCLIENT", which are named
                                // "<timestamp>IP-AllCLIENT_ID_AllCLIENT.ini".
                                if (szName.IndexOf("IP-AllCLIENT_ID") >= 0)
                                {
                                    G.DeleteFile(szFile);
                                }
                            }
                        DataTable table = null;
                        // Only computers already marked IPDL = 'YES' with a QueryStatus other than
                        // '0' are asked to cancel.
                        sql = "select id,computerip from DMO_computer WHERE IPDL = 'YES' AND QueryStatus <> '0'";
                        try
                        {
                            table = conn.ReadDataTable(sql);
                        }
                        catch (Exception exct)
                        {
                            logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg3", typeof(FrmInforMessage))/*查询数据库失败 */ + exct.Message);
                            return;
                        }
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            string computerip = table.Rows[i]["computerip"].ToString();
                            string computerid = table.Rows[i]["id"].ToString();
                            // The flags are reset only for computers where the cancel call returns
                            // true. The others keep IPDL 'YES' and are picked up again by the next
                            // "AllCLIENT" request.
                            bool b = Com.CancelIpmacAgent(computerip);
                            if (b)
                            {
                                logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg4", typeof(FrmInforMessage))/*取消IP-MAC下载。ip:*/ + szIP + "  " + computerid);
                                sql = "update DMO_computer set IPDLOK='FALSE',IPDL='NO' where id ='" + SqlText(computerid) + "'";
                                try
                                {
                                    conn.ExecuteNonQuery(sql);
                                }
                                catch (Exception exct)
                                {
                                    logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg5", typeof(FrmInforMessage))/*数据库操作失败 */ + exct.Message);
                                }
                            }
                        }

                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnCancelIpmac.msg6", typeof(FrmInforMessage))/*数据库操作失败 */ + exct.Message);
                        Helper.Send(arg.Socket, "False");
                    }
                }
            }
            else
            {
                // A single IP is handled without the database, and the bool result is sent as its
                // text "True" or "False".
                bool ret = Com.CancelIpmacAgent(szIP);
                Helper.Send(arg.Socket, ret.ToString());
            }           

        }


        /// <summary>
        /// 文件头信息
        /// </summary>
        /// <param name="arg"></param>
        private void OnIpmacFileHead(ReadCompleteEventArgs arg)
        {
            // The 120-byte header carries the body length, the file name and an update id, each
            // between its own tag pair.
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            logger.Write(ResourceLib.GetString("TcpServer15996.OnIpmacFileHead.msg1", typeof(FrmInforMessage))/*接受IP-MAC文件下发前置头信息*/ + szRecv);
            string szLen = Helper.ParseMessage(szRecv, "<LEN>", "<LEN-END>"); //文件大小
            string szName = Helper.ParseMessage(szRecv, "<NAME>", "<NAME-END>");//文件名
            string szUpdateid = Helper.ParseMessage(szRecv, "<UPDATEID>", "<UPDATEID-END>");//updateid
            // "AllCLIENT.ini" marks every computer as pending ("6438", flags reset to NO/FALSE)
            // and sets DBinfor 2. A database failure is only logged, and the file is still
            // received.
            if (szName == "AllCLIENT.ini")
            {
                using (SqlServerConnection conn = new SqlServerConnection())
                { 
                    try
                    {
                        conn.Open();
                    string sql = @"update DMO_computer set IPDLtype='6438',IPDLOK='FALSE',IPDL='NO',IPDLWinpcap='YES';
                                        update ComputerIPMACDL set DBinfor=2 where DLID='AllCLIENT'";
                    conn.ExecuteNonQuery(sql);
                    }
                    catch (Exception exct)
                    {
                        logger.Write(ResourceLib.GetString("TcpServer15996.OnIpmacFileHead.msg2", typeof(FrmInforMessage))/*连接数据库服务器失败 */ + exct.Message);
                    }
                }
            }
            int length = 0;
            // A missing or non-numeric LEN leaves length at 0. The receive loop then reads
            // nothing, and an empty file is created and answered with "True".
            int.TryParse(szLen, out length);
            string path;
            // sysTray is the drive root of the system directory, so with "C:\Windows\system32" it
            // is "C:\". The path becomes
            // "C:\tmp_DMS/tmp0008/<yyyyMMddHHmmss_fff>IP-<updateid>_ID_<name>". The millisecond
            // timestamp keeps repeated uploads of the same name apart.
            path = sysTray + "tmp_DMS/tmp0008/" + DateTime.Now.ToString("yyyyMMddHHmmss_fff") + "IP-" + szUpdateid + "_ID_" + szName;

            // NAME or UPDATEID text that resolves outside tmp0008, for example through "..\"
            // segments, gets "False" and no file is created.
            if (!IsInFolder(sysTray + "tmp_DMS/tmp0008/", path))
            {
                Helper.Send(arg.Socket, "False");
                return;
            }

            // The body arrives on the same socket right after the header and is read synchronously
            // inside the event handler.
            OnRecvIpmacFile(arg.Socket, path, length);
        }


        /// <summary>
        /// 接收客户端信息文件头文件
        /// </summary>
        /// <param name="objarg"></param>
        private void OnClientInformationFile(object objarg)
        {
            // Runs on a thread-pool thread at lowest priority, so receiving a client information
            // file yields to other work.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
            string szRecv = "";
            System.Threading.Thread.Sleep(10);

            // The finally block closes the socket on every path. It must stay, because KeepSocket
            // stopped the server from closing it after the read event.
            try
            {
                ReadCompleteEventArgs argarg = (ReadCompleteEventArgs)objarg;

                szRecv = Encoding.Default.GetString(argarg.Bytes);
                // The header holds the body length, then the file name, with the two separated by
                // "<EOF>" markers.
                string szLen = Helper.ParseMessage(szRecv, "", "<EOF>"); //文件大小
                string szName = Helper.ParseMessage(szRecv, "<EOF>", "<EOF>");//文件名

                int length = 0;
                int.TryParse(szLen, out length);
                // A name without ".ini" makes IndexOf return -1 and Substring throw. The catch
                // logs it and the finally closes the socket, so only .ini names are stored.
                string FileName = szName.Substring(0, szName.IndexOf(".ini"));
                // The upload is saved in tmp0009 as "TMP<yyyyMMddHHmmss_fff>_<name>". The
                // timestamp separates repeated uploads of the same name.
                string szTmpInformationPath = sysTray + "tmp_DMS/tmp0009/" + "TMP" + DateTime.Now.ToString("yyyyMMddHHmmss_fff") + "_" + szName;

                if (!IsInFolder(sysTray + "tmp_DMS/tmp0009/", szTmpInformationPath))
                {
                    argarg.Socket.Close();
                    return;
                }


                OnRecvFile(argarg.Socket, szTmpInformationPath, length);

            }
            catch (Exception exct)
            {
                logger.Write(ResourceLib.GetString("TcpServer15996.OnClientInformationFile.msg1", typeof(FrmInforMessage))/*更改客户端IP地址出现异常*/ + szRecv + "   " + exct);
            }
            finally
            {
                ((ReadCompleteEventArgs)objarg).Socket.Close();
            }
        }

        /// <summary>
        /// 查询ftp信息
        /// </summary>
        /// <param name="arg"></param>
        private void OnQueryFtpInfomation(ReadCompleteEventArgs arg)
        {
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            // A 20-byte message without this marker gets no reply.
            if (szRecv.IndexOf("<FTP><FTP-END>") < 0)
                return;

            // Four empty fields are the fallback reply when any of the values is an empty string.
            string ret = "|||";

            try
            {
                // If the key is missing, OpenSubKey returns null and the next line throws. The
                // empty catch then swallows it and the client gets no reply.
                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\DorbeBex\information", false);
                string FTPPath = (string)regkey.GetValue("FTPPath");
                string PhysicalPath = (string)regkey.GetValue("PhysicalPath");
                string ServerName = (string)regkey.GetValue("ServerName");
                string VDirName = (string)regkey.GetValue("VDirName");
                // Missing values come back as null. Null passes these != "" tests and concatenates
                // as an empty field, so only empty-string values trigger the "|||" fallback.
                if (FTPPath != "" && PhysicalPath != "" && ServerName != "" && VDirName != "")
                {
                    ret = FTPPath + "|" + PhysicalPath + "|" + ServerName + "|" + VDirName;
                }


                Helper.Send(arg.Socket, ret);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 查询ftp 文件夹大小
        /// </summary>
        /// <param name="arg"></param>
        private void OnQueryFtpFileSize(ReadCompleteEventArgs arg)
        {
            string szRecv = Encoding.Default.GetString(arg.Bytes);

            // The DIR field is used as a local directory path. A path that doesn't exist makes the
            // reply "0".
            string vir = Helper.ParseMessage(szRecv, "<DIR>", "<DIR-END>");

            // The size is the recursive byte total of every file under the directory, sent back as
            // decimal text.
            string ret = GetDirectoryFileLength(vir).ToString();

            Helper.Send(arg.Socket, ret);

            logger.Write(ResourceLib.GetString("TcpServer15996.OnQueryFtpFileSize.msg1", typeof(FrmInforMessage))/*Get File Size:*/ + ret);

        }


        /// <summary>
        /// ftp 下载情况记录
        /// </summary>
        /// <param name="arg"></param>
        private void OnFtpDownloadInformation(ReadCompleteEventArgs arg)
        {
            string szRecv = Encoding.Default.GetString(arg.Bytes);
            // The client's address is recorded from the connection, not from the message.
            string ip = ((IPEndPoint)arg.Socket.RemoteEndPoint).Address.ToString();
            
            logger.Write(ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg1", typeof(FrmInforMessage))/*Ftp Download From */, ip, szRecv);

            string taskid = Helper.ParseMessage(szRecv, "<taskid>", "<taskid-END>");
            string status = Helper.ParseMessage(szRecv, "<STATUS>", "<STATUS-END>");
            // Only STATUS "1" is logged as success. Any other value, including a missing tag, is
            // recorded with the failure text.
            string comm = (status == "1" ? ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg5", typeof(FrmInforMessage))/*download success*/ : ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg6", typeof(FrmInforMessage))/*download failed*/);
            string filepath = Helper.ParseMessage(szRecv, "<filepath>", "<filepath-END>");
            string filedest = Helper.ParseMessage(szRecv, "<filedest>", "<filedest-END>");


            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    conn.Open();
                }
                catch (Exception exct)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg2", typeof(FrmInforMessage))/*数据库操作失败 */ + exct.Message);
                    return;
                }

                string commandText =  @"insert into 
                                SV_TASK_DIS(SV_TASK_IDN,IP,FilePath,isexecute,Enddatetime,comm,DestPath) 
                                values('{0}','{1}','{2}','0','{3}','{4}','{5}')";
                // Each message value is quote-escaped through SqlText. The end time is
                // DateTime.Now formatted with the current culture, and isexecute is always stored
                // as '0'. The sender gets no reply.
                commandText = string.Format(commandText, SqlText(taskid), SqlText(ip), SqlText(filepath), DateTime.Now, SqlText(comm), SqlText(filedest));

                try
                {
                    conn.ExecuteNonQuery(commandText);
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg3", typeof(FrmInforMessage))/*ftp写入日志 */ + commandText);
                }
                catch (Exception exc)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnFtpDownloadInformation.msg4", typeof(FrmInforMessage))/*ftp写入日志错误：*/ + exc.Message);
                }
            }
            
            
        }


        /// <summary>
        /// 文件分发
        /// </summary>
        /// <param name="arg"></param>
        private void OnDispatchFile(ReadCompleteEventArgs arg)
        {
            // The 944-byte payload is a DispatchFile struct naming the target client and a file
            // header. This method relays the file from the sending socket to port 15991 on that
            // client.
            DispatchFile df = (DispatchFile)Helper.BytesToStruct(arg.Bytes, typeof(DispatchFile));
            IPMACReturn ret = new IPMACReturn();
            // ret starts as failure (iStatus 0), which is what the sender receives if the target
            // can't be reached.
            ret.iStatus = 0;
            TcpClient tcp = null;
            try
            {
                // Sends and receives on the target connection time out after 10 seconds each, so a
                // stalled target ends the relay through the catch.
                tcp = new TcpClient(df.clientip, 15991);
                tcp.SendTimeout = 1000 * 10;
                tcp.ReceiveTimeout = 1000 * 10;
            }
            catch (Exception exct)
            {
                logger.Write(ResourceLib.GetString("TcpServer15996.OnDispatchFile.msg1", typeof(FrmInforMessage))/*OnDispatchFile创建TcpClient失败:*/, df.clientip, exct.Message);
                Helper.Send(arg.Socket, ret); 
                return;
            }

            NetworkStream ns = tcp.GetStream();
            try
            {
                //将接受文件的前置头信息发送给client端
                Helper.Send(ns, df.filePaths);

                //接受前置信息的回应
                byte[] byData = new byte[1024];
                // The target's reply is read into a 1024-byte buffer, and the whole buffer is
                // forwarded to the sender and parsed, however many bytes actually arrived.
                ns.Read(byData, 0, byData.Length);
                arg.Socket.Send(byData, 0, byData.Length, SocketFlags.None);
                ret = (IPMACReturn)Helper.BytesToStruct(byData, typeof(IPMACReturn));

                // When the target refuses (iStatus 0), no file bytes are relayed. The sender
                // already holds that refusal, and the finally closes the target connection.
                if (ret.iStatus == 0)
                {
                    return;
                }
                int iSentLen = 0;
                int iLen = df.filePaths.fileLeng;
                int i = 1;
                // Bytes are copied in chunks of at most 16 KB until fileLeng is reached. For 40000
                // bytes, two 16384-byte buffers are followed by one 7232-byte buffer. A short
                // Receive just loops again, and 0 means the sender closed the connection.
                while (df.filePaths.fileLeng > 0 && iSentLen < iLen)
                {
                    if (iLen - iSentLen > 1024 * 16)
                    {
                        byte[] buffer = new byte[1024 * 16];
                        int iActualRecv = arg.Socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        ns.Write(buffer, 0, iActualRecv);
                        iSentLen += iActualRecv;
                        i++;
                    }
                    else
                    {
                        byte[] buffer = new byte[iLen - iSentLen];
                        int iActualRecv = arg.Socket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        ns.Write(buffer, 0, iActualRecv);
                        iSentLen += iActualRecv;
                        i++;
                    }
                }

                // i starts at 1 and increments once per chunk, so the log is written only if at
                // least one chunk was relayed.
                if (i > 1)
                {
                    logger.Write(ResourceLib.GetString("TcpServer15996.OnDispatchFile.msg2", typeof(FrmInforMessage))/*发送->, IP=>, FileLen=>*/, df.clientip, iSentLen.ToString());
                }
            }
            catch (Exception exct)
            {
                logger.Write(ResourceLib.GetString("TcpServer15996.OnDispatchFile.msg3", typeof(FrmInforMessage))/*发送文件的过程中发生异常：*/, df.clientip, exct.Message);
                // The reply holds iStatus 0 if the failure came before the target answered;
                // otherwise it holds the target's reply.
                Helper.Send(arg.Socket, ret);                
            }
            finally
            {
                ns.Close();
                tcp.Close();
            }
        }

        /// <summary>
        /// 未知消息
        /// </summary>
        /// <param name="arg"></param>
        private void OnUnknownMessage(ReadCompleteEventArgs arg)
        {
            try
            {
                string szRecv = Encoding.Default.GetString(arg.Bytes);

                logger.Write(ResourceLib.GetString("TcpServer15996.OnUnknownMessage.msg1", typeof(FrmInforMessage))/*接受未知消息:*/ + szRecv);
                // Unrecognised messages end the connection in both directions. The empty catch
                // ignores a socket that is already closed.
                arg.Socket.Shutdown(SocketShutdown.Both);
                arg.Socket.Close();

            }
            catch
            {
            }
        }
        #endregion
        #region 个人方法
        /// <summary>
        /// Sums file sizes depth-first through every subfolder. With files of 100 and 50 bytes plus
        /// a subfolder holding 25 bytes, the result is 175. A missing directory gives 0.
        /// </summary>
        private long GetDirectoryFileLength(string dir)
        {
            long sum = 0;
            if (Directory.Exists(dir))
            {
                DirectoryInfo di = new DirectoryInfo(dir);
                FileSystemInfo[] fis = di.GetFileSystemInfos();
                foreach (FileSystemInfo fi in fis)
                    if (fi is FileInfo)
                        sum += ((FileInfo)fi).Length;
                    else
                        sum += GetDirectoryFileLength(fi.FullName);
            }
            return sum;
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, turning
            // it's into it''s. Null is returned unchanged and concatenates as empty text.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 判断路径是否位于指定目录内
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private static bool IsInFolder(string folder, string path)
        {
            try
            {
                // Both paths are resolved to absolute form, which also turns "/" into "\" on
                // Windows and resolves "..". A trailing separator on the root stops a sibling such
                // as "tmp0008x" from matching.
                string root = Path.GetFullPath(folder);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                // The path must be strictly longer than the root, so the folder itself is
                // rejected. The comparison ignores case. For example, "C:\tmp_DMS\tmp0008\..\x"
                // resolves to "C:\tmp_DMS\x" and returns false.
                return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // A path that GetFullPath can't resolve, such as one with invalid characters,
                // counts as outside the folder.
                return false;
            }
        }

        /// <summary>
        /// 接收文件
        /// </summary>
        /// <param name="s"></param>
        /// <param name="path"></param>
        private void OnRecvIpmacFile(Socket s, string path, int length)
        {
            FileStream fs = null;

            // Create the file.
            try
            {
                // FileMode.Create replaces any file with the same name. FileShare.None blocks
                // other access until the finally block closes it.
                fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch (Exception exct)
            {
                if (fs != null) fs.Close();
                s.Close();
                Helper.Send(s, "False");
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvIpmacFile.msg1", typeof(FrmInforMessage))/*接收IP-MAC文件创建文件时出错*/, path, exct.Message);
                return;
            }
            try
            {
                //接受文件				
                int iRecv = 0;
                int iLen = length;
                // Reads at most 16 KB per chunk until length bytes are written. A zero-byte
                // Receive means the peer closed: the loop ends and "True" is still sent for
                // whatever was written.
                while (iRecv < iLen)
                {
                    int iActualRecv = 0;
                    if (iLen - iRecv > 1024 * 16)
                    {
                        byte[] byData = new byte[1024 * 16];
                        iActualRecv = s.Receive(byData, 0, byData.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        fs.Write(byData, 0, iActualRecv);
                        iRecv += iActualRecv;
                    }
                    else
                    {
                        byte[] byData = new byte[iLen - iRecv];
                        iActualRecv = s.Receive(byData, 0, byData.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        fs.Write(byData, 0, iActualRecv);
                        iRecv += iActualRecv;
                    }
                }

                Helper.Send(s, "True");
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvIpmacFile.msg2", typeof(FrmInforMessage))/*接收文件:*/ + path);
            }
            catch (Exception exct)
            {
                Helper.Send(s, "False");
                s.Close();
                fs.Close();
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvIpmacFile.msg3", typeof(FrmInforMessage))/*接收文件失败*/, path, exct.Message);
            }
            finally
            {
                // Runs on every path after the file was opened, so the handle is released even
                // when receiving fails.
                fs.Close();
            }
        }

        /// <summary>
        /// 接收文件
        /// </summary>
        /// <param name="s"></param>
        /// <param name="path"></param>
        private void OnRecvFile(Socket s, string path, int length)
        {
            FileStream fs = null;

            // Create the file.
            try
            {
                // Same receive as OnRecvIpmacFile, but this method sends no "True" or "False"
                // reply. The caller, OnClientInformationFile, closes the socket.
                fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch (Exception exct)
            {
                if (fs != null) fs.Close();
                s.Close();
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvFile.msg1", typeof(FrmInforMessage))/*创建文件时出错*/, path, exct.Message);
                return;
            }
            try
            {
                //接受文件				
                int iRecv = 0;
                int iLen = length;
                while (iRecv < iLen)
                {
                    int iActualRecv = 0;
                    if (iLen - iRecv > 1024 * 16)
                    {
                        byte[] byData = new byte[1024 * 16];
                        iActualRecv = s.Receive(byData, 0, byData.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        fs.Write(byData, 0, iActualRecv);
                        iRecv += iActualRecv;
                        // Pauses 10 ms after each full 16 KB chunk, which throttles large uploads.
                        // The final partial chunk isn't delayed.
                        System.Threading.Thread.Sleep(10);
                    }
                    else
                    {
                        byte[] byData = new byte[iLen - iRecv];
                        iActualRecv = s.Receive(byData, 0, byData.Length, SocketFlags.None);
                        if (iActualRecv == 0) break;
                        fs.Write(byData, 0, iActualRecv);
                        iRecv += iActualRecv;
                    }
                }
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvFile.msg2", typeof(FrmInforMessage))/*接收文件:*/ + path);
            }
            catch (Exception exct)
            {
                s.Close();
                fs.Close();
                logger.Write(ResourceLib.GetString("TcpServer15996.OnRecvFile.msg3", typeof(FrmInforMessage))/*接收文件失败*/, path, exct.Message);
            }
            finally
            {
                // The file handle is closed on every path once it was opened.
                fs.Close();
            }
        }
        #endregion
    }
}
