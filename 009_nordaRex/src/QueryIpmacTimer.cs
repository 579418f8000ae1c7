/*
 * Sends an IP-MAC ini file to client machines over TCP and dispatches policy download and cancel
 * requests taken from the database. A tick does nothing unless the tmp_DMS/tmp0008 folder exists
 * on the system drive. Otherwise three passes run between Stop and Start. SetAutoAgent sends the
 * file and writes each client's reply back to DMO_computer. SetEnabledAgentPolicy and
 * SetCancelAgentPolicy only queue work items for Com.ClientReceiveInfo on the thread pool. Each
 * pass opens its own SqlServerConnection and logs and returns early if that connection cannot be
 * opened.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using DMS.Common;

namespace nordaRex
{
	/// <summary>
	/// 向已安装客户端的终端发送请求信息
	/// </summary>
	public sealed class QueryIpmacTimer : BaseTimer
	{
		public QueryIpmacTimer(int interval) : base(interval)	{}

		protected override void OnTimer()
		{			
			//系统目录
			string sysdir = Environment.SystemDirectory;
			//系统盘
			string systray = sysdir.Substring(0,sysdir.IndexOf("\\")+1);
			if(Directory.Exists(sysdir.Replace("system32","SysWOW64")))
			{
				sysdir = sysdir.Replace("system32","SysWOW64");
			}

			// With no staging folder there is nothing to send, so the tick ends before calling
			// Stop or touching the database.
			if(!Directory.Exists(systray + "tmp_DMS/tmp0008"))
			{
				return;
			}

			// The three passes run in a fixed order between this Stop and the Start at the end:
			// authentication file first, then policy enable, then policy cancel.
			Stop();

			//客户端认证
			SetAutoAgent(systray);

			//策略信息下载
			SetEnabledAgentPolicy();
			//取消策略信息下载
			SetCancelAgentPolicy();

			Start();
		}

		/// <summary>
		/// 客户端认证
		/// </summary>
		/// <param name="sysTray"></param>
		private void SetAutoAgent(string sysTray)
		{
			//////////////////////////////////////////////////////////////////////////
			//
			// 对没有认证的终端发送客户端认证文件。
			//
			using(DMS.Common.SqlServerConnection dbConn = new DMS.Common.SqlServerConnection())
			{
				try
				{
					dbConn.Open();
				}
				catch(Exception e)
				{
					logger.Write( DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
					return;
				}

				// Rows whose QueryStatus is '0' are set to IPDL='NO' before the select below, so
				// they are not contacted on this tick.
				string strsql = "update DMO_computer set IPDLOK='FALSE',IPDL='NO' where QueryStatus='0'";
				try
				{
					dbConn.ExecuteNonQuery(strsql);
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg2",typeof(DMS.Common.FrmInforMessage)) + e.Message);
					return;
				}

				DataTable dt = null;
				// Only rows flagged IPDL='YES' are candidates. Rows already marked IPDLOK TRUE are
				// skipped in the loop, so a client is sent the file again on every tick until it
				// confirms.
				strsql = @"select id,computerip,securitylastscandate,updatelastscandate,IPDLtype,IPDLOK,IPDL 
                        from DMO_computer where IPDL='YES'";
				try
				{
					dt = dbConn.ReadDataTable(strsql);
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg3",typeof(DMS.Common.FrmInforMessage)) + e.Message);
					return;
				}

				string computerip;
				string id;
				FileStream myfile = null;
				
				foreach(DataRow dr in dt.Rows)
				{
					if(dr["IPDLOK"].ToString().ToUpper() == "TRUE")
					{
						continue;
					}

					computerip = dr["computerip"].ToString();
					// Single quotes are doubled because id is spliced into the update statements
					// below, e.g. a'b becomes a''b.
					id = dr["id"].ToString().Replace("'", "''");

					TcpClient myClient = null;
					try
					{
						// Connects to the client on port 15991. A connect failure is logged with
						// the IP, and the row is left unchanged, so it is tried again next tick.
						myClient = new TcpClient(computerip,15991);
					}
					catch(Exception e)
					{
						logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg4",typeof(DMS.Common.FrmInforMessage)),computerip,e.Message);
						continue;
					}
					NetworkStream myStream = myClient.GetStream();
					// The 20000 ms read and write timeouts limit how long one unresponsive client
					// can hold up the loop over all rows.
					myStream.ReadTimeout = 20000;
					myStream.WriteTimeout = 20000;
					try
					{
						try
						{
							// Every matching ini file is sent over the same connection, and each
							// one produces its own database update, so with several files the last
							// reply decides the row's final state.
							string [] fileinifiles = Directory.GetFiles(sysTray + "tmp_DMS/tmp0008","*.ini");
							foreach(string inifile in fileinifiles)
							{
								string filename = Path.GetFileNameWithoutExtension(inifile);
								// Files whose name does not contain IP-AllCLIENT_ID are ignored.
								// Whatever its name on disk, the file is announced under the fixed
								// name AUTO_ALLCLIENT.ini.
								if(filename.IndexOf("IP-AllCLIENT_ID") < 0)
								{
									continue;
								}

								myfile = null;
								try
								{
									myfile = File.Open(inifile,FileMode.Open,FileAccess.Read,FileShare.Read);
								}
								catch(Exception e)
								{
									logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg5",typeof(DMS.Common.FrmInforMessage)),inifile,e.Message);
									continue;
								}

								try
								{
									IPMACfile ipmaname = new IPMACfile();
									// The header carries the file length so the client knows how
									// many raw bytes follow; the length is cast to int.
									ipmaname.fileLeng = (int)myfile.Length;
									ipmaname.exec = 1;
									ipmaname.filePath = "AUTO_ALLCLIENT.ini";
									ipmaname.execpara = "ip-mac";

									byte[] sendBytes = Helper.StructToBytes(ipmaname);
									try
									{	
										myStream.Write(sendBytes,0,sendBytes.Length);
									}
									catch(Exception e)
									{
										logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg6",typeof(DMS.Common.FrmInforMessage)) + e.Message);
										// If the header write fails, this file is skipped with no
										// database update, so the row keeps IPDL='YES' and is
										// retried next tick.
										continue;
									}
			
									//正式发送
									try
									{	
										byte[] sendMsg = new Byte[1024];
										int len = 0;
										// Streams the file body in 1024-byte chunks right after
										// the header. Read returns 0 at end of file, which ends
										// the loop.
										while((len=myfile.Read(sendMsg,0,1024)) > 0)
										{
											myStream.Write(sendMsg,0,len);
										}
									}
									catch(Exception e)
									{
										logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg7",typeof(DMS.Common.FrmInforMessage)),computerip,e.Message);
										continue;
									}
									Thread.Sleep(10);
			
									//接收客户端反馈
									int rtn = 0;
									bool bFlag = false;
									try
									{
										byte[] recvBytes = new Byte[1024];
										// A single Read of up to 1024 bytes is treated as the
										// whole reply, and the full buffer is converted to
										// IPMACReturn.
										int iEveryReadLength = myStream.Read(recvBytes, 0, 1024);
              
										IPMACReturn newrtn = (IPMACReturn)Helper.BytesToStruct(recvBytes, typeof(IPMACReturn));
										// The reply counts only when its command is 6438; a status
										// of 1 then means success.
										bFlag = (newrtn.szCommand=="6438");
										rtn = newrtn.iStatus;
										logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg8",typeof(DMS.Common.FrmInforMessage)) + rtn);
									}
									catch(Exception ex)
									{
										logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg9",typeof(DMS.Common.FrmInforMessage)),computerip,ex.Message);
									}
									

									// A reply with command 6438 and status 1 sets IPDLOK='TRUE'.
									// Command 6438 with any other status clears IPDLOK, IPDL and
									// IPDLWinpcap. Any other command, or a failed read above,
									// clears IPDLOK and IPDL, so the client is not contacted again
									// until IPDL is set back to YES.
									string msglog = "";
									if(bFlag)
									{
										if(rtn == 1)
										{
											strsql = "update DMO_computer set IPDLOK='TRUE' where id='"+ id +"'";
											msglog = strsql + DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg14",typeof(DMS.Common.FrmInforMessage));
										}
										else
										{
											strsql = "update DMO_computer set IPDLOK='FALSE',IPDL='NO',IPDLWinpcap='NO' where id='"+ id +"'";
											msglog = strsql + DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg15",typeof(DMS.Common.FrmInforMessage));
										}
									}
									else
									{
										strsql = "update DMO_computer set IPDLOK='FALSE',IPDL='NO' where id='"+ id +"'";
										msglog = strsql + DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg10",typeof(DMS.Common.FrmInforMessage));
									}
									

									try
									{
										dbConn.ExecuteNonQuery(strsql);
										logger.Write(msglog);
									}
									catch(Exception e)
									{
										logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg11",typeof(DMS.Common.FrmInforMessage)) + e.Message);
										continue;
									}
								}
								catch(Exception e)
								{
									logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg12",typeof(DMS.Common.FrmInforMessage)) + e.Message);
								}
								finally
								{
									// This finally runs for every file that was opened, including
									// the continue paths above.
									myfile.Close();
								}
							}
						}
						catch(Exception e)
						{
							logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg13",typeof(DMS.Common.FrmInforMessage)) + e.Message);
						}
					}
					finally
					{
						// The stream and the client are closed for every connected row, even when
						// the file loop throws.
						myStream.Close();
						myClient.Close();
					}

				}

			}
		}

		/// <summary>
		/// 向IP MAC策略下载表ComputerIPMACDL中DBinfor=2的终端发送下载策略的信息
		/// </summary>
		private void SetEnabledAgentPolicy()
		{
			// For every policy with DBinfor=2, a request is queued for each targeted client. The
			// network work itself happens in Com.ClientReceiveInfo on thread pool threads, which
			// receive this dbConn inside publicInfo.
			using(DMS.Common.SqlServerConnection dbConn = new DMS.Common.SqlServerConnection())
			{
				try
				{
					dbConn.Open();
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
					return;
				}

				// Any exception from the reads or the queuing ends the pass for all remaining
				// policies, and nothing is logged.
				try
				{
					//取出已下达的策略
					string strsql = "SELECT * FROM ComputerIPMACDL WHERE DBinfor=2 ";
					DataTable dt = dbConn.ReadDataTable(strsql);

                    // IPBound is read once for a fixed console user id and reused for every
                    // datatype 2 client. If no row is found, ipb stays empty and its length is
                    // sent as 0.
                    object obj = dbConn.ExecuteScalar("SELECT IPBound FROM ConsoleUser WHERE ConsoleUser_Idn = '34D21CB5-5C72-4D9C-A300-1FC10082D192'");
                    string ipb = "";

                    if (obj != null)
                    {
                        ipb = obj.ToString();
                    }
                   
					string dlid;
					string autoid;
					string computerip;
					for(int i=0;i<dt.Rows.Count;i++)
					{
						dlid = dt.Rows[i]["dlid"].ToString().Replace("'", "''");
						//取出没有下载过该策略的终端，执行策略控制,下载该策略
						DataTable dt_mac = dbConn.ReadDataTable("SELECT autoid,computerip FROM ComputerIPMAC WHERE (dlid = '" + dlid +"') AND (client = 1) AND (interdiction = 0) AND (datatype = 1)");
						for(int j=0;j<dt_mac.Rows.Count;j++)
						{
							autoid = dt_mac.Rows[j][0].ToString();
							computerip = dt_mac.Rows[j][1].ToString();
							publicInfo pInfo=new publicInfo(computerip,autoid,"6474","","","",dbConn);
							// QueueUserWorkItem returns at once, so this method finishes without
							// waiting for the clients and never sees their results.
							ThreadPool.QueueUserWorkItem(new WaitCallback(Com.ClientReceiveInfo),pInfo);
						}
						

						//取出mac终端列表的ip终端有效的终端，执行进出记录策略控制,下载该策略

                        dt_mac = dbConn.ReadDataTable("SELECT a.autoid,a.computerip,a.timezone FROM ComputerIPMAC a,DMO_computer b WHERE a.computerip = b.computerip AND b.QueryStatus != 0 AND a.client = 1 AND a.interdiction = 0 AND a.datatype = 2  AND a.dlid = '" + dlid + "'");
						for(int j=0;j<dt_mac.Rows.Count;j++)
						{
							autoid = dt_mac.Rows[j][0].ToString();
							computerip = dt_mac.Rows[j][1].ToString();
                            string timezone = dt_mac.Rows[j][2].ToString();
                            publicInfo pInfo = new publicInfo(computerip, autoid, "6472", ipb.Length.ToString(), timezone, ipb, dbConn);
							ThreadPool.QueueUserWorkItem(new WaitCallback(Com.ClientReceiveInfo),pInfo);
						}
						
					}
				}
				catch{}
			}
		}



		/// <summary>
		/// 向IP MAC策略下载表ComputerIPMACDL中DBinfor=1,dlStatus=6437 的终端发送取消策略的信息
		/// </summary>
		private void SetCancelAgentPolicy()
		{
			// Works like the enable pass, but for policies with DBinfor=1 and dlStatus=6437. It
			// sends command 6474 to every row with client=1, interdiction=0 and a positive
			// datatype, which covers both datatype 1 and datatype 2 clients.
			using(DMS.Common.SqlServerConnection dbConn = new DMS.Common.SqlServerConnection())
			{
				try
				{
					dbConn.Open();
				}
				catch(Exception e)
				{
					logger.Write(DMS.Common.ResourceLib.GetString("QueryIpmacTimer.OnTimer.msg1",typeof(DMS.Common.FrmInforMessage)) + e.Message);
					return;
				}

				// Errors after the connection opens are swallowed without logging, as in the
				// enable pass.
				try
				{
					//取出已下达的策略
					string strsql ="SELECT * FROM ComputerIPMACDL WHERE DBinfor=1 AND dlStatus=6437";
					DataTable dt = dbConn.ReadDataTable(strsql);
					for(int i=0;i<dt.Rows.Count;i++)
					{
						string dlid = dt.Rows[i]["dlid"].ToString().Replace("'", "''");

						//取出需要取消该策略的终端，执行策略控制
						DataTable dt_mac = dbConn.ReadDataTable("SELECT autoid,computerip FROM ComputerIPMAC WHERE (dlid = '" + dlid +"') AND (client = 1) AND (interdiction = 0) AND (datatype > 0)");
						for(int j=0;j<dt_mac.Rows.Count;j++)
						{
							string autoid = dt_mac.Rows[j][0].ToString();
							string computerip = dt_mac.Rows[j][1].ToString();
							publicInfo pInfo=new publicInfo(computerip,autoid,"6474","","","",dbConn);
							ThreadPool.QueueUserWorkItem(new WaitCallback(Com.ClientReceiveInfo),pInfo);
						}
					}
				}
				catch{}
			}
		}
	}
}
