/*
 * Pushes local files to remote hosts through a TCP relay at sdbserverip on port 15996 and records
 * each outcome in SQL tables. A caller fills HostName, HostNameID and Destpath as parallel arrays
 * indexed by host, plus FilePath, then calls FileTrans or FileTrans_old with a path whose bare
 * file name becomes the task key. Each transfer sends a marshalled header struct, reads one reply,
 * streams the file in chunks of up to 16384 bytes, then writes rows to SV_TASK_DIS and, in the
 * per-host path, sets PACKAGE_USERIP.SetStatus. InitialDateFTP instead hands one control order to
 * CControlOrder and records the per-host results. The static helpers read a server, user and
 * password from a registry key on every call, open a connection, run one statement and swallow any
 * error.
 */
namespace ZaltaLin
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Runtime.InteropServices;
	using System.Net.Sockets;
	using System.Threading;
	using System.IO;
	using Microsoft.Win32;
	using SD.DistributeEngine;

	public class FileTranscation
	{
		/// <summary>
		/// Host addresses, parallel to _hostNameID and _destpath; loops run to _hostName.Length and
		/// index the other two arrays with the same index, so those must be at least as long.
		/// </summary>
		private string[] _hostName;
		private string[] _destpath;
		private int[][] _result;
		private FilePaths[] _filePath;

		private string _packageidn;
		private string[] _hostNameID;
		/// <summary>
		/// When true, the public send methods first delete the task's SV_TASK_DIS rows and reset
		/// SetStatus to 0, and Trans and Trans_old cut xmlname to its bare file name before writing
		/// rows; when false, the full xmlname is stored as the task key.
		/// </summary>
		public bool btype=true;
		/// <summary>
		/// Target of the TCP connection in Trans and Trans_old and the scoreDB argument for
		/// CControlOrder; the static database helpers use their own local of the same name, read
		/// from the registry.
		/// </summary>
		public string sdbserverip="";
		public FileTranscation( )
		{
		}

		public string[] HostName
		{
			get{return _hostName;}
			set{_hostName=value;}
		}
		
		public string[] Destpath
		{
			get{return _destpath;}
			set{_destpath=value;}
		}
		
		public int[][] Result
		{
			get{return _result;}
			set{_result=value;}
		}

		public FilePaths[] FilePath
		{
			get{return _filePath;}
			set{_filePath=value;}
		}
		
		public string PackageIDN
		{
			get{return _packageidn;}
			set{_packageidn=value;}
		}

		public string[] HostNameID
		{
			get{return _hostNameID;}
			set{_hostNameID=value;}
		}

		/// <summary>
		/// Sends every file to every host one connection at a time; the return value is false when
		/// any push (one host, one file) failed.
		/// </summary>
		public  bool FileTrans_old(string xmlname)
		{
			bool bType= true;
			string sqlstring = "";
			string sTaskIDN = "";
			//如果是重新下发，先清理下发表和设置表
			if (btype)
			{
				// Task key example: "D:\tasks\123.xml" becomes "D:\tasks\123", then the text after
				// the last backslash, "123". A name with no "." makes LastIndexOf return -1 and
				// Substring throw.
				sTaskIDN = xmlname.Substring(0,xmlname.LastIndexOf("."));
                sTaskIDN = sTaskIDN.Substring(xmlname.LastIndexOf("\\") +1);
				sqlstring="delete from SV_TASK_DIS where SV_TASK_IDN = @p0";
				UpdataWithParams(sqlstring,sTaskIDN);
				sqlstring="UPDATE PACKAGE_USERIP SET SetStatus = 0 WHERE PACKAGE_IDN = @p0";
				UpdataWithParams(sqlstring,_packageidn);
			}

			// Hosts form the outer loop and files the inner one; the call sits before && so every
			// host and file pair is still attempted after an earlier failure.
			for(int j=0;j<_hostName.Length;j++)
			{
				for(int i=0;i<_filePath.Length;i++)
				{
					bType = Trans_old(_hostName[j],_hostNameID[j],_destpath[j],_filePath[i],xmlname) && bType;
				}
			}
			return bType;
		}

		/// <summary>
		/// Sends each file once over one relay connection that covers every host. It stops at the
		/// first file that fails and returns the result of the last file tried, so an empty
		/// FilePath array returns false.
		/// </summary>
		public  bool FileTrans(string  xmlname)
		{
			bool bType= false;
			string sqlstring = "";
			string sTaskIDN = "";
			//如果是重新下发，先清理下发表和设置表
			if (btype)
			{
				sTaskIDN = xmlname.Substring(0,xmlname.LastIndexOf("."));
                sTaskIDN = sTaskIDN.Substring(xmlname.LastIndexOf("\\") +1);
				sqlstring="delete from SV_TASK_DIS where SV_TASK_IDN = @p0";
				UpdataWithParams(sqlstring,sTaskIDN);
				sqlstring="UPDATE PACKAGE_USERIP SET SetStatus = 0 WHERE PACKAGE_IDN = @p0";
				UpdataWithParams(sqlstring,_packageidn);
			}

			for(int i=0;i<_filePath.Length;i++)
			{
				// _destpath is passed by reference, so empty entries that Trans fills with the
				// default path stay filled for the following files.
				bType = Trans(_hostName,_hostNameID,_destpath,_filePath[i],xmlname);
				if (bType==false)
					break;
			}
			return bType;
		}
		
		//旧方式下发 直接传文件
		private  bool Trans_old(string parahostName,string parahostNameID,string paradestpath,FilePaths parafilePath,string xmlname)
		{
			// One host, one file. sDisk is the drive root of the system folder, so
			// "C:\Windows\system32" gives IndexOf 2 and "C:\", and the progress log is appended to
			// DisPackage.txt there.
			string  windir=Environment.SystemDirectory;
			string sDisk = windir.Substring(0,windir.IndexOf(@"\")+1);
			string sqlstring="";
			if (btype)
			{
				xmlname = xmlname.Substring(0,xmlname.LastIndexOf("."));
                xmlname = xmlname.Substring(xmlname.LastIndexOf("\\") +1);
			}
		   
			// A missing source file writes a msg1 failure row and returns without opening a
			// connection.
			FileInfo myFile = new FileInfo(parafilePath.filePath);
			if(!myFile.Exists)
			{
				sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
				UpdataWithParams(sqlstring,xmlname,parahostName,parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg1", typeof(FrmDispacke)),paradestpath);
				return false;
			}

			FileStream fs;

			try
			{
				// Shared read access lets other readers keep the file open during the send; if
				// opening fails, a msg2 row is written instead.
				fs = new FileStream(parafilePath.filePath,FileMode.Open,FileAccess.Read, FileShare.Read);
			}
			catch
			{
				sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
				UpdataWithParams(sqlstring,xmlname,parahostName,parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg2", typeof(FrmDispacke)),paradestpath);
				return false;
			}
			
			try
			{
				/***************************************************************/
				StreamWriter swlog;
				// The log is reopened in append mode and closed again around each step, so each
				// entry is on disk before the next network call.
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg3", typeof(FrmDispacke)) + parahostName+ResourceLib.GetString("FileTranscation.Trans.msg4", typeof(FrmDispacke)));
				swlog.Close();
				/***************************************************************/
				TcpClient producter=new TcpClient(sdbserverip,15996);
				producter.ReceiveTimeout = 20000;
				/****************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg5", typeof(FrmDispacke))+parahostName+ResourceLib.GetString("FileTranscation.Trans.msg6", typeof(FrmDispacke))+ResourceLib.GetString("FileTranscation.Trans.msg7", typeof(FrmDispacke))+sdbserverip);
				swlog.Close();
				/****************************************************************/
				NetworkStream retStream=producter.GetStream();
				retStream.WriteTimeout = 20000;
				// FilePaths is a struct passed by value, so setting execpara changes only this
				// call's copy, which is the one marshalled into the header; an empty host path is
				// replaced with the fixed default.
				if(paradestpath == "")
					parafilePath.execpara = "C:\\DorbeBex\\DorbeBex_DM\\download";
				else
					parafilePath.execpara = paradestpath;
				// Header sent before any file bytes: the target host in clientip plus the file's
				// metadata, turned into a fixed-size byte block by StructToBytes.
				IPANDFilePaths str;
				str.clientip=parahostName;
				str.filePaths=parafilePath;
				/********************************************/
				/*             重要                         */
				byte[] retByte=StructToBytes(str);
				/********************************************/
				retStream.Write(retByte,0,retByte.Length);

				// One Read of up to 1024 bytes, decoded with the system default code page. The
				// character at index 128 is converted to its numeric code, so iden is 0 only when
				// that byte is NUL. A reply shorter than 129 characters makes Substring throw,
				// which the catch records as a failure.
				byte[] getbytes=new byte[1024];
				int sedlen = retStream.Read(getbytes,0,getbytes.Length);
				string getStr=System.Text.Encoding.Default.GetString(getbytes,0,sedlen);
				
				string cr=getStr.Substring(0,127).ToString().Trim();
				char inden=Convert.ToChar(getStr.Substring(128,1));
				int iden=Convert.ToInt16(inden);
				
				// A zero flag aborts before any file data is sent, closes all three resources and
				// writes a msg8 row.
				if(iden==0)//出错
				{
					fs.Close();
					retStream.Close();
					producter.Close();
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,xmlname,parahostName,parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg8", typeof(FrmDispacke)),paradestpath);
					return false;
				}
				
				//开始往服务器发送文件
				/***************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg9", typeof(FrmDispacke)));
				swlog.Close();
				/***************************************************************/
				int tmpint = 1;
				// The loop is driven by fs.Position. Example for a 40000-byte file: chunks of
				// 16384, 16384 and 7232 bytes; the last buffer is sized to the exact remainder,
				// and tmpint ends at 4. A 10 ms pause follows each chunk.
				while(fs.Length>0 && fs.Position < fs.Length)
				{
					if(fs.Length - fs.Position > 16384)
					{
						byte[] @sbyte=new byte[16384];
						int iRead = fs.Read(@sbyte,0,@sbyte.Length);
						if(iRead!=0)
						{
							retStream.Write(@sbyte,0,iRead);

							if(! retStream.CanWrite)
							{
								string s3 = tmpint.ToString();
							}
							tmpint++;
						}
					}
					else
					{
						byte[] @sbyte=new byte[fs.Length-fs.Position];
						int iRead = fs.Read(@sbyte,0,@sbyte.Length);
						if(iRead!=0)
						{
							retStream.Write(@sbyte,0,iRead);
							tmpint++;
						}
					}
					Thread.Sleep(10);
				}
				/***************************************************************/
				if(tmpint>1)
				{
					swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
					swlog.WriteLine(DateTime.Now.ToString());
					swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg10", typeof(FrmDispacke)));
					swlog.Close();
					Thread.Sleep(10);
				}
				/***************************************************************/
				Thread.Sleep(300);
				fs.Close();
				retStream.Close();
				producter.Close();
				/***************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg11", typeof(FrmDispacke)) + parahostName+ResourceLib.GetString("FileTranscation.Trans.msg12", typeof(FrmDispacke))+parafilePath.filePath+ResourceLib.GetString("FileTranscation.Trans.msg13", typeof(FrmDispacke)));
				swlog.Close();
				// Success writes a msg14 row and marks this host's ID as set (SetStatus = 1) for
				// the package.
				sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
				UpdataWithParams(sqlstring,xmlname,parahostName,parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg14", typeof(FrmDispacke)),paradestpath);
				sqlstring="UPDATE PACKAGE_USERIP SET SetStatus = 1 WHERE PACKAGE_IDN = @p0 AND PACKAGE_USER_IDN= @p1";
				UpdataWithParams(sqlstring,_packageidn,parahostNameID);
				return true;
			}
			catch(Exception e)
			{
				// Any exception after the file was opened lands here: the message is logged, the
				// file is closed and a msg18 failure row is written.
				StreamWriter logsw;
				logsw = new StreamWriter(sDisk +"DisPackage.txt",true);
				logsw.WriteLine(DateTime.Now.ToString());
				logsw.WriteLine(e.Message.ToString()+ResourceLib.GetString("FileTranscation.Trans.msg15", typeof(FrmDispacke))+parahostName+ResourceLib.GetString("FileTranscation.Trans.msg16", typeof(FrmDispacke))+parafilePath.filePath+ResourceLib.GetString("FileTranscation.Trans.msg17", typeof(FrmDispacke)));
				logsw.Close();
				fs.Close();
				sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
				UpdataWithParams(sqlstring,xmlname,parahostName,parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg18", typeof(FrmDispacke)),paradestpath);
				return false;
			}
		}

		//联动
		private  bool Trans(string[] parahostName,string[] parahostNameID,string[] paradestpath,FilePaths parafilePath,string xmlname)
		{
			// Sends one file once to the relay and records the same outcome for every host in the
			// arrays. Unlike Trans_old, the header carries sdbserverip as clientip and the
			// caller's execpara unchanged, and success does not update SetStatus.
			string  windir=Environment.SystemDirectory;
			string sDisk = windir.Substring(0,windir.IndexOf(@"\")+1);
			string sqlstring="";
			if (btype)
			{
				xmlname = xmlname.Substring(0,xmlname.LastIndexOf("."));
                xmlname = xmlname.Substring(xmlname.LastIndexOf("\\") + 1);
			}
			// Empty destinations get the default written into the caller's array, which is
			// _destpath itself when called from FileTrans.
			for(int i=0;i<parahostName.Length;i++)
			{
				if (paradestpath[i] == "")
				{
					paradestpath[i] = @"C:\DorbeBex\DorbeBex_DM\download";
				}
			}

			// A missing or unopenable file writes one failure row per host (msg1 or msg2) and
			// returns false with no connection made.
			FileInfo myFile = new FileInfo(parafilePath.filePath);
			if(!myFile.Exists)
			{
				for(int i=0;i<parahostName.Length;i++)
				{
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,xmlname,parahostName[i],parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg1", typeof(FrmDispacke)),paradestpath[i]);
				}
				return false;
			}

			FileStream fs = null;

			try
			{
				fs = new FileStream(parafilePath.filePath,FileMode.Open,FileAccess.Read, FileShare.Read);
			}
			catch
			{
				for(int i=0;i<parahostName.Length;i++)
				{
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,xmlname,parahostName[i],parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg2", typeof(FrmDispacke)),paradestpath[i]);
				}
				return false;
			}
		
			
			// Kept null until created so the catch can close only what exists.
			TcpClient producter=null;
			NetworkStream retStream = null;
			try
			{
				StreamWriter swlog;
				/***************************************************************/
				producter=new TcpClient(sdbserverip,15996);
				producter.ReceiveTimeout = 20000;
				/****************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg5", typeof(FrmDispacke)) + ResourceLib.GetString("FileTranscation.Trans.msg7", typeof(FrmDispacke))+sdbserverip+ResourceLib.GetString("FileTranscation.Trans.msg6", typeof(FrmDispacke)));
				swlog.Close();
				/****************************************************************/
				retStream=producter.GetStream();
				retStream.WriteTimeout = 20000;
				IPANDFilePaths str;
				str.clientip=sdbserverip;
				str.filePaths=parafilePath;
				/********************************************/
				/*             重要                         */
				byte[] retByte=StructToBytes(str);
				/********************************************/
				retStream.Write(retByte,0,retByte.Length);

				// Reply of at most 10 ASCII bytes parsed as a decimal integer. A closed connection
				// reads 0 bytes, leaves iden at 0 and counts as failure. Text that is not a number
				// makes int.Parse throw, which the catch records. Example: "1" parses to 1 and the
				// file is sent.
				byte[] getbytes=new byte[10];
				int sedlen = retStream.Read(getbytes,0,getbytes.Length);
				string getStr=string.Empty;
				getStr=System.Text.Encoding.ASCII.GetString(getbytes, 0, sedlen);
				
				int iden=0;
				if(getStr!="" && getStr!=null)
				{
					iden=int.Parse(getStr);
				}
				// A zero reply closes everything and writes a msg18 row for each host.
				if(iden==0)//出错
				{
					fs.Close();
					retStream.Close();
					producter.Close();
					for(int i=0;i<parahostName.Length;i++)
					{
						sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
						UpdataWithParams(sqlstring,xmlname,parahostName[i],parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg18", typeof(FrmDispacke)),paradestpath[i]);
					}
					return false;
				}
				
				//开始往服务器发送文件
				/***************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg9", typeof(FrmDispacke)));
				swlog.Close();
				/***************************************************************/
				long sendLength = 0;
				long fileLength = fs.Length;
				int tmpint = 1;
				// sendLength, not fs.Position, drives this loop, and it grows by the bytes that
				// Read actually returned and that were written.
				while(fs.Length>0 && sendLength < fileLength)
				{
					// Example with fileLength 40000: sendLength goes 16384, 32768, then the
					// remaining 7232 bytes are read into an exactly sized buffer, and sendLength
					// reaches 40000, ending the loop.
					if(fileLength - sendLength > 16384)
					{
						byte[] @sbyte=new byte[16384];
						int iRead = fs.Read(@sbyte,0,@sbyte.Length);
						if(iRead!=0)
						{
							bool bRetry = true;
							int iRetry = 0;
							// Each chunk gets at most seven write attempts 50 ms apart; after that
							// the write error is rethrown and the send is recorded as failed. While
							// CanWrite is false it waits without counting attempts.
							while(bRetry)
							{
								if(retStream.CanWrite)
								{
									try
									{
										retStream.Write(@sbyte,0,iRead);
										sendLength += iRead;
										bRetry = false;
									}
									catch
									{
										iRetry++;
										if(iRetry > 6)
											throw;
										else
											Thread.Sleep(50);
									}
								}
								else
								{
									Thread.Sleep(50);
								}
							}
							tmpint++;
						}
					}
					else
					{
						byte[] @sbyte=new byte[fileLength - sendLength];
						int iRead = fs.Read(@sbyte,0,@sbyte.Length);
						if(iRead!=0)
						{
							bool bRetry = true;
							int iRetry = 0;
							while(bRetry)
							{
								if(retStream.CanWrite)
								{
									try
									{
										retStream.Write(@sbyte,0,iRead);
										sendLength += iRead;
										bRetry = false;
									}
									catch
									{
										iRetry++;
										if(iRetry > 6)
											throw;
										else
											Thread.Sleep(50);
									}
								}
								else
								{
									Thread.Sleep(50);
								}
							}
							tmpint++;
						}
					}
					// 5 ms pause between chunks; after the loop, a 500 ms wait precedes closing
					// the stream.
					Thread.Sleep(5);
				}
				/***************************************************************/
				Thread.Sleep(500);
				fs.Close();
				retStream.Close();
				producter.Close();
				/***************************************************************/
				swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
				swlog.WriteLine(DateTime.Now.ToString());
				swlog.WriteLine(ResourceLib.GetString("FileTranscation.Trans.msg11", typeof(FrmDispacke)) + sdbserverip+ResourceLib.GetString("FileTranscation.Trans.msg12", typeof(FrmDispacke))+parafilePath.filePath+ResourceLib.GetString("FileTranscation.Trans.msg13", typeof(FrmDispacke)));
				swlog.Close();
				// Success is recorded as a msg14 row for each host, keyed by the stripped task
				// name.
				for(int i=0;i<parahostName.Length;i++)
				{
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,xmlname,parahostName[i],parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg14", typeof(FrmDispacke)),paradestpath[i]);
				}
				return true;
			}
			catch(Exception e)
			{
				// The file is always open by this point because earlier open failures return
				// before the try. The stream and client are closed only if they were created, then
				// each host gets a msg18 failure row.
				StreamWriter logsw;
				logsw = new StreamWriter(sDisk +"DisPackage.txt",true);
				logsw.WriteLine(DateTime.Now.ToString());
				logsw.WriteLine(e.Message.ToString()+ResourceLib.GetString("FileTranscation.Trans.msg15", typeof(FrmDispacke))+sdbserverip+ResourceLib.GetString("FileTranscation.Trans.msg16", typeof(FrmDispacke))+parafilePath.filePath+ResourceLib.GetString("FileTranscation.Trans.msg17", typeof(FrmDispacke)));
				logsw.Close();
				fs.Close();
				if(retStream != null)
				{
					retStream.Close();
				}
				if(producter != null)
				{
					producter.Close();
				}
				
				for(int i=0;i<parahostName.Length;i++)
				{
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime,comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,xmlname,parahostName[i],parafilePath.filePath,parafilePath.exec,DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.Trans.msg18", typeof(FrmDispacke)),paradestpath[i]);
				}
				return false;
			}
		}
		

		//通知补丁主机升级
		public void InitialDateFTP(string svtaskidn,string packageidn,string PhysicalPath,string FTPPath,string ServerName,string sdatetime,decimal decsize)
		{
			// Notifies the hosts through one control order instead of streaming bytes. The con
			// string joins the path, time and size with semicolons: FTPPath "pub", packageidn
			// "P1", sdatetime "t" and decsize 12 give "pub/P1;t;12".
			string  windir=Environment.SystemDirectory;
			string sDisk = windir.Substring(0,windir.IndexOf(@"\")+1);
			string sqlstring="";
			string[] spath=new string[1];
			string[] scons=new string[1];			
			spath[0]=svtaskidn;
			scons[0]=FTPPath+"/"+packageidn+";"+sdatetime+";"+decsize.ToString();
			string fullfilename=FTPPath+"/"+packageidn;
			//如果是重新下发，先清理下发表和设置表
			if (btype)
			{
				sqlstring="delete from SV_TASK_DIS where SV_TASK_IDN = @p0";
				UpdataWithParams(sqlstring,svtaskidn);
				sqlstring="UPDATE PACKAGE_USERIP SET SetStatus = 0 WHERE PACKAGE_IDN = @p0";
				UpdataWithParams(sqlstring,packageidn);
			}
			// itag holds one value per host in _hostName order; it must have at least
			// _hostName.Length entries or the loop below throws.
			int[] itag=ControlOrderDelivery(spath,_hostName,_destpath,scons,"127",sdbserverip);

			StreamWriter swlog;
			swlog = new StreamWriter(sDisk +"DisPackage.txt",true);
			swlog.WriteLine(DateTime.Now.ToString());
			swlog.WriteLine(ResourceLib.GetString("FileTranscation.InitialDateFTP.msg1", typeof(FrmDispacke)));
			swlog.Close();
			for(int i=0;i<_hostName.Length;i++)
			{
				sqlstring="";
				// A zero tag writes a failure row with isexecute "0" and the file path
				// "FTPPath/packageidn"; any other value marks that host's ID as set for the
				// package.
				if(itag[i]==0)
				{
					sqlstring="insert into SV_TASK_DIS(SV_TASK_IDN, IP, FilePath, isexecute, Enddatetime, comm,DestPath) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6)";
					UpdataWithParams(sqlstring,svtaskidn,this._hostName[i],fullfilename,"0",DateTime.Now.ToString(),ResourceLib.GetString("FileTranscation.InitialDateFTP.msg2", typeof(FrmDispacke)),_destpath[i]);
				}
				else
				{
					sqlstring="UPDATE PACKAGE_USERIP SET SetStatus = 1 WHERE PACKAGE_IDN = @p0 AND PACKAGE_USER_IDN= @p1";
					UpdataWithParams(sqlstring,packageidn,_hostNameID[i]);
				}
			}
		}
    /// <summary>
    /// 控制器
    /// </summary>
		private int[] ControlOrderDelivery(string[] spath,string[] sip,string[] sdestpath,string[] scons,string sorder,string scoreDB)
		{
			// Only the first entries of spath and scons are used. The order text is converted by
			// CConvertControl.ConverOrder, HostIfoInform does the notification, and its Tag is
			// converted back into the per-host int array.
			CControlOrder corder= new CControlOrder(sip,sdestpath,CConvertControl.ConverOrder(sorder),spath[0],scons[0],scoreDB);			
			corder.HostIfoInform();
			int[] itag=CConvertControl.ConverTagMessage(corder.Tag);
			return itag;
		}

		/// <summary>
		/// 将一个struct类型转换为byte[]
		/// </summary>
		/// <param name="structObj">待转换的struct对象</param>
		/// <returns>返回对应的byte[]</returns>
		private byte[] StructToBytes(Object structObj)
		{
			//得到结构体的大小
			int size = System.Runtime.InteropServices.Marshal.SizeOf(structObj);

			//创建byte数组
			IntPtr bufferPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);

			try
			{
				// fDeleteOld is false because the buffer is freshly allocated and holds no earlier
				// structure. The finally block frees the unmanaged buffer even if marshalling
				// throws.
				System.Runtime.InteropServices.Marshal.StructureToPtr(structObj, bufferPtr, false);
				byte[] bytes = new byte[size];
				System.Runtime.InteropServices.Marshal.Copy(bufferPtr, bytes, 0, size);
				return bytes;
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(bufferPtr);
			}
		}


        
		/// <summary>
		/// Runs raw SQL text with no parameters. The connection details come from HKLM on every
		/// call; the password is decrypted with CDrasavelManaged.DecryptDES. A missing key leaves
		/// rk null, so GetValue throws, and like every other error this is swallowed, so the caller
		/// gets no signal.
		/// </summary>
		public  static void Updata(string sqlstring)//直接列出来，操作数据库
		{
			RegistryKey rk = null;
			try 
			{
				string skey = @"SOFTWARE\DorbeBex\DeskManager";
                // The path with "system32" replaced by "SysWOW64" is tested; if that folder
                // exists, the Wow6432Node key path is read instead of the plain one.
                string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
                {
                    skey = @"SOFTWARE\Wow6432Node\DorbeBex\DeskManager";
                }
				rk = Registry.LocalMachine.OpenSubKey(skey);
				string sdbserverip="";
				string sSQLUserName="";
				string sSQLPassWord="";
				string pkey="<DESKEY>";
				sdbserverip=rk.GetValue("DBServer").ToString();
				sSQLUserName=rk.GetValue("Name").ToString();
				sSQLPassWord=rk.GetValue("PassWord").ToString();
				sSQLPassWord = CDrasavelManaged.DecryptDES(sSQLPassWord,pkey);
	
				rk.Close();

				string mystr="user id="+sSQLUserName+";password="+sSQLPassWord+";data source="+sdbserverip+";persist security info=True;initial catalog=SVDesktopManager";
				    
				SqlConnection mysqlcon=new SqlConnection(mystr);
				SqlCommand mysqlc=new SqlCommand(sqlstring,mysqlcon);       
				mysqlcon.Open();
				mysqlc.ExecuteNonQuery();
				mysqlc.Connection.Close();
			}
			catch 
			{
			  if(rk!=null) rk.Close();
			}

		}

		internal static void UpdataWithParams(string sqlstring, params object[] values)//参数化操作数据库
		{
			RegistryKey rk = null;
			try 
			{
				string skey = @"SOFTWARE\DorbeBex\DeskManager";
                string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
                {
                    skey = @"SOFTWARE\Wow6432Node\DorbeBex\DeskManager";
                }
				rk = Registry.LocalMachine.OpenSubKey(skey);
				string sdbserverip="";
				string sSQLUserName="";
				string sSQLPassWord="";
				string pkey="<DESKEY>";
				sdbserverip=rk.GetValue("DBServer").ToString();
				sSQLUserName=rk.GetValue("Name").ToString();
				sSQLPassWord=rk.GetValue("PassWord").ToString();
				sSQLPassWord = CDrasavelManaged.DecryptDES(sSQLPassWord,pkey);
	
				rk.Close();

				string mystr="user id="+sSQLUserName+";password="+sSQLPassWord+";data source="+sdbserverip+";persist security info=True;initial catalog=SVDesktopManager";
				    
				SqlConnection mysqlcon=new SqlConnection(mystr);
				SqlCommand mysqlc=new SqlCommand(sqlstring,mysqlcon);
				for(int i=0;i<values.Length;i++)
				{
					mysqlc.Parameters.AddWithValue("@p"+i, values[i] ?? DBNull.Value);
				}
				mysqlcon.Open();
				mysqlc.ExecuteNonQuery();
				mysqlc.Connection.Close();
			}
			catch 
			{
			  if(rk!=null) rk.Close();
			}

		}

		/// <summary>
		/// Returns 1 for any scalar that is neither null nor DBNull, so an empty result gives 0,
		/// and 0 on any error.
		/// </summary>
		public static int Selectdata(string sqlstring)//判断是否存在记录
		{
			// Stays 0 unless the scalar holds a value, and is also returned when any step throws.
			int inumber=0;
			object obj=null;

			RegistryKey rk = null;
			try 
			{
				string skey = @"SOFTWARE\DorbeBex\DeskManager";
                string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
                {
                    skey = @"SOFTWARE\Wow6432Node\DorbeBex\DeskManager";
                }
				rk = Registry.LocalMachine.OpenSubKey(skey);
				string sdbserverip="";
				string sSQLUserName="";
				string sSQLPassWord="";
				string pkey="<DESKEY>";
				sdbserverip=rk.GetValue("DBServer").ToString();
				sSQLUserName=rk.GetValue("Name").ToString();
				sSQLPassWord=rk.GetValue("PassWord").ToString();
				sSQLPassWord = CDrasavelManaged.DecryptDES(sSQLPassWord,pkey);
	
				rk.Close();

				string mystr="user id="+sSQLUserName+";password="+sSQLPassWord+";data source="+sdbserverip+";persist security info=True;initial catalog=SVDesktopManager";
				    
				SqlConnection mysqlcon=new SqlConnection(mystr);
				SqlCommand mysqlc=new SqlCommand(sqlstring,mysqlcon);       
				mysqlcon.Open();
				obj=mysqlc.ExecuteScalar();

				// ExecuteScalar gives null, not DBNull, when no row comes back, so both are
				// tested.
				if(obj!=null && obj!=System.DBNull.Value)
				{
					inumber=1;
				}
				mysqlc.Connection.Close();
				
				return inumber;
			}
			catch 
			{
				if(rk!=null) rk.Close();
				return inumber;
			}
		}

		/// <summary>
		/// Returns the first cell of the first row: null when there are no rows or an error occurs,
		/// and DBNull.Value when that cell is NULL.
		/// </summary>
		public static object Selectdataobj(string sqlstring)//某记录得到的值
		{
			object obj=null;
			RegistryKey rk = null;
			try 
			{
				string skey = @"SOFTWARE\DorbeBex\DeskManager";
                string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
                {
                    skey = @"SOFTWARE\Wow6432Node\DorbeBex\DeskManager";
                }
				rk = Registry.LocalMachine.OpenSubKey(skey);
				string sdbserverip="";
				string sSQLUserName="";
				string sSQLPassWord="";
				string pkey="<DESKEY>";
				sdbserverip=rk.GetValue("DBServer").ToString();
				sSQLUserName=rk.GetValue("Name").ToString();
				sSQLPassWord=rk.GetValue("PassWord").ToString();
				sSQLPassWord = CDrasavelManaged.DecryptDES(sSQLPassWord,pkey);
	
				rk.Close();

				string mystr="user id="+sSQLUserName+";password="+sSQLPassWord+";data source="+sdbserverip+";persist security info=True;initial catalog=SVDesktopManager";
				    
				SqlConnection mysqlcon=new SqlConnection(mystr);
				SqlCommand mysqlc=new SqlCommand(sqlstring,mysqlcon);       
				mysqlcon.Open();
				obj=mysqlc.ExecuteScalar();
				mysqlc.Connection.Close();
				return obj;
			}
			catch 
			{
				if(rk!=null) rk.Close();
				return obj;
			}
		}

		/// <summary>
		/// Returns a date and time string in the current culture's short-date and long-time format.
		/// A NULL cell yields the date 24 hours from now with the current time. No row makes obj
		/// null, so obj.ToString throws and the method returns "", as it does on any other error.
		/// </summary>
		public static string Selectdatetiem(string sqlstring)
		{
			string s="";
			object obj;
			RegistryKey rk = null;
			try 
			{
				string skey = @"SOFTWARE\DorbeBex\DeskManager";
                string system64bitispop = Environment.GetFolderPath(Environment.SpecialFolder.System);
                if (Directory.Exists(system64bitispop.Replace("system32", "SysWOW64")))
                {
                    skey = @"SOFTWARE\Wow6432Node\DorbeBex\DeskManager";
                }
				rk = Registry.LocalMachine.OpenSubKey(skey);
				string sdbserverip="";
				string sSQLUserName="";
				string sSQLPassWord="";
				string pkey="<DESKEY>";
				sdbserverip=rk.GetValue("DBServer").ToString();
				sSQLUserName=rk.GetValue("Name").ToString();
				sSQLPassWord=rk.GetValue("PassWord").ToString();
				sSQLPassWord = CDrasavelManaged.DecryptDES(sSQLPassWord,pkey);
	
				rk.Close();

				string mystr="user id="+sSQLUserName+";password="+sSQLPassWord+";data source="+sdbserverip+";persist security info=True;initial catalog=SVDesktopManager";
				    
				SqlConnection mysqlcon=new SqlConnection(mystr);
				SqlCommand mysqlc=new SqlCommand(sqlstring,mysqlcon);       
				mysqlcon.Open();
				obj=mysqlc.ExecuteScalar();
				if(obj!=System.DBNull.Value)
				{
					// The stored value is parsed with en-US rules regardless of the machine's
					// culture, then reformatted in the local culture.
					IFormatProvider ift = new System.Globalization.CultureInfo("en-US", true);
					DateTime dt=DateTime.Parse(obj.ToString(), ift, System.Globalization.DateTimeStyles.AdjustToUniversal);
					s=dt.ToShortDateString()+" "+dt.ToLongTimeString();
				}
				else
				{
					DateTime nextday=DateTime.Now;
					nextday=nextday.AddHours(24);
					s =nextday.ToShortDateString()+" "+DateTime.Now.ToLongTimeString();
				}
				mysqlc.Connection.Close();

				return s;
			}
			catch 
			{
				if(rk!=null) rk.Close();
				return s;
			}
		}
		
		/// <summary>
		/// Wire layout read by the relay: the fields are marshalled in declaration order, and each
		/// ByValTStr field is a fixed buffer of SizeConst characters, so reordering or resizing
		/// fields changes the header the peer receives.
		/// </summary>
		public struct FilePaths
		{
			public int fileLeng;

			public int fileoffset;

			public int exec;

			public int Id;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string ctime;	//文件创建时间

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string mtime;	//文件写时间

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string atime;	//文件访问时间

			private byte m_attribute;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
			public string filePath;
				
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
			public string execpara;		//执行路径
			
			/// <summary>
			/// fileoffset, Id and the private attribute byte all start at 0; the other fields come
			/// from the arguments.
			/// </summary>
			public FilePaths(string filePath,int exec,int fileLeng,string execpara,string ctime,string mtime,string atime)
			{
				this.filePath=filePath;
				this.exec=exec;
				this.fileLeng = fileLeng;
				this.fileoffset = 0;
				this.Id = 0;
				this.execpara=execpara;
				this.ctime=ctime;
				this.mtime=mtime;
				this.atime=atime;
				this.m_attribute = 0;
			}


		}

		/// <summary>
		/// clientip gets a fixed 28-character slot ahead of the nested FilePaths, so the host
		/// address must fit in that space.
		/// </summary>
		private struct IPANDFilePaths
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=28)]
			public string clientip;
			public FilePaths filePaths;
		}

	}
}
