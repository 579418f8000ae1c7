/*
 * On each tick this opens a database connection and fills an empty or 'unknown' computername from
 * computerfactname. It then reads every row of DMO_computer and queues one thread-pool work item
 * per row. Each work item calls SetCommand_1 against that row's IP, passing the local host's first
 * resolved address. It then always records the outcome through UpdateClientStatus, which opens its
 * own connection and writes QueryStatus and Querydate for that id. The work items never use
 * OnTimer's connection, which may already be disposed when they run.
 */
using System;
using System.Data;
using System.Net;
using System.Threading;

namespace nordaRex
{
	/// <summary>
	/// 定时更新AgentStatus
	/// </summary>
	public sealed class InitializeAgentStatusTimer : DMS.Common.BaseTimer
	{
		
		/// <summary>
		/// QueueUserWorkItem passes one state object, so this bundles the four values each queued
		/// GetClientStatus call needs.
		/// </summary>
		private class TaskStateObject
		{
			public string SIP;
			public string SID;
			public string CMD;
			public string SDBIP;
			public TaskStateObject(string ip,string id,string cmd,string dbip)
			{
				this.SIP = ip;
				this.SID = id;
				this.CMD = cmd;
				this.SDBIP  = dbip; 
			}
		}
		
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="interval"></param>
		public InitializeAgentStatusTimer(int interval) : base(interval) {}

		/// <summary>
		/// 方法
		/// </summary>
		protected override void OnTimer()
		{
			using (DMS.Common.SqlServerConnection connection = new DMS.Common.SqlServerConnection ())
			{
				try 
				{ 
					connection.Open();
				}
				catch (Exception exp)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
					// If the connection cannot open, nothing is read or queued until the next
					// tick.
					return;
				}
				//当主机名为“Unknown”或""并且Factname 不为空，将Factname更新至主机名
				string updatecomputername = "update DMO_computer set DMO_computer.computername=DMO_computer.computerfactname \r\n                                     WHERE (computername ='unknown' or computername ='') AND DMO_computer.computerfactname <> ''";
				try 
				{ 
					// A failure of this backfill is only logged; status polling still goes ahead.
					connection.ExecuteNonQuery(updatecomputername);
				}
				catch (Exception exp)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg2", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
				}

				// dbip is taken once per tick, so every work item queued below sends the same
				// value.
				IPAddress[] allip =  Dns.Resolve(Dns.GetHostName()).AddressList;
				string dbip = allip[0].ToString();

				string sql = "select computerip,id from DMO_computer";
				try 
				{
					System.Data.DataTable dt = connection.ReadDataTable(sql);

					string sid;
					string sip;
					foreach (System.Data.DataRow ardr in dt.Rows)
					{
						sid  = ardr["id"].ToString();
						sip = ardr["computerip"].ToString();

						TaskStateObject tso = new TaskStateObject(sip,sid,"6400",dbip);
						ThreadPool.QueueUserWorkItem(new WaitCallback(GetClientStatus),tso);
						// The pause spreads out the outgoing requests: with 100 rows the loop
						// alone takes about 8 seconds, with the connection held open throughout.
						System.Threading.Thread.Sleep(80);//暂停80毫秒
					}
				}
				catch (Exception exp)
				{
					// An error here ends the loop early, but rows already queued still run.
					logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.OnTimer.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
				}

			}
		}

		/// <summary>
		/// 让服务端进行本机的初始信息采集
		/// </summary>
		/// <param name="state"></param>
		private void GetClientStatus(object state)
		{
			System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
			TaskStateObject tso = (TaskStateObject)state;
			// Starts at 0 so that, if SetCommand_1 throws, the finally block records status 0.
			int num =0;
			try 
			{ 
				//0是联网、1是关机、2是删除点
				int _confign = 1;
				num = DMS.Common.Win32Api.SetCommand_1(tso.SIP,15994,tso.CMD,tso.SID,tso.SDBIP,_confign);
			}
			catch (Exception exp)
			{
				logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.GetClientStatus.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
			}
			finally
			{
				// Runs whether the call succeeded or threw, so every queued row gets a Querydate
				// update.
				UpdateClientStatus(tso.SID,tso.SIP,num);
			}
		}

		/// <summary>
		/// 更新状态
		/// </summary>
		/// <param name="id"></param>
		/// <param name="ip"></param>
		/// <param name="status"></param>
		private void UpdateClientStatus(string id,string ip,int status)
		{
			using (DMS.Common.SqlServerConnection connection = new DMS.Common.SqlServerConnection ())
			{
				try 
				{
					connection.Open();
				}
				catch (Exception exp)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.UpdateClientStatus.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
					return;
				}

				try 
				{
					// Doubling single quotes lets the id sit inside the quoted SQL literal; for
					// example O'1 becomes O''1. A null id passes through and concatenates as
					// empty.
					string safeId = id == null ? id : id.Replace("'", "''");
					string sql = "";
					// Status 1 and 2 are stored as-is; any other value, including 0 from a failed
					// call, is stored as '0'. Querydate uses the server's current culture format.
					if(status == 1)
					{
						sql = "update DMO_computer set QueryStatus = '1',Querydate='" 
							+ System.DateTime.Now.ToString() 
							+ "' where id = '" + safeId+ "'";
					}
					else if(status == 2)
					{
						sql = "update DMO_computer set QueryStatus = '2',Querydate='" 
							+ System.DateTime.Now.ToString() 
							+ "' where id = '" + safeId+ "'";
					}

					else 
					{
						sql = "update DMO_computer set QueryStatus = '0',Querydate='" 
							+ System.DateTime.Now.ToString() 
							+ "' where id = '" + safeId+ "'";
					}
					connection.ExecuteNonQuery(sql);
				}
				catch (Exception exp)
				{
					// A failed update is only logged, and that row keeps its previous status.
					logger.Write(DMS.Common.ResourceLib.GetString("InitializeAgentStatusTimer.UpdateClientStatus.msg2", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
				}
			}
		}

	}
}
