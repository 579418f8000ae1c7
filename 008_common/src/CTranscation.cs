/*
 * Sends files to client machines through a TCP server at sdbserverip and records each outcome in
 * SV_TASK_DIS. Callers fill HostName, HostNameID and Destpath (one entry per host), FilePath and
 * PackageIDN, then call FileTrans. FileTrans clears earlier rows for the job and calls Trans for
 * every host and file pair. Trans sends a marshalled IPANDFilePaths header, reads a reply saying
 * whether the destination is usable, streams the file in 16384-byte chunks, appends progress lines
 * to a text log, and on success sets the host's status in PACKAGE_USERIP. Updata is a separate
 * static helper that runs one SQL statement on a connection built from registry values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace common
{
    public  class CTranscation
    {
        #region MyRegion

        /// <summary>
        /// 主机IP
        /// </summary>
        private string[] _hostName;
        /// <summary>
        /// 保存路径
        /// </summary>
        private string[] _destpath;
        /// <summary>
        /// 存储数据库服务器IP
        /// </summary>
        public string sdbserverip="";

        /// <summary>
        /// 分发结果
        /// </summary>
        private int[][] _result;
        
        /// <summary>
        /// 文件及路径
        /// </summary>
        private FilePaths[] _filePath;

        /// <summary>
        /// 客户端IP和文件路径结构体
        /// </summary>
        public struct IPANDFilePaths
        {
            /// <summary>
            /// With sequential layout, clientip is marshalled as a fixed 28-character buffer
            /// followed by the whole FilePaths record. The bytes Trans writes to the socket follow
            /// this field order and these sizes, so reordering or resizing fields changes what is
            /// sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 28)]
            public string clientip;
            public FilePaths filePaths;
        }
        /// <summary>
        /// 作业IDN
        /// </summary>
        private string _packageidn;

        /// <summary>
        /// 主机Id
        /// </summary>
        private string[] _hostNameID;
        /// <summary>
        /// 文件及路径
        /// </summary>
        public struct FilePaths
        {
            /// <summary>
            /// The four int fields come first in the marshalled record, followed by the fixed-size
            /// time strings, the private attribute byte, and the 256-character path and parameter
            /// buffers. Strings longer than their SizeConst are cut to fit when marshalled.
            /// </summary>
            public int  fileLeng;//文件长度
            public int fileoffset;//启示位置
            public int exec;//执行方式
            public int Id;//表示该文件大小是否超过限制

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string ctime; //创建时间

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string mtime; //修改时间

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string atime; //访问时间
            /// <summary>
            /// Not exposed outside the struct; it is marshalled as one byte and is 0 when the
            /// struct is built through the constructor.
            /// </summary>
            private byte m_attribute; //文件属性
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string filePath;
            /// <summary>
            /// 后续客户机会执行的参数
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string execpara;
            /// <summary>
            /// fileoffset, Id and the attribute byte always start at 0. Trans later overwrites
            /// execpara with the destination folder before sending.
            /// </summary>
            public FilePaths(string filePath, int exec, int fileLeng, string execpara, string ctime, string mtime, string atime)
            {
                this.filePath = filePath;
                this.exec = exec;
                this.fileLeng = fileLeng;
                this.fileoffset = 0;
                this.Id = 0;
                this.execpara = execpara;
                this.ctime = ctime;
                this.mtime = mtime;
                this.atime = atime;
                this.m_attribute = 0;
            }
    
        }

        #endregion

        #region public property

        /// <summary>
        /// 主机IP集合
        /// </summary>
        public string[] HostName
        {
            set { _hostName = value; }
            get { return _hostName; }
        }
        /// <summary>
        ///  分发路径
        /// </summary>
        public string[] Destpath 
        {
            set { _destpath = value; }
            get { return _destpath; }
        }

        /// <summary>
        /// 分发结果
        /// </summary>
        public int[][] Result
        {
          set{_result=value;}
          get { return _result; }
        }

        /// <summary>
        /// 文件集合
        /// </summary>
        public FilePaths[] FilePath
        {
            set { _filePath = value; }
            get { return _filePath; }
        }
       
        /// <summary>
        /// 作业IDN
        /// </summary>
        public string PackageIDN
        {
            set { _packageidn = value; }
            get { return _packageidn; }
        }

        /// <summary>
        /// 主机Id
        /// </summary>
        public string[] HostNameID
        {
            set { _hostNameID = value; }
            get { return _hostNameID; }
        }
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public CTranscation()
        {
        }


        public bool FileTrans(string xmlname)
        {
            bool result = false;
            try
            {
                // Strips the extension and then the folder: "C:\jobs\P01.xml" becomes
                // "C:\jobs\P01" and then "P01", the SV_TASK_IDN whose old rows are deleted. A name
                // without a '.' makes Substring throw, and the catch-all returns false.
                string mypackageIDN = xmlname.Substring(0, xmlname.LastIndexOf("."));//获取作业名
                mypackageIDN = mypackageIDN.Substring(xmlname.LastIndexOf("\\") + 1);
                string delsql = "delete from SV_TASK_DIS where SV_TASK_IDN ='" + SqlText(mypackageIDN) + "'";
                
                //删除原有子作业对应主机子文件数据
                DataAccess.DBCommon.ExecuteNonQuery(delsql);
                // HostNameID and Destpath are indexed by the host index, so they must be at least
                // as long as HostName. A null or short array throws partway through, the catch-all
                // returns false, and transfers already made stay done.
                for (int i = 0; i < _hostName.Length; i++)//主机
                {
                    for (int j = 0; j < _filePath.Length; j++)//文件
                    {
                        // result is overwritten for every pair, so the return value shows only the
                        // last host and file tried; earlier outcomes appear only in SV_TASK_DIS.
                        result = Trans(_hostName[i], _hostNameID[i], _destpath[i],_filePath[j], xmlname);//开始分发 
                    }
                }
            }
            catch { }
            return result;
        }


        #region

        /// <summary>
        /// 分发文件
        /// </summary>
        /// <param name="parahostName">主机IP</param>
        /// <param name="parahostNameID">主机Id</param>
        /// <param name="filePath">文件及路径</param>
        /// <param name="xmlname">下发作业名</param>
        /// <returns></returns>
        private bool Trans(string parahostName,string parahostNameID, string paradestpath, FilePaths parafilePath,string xmlname)//文件传输
      
        {
         
            string localpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);//获得SYSTEM路径

            // The log file sits at the root of the system drive: a system folder of
            // C:\Windows\system32 gives C:\DisPackage.txt.
            localpath = localpath.Substring(0, localpath.IndexOf("\\") + 1) + "DisPackage.txt";
            try
            {
                string sql = "";
                // Uses the same name derivation as FileTrans, so the rows inserted here carry the
                // job id whose rows FileTrans deleted.
                xmlname = xmlname.Substring(0, xmlname.LastIndexOf("."));//获取作业名
                xmlname = xmlname.Substring(xmlname.LastIndexOf("\\") + 1);
                FileInfo fi = new FileInfo(parafilePath.filePath);
                // A missing source file is recorded with a localized not-found comment and
                // reported as false without opening a connection.
                if (!fi.Exists)
                {
                    #region 文件不存在

                    sql = @"insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values('{0}', '{1}', '{2}','{3}','{4}','{5}','{6}')";
           
                    string noSent = PublicResource.ResourceLib.GetString("CTranscation.noExsistFileSentFailed", typeof(PublicResource.CommonFrm));
                    sql = string.Format(sql, SqlText(xmlname), SqlText(parahostName), SqlText(parafilePath.filePath), parafilePath.exec, DateTime.Now.ToString(), SqlText(noSent), SqlText(paradestpath));
             
                    //写入数据库下发表
                    DataAccess.DBCommon.ExecuteNonQuery(sql);
                    return false;

                    #endregion
                }
                //如果文件不存在，插入数据库，返回失败
                FileStream reader;
                try//尝试打开文件
                {
                    // FileShare.Read lets other readers keep the file open. A file another process
                    // holds open for writing makes this throw, and it is recorded as in use.
                    reader = new FileStream(parafilePath.filePath, FileMode.Open, FileAccess.Read, FileShare.Read);//打开文件
                }
                catch//文件被占用
                {
                    #region 文件正在被使用

                    sql = @"insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime, comm,DestPath) values('{0}', '{1}', '{2}','{3}','{4}','{5}','{6}')";
                    string fileUserr = PublicResource.ResourceLib.GetString("CTranscation.fileUsingCannotSent", typeof(PublicResource.CommonFrm));
                    sql = string.Format(sql, SqlText(xmlname), SqlText(parahostName), SqlText(parafilePath.filePath), parafilePath.exec, DateTime.Now.ToString(), SqlText(fileUserr), SqlText(paradestpath));

                    //写入数据库下发表
                    DataAccess.DBCommon.ExecuteNonQuery(sql);
                    return false;

                    #endregion
                }


                #region 文件存在

              StreamWriter NetLog;
                try
                {
                    // Each log step opens a new StreamWriter in append mode and closes it at once,
                    // so the log file is not held open during the transfer.
                    NetLog = new StreamWriter(localpath, true);
                    NetLog.WriteLine(DateTime.Now.ToString());//记录详细日志
                    string and = PublicResource.ResourceLib.GetString("CTranscation.and", typeof(PublicResource.CommonFrm));
                    string connecting = PublicResource.ResourceLib.GetString("CTranscation.connecting", typeof(PublicResource.CommonFrm));
                    NetLog.WriteLine(and + " " + parahostName + " "+connecting);
                    NetLog.Close();//关闭日志

                    // The connection goes to sdbserverip, not to the target host; the target's
                    // address travels inside the header. The receive timeout comes from
                    // CControlOrder.Timeout as set by SetOverTime.
                    TcpClient client = new TcpClient(sdbserverip, 15996);//连接网盘服务器的15996端口
                    client.ReceiveTimeout = CControlOrder.Timeout;  //接收信息时间
                    StreamWriter NetLog1 = new StreamWriter(localpath, true);
                    NetLog1.WriteLine(DateTime.Now.ToString());//记录详细日志
                    string buildSucces = PublicResource.ResourceLib.GetString("CTranscation.buildSucces", typeof(PublicResource.CommonFrm));
                    NetLog1.WriteLine(and + " " + parahostName + " " + buildSucces);
                    NetLog1.Close();//关闭日志
                    NetworkStream myNetworkStream = client.GetStream();////建立客户服务端数据传输通道
                    myNetworkStream.WriteTimeout = 20000;
                    // The destination folder is stored in execpara of this by-value copy of the
                    // struct, so the caller's FilePath array keeps its own execpara. An empty
                    // Destpath entry falls back to a fixed folder.
                    if (paradestpath == "")
                    {
                        parafilePath.execpara = "C:\\DorbeBex\\DorbeBex_DM\\download";
                    }
                    else
                    {
                        parafilePath.execpara = paradestpath;
                    }

                    //发送客户IP和文件路径结构体到服务端
                    IPANDFilePaths clientipandfilePaths = new IPANDFilePaths();
                    clientipandfilePaths.clientip = parahostName;
                    clientipandfilePaths.filePaths = parafilePath;
                    // The header is written in one Write call of exactly the marshalled size of
                    // IPANDFilePaths.
                    byte[] mybytes = StructToBytes(clientipandfilePaths);
                    myNetworkStream.Write(mybytes, 0, mybytes.Length);

                    //接受服务端返回路径是否存在，结果保存在缓冲区
                    byte[] mb = new byte[1024];
                    // A single Read is taken as the whole reply and decoded with Encoding.Default.
                    // Characters 0 to 126 hold the path, which is trimmed, and character 128 holds
                    // the status. A reply shorter than 129 characters makes Substring throw, which
                    // is handled as a send failure below.
                    int myi = myNetworkStream.Read(mb, 0, mb.Length);
                    string myretdata = System.Text.Encoding.Default.GetString(mb, 0, myi);
                    string mydestpath = myretdata.Substring(0, 127).ToString().Trim();
                    char myres = Convert.ToChar(myretdata.Substring(128, 1));
                    // Convert.ToInt16 on a char gives its character code, so the status counts as
                    // 0 only when that position holds code 0, not the digit '0' (code 48).
                    int myreceivetype = Convert.ToInt16(myres);
                    //如果标记为0，则接收路径不存在，回发失败，插入客户机
                    if (myreceivetype == 0)
                    {
                        #region 接收端路径或文件创建失败

                        // When the destination is rejected, the file, stream and socket are closed
                        // before the failure row is written.
                        reader.Close();
                        myNetworkStream.Close();
                        client.Close();
                        sql = "insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime, comm,DestPath) values('{0}', '{1}', '{2}','{3}','{4}','{5}','{6}')";

                        string receiveErr = PublicResource.ResourceLib.GetString("CTranscation.receivePathorfileCreateFailed", typeof(PublicResource.CommonFrm));
                        sql = string.Format(sql, SqlText(xmlname), SqlText(parahostName), SqlText(parafilePath.filePath), parafilePath.exec, DateTime.Now.ToString(), SqlText(receiveErr), SqlText(paradestpath));

                        //写入数据库下发表（所有文件都没传送成功的对应主机）
                        DataAccess.DBCommon.ExecuteNonQuery(sql);
                        return false;

                        #endregion
                    }

                    //如果路径存在，开始传送文件
                    StreamWriter NetLog2 = new StreamWriter(localpath, true);
                    NetLog2.WriteLine(DateTime.Now.ToString());//记录详细日志
                    string readingFileConten = PublicResource.ResourceLib.GetString("CTranscation.readingFileConten", typeof(PublicResource.CommonFrm));//文件传送日志
                    NetLog2.WriteLine(readingFileConten);
                    NetLog2.Close();//关闭日志
                    long num = 0;
                    long num2 = reader.Length;
                    int mycontrol = 1;


                    // For example, a 40000-byte file takes two passes of 16384 bytes and a third
                    // of the remaining 7232, leaving num at 40000 and mycontrol at 4. An empty
                    // file skips the loop, so only the header is sent.
                    while (reader.Length > 0 && num < num2)
                    {
                        if (num2 - num > 16384)
                        {
                            byte[] buf = new byte[16384];
                            int n = reader.Read(buf, 0, buf.Length);
                            if (n != 0)
                            {
                                // Each pass writes buf.Length bytes and adds the full chunk size
                                // to num; the 10 ms sleep paces the writes.
                                myNetworkStream.Write(buf, 0, buf.Length);
                                num = num + 16384;
                                mycontrol++;//记录流次数
                                System.Threading.Thread.Sleep(10);
                            }
                        }
                        else
                        {
                            byte[] buf = new byte[num2 - num];
                            int n = reader.Read(buf, 0, buf.Length);
                            if (n != 0)
                            {
                                myNetworkStream.Write(buf, 0, buf.Length);
                                num = num + buf.Length;
                                mycontrol++;
                                System.Threading.Thread.Sleep(10);
                            }
                        }

                    }//while

                    // mycontrol starts at 1, so this summary is logged only when at least one
                    // chunk was written.
                    if (mycontrol > 1)//流次数记录
                    {
                        StreamWriter NetLog3 = new StreamWriter(localpath, true);
                        NetLog3.WriteLine(DateTime.Now.ToString());//记录详细日志
                        string sendNetDataStreamSucces = PublicResource.ResourceLib.GetString("CTranscation.sendNetDataStreamSucces", typeof(PublicResource.CommonFrm));
                        NetLog3.WriteLine( sendNetDataStreamSucces + num.ToString());
                        NetLog3.WriteLine("向服务端发送流次数：" + mycontrol.ToString());
                        NetLog3.Close();//关闭日志
                    }
                    // Short pause before the stream and socket are closed.
                    Thread.Sleep(30);
                    //关闭文件流
                    reader.Close();
                    myNetworkStream.Close();
                    client.Close();
                    // 插入文件分发记录
                    StreamWriter NetLog4 = new StreamWriter(localpath, true);
                    NetLog4.WriteLine(DateTime.Now.ToString());//记录详细日志
                    string toComputer = PublicResource.ResourceLib.GetString("CTranscation.toComputer", typeof(PublicResource.CommonFrm));
                    string sendfile = PublicResource.ResourceLib.GetString("CTranscation.sendFile", typeof(PublicResource.CommonFrm));
                    string success = PublicResource.ResourceLib.GetString("CTranscation.success", typeof(PublicResource.CommonFrm));
                    NetLog4.WriteLine(toComputer + parahostName + " " + sendfile + parafilePath.filePath + " " + success);
                    NetLog4.Close();//关闭日志


                    // On success the fileSendSuccess row is written, then SetStatus is set to 1
                    // for this job and host in PACKAGE_USERIP, the only place Trans touches that
                    // table.
                    sql = "insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime, comm,DestPath) values('{0}', '{1}', '{2}','{3}','{4}','{5}','{6}')";
                    string fileSend = PublicResource.ResourceLib.GetString("CTranscation.fileSendSuccess", typeof(PublicResource.CommonFrm));
                    sql = string.Format(sql, SqlText(xmlname), SqlText(parahostName), SqlText(parafilePath.filePath), parafilePath.exec, DateTime.Now.ToString(), SqlText(fileSend), SqlText(paradestpath));
                    //写入数据库下发表
                    DataAccess.DBCommon.ExecuteNonQuery(sql);
                    sql = "UPDATE PACKAGE_USERIP " + "SET SetStatus = 1 " + "WHERE PACKAGE_IDN = '" + SqlText(_packageidn) + "' AND PACKAGE_USER_IDN= '" + SqlText(parahostNameID) + "'";
                    DataAccess.DBCommon.ExecuteNonQuery(sql);
                    return true;
                }
                catch (Exception e)
                {
                    #region 文件发送失败

                    // Any exception after the file was opened lands here, whether from connecting,
                    // the header, reply parsing, streaming, logging or the success inserts. It
                    // logs the message, closes the file and records a failed row.
                    StreamWriter NetLog5 = new StreamWriter(localpath, true);
                    NetLog5.WriteLine(DateTime.Now.ToString());//记录详细日志
                    string toComputer1 =  PublicResource.ResourceLib.GetString("CTranscation.toComputer", typeof(PublicResource.CommonFrm));
                    string sendfile1 = PublicResource.ResourceLib.GetString("CTranscation.sendFile", typeof(PublicResource.CommonFrm));
                    string failed = PublicResource.ResourceLib.GetString("CTranscation.failed", typeof(PublicResource.CommonFrm));
                    NetLog5.WriteLine(e.Message.ToString() + toComputer1 + parahostName + " " + sendfile1 + parafilePath.filePath + " " + failed);
                    NetLog5.Close();//关闭日志
                    reader.Close();

                    sql = "insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime, comm,DestPath) values('{0}', '{1}', '{2}','{3}','{4}','{5}','{6}')";
                    string fileFail = PublicResource.ResourceLib.GetString("CTranscation.fileSendFailed", typeof(PublicResource.CommonFrm));
                    sql = string.Format(sql, SqlText(xmlname), SqlText(parahostName), SqlText(parafilePath.filePath), parafilePath.exec, DateTime.Now.ToString(), SqlText(fileFail), SqlText(paradestpath));

                    //写入数据库下发表
                    DataAccess.DBCommon.ExecuteNonQuery(sql);

                    return false;

                    #endregion
                }

                #endregion
            }
            catch
            {
                // A failure while writing a failure row, such as a database error, ends here as
                // false with nothing more logged.
                return false;
            }

        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles single quotes so each value stays inside its quoted SQL literal; null passes
            // through.
            return value == null ? value : value.Replace("'", "''");
        }
    
        #region /////将结构体转换为字节数组

        /// <summary>
        /// //将结构体转换为字节数组
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        private Byte[] StructToBytes(Object structObj)
        {
            // Marshal.SizeOf gives the unmanaged size from the struct layout. The value is copied
            // into unmanaged memory and back into a byte array, and FreeHGlobal in finally
            // releases the buffer even if StructureToPtr throws.
            int rawsize = Marshal.SizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            try
            {
                Marshal.StructureToPtr(structObj, buffer, false);
                Byte[] rawdatas = new byte[rawsize];
                Marshal.Copy(buffer, rawdatas, 0, rawsize);
                return rawdatas;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
        #endregion


        #region 更新数据库
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="sqlstring"></param>
        public static void Updata(string sqlstring)
        {

            string LOCAL_MACHINE = "SOFTWARE\\DorbeBex\\DeskManager";
            string syspath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            // On 64-bit Windows a SysWOW64 folder exists beside system32, so the Wow6432Node
            // branch of the local-machine key is read instead, where 32-bit programs keep their
            // settings.
            if (System.IO.Directory.Exists(syspath.Replace("system32", "SysWOW64")))
            {
                LOCAL_MACHINE = "SOFTWARE\\Wow6432Node\\DorbeBex\\DeskManager";
            }
            string sqlConn;

            #region 读取数据库配置
            Microsoft.Win32.RegistryKey myreg = Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey P_Name = myreg.OpenSubKey(LOCAL_MACHINE);
            // User id, password and server come from the values Name, PassWord and DBServer under
            // that key. A missing key leaves P_Name null, and this line throws
            // NullReferenceException.
            sqlConn = "user id=" + P_Name.GetValue("Name") + ";password=" + P_Name.GetValue("PassWord") + ";data source=" + P_Name.GetValue("DBServer") + ";persist security info=True;initial catalog=SVDesktopManager";

            #endregion

            SqlConnection conn = new SqlConnection(sqlConn);

            SqlCommand comm = new SqlCommand(sqlstring, conn);

            // A new connection is opened for each call and closed after the statement; the number
            // of affected rows is not returned.
            comm.Connection.Open();
            comm.ExecuteNonQuery();
            comm.Connection.Close();
        }
        #endregion
    }
}
