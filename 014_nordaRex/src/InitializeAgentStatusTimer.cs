/*
 * Refreshes each agent's online state in the DMO_computer table on every timer tick. OnTimer opens
 * a connection and copies computerfactname into computername for rows still named 'unknown'. It
 * then reads every row's IP and id and queues one thread-pool work item per row. Each work item
 * calls Win32Api.SetCommand against that IP and passes the returned code to UpdateClientStatus,
 * which opens its own connection and writes QueryStatus and Querydate for that id. The work items
 * run apart from the tick, so their updates can land after OnTimer has returned.
 */
using System;
using System.Text;
using DMS.Common;
using ObnoRen.Dog.Common;
using System.Threading;
using System.Data;

namespace nordaRex
{
    /// <summary>
    /// 代理状态的计时器，用来判断代理是否在线
    /// </summary>
    public sealed class InitializeAgentStatusTimer : BaseTimer
    {
        public InitializeAgentStatusTimer(int interval)
            : base(interval)
        { 
        }
        protected override void OnTimer()
        {
            #region 初始化代理状态
            // This connection is disposed at the end of the block; the work items queued below do
            // not use it and open their own.
            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {

                    logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg1", typeof(FrmInforMessage)) + ex.Message);
                    // With no open connection nothing else here can run, so the tick ends and the
                    // next tick tries again.
                    return;
                }
                string req = @"update DMO_computer set DMO_computer.computername=DMO_computer.computerfactname 
                            WHERE computername ='unknown' AND DMO_computer.computerfactname <> ''";
                try
                {
                    // A failure of this rename is only logged, and the status scan below still
                    // runs.
                    conn.ExecuteNonQuery(req);
                }
                catch (Exception ex)
                {
                    logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg2", typeof(FrmInforMessage)) + ex.Message);
                }

                req = "select computerip,id from DMO_computer";
                try
                {
                    DataTable dt = conn.ReadDataTable(req);
                    foreach (DataRow row in dt.Rows)
                    {
                        string id = row["id"].ToString();
                        string ip = row["computerip"].ToString();
                        // Every row gets the same command string "6400"; only the IP and id come
                        // from the row.
                        TaskStateObject taskstate = new TaskStateObject(ip, id, "6400");
                        ThreadPool.QueueUserWorkItem(new WaitCallback(GetClientStatus), taskstate);
                        // Pausing 80 ms between queued items spreads them out, so with 50 rows the
                        // loop alone takes about 4 seconds.
                        Thread.Sleep(80);
                    }
                }
                catch (Exception ex)
                {

                    logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg3", typeof(FrmInforMessage)) + ex.Message);
                }
            }
            #endregion
        }

        /// <summary>
        /// 初始化服务器时代理状态的线程
        /// </summary>
        /// <param name="state"></param>
        private void GetClientStatus(object state)
        {
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
            TaskStateObject task = (TaskStateObject)state;
            // status stays 0 if SetCommand throws, so the finally block then records the agent as
            // QueryStatus '0'.
            int status = 0;
            try
            {
                int smode = 1;
                status = Win32Api.SetCommand(task.SIP, 15994, task.CMD, task.SID, "", smode);
            }
            catch (Exception ex)
            {

                logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.GetClientStatus.msg1", typeof(FrmInforMessage)) + ex.Message);
            }
            finally
            {
                // This runs whether the call succeeded or threw, so every queued row gets a fresh
                // Querydate.
                UpdateClientStatus(task.SID, task.SIP, status);
            }
        }

        /// <summary>
        /// 修改代理状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        private void UpdateClientStatus(string id, string ip, int status)
        {
            using (SqlServerConnection conn = new SqlServerConnection())
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {

                    logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.UpdateClientStatus.msg1", typeof(FrmInforMessage)) + ex.Message);
                    return;
                }
                try
                {
                    string req = "";
                    // Single quotes are doubled so the id stays inside its quoted literal, e.g.
                    // a'b becomes a''b; a null id becomes an empty string.
                    string safeId = (id ?? string.Empty).Replace("'", "''");
                    // Only return codes 1 and 2 are stored as themselves; any other code,
                    // including 0 and negative values, is stored as '0'.
                    if (status == 1)
                    {
                        // Querydate is built from DateTime.Now.ToString(), so its text format
                        // follows the current culture.
                        req = @"update DMO_computer set QueryStatus = '1',Querydate='" + DateTime.Now.ToString() + "' where id = '" + safeId + "'";
                    }
                    else if (status == 2)//代理网络问题导致代理不在线
                    {
                        req = @"update DMO_computer set QueryStatus = '2',Querydate='" + DateTime.Now.ToString() + "' where id = '" + safeId + "'";
                    }
                    else
                    {
                        req = @"update DMO_computer set QueryStatus = '0',Querydate='" + DateTime.Now.ToString() + "' where id = '" + safeId + "'";
                    }
                    conn.ExecuteNonQuery(req);
                }
                catch (Exception ex)
                {
                    logger.Write(ResourceLib.GetString("InitializeAgentStatusTimer.UpdateClientStatus.msg2", typeof(FrmInforMessage)) + ex.Message);
                }
            }
        }


        /// <summary>
        /// Carries one row's IP, id and command string into the work item, because WaitCallback
        /// takes a single object.
        /// </summary>
        private class TaskStateObject
        {
            public string SIP;
            public string SID;
            public string CMD;
            public TaskStateObject(string ip, string id, string cmd)
            {
                SIP = ip;
                SID = id;
                CMD = cmd;
            }
        }
    }
}
