/*
 * Polls a temporary folder on the system drive for .ini files and handles each one by the form of
 * its name. A file naming one agent by its address is streamed over TCP to that agent. The agent's
 * status reply is then written to the task's record in ComputerIPMACDL. A file for all clients is
 * instead reconciled against the 'AllCLIENT' task record and the DMO_computer rows. In that case
 * the file is either deleted or the per-computer IPDL flags are rebalanced so that each group of
 * computers sharing the same pair of scan dates keeps at most one marked 'YES'. Every database
 * step opens its own SqlServerConnection and logs failures through logger.
 */
using System;
using System.Text;
using DMS.Common;
using System.Data;
using System.IO;
using System.Net.Sockets;

namespace nordaRex
{
    // 基于ini文件的IP/MAC设备的下载模块
    public sealed class IpmacFileTimer : BaseTimer
    {
        public IpmacFileTimer(int interval) : base(interval) { }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal, e.g. a'b
        /// becomes a''b; null becomes the empty string so concatenation never sees null.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override void OnTimer()
        {
            string winDir =Environment.SystemDirectory;
            // Keeps only the drive root of the system directory, e.g. "C:\Windows\system32" gives
            // "C:\", so the watched folder is always on the system drive.
            string fir = winDir.Substring(0, winDir.IndexOf("\\") + 1);

            if (Directory.Exists(winDir.Replace("system32", "SysWOW64")))
            {
                winDir = winDir.Replace("system32", "SysWOW64");
            }
            
            // Returns while the timer is still running when the folder is absent, so the check
            // repeats on the next tick.
            if (!Directory.Exists(fir + "tmp_DMS/tmp0008")) return;

            // stop timer
            Stop();
            // The timer stays stopped while the files are handled, since each file may involve a
            // network transfer and several queries, and Start resumes it once the loop ends.
            string[] filelist = Directory.GetFiles(fir + "tmp_DMS/tmp0008", "*.ini");
            string file, filename, id, ip;
            foreach (string fileTmp in filelist)
            {
                file = fileTmp;

                filename = Path.GetFileName(file);
                // File names are expected as "IP-<id>_ID_<ip>.ini": the task's id, then the
                // agent's address. Both parts are cut out by their surrounding markers.
                id = Helper.ParseMessage(filename, "IP-", "_ID_");
                ip = Helper.ParseMessage(filename, "_ID_", ".ini");
                if (filename.IndexOf("IP-AllCLIENT_ID") < 0)
                {//指定人工下载
                    OnSpecifiedAgent(id, ip, file);
                }
                else 
                {//自动下发或电子档案设置，撤销时下发
                    //切换到临时数据库判断人工控制是否结束，如结束，则清除
                    //清除从一体机只穿越过来的ini文件误删代理端的dlid->AllCLIENT
                    OnAutoAgent(file);
                }
            }
            Start();
        }
        // 自动处理或清楚ini文件中所直接表示的ip-mac文件
        private void OnAutoAgent(string filepath)
        {
            // 代理端断开，原从一体机传过来人工发放的文件还存在，会被误处理
            using (SqlServerConnection db = new SqlServerConnection())
            {
                try
                {
                    db.Open();
                }
                catch (Exception exc)
                {
                    // the database cannot be connected.
                    logger.Write(ResourceLib.GetString("IpmacFileTimer.OnAutoAgent.msg1", typeof(DMS.Common.FrmInforMessage)) + exc.Message );
                    return;
                }
                // When set, every computer is forced to IPDL 'NO' and the file is removed; when
                // left false, the per-group rebalancing below runs instead.
                bool clear = false;
                string sql = "select * from ComputerIPMACDL where dlid='AllCLIENT'";

                try
                {
                    DataTable dt = db.ReadDataTable(sql);
                    // Only the first 'AllCLIENT' row is consulted; with no such row the file is
                    // deleted and nothing else changes.
                    if (dt.Rows.Count > 0)
                    {
                        string DBinfor = dt.Rows[0]["DBinfor"].ToString();
                        string dlStatus = dt.Rows[0]["dlStatus"].ToString();
                        //task0002 Alter Code Start
                        if (DBinfor == "2")
                        {//撤销中记录数读出，说明人工管控的下发全部撤销，需要对cllent端判断
                            //将所有IP的IPDL ― No状态恢复到初始状态
                            db.ExecuteNonQuery("update DMO_computer set IPDLtype='6438',IPDLOK='FALSE' where IPDL='NO'");
                            //转为初始状态，NULL或者支持改为YES
                            db.ExecuteNonQuery("update DMO_computer set IPDLtype='6438',IPDLOK='FALSE',IPDL='NO',IPDLWinpcap='YES' WHERE IPDL = '' OR  IPDL IS null");
                            // Fills in IPDLWinpcap for rows the previous statement skipped because
                            // their IPDL was already set.
                            db.ExecuteNonQuery("update DMO_computer set IPDLWinpcap='YES' WHERE IPDLWinpcap = '' OR  IPDLWinpcap IS null");
                            //清空撤销记录
                            db.ExecuteNonQuery("UPDATE ComputerIPMACDL SET DBinfor = 0,dlStatus = 0  WHERE dlid != 'AllCLIENT'");
                        }
                        else if (DBinfor == "1" && dlStatus == "6437")
                        {//命令行为6437，所有在线机器IPDL确保为no
                            //将所有IP的IPDL ― No修订
                            clear = true;
                        }
                        else
                        {//其它情况清除文件
                            // Any other state, including the "0" that OnSpecifiedAgent writes to
                            // the 'AllCLIENT' row after a status-1 reply, just discards the file.
                            G.DeleteFile(filepath);
                            clear = true;
                            return;
                        }
                    }
                    else
                    {//上一件任务没有传入文件，删除
                        G.DeleteFile(filepath);
                        clear = true;
                        return;
                    }
                    //task0002 Alter Code Over
                }
                catch (Exception exc)
                {
                    logger.Write(ResourceLib.GetString("IpmacFileTimer.OnAutoAgent.msg2", typeof(DMS.Common.FrmInforMessage)) + exc.Message);
                    return;
                }


                if (clear)
                {//清除自动
                    try
                    {
                        // Unlike the DBinfor "2" reset, this update has no WHERE clause, so every
                        // computer row is switched to type 6437 and IPDL 'NO'.
                        db.ExecuteNonQuery("update DMO_computer set IPDLtype='6437',IPDLOK='FALSE',IPDL='NO'");
                    }
                    catch (Exception exc)
                    {
                        logger.Write(ResourceLib.GetString("IpmacFileTimer.OnAutoAgent.msg3", typeof(DMS.Common.FrmInforMessage)) + exc.Message);
                    }
                    // Deleted even when the update above failed, so the file is not retried.
                    G.DeleteFile(filepath);
                }
                else
                {
                    try
                    {
                        //task0002 Alter Code Start
                        sql = "select distinct (SecurityLastScanDate+'|||'+UpdateLastScanDate) as MaskIP from DMO_computer";
                        DataTable dt = db.ReadDataTable(sql);
                        string MaskIP;
                        int lsplitchar;
                        string MaskSecurityLastScanDate;
                        string MaskUpdateLastScanDate;
                        DataTable thedt;
                        int rowcount;
                        int i;
                        foreach (DataRow dr in dt.Rows)
                        {
                            MaskIP = dr["MaskIP"].ToString();
                            lsplitchar = MaskIP.IndexOf("|||");
                            // If either date is NULL the SQL concatenation yields NULL, ToString
                            // gives "", no separator is found, and the row is skipped.
                            if (lsplitchar < 0) continue;
                            MaskSecurityLastScanDate = MaskIP.Substring(0, lsplitchar);
                            // Skips the three separator characters, e.g. "A|||B" splits into "A"
                            // and "B".
                            MaskUpdateLastScanDate = MaskIP.Substring(lsplitchar + 3);
                            sql = "select * from DMO_computer where IPDLtype='6438' and IPDL='YES'\r\n                                and SecurityLastScandate='" + Quote(MaskSecurityLastScanDate) + "' and updatelastscandate='" + Quote(MaskUpdateLastScanDate) + "'";
                            thedt = db.ReadDataTable(sql);
                            rowcount = thedt.Rows.Count;
                            // Counts the group's computers of type 6438 that are already marked
                            // IPDL 'YES'; one is the wanted state and is left alone.
                            if (rowcount == 1)
                            { }//正常，没有问题
                            else if (rowcount > 1)
                            {//出现多个IP的机器扫描日期相同了,需要清除所有
                                // Starts at 1 so the first row keeps 'YES'; with three rows, rows
                                // 1 and 2 are cancelled.
                                for (i = 1; i < rowcount; ++i)
                                {
                                    DataRow dr1 = thedt.Rows[i];
                                    // A row is only set back to 'NO' when Com.CancelIpmacAgent
                                    // returns true for its address; otherwise it keeps 'YES' and
                                    // is seen again on a later pass.
                                    if (Com.CancelIpmacAgent(dr1["computerip"].ToString()))
                                    {
                                        sql = "update DMO_computer set IPDL='NO', IPDLOK='FALSE' where id='" + Quote(dr1["id"].ToString()) + "'";
                                        db.ExecuteNonQuery(sql);
                                    }
                                }
                            }
                            else
                            {//0,正常的出现, <=-1也正常，不存在叠加的情况
                                // No computer in the group is marked, so the whole group is first
                                // cleared before one candidate is chosen.
                                sql = "update DMO_computer set IPDL='NO', IPDLOK='FALSE'\r\n                                    where SecurityLastScandate='" + Quote(MaskSecurityLastScanDate) + "' and updatelastscandate='" + Quote(MaskUpdateLastScanDate) + "'";
                                db.ExecuteNonQuery(sql);
                                //重新判断
                                sql = "select * from DMO_computer \r\n                                    where IPDLtype='6438' and querystatus<>'0' and IPDLWinpcap<>'NO' \r\n                                    and SecurityLastScandate='" + Quote(MaskSecurityLastScanDate) + "' and updatelastscandate='" + Quote(MaskUpdateLastScanDate) + "'";
                                DataTable thedt1 = db.ReadDataTable(sql);
                                if (thedt1.Rows.Count > 0)
                                {//存在结果，需要针对增量任务的情况调整其条件
                                    for (i = 0; i < thedt1.Rows.Count; i++)//只选一个作为设置对象
                                    {
                                        // Counts whether this address is already listed under the
                                        // 'AllCLIENT' task with datatype 2.
                                        object obj = db.ExecuteScalar("SELECT count(*) FROM ComputerIPMAC WHERE (dlid = 'AllCLIENT') AND (datatype = 2) AND (computerip = '" + Quote(thedt1.Rows[i]["computerip"].ToString()) + "')");
                                        if (obj != null)
                                        {
                                            // The first candidate not yet in the task gets 'YES',
                                            // and the break keeps it to one per group; if every
                                            // candidate is listed, none is marked.
                                            if (int.Parse(obj.ToString()) == 0)//如果任务中未包含此机器，则发下去
                                            {
                                                sql = "update DMO_computer set IPDL='YES' where id='" + Quote(thedt1.Rows[i]["id"].ToString()) + "'";
                                                db.ExecuteNonQuery(sql);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {//不存在返回结果，说明这次的任务执行都存在问题，所有机器都不支持wincap，IP下载任务随便选一个
                                    // Marking the whole group as supporting it lets the candidate
                                    // query above find rows on a later pass.
                                    sql = "update DMO_computer set IPDLWinpcap='YES' \r\n                                        where SecurityLastScandate='" + Quote(MaskSecurityLastScanDate) + "' and updatelastscandate='" + Quote(MaskUpdateLastScanDate) + "'";
                                    db.ExecuteNonQuery(sql);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        logger.Write(ResourceLib.GetString("IpmacFileTimer.OnAutoAgent.msg4", typeof(DMS.Common.FrmInforMessage)) + exc.Message);
                    }
                }
            }
        }
        // 通过ini文件表示的人工指定作业，ip表示代理的地址
        private void OnSpecifiedAgent(string id,string ip,string filepath)
        {
            using(SqlServerConnection db = new SqlServerConnection())
            {
                try
                {
                    db.Open();
                }
                catch(Exception exc)
                {
                    // the database cannot be connected.
                    logger.Write( ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg1", typeof(DMS.Common.FrmInforMessage)) + exc.Message);
                    return;
                }
                // 读取ini文件到数据流
                FileStream fs=null;
                try
                {
                    // FileShare.Read lets other readers open the file while it is being sent.
                    fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception exc)
                {
                    logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg2", typeof(DMS.Common.FrmInforMessage)), filepath, exc.Message );
                    // An unreadable file is deleted, so it is not tried again.
                    G.DeleteFile(filepath);
                    return;
                }
                
                try
                {
                    IPMACfile ipmac= new IPMACfile();
                    ipmac.fileLeng = (int)fs.Length;
                    ipmac.exec =0;
                    // The name given to the agent is its own address plus ".ini", not the local
                    // file name.
                    ipmac.filePath = ip + ".ini";
                    ipmac.execpara = "ip-mac";
                    // 创建远程
                    TcpClient tcp=null;
                    try
                    {
                        // Connects to the agent's address on port 15991. On failure the return
                        // still runs the outer finally, which closes the file and deletes it, so
                        // this task is not retried.
                        tcp = new TcpClient(ip, 15991);
                    }
                    catch (Exception exc)
                    {
                        logger.Write( ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg3", typeof(DMS.Common.FrmInforMessage)), ip, exc.Message );
                        
                        return;
                    }
                    
                    NetworkStream ns = tcp.GetStream();
                    ns.WriteTimeout = 20000;
                    try
                    {
                        // The header struct is sent first, and its fileLeng tells the agent how
                        // many raw file bytes follow.
                        byte[] tmp = Helper.StructToBytes(ipmac);
                        try
                        {
                            ns.Write(tmp, 0, tmp.Length);
                        }
                        catch(Exception exc)
                        {
                            logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg4", typeof(DMS.Common.FrmInforMessage)), ip, exc.Message);
                            return;
                        }
                        try
                        {
                            byte[] buffer = new byte[1024];
                            int readlen =0;
                            // Streams the file in 1 KB chunks until Read returns 0 at end of file.
                            while((readlen=fs.Read(buffer, 0, 1024))>0)
                            {
                                ns.Write(buffer, 0, readlen);
                            }
                        }
                        catch (Exception exc)
                        {
                            logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg5", typeof(DMS.Common.FrmInforMessage)), ip, exc.Message);
                            return;
                        }
                        // 等待10毫秒后开始读取状态
                        System.Threading.Thread.Sleep(10);
                        int status=0;
                        bool cmd =false;
                        byte[] ret = new byte[132];
                        try
                        {
                            // A single Read may return fewer than 132 bytes; the rest of ret stays
                            // zero before it is turned into IPMACReturn.
                            int res = ns.Read(ret, 0, 132);
                            IPMACReturn re = (IPMACReturn)Helper.BytesToStruct(ret, typeof(IPMACReturn));
                            cmd = re.szCommand == "6438";
                            status = re.iStatus;
                            logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg6", typeof(DMS.Common.FrmInforMessage)) + status);
                        }
                        catch (Exception exc)
                        {
                            // After a failed read, status keeps its initial 0, so the task is
                            // recorded below with DBinfor "1".
                            logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg7", typeof(DMS.Common.FrmInforMessage)), ip, exc.Message);
                        }
                        
                        // A status other than 0 or 1 leaves dbinfor empty, so the task's DBinfor
                        // is set to ''.
                        string dbinfor="";
                        if (status == 0)
                        {
                            dbinfor = "1";
                        }
                        else if (status == 1)
                        {
                            // Status 1 also resets the 'AllCLIENT' record to 0, which makes
                            // OnAutoAgent delete the next all-client file. It also sets
                            // interdiction to 0 on this task's ComputerIPMAC rows.
                            dbinfor = "2";
                            //task0002 Alter Code Start
                            db.ExecuteNonQuery("UPDATE ComputerIPMACDL SET DBinfor = 0,dlStatus = 0  WHERE dlid = 'AllCLIENT'");
                            //需要撤销下发文件
                            db.ExecuteNonQuery("UPDATE ComputerIPMAC SET interdiction = 0  WHERE dlid ='" + Quote(id) + "'");
                            //task0002 Alter Code Over
                        }
                        string sql = "update ComputerIPMACDL set DBinfor='" + dbinfor + "' where dlid='" + Quote(id) + "'";
                        try
                        {
                            db.ExecuteNonQuery(sql);
                        }
                        catch (Exception exc)
                        {
                            logger.Write(ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg8", typeof(DMS.Common.FrmInforMessage)) + exc.Message);
                        }
                    }
                    finally
                    {
                        // 关闭客户端连接
                        ns.Close();
                        // Runs even on the early returns above, so the stream and connection are
                        // always released once connected.
                        tcp.Close();
                    }
                }
                catch (Exception exc )
                {
                    logger.Write( ResourceLib.GetString("IpmacFileTimer.OnSpecifiedAgent.msg9", typeof(DMS.Common.FrmInforMessage)), ip, exc.Message);
                    return;
                }
                finally
                {
                    fs.Close();
                    // Deletes the file on every outcome after it was opened, success or failure,
                    // so each file gets a single send attempt.
                    G.DeleteFile(filepath);
                }
            }
        }
    }
}
