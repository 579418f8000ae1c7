/*
 * Imports per-computer inventory INI files into SQL Server tables, and exchanges fixed-layout
 * command messages with a network agent over TCP. ReadFileIntoDatabase takes the computer id from
 * the file name and checks it against DMO_computer. It then calls one reader per hardware or
 * software category, passing a single shared timestamp. Each reader compares the file's section
 * count, and sometimes its fields, with the newest rows stored for that computer. On a difference
 * it appends a complete new set of rows stamped with that timestamp instead of editing old ones.
 * The agent methods send a serialized IPMACMessage and count success when the reply echoes the
 * command; ClientReceiveInfo wraps this for a worker thread and flags the matching ComputerIPMAC
 * row.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Data;
using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        #region ini
        /// <summary>
        /// Win32 INI-file entry points. The readers use GetPrivateProfileInt to get each category's
        /// SUM count and GetPrivateProfileString to get individual fields from numbered sections.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string key, string val, string filepath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string Section, string key, string def, StringBuilder retVal, int size, string filepath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        private static extern int GetPrivateProfileSection(string AppName, StringBuilder returnstr, int size, string filepath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNames")]
        private static extern int GetPrivateProfileSectionNames(StringBuilder retstr, int size, string filepath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileInt")]
        private static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);
        #endregion

        /// <summary>
        /// Write-only. The stored logger receives every error message this class writes, and it is
        /// used without a null check, so assign it before calling the other methods.
        /// </summary>
        public static ILogger Logger
        {
            set { logger = value; }
        }
        #region cancel the mode of deny to access network of agent
        /// <summary>
        /// Sends the fixed command "6437" to the agent at ip and returns true only if the agent's
        /// reply carries the same command code. Connection, timeout and conversion failures are
        /// logged with the ip and return false.
        /// </summary>
        public static bool CancelIpmacAgent(string ip)
        {
            bool flag = false;
            try
            {
                // The constructor connects synchronously, so an unreachable agent throws here and
                // goes straight to the catch block.
                TcpClient tcpClient = new TcpClient(ip, 15994);
                NetworkStream ns = tcpClient.GetStream();
                // The 20-second read and write timeouts make a silent agent raise an IOException
                // instead of blocking the caller indefinitely.
                ns.ReadTimeout = 20000;
                ns.WriteTimeout = 20000;
                //send message to agent
                IPMACMessage a = new IPMACMessage();
                a.szCommand = "6437";
                Byte[] sendBytes = Helper.StructToBytes(a);
                ns.Write(sendBytes, 0, sendBytes.Length);
                Thread.Sleep(10);
                // read agent return message
                byte[] bytes = new Byte[132];
                // Read returns whatever has arrived, up to 132 bytes. The whole buffer is then
                // converted, so any bytes not filled stay zero.
                ns.Read(bytes, 0, 132);
                IPMACReturn ipmacreturn = (IPMACReturn)Helper.BytesToStruct(bytes, typeof(IPMACReturn));
                // The agent acknowledges by echoing the command code; any other value leaves flag
                // false.
                if (ipmacreturn.szCommand == "6437")
                {
                    flag = true;
                }
                ns.Close();
                tcpClient.Close();
            }
            catch (Exception e)
            {
                // Logs the localized message with the target ip and exception text; flag is still
                // false at this point.
                logger.Write(ResourceLib.GetString("Com.CancelIpmacAgent.msg1", typeof(FrmInforMessage)), ip, e.Message);
            }
            return flag;
        }
        #endregion
        #region Send local avalibale ip and mac to agent ,agent will analyze whether it is available
        /// <summary>
        /// Sends sCommand, with sinfo in guid and sinfo2 in ip, to the agent at ip. It returns true
        /// only when the reply echoes sCommand. When sinfo is non-empty it then writes sinfo3 as
        /// raw text on the same stream. That second write does not affect the result, and every
        /// exception in this method is swallowed without logging, so the caller only ever sees true
        /// or false.
        /// </summary>
        public static bool AgentReceiveInfo(string ip, string sCommand
            , string sinfo, string sinfo2, string sinfo3
            )
        {
            bool flag = false;
            try
            {
                TcpClient tcpClient = new TcpClient(ip, 15994);
                NetworkStream ns = tcpClient.GetStream();
                ns.ReadTimeout = 20000;
                ns.WriteTimeout = 20000;
                //send message to agent
                IPMACMessage a = new IPMACMessage();
                // The caller chooses the command, and the reply check below compares against this
                // same value, so any command code works as long as the agent echoes it.
                a.szCommand = sCommand;
                a.guid = sinfo;
                a.ip = sinfo2;
                Byte[] sendBytes = Helper.StructToBytes(a);
                ns.Write(sendBytes, 0, sendBytes.Length);
                byte[] bytes = new Byte[132];
                ns.Read(bytes, 0, 132);
                IPMACReturn ipmacreturn = (IPMACReturn)Helper.BytesToStruct(bytes, typeof(IPMACReturn));
                if (ipmacreturn.szCommand == sCommand)
                {
                    flag = true;
                }
                // The extra payload is sent only when a guid was given, and only after the reply
                // has been read. It goes out as bare bytes with no length prefix or struct
                // wrapper.
                if (sinfo != "")
                {
                    try
                    {
                        // Encoding.Default is the system ANSI code page on .NET Framework, so
                        // characters outside that page are replaced before sending.
                        sendBytes = Encoding.Default.GetBytes(sinfo3);
                        ns.Write(sendBytes, 0, sendBytes.Length);
                    }
                    catch
                    {
                    }
                }
                ns.Close();
                tcpClient.Close();
            }
            catch
            {
            }
            // Reflects only the echo check; a failed connect, a failed read or a mismatched reply
            // all give false.
            return flag;
        }

        /// <summary>
        /// Its object parameter fits ParameterizedThreadStart and must be a publicInfo. It drops
        /// its thread to the lowest priority and runs AgentReceiveInfo with the stored fields. When
        /// the agent acknowledges, it sets interdiction = 1 on the ComputerIPMAC row whose autoid
        /// is sid. A wrong argument type, agent failure or database failure is swallowed, so the
        /// thread ends quietly with nothing written.
        /// </summary>
        public static void ClientReceiveInfo(object obj)
        {
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
            publicInfo _parm = (publicInfo)obj;
            try
            {
                Thread.Sleep(5);
                bool success = AgentReceiveInfo(_parm.sip
                    , _parm.sCommand, _parm.sinfo, _parm.sinfo2, _parm.sinfo3
                    );
                if (success)
                {
                    // sid must parse as an integer. A non-numeric value throws a FormatException
                    // here, and the outer catch skips the database update entirely.
                    int int_id = int.Parse(_parm.sid);
                    try
                    {
                        SqlServerConnection conn = new SqlServerConnection();
                        conn.Open();
                        try
                        {
                            // Selects the row by autoid using the sid text.
                            conn.ExecuteNonQuery("UPDATE ComputerIPMAC SET interdiction = 1 where autoid = " + _parm.sid + "");
                        }
                        finally
                        {
                            // Closes the connection whether or not the update throws; the outer
                            // catch then swallows any error.
                            conn.Close();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Loads one inventory file for a single computer. Example: "PC01_42.ini" gives the name
        /// "PC01_42" and the id "42". With no underscore, LastIndexOf returns -1 and Substring(0)
        /// keeps the whole name as the id. The file is kept when the database cannot be opened, the
        /// lookup query fails, or a reader throws. A failed open or a reader exception is logged,
        /// but a failed lookup is not. The file goes to G.DeleteFile when the id is empty, the file
        /// is empty, the id is unknown, or every reader has finished.
        /// </summary>
        public static void ReadFileIntoDatabase(string fullfilepath)
        {
            if (!System.IO.File.Exists(fullfilepath)) return;
            string computername = System.IO.Path.GetFileNameWithoutExtension(fullfilepath);
            string id = "";
            // A name ending in '_' leaves an empty id, which is handled just below.
            id = computername.Substring(computername.LastIndexOf('_') + 1);
            if (id.Length == 0)
            {
                G.DeleteFile(fullfilepath);
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg1", typeof(FrmInforMessage)));
                return;
            }

            FileInfo info = new FileInfo(fullfilepath);
            // A zero-length file has no sections to read.
            if (info.Length == 0)
            {
                G.DeleteFile(fullfilepath);
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg2", typeof(FrmInforMessage)));
                return;
            }

            // This connection is used only for the existence check. Each reader opens and closes
            // its own connection.
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg3", typeof(FrmInforMessage)), e.Message);
                return;
            }
            try
            {
                // The id is embedded as a quoted literal with single quotes doubled, so an id such
                // as "a'b" becomes 'a''b'.
                string sqlcmd = "select computername,computerip from DMO_computer where id='" + id.Replace("'", "''") + "'";
                DataTable dt = null;
                try
                {
                    dt = conn.ReadDataTable(sqlcmd);
                    // An id with no DMO_computer row is logged and its file passed to
                    // G.DeleteFile, so only registered computers get inventory rows.
                    if (dt.Rows.Count <= 0)
                    {
                        logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg4", typeof(FrmInforMessage)), id);
                        G.DeleteFile(fullfilepath);
                        return;
                    }
                }
                catch
                {
                    // A failed lookup returns without logging or deleting, leaving the file in
                    // place.
                    return;
                }
                // All readers get one timestamp, so every row appended by this import shares the
                // same updatedate. The readers' max(updatedate) queries depend on that to treat
                // one import as one snapshot.
                DateTime time = DateTime.Now;
                // Each reader returns ",<table name>" when it appended rows and "" otherwise; the
                // results are concatenated here.
                string strLog = "";
                strLog += ReadDmoBios(id, fullfilepath, time);
                strLog += ReadDmoBus(id, fullfilepath, time);
                strLog += ReadDmoCDDVD(id, fullfilepath, time);
                strLog += ReadDmoCodecs(id, fullfilepath, time);
                strLog += ReadDmoDesktopMonitor(id, fullfilepath, time);
                strLog += ReadDmoDiskDriver(id, fullfilepath, time);
                strLog += ReadDmoIdeController(id, fullfilepath, time);
                strLog += ReadDmoKernelDriver(id, fullfilepath, time);
                strLog += ReadDmoKeyboard(id, fullfilepath, time);
                strLog += ReadDmoMemoryDevice(id, fullfilepath, time);
                strLog += ReadDmoMethodBoardDevice(id, fullfilepath, time);
                strLog += ReadDmoMouse(id, fullfilepath, time);
                strLog += ReadDmoNetAdapter(id, fullfilepath, time);
                strLog += ReadDmoOdbcDrivers(id, fullfilepath, time);
                strLog += ReadDmoOperatingSystem(id, fullfilepath, time);
                strLog += ReadDmoParallelPort(id, fullfilepath, time);
                strLog += ReadDmoPhysicalMemory(id, fullfilepath, time);
                strLog += ReadDmoPrinter(id, fullfilepath, time);
                strLog += ReadDmoProcessor(id, fullfilepath, time);
                strLog += ReadDmoSerialPort(id, fullfilepath, time);
                strLog += ReadDmoServices(id, fullfilepath, time);
                ReadDmoSoftwareSuiteAndSoftChangehis(id, fullfilepath, time);
                strLog += ReadDmoSoundDevice(id, fullfilepath, time);
                strLog += ReadDmoSystemSlot(id, fullfilepath, time);
                strLog += ReadDmoUsbController(id, fullfilepath, time);
                strLog += ReadDmoVideoController(id, fullfilepath, time);
                ReadDmoComputer(id, fullfilepath);
                    logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg5", typeof(FrmInforMessage)) + id);
                // Reached only after every reader has returned without throwing. A reader
                // exception jumps to the catch below and keeps the file.
                G.DeleteFile(fullfilepath);
            }
            catch (Exception e)
            {
                // Logs the file path with the full exception text, including the stack trace.
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg6", typeof(FrmInforMessage)), fullfilepath, e.ToString());
            }
            finally
            {
                // Closes the lookup connection on every path after a successful open, including
                // the early return for an unknown id.
                conn.Close();
            }    
        }
        #region read dmo info 
        #region readdmobios
        /// <summary>
        /// Syncs the [win32_bios] sections with DMO_biosinfo. It loads the newest stored snapshot
        /// for the computer and compares it with the file. With SUM &gt; 0 and the same row count,
        /// caption, Manufacturer and SerialNumber are compared section by section. With SUM &gt; 0
        /// and a different count, an update is forced. With SUM = 0, nothing is written. Example:
        /// SUM=2 against a one-row snapshot gives bUpdate = true, and both sections are appended.
        /// It returns ",DMO_biosinfo" only when rows were due for insertion, and "" on any failure.
        /// </summary>
        private static string ReadDmoBios(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            try
            {
                //bUpdate判断这个文件是否需要更新到数据库
                bool bUpdate = false;
                //1.检查数据文件中是否有变更
                string section = "win32_bios";
                // Number of numbered sections, win32_bios0 to win32_bios(SUM-1); a missing key
                // gives 0.
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);
                // The subquery picks the latest updatedate for this computer, which returns the
                // row set written by the most recent import.
                string sqlcmd = @"select * from DMO_biosinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_biosinfo where computerid='{0}')";
                sqlcmd = string.Format(sqlcmd, id.Replace("'", "''"));
                DataTable dt = conn.ReadDataTable(sqlcmd);

                // Rows are paired with sections by position: row i is compared against section
                // win32_bios<i>.
                if (sum > 0 && sum == dt.Rows.Count)//文件中内容有，数据库中内容也有，则2个值依次比较
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string computerid = section + i;
                        StringBuilder a = new StringBuilder(255);
                        StringBuilder b = new StringBuilder(255);
                        StringBuilder d = new StringBuilder(255);

                        GetPrivateProfileString(computerid, "caption", "", a, 255, filename);
                        GetPrivateProfileString(computerid, "Manufacturer", "", b, 255, filename);
                        GetPrivateProfileString(computerid, "SerialNumber", "", d, 255, filename);

                        string name_t = dt.Rows[i]["name"].ToString();
                        string manufacturer_t = dt.Rows[i]["manufacturer"].ToString();
                        string serialnumber_t = dt.Rows[i]["serialnumber"].ToString();

                        // Trimmed file values are compared with the stored strings using exact,
                        // case-sensitive equality. CurrentLanguage and comment are not compared,
                        // so a change in only those fields writes nothing.
                        if (a.ToString().Trim() != name_t
                            || b.ToString().Trim() != manufacturer_t
                            || d.ToString().Trim() != serialnumber_t
                            )
                        {
                            bUpdate = true;
                            break;
                        }
                    }
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                {
                    // A different count means drives, slots or devices were added or removed, so
                    // the whole snapshot is rewritten without comparing fields.
                    bUpdate = true;
                }

                if (bUpdate)
                {
                    // The full set of sections is appended as a new snapshot. Earlier rows stay in
                    // the table, and the max(updatedate) query makes this one current.
                    for (int i = 0; i < sum; i++)
                    {
                        string strLog = "";
                        string computerid = section + i;
                        StringBuilder cid = new StringBuilder(255);
                        GetPrivateProfileString(computerid, "computerid", "", cid, 255, filename);
                        // Sections without a computerid key are skipped. When that happens fewer
                        // rows than SUM are stored, so the next import sees a count mismatch and
                        // appends again.
                        if (cid.ToString() != "")
                        {
                            StringBuilder a = new StringBuilder(255);
                            StringBuilder b = new StringBuilder(255);
                            StringBuilder c = new StringBuilder(255);
                            StringBuilder d = new StringBuilder(255);
                            StringBuilder e = new StringBuilder(255);

                            GetPrivateProfileString(computerid, "caption", "", a, 255, filename);
                            GetPrivateProfileString(computerid, "Manufacturer", "", b, 255, filename);
                            GetPrivateProfileString(computerid, "CurrentLanguage", "", c, 255, filename);
                            GetPrivateProfileString(computerid, "SerialNumber", "", d, 255, filename);
                            GetPrivateProfileString(computerid, "comment", "", e, 255, filename);

                            // Used only in the failure log below, to show which row could not be
                            // inserted.
                            strLog = "DMO_biosinfo！" + id + " computerid; " + a + " name; " + b + " manu ; " + c
                                + " curlang; " + d + " sn;" + e + " comment; " + "";
                            try
                            {
                                sqlcmd = @"insert into 
                                    DMO_biosinfo(computerid,name,manufacturer,currentlanguage,serialnumber,comment,updatedate) 
                                    values(@id,@name,@manu,@curlang,@sn,@comment,@updatedate)";
                                SqlParameter[] parms = new SqlParameter[]{
                               new SqlParameter("@id",id),
                               new SqlParameter("@name",a.ToString().Trim()),
                               new SqlParameter("@manu",b.ToString().Trim()),
                               new SqlParameter("@curlang",c.ToString().Trim()),
                               new SqlParameter("@sn",d.ToString().Trim()),
                               new SqlParameter("@comment",e.ToString().Trim()),
                               new SqlParameter("@updatedate",time)};
                                // A failed insert is logged and the loop continues with the next
                                // section, so a snapshot can be stored partly.
                                conn.ExecuteNonQuery(sqlcmd, parms);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg2", typeof(FrmInforMessage)) + strLog);
                            }
                        }

                    }
                }

                // Reports the table only when the file had entries and a change was detected, even
                // if individual inserts failed.
                return sum <= 0 || !bUpdate?"":",DMO_biosinfo";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion readdmobios
        #region readdmobus
        /// <summary>
        /// Same snapshot logic as ReadDmoBios, applied to [win32_bus] sections and DMO_businfo. A
        /// change is detected only on BusType or DeviceID, and each inserted row also stores the
        /// section's comment.
        /// </summary>
        private static string ReadDmoBus(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            try
            {
                //bUpdate判断这个文件是否需要更新到数据库
                bool bUpdate = false;
                string section = "win32_bus";
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);
                string sqlcmd = @"select * 
                                from DMO_businfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_businfo where computerid='{0}')";
                sqlcmd = string.Format(sqlcmd, id.Replace("'", "''"));
                // Loads the newest DMO_businfo snapshot for this computer, to compare against the
                // file's sections.
                DataTable dt = conn.ReadDataTable(sqlcmd);

                if (sum > 0 && sum == dt.Rows.Count)//文件中内容有，数据库中内容也有，则2个值依次比较
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string computerid = section + i;
                        StringBuilder a = new StringBuilder(255);
                        StringBuilder b = new StringBuilder(255);

                        GetPrivateProfileString(computerid, "BusType", "", a, 255, filename);
                        GetPrivateProfileString(computerid, "DeviceID", "", b, 255, filename);

                        string bustype_t = dt.Rows[i]["bustype"].ToString();
                        string deviceid_t = dt.Rows[i]["deviceid"].ToString();

                        // The comment field is not compared, so a change in the comment alone
                        // keeps the stored snapshot.
                        if (a.ToString().Trim() != bustype_t || b.ToString().Trim() != deviceid_t)
                        {
                            bUpdate = true;
                            break;
                        }
                    }
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                {
                    bUpdate = true;
                }

                if (bUpdate)
                {
                    // Rewrites every section as a new snapshot under the shared import time,
                    // skipping sections with no computerid.
                    for (int i = 0; i < sum; i++)
                    {
                        string strLog = "";
                        string computerid = section + i;
                        StringBuilder cid = new StringBuilder(255);
                        GetPrivateProfileString(computerid, "computerid", "", cid, 255, filename);
                        if (cid.ToString() != "")
                        {
                            StringBuilder a = new StringBuilder(255);
                            StringBuilder b = new StringBuilder(255);
                            StringBuilder d = new StringBuilder(255);

                            GetPrivateProfileString(computerid, "BusType", "", a, 255, filename);
                            GetPrivateProfileString(computerid, "DeviceID", "", b, 255, filename);
                            GetPrivateProfileString(computerid, "comment", "", d, 255, filename);

                            strLog = "DMO_businfo！" + id + " computerid; " + a + " bustype; " + b + " deviceid ; " + d + " comment; " + "";
                            try
                            {
                                sqlcmd = @"insert into 
                                    DMO_businfo(computerid,bustype,deviceid,comment,updatedate) 
                                    values(@id,@bustype,@deviceid,@comment,@updatedate)";
                                SqlParameter[] parms = new SqlParameter[]{
                               new SqlParameter("@id",id),
                               new SqlParameter("@bustype",a.ToString().Trim()),
                               new SqlParameter("@deviceid",b.ToString().Trim()),
                               new SqlParameter("@comment",d.ToString().Trim()),
                               new SqlParameter("@updatedate",time)};
                                conn.ExecuteNonQuery(sqlcmd, parms);
                            }
                            catch
                            {
                                // Logs the failed row's values and continues with the remaining
                                // sections.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg2", typeof(FrmInforMessage)) + strLog);
                            }
                        }

                    }
                }

                // Returns "" when the file had no bus entries or nothing changed.
                return sum <= 0 || !bUpdate?"":",DMO_businfo";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion readdmobus
        #region readdmocddvd
        /// <summary>
        /// Syncs [win32_cdromdrive] sections with DMO_CDAndDVDinfo. Unlike the other readers, a
        /// file with no drives is recorded as a marker row whose deviceid is "NODEVICE". The
        /// compare-then-append logic matches ReadDmoBios, using the DeviceID, Id, Name and
        /// Manufacturer fields.
        /// </summary>
        private static string ReadDmoCDDVD(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            try
            {
                //bUpdate判断这个文件是否需要更新到数据库
                bool bUpdate = false;
                //1.检查数据文件中是否有变更
                string section = "win32_cdromdrive";
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);
                string sqlcmd = @"select * from DMO_CDAndDVDinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_CDAndDVDinfo where computerid='{0}')";
                sqlcmd = string.Format(sqlcmd, id.Replace("'", "''"));
                DataTable dt = conn.ReadDataTable(sqlcmd);

                // No drives in the file and a newest snapshot that is exactly the marker row means
                // nothing changed, so nothing is written.
                if (sum == 0 && dt.Rows.Count == 1 && dt.Rows[0]["deviceid"].ToString() == "NODEVICE")
                    return "";

                // Otherwise an empty file writes a fresh marker row under the import time. The
                // method still returns "" because sum is 0.
                if (sum == 0)
                {
                    sqlcmd = @"insert into 
                                DMO_CDAndDVDinfo(computerid,deviceid,updatedate) 
                                values(@id,'NODEVICE',@updatedate)";
                    conn.ExecuteNonQuery(sqlcmd, new SqlParameter[]{
                        new SqlParameter("@id",id),
                        new SqlParameter("@updatedate",time)});
                }

                // Example: the stored snapshot is the marker row and the file now has one drive.
                // The counts match (1 == 1), but "NODEVICE" differs from the drive's DeviceID, so
                // the drive is appended as a new snapshot.
                if (sum > 0 && sum == dt.Rows.Count)//文件中内容有，数据库中内容也有，则2个值依次比较
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string computerid = section + i;
                        StringBuilder a = new StringBuilder(255);
                        StringBuilder b = new StringBuilder(255);
                        StringBuilder d = new StringBuilder(255);
                        StringBuilder e = new StringBuilder(255);

                        GetPrivateProfileString(computerid, "DeviceID", "", a, 255, filename);
                        GetPrivateProfileString(computerid, "Id", "", b, 255, filename);
                        GetPrivateProfileString(computerid, "Name", "", d, 255, filename);
                        GetPrivateProfileString(computerid, "Manufacturer", "", e, 255, filename);

                        // The stored id column is compared with the section's Id key, not with the
                        // computer id.
                        string deviceid_t = dt.Rows[i]["deviceid"].ToString();
                        string cdid_t = dt.Rows[i]["id"].ToString();
                        string name_t = dt.Rows[i]["name"].ToString();
                        string manufacturer_t = dt.Rows[i]["manufacturer"].ToString();

                        if (a.ToString().Trim() != deviceid_t
                            || b.ToString().Trim() != cdid_t
                            || d.ToString().Trim() != name_t
                            || e.ToString().Trim() != manufacturer_t
                            )
                        {
                            bUpdate = true;
                            break;
                        }
                    }
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                {
                    bUpdate = true;
                }

                if (bUpdate)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string strLog = "";
                        string computerid = section + i;
                        StringBuilder cid = new StringBuilder(255);
                        GetPrivateProfileString(computerid, "computerid", "", cid, 255, filename);
                        if (cid.ToString() != "")
                        {
                            StringBuilder a = new StringBuilder(255);
                            StringBuilder b = new StringBuilder(255);
                            StringBuilder d = new StringBuilder(255);
                            StringBuilder e = new StringBuilder(255);
                            StringBuilder f = new StringBuilder(255);
                            StringBuilder g = new StringBuilder(255);
                            StringBuilder h = new StringBuilder(255);

                            // The insert also stores Caption, MediaType and comment. These fields
                            // are not part of the comparison above.
                            GetPrivateProfileString(computerid, "Caption", "", a, 255, filename);
                            GetPrivateProfileString(computerid, "DeviceID", "", b, 255, filename);
                            GetPrivateProfileString(computerid, "Id", "", d, 255, filename);
                            GetPrivateProfileString(computerid, "MediaType", "", e, 255, filename);
                            GetPrivateProfileString(computerid, "Name", "", f, 255, filename);
                            GetPrivateProfileString(computerid, "Manufacturer", "", g, 255, filename);
                            GetPrivateProfileString(computerid, "comment", "", h, 255, filename);


                            strLog = "DMO_CDAndDVDinfo！" + id + " computerid; " + a + " caption; " + b + " deviceid ; " + d + " cdid; "
                                + e + " mediatype;" + f + " name; " + g + " manufacturer;" + h + " comment;" + "";
                            try
                            {
                                sqlcmd = @"insert into 
                                    DMO_CDAndDVDinfo(computerid,caption,deviceid,id,mediatype,name,manufacturer,comment,updatedate) 
                                    values(@id,@caption,@deviceid,@cdid,@mediatype,@name,@manufacturer,@comment,@updatedate)";
                                SqlParameter[] parms = new SqlParameter[]{
                               new SqlParameter("@id",id),
                               new SqlParameter("@caption",a.ToString().Trim()),
                               new SqlParameter("@deviceid",b.ToString().Trim()),
                               new SqlParameter("@cdid",d.ToString().Trim()),
                               new SqlParameter("@mediatype",e.ToString().Trim()),
                               new SqlParameter("@name",f.ToString().Trim()),
                               new SqlParameter("@manufacturer",g.ToString().Trim()),
                               new SqlParameter("@comment",h.ToString().Trim()),
                               new SqlParameter("@updatedate",time)};
                                // Each drive is inserted separately. A failure is logged below and
                                // the remaining drives are still written.
                                conn.ExecuteNonQuery(sqlcmd, parms);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg2", typeof(FrmInforMessage)) + strLog);
                            }
                        }
                    }
                }

                // The marker-row case returns "", as does an unchanged drive list.
                return sum <= 0 || !bUpdate?"":",DMO_CDAndDVDinfo";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion readdmocddvd
        #region readdmocodecs
        /// <summary>
        /// Syncs [win32_codecfile] sections with DMO_Codecs using only the section count. If the
        /// file's SUM equals the number of rows in the newest snapshot, the method returns at once
        /// without comparing any field. A different count appends every section as a new snapshot.
        /// SUM = 0 writes nothing.
        /// </summary>
        private static string ReadDmoCodecs(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            try
            {
                //bUpdate判断这个文件是否需要更新到数据库
                bool bUpdate = false;
                //1.检查数据文件中是否有变更
                string section = "win32_codecfile";
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);
                string sqlcmd = @"select * 
                                from DMO_Codecs 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_Codecs where computerid='{0}')";
                sqlcmd = string.Format(sqlcmd, id.Replace("'", "''"));
                DataTable dt = conn.ReadDataTable(sqlcmd);

                // Equal counts are treated as unchanged, so a codec replaced by another one keeps
                // the old snapshot.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    return "";
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                {
                    bUpdate = true;
                }

                if (bUpdate)
                {
                    // All sections are read and appended as one snapshot under the shared import
                    // time.
                    for (int i = 0; i < sum; i++)
                    {
                        string strLog = "";
                        string computerid = section + i;
                        StringBuilder cid = new StringBuilder(255);
                        GetPrivateProfileString(computerid, "computerid", "", cid, 255, filename);
                        if (cid.ToString() != "")
                        {
                            StringBuilder a = new StringBuilder(255);
                            StringBuilder b = new StringBuilder(255);
                            StringBuilder d = new StringBuilder(255);
                            StringBuilder e = new StringBuilder(255);
                            StringBuilder f = new StringBuilder(255);
                            StringBuilder g = new StringBuilder(255);
                            StringBuilder h = new StringBuilder(255);
                            StringBuilder dg = new StringBuilder(255);
                            StringBuilder j = new StringBuilder(255);
                            StringBuilder k = new StringBuilder(255);

                            // Ten keys per section are read; each maps to one column in the insert
                            // below.
                            GetPrivateProfileString(computerid, "Codes_ID", "", a, 255, filename);
                            GetPrivateProfileString(computerid, "Description", "", b, 255, filename);
                            GetPrivateProfileString(computerid, "FileSize", "", d, 255, filename);
                            GetPrivateProfileString(computerid, "FileType", "", e, 255, filename);
                            GetPrivateProfileString(computerid, "Group", "", f, 255, filename);
                            GetPrivateProfileString(computerid, "Mannufacturer", "", g, 255, filename);
                            GetPrivateProfileString(computerid, "Name", "", h, 255, filename);
                            GetPrivateProfileString(computerid, "Version", "", dg, 255, filename);
                            GetPrivateProfileString(computerid, "FileName", "", j, 255, filename);
                            GetPrivateProfileString(computerid, "Extension", "", k, 255, filename);

                            // The failure log lists only some of the fields; FileSize, FileType
                            // and the manufacturer value are left out.
                            strLog = "DMO_Codecs！" + id + " computerid; " + a + " codecs_id; " + b + " description ; " + f
                                + " codecgroup; " + h + " codecname;" + dg + " version; " + j + " filename;" + k + " extension;" + "";
                            try
                            {
                                sqlcmd = @"insert into 
                                    DMO_Codecs(computerid,Codecs_Id,Description,FileSize,FileType,CodecGroup,
                                                Manufacturer,CodecName,version,FileName,Extension,updatedate) 
                                    values(@id,@codecs_id,@description,@filesize,@filetype,@codecgroup,
                                            @manufacturer,@codecname,@version,@filename,@extension,@updatedate)";
                                SqlParameter[] parms = new SqlParameter[]{
                               new SqlParameter("@id",id),
                               new SqlParameter("@codecs_id",a.ToString().Trim()),
                               new SqlParameter("@description",b.ToString().Trim()),
                               new SqlParameter("@filesize",d.ToString().Trim()),
                               new SqlParameter("@filetype",e.ToString().Trim()),
                               new SqlParameter("@codecgroup",f.ToString().Trim()),
                               new SqlParameter("@manufacturer",g.ToString().Trim()),
                               new SqlParameter("@codecname",h.ToString().Trim()),
                               new SqlParameter("@version",dg.ToString().Trim()),
                               new SqlParameter("@filename",j.ToString().Trim()),
                               new SqlParameter("@extension",k.ToString().Trim()),
                               new SqlParameter("@updatedate",time)};
                                // A failed insert is logged with strLog and the loop moves on to
                                // the next codec.
                                conn.ExecuteNonQuery(sqlcmd, parms);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg2", typeof(FrmInforMessage)) + strLog);
                            }
                        }

                    }
                }

                // Returns the table name only when the count changed and the file had codec
                // entries.
                return sum <= 0 || !bUpdate?"":",DMO_Codecs";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion readdmocodecs
        #endregion read dmo info
    }
}
