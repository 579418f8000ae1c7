/*
 * Compares hardware inventory read from an INI-format file with the newest rows stored in SQL
 * Server for one computer, and stores a new set of rows when they differ. It does this for four
 * device kinds: physical memory, printers, processors and serial ports. Each method opens its own
 * connection and reads the section count from a SUM key. It then loads the rows that carry the
 * computer's latest updatedate and checks whether each numbered section has an equal row. On a
 * difference, or when the counts differ, it inserts one row per section, all stamped with the same
 * time, so the next run's max(updatedate) query returns exactly that batch. A method returns its
 * table name prefixed with a comma when it detected a change, and an empty string otherwise,
 * including after any error it logged.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DMS.Common;

namespace nordaRex
{
	#region Com
	public sealed partial class Com
	{
		#region ReadDmoPhysicalMemory 
		/// <summary>
		/// Returns ",DMO_physicalmemoryinfo" when the memory sections of filename differ from the
		/// newest stored rows for id and were inserted again with updatedate set to time; otherwise
		/// it returns "". Errors while opening, querying or comparing are logged and give the empty
		/// result.
		/// </summary>
		static private string ReadDmoPhysicalMemory(string id,string filename,DateTime time)
		{
			//读取记录物理内存的文件
			//这里进行数据保存先new对象
			SqlServerConnection conn=new SqlServerConnection() ;
			// A failed open is logged and returns at once, before the main try is entered, so the
			// finally below (and its Close) runs only after a successful Open.
			try
			{
				conn.Open() ;
			}
			catch(System.Exception eee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg1",typeof(FrmInforMessage))+eee.Message);
				return "";
			}
			try
			{
				bool recchg=false;//为确定记录的数据是否更改
				string sect="win32_physicalmemory";//记录物理内存的节点
				// GetPrivateProfileInt gives the default 0 when the section or SUM key is missing;
				// with 0 neither branch below runs, nothing is inserted and the method returns "".
				int sum = GetPrivateProfileInt(sect,"SUM",0,filename);//节点的数量
				//sql查询语句改为通用的，使代码移植性更强
				string sqlquery="select * \r\n "+
								"from DMO_physicalmemoryinfo \r\n"+
								"where computerid='{0}' \r\n"+
								"and updatedate=(select max(updatedate) \r\n"+
								"from DMO_physicalmemoryinfo where computerid='{0}')";
				// The id is formatted into the query text, so single quotes are doubled (ab'c
				// becomes ab''c) and a null id becomes an empty string; the inserts later pass id
				// as a parameter instead.
				string sql=string.Format(sqlquery,(id ?? "").Replace("'","''"));
				// Rows inserted by one call below all carry time as updatedate, so this query
				// returns the whole batch written by the latest change.
				DataTable tb=conn.ReadDataTable(sql);
				// With equal counts, each section needs a field-by-field check; a differing count
				// is treated as a change by the else branch without any field check.
				if(sum>0 && sum==tb.Rows.Count)
				{
					// Each numbered section (win32_physicalmemory0, win32_physicalmemory1, ...)
					// must equal some row of tb. Rows are not paired off, so one stored row can
					// satisfy several sections.
					for(int k=0;k<sum;k++)
					{
						string sectone=sect+k;
						StringBuilder stb_tag=new StringBuilder(255);
						StringBuilder stb_capacity=new StringBuilder(255);
						StringBuilder stb_datawidth=new StringBuilder(255);
						StringBuilder stb_devicelocator=new StringBuilder(255);
						StringBuilder stb_formfactor=new StringBuilder(255);
						StringBuilder stb_memorytype=new StringBuilder(255);
						StringBuilder stb_speed=new StringBuilder(255);
						StringBuilder stb_totalwidth=new StringBuilder(255);
						// Each read is capped by the 255-character buffer size passed in, and a
						// missing key yields the empty default.
						GetPrivateProfileString(sectone,"tag","",stb_tag,255,filename);
						GetPrivateProfileString(sectone,"capacity","",stb_capacity,255,filename);
						double capac = Convert.ToDouble(stb_capacity.ToString()) / 1024 / 1024;	//MB存到数据库中不够长
						GetPrivateProfileString(sectone,"datawidth","",stb_datawidth,255,filename);
						GetPrivateProfileString(sectone,"devicelocator","",stb_devicelocator,255,filename);
						GetPrivateProfileString(sectone,"formfactor","",stb_formfactor,255,filename);
						GetPrivateProfileString(sectone,"memorytype","",stb_memorytype,255,filename);
						GetPrivateProfileString(sectone,"speed","",stb_speed,255,filename);
						GetPrivateProfileString(sectone,"totalwidth","",stb_totalwidth,255,filename);
						
						// The section counts as changed until a row equal in all eight compared
						// fields is found; comment is not compared, so a change in comment alone
						// keeps the old rows.
						recchg=true;
						for(int j=0;j<tb.Rows.Count;j++)
						{
							// A DBNull column converts to an empty string, so it equals a missing
							// INI key; stored values are compared untrimmed while INI values are
							// trimmed.
							string tag=tb.Rows[j]["tag"].ToString();
							string capacity=tb.Rows[j]["capacity"].ToString();
							string datawidth=tb.Rows[j]["datawidth"].ToString();
							string devicelocator=tb.Rows[j]["devicelocator"].ToString();
							string formfactor=tb.Rows[j]["formfactor"].ToString();
							string memorytype=tb.Rows[j]["memorytype"].ToString();
							string speed=tb.Rows[j]["speed"].ToString();
							string totalwidth=tb.Rows[j]["totalwidth"].ToString();
							// Capacity is matched as text, so the stored value must have the same
							// string form as capac.ToString(), for example 4096.
							if(stb_tag.ToString().Trim()==tag &&
								capac.ToString().Trim()==capacity &&
								stb_datawidth.ToString().Trim()==datawidth &&
								stb_devicelocator.ToString().Trim()==devicelocator &&
								stb_formfactor.ToString().Trim()==formfactor &&
								stb_memorytype.ToString().Trim()==memorytype &&
								stb_speed.ToString().Trim()==speed &&
								stb_totalwidth.ToString().Trim()==totalwidth 
								)
							{
								recchg=false;
								break;
							}
						}
						// One section without an equal row is enough to store a new snapshot, so
						// the remaining sections are not checked.
						if(recchg)
						{
							break;
						}
					}
				}
				else if(sum>0 && sum!=tb.Rows.Count)
				{
					// A count mismatch forces a full insert without comparing any field.
					recchg = true;
				}
				if(recchg)
				{
					// Every section is inserted again, not only the changed one, so the new
					// updatedate batch is a complete set on its own.
					for(int k=0;k<sum;k++)
					{ 
						string errmsg="";
						string sectone=sect+k;
						StringBuilder stb_computerid=new StringBuilder(255);
						GetPrivateProfileString(sectone,"computerid","",stb_computerid,255,filename);
						// Sections with an empty computerid are skipped; the value only gates the
						// row, since the stored computerid comes from the id argument.
						if(stb_computerid.ToString()!="")
						{
							StringBuilder stb_tag=new StringBuilder(255);
							StringBuilder stb_capacity=new StringBuilder(255);
							StringBuilder stb_datawidth=new StringBuilder(255);
							StringBuilder stb_devicelocator=new StringBuilder(255);
							StringBuilder stb_formfactor=new StringBuilder(255);
							StringBuilder stb_memorytype=new StringBuilder(255);
							StringBuilder stb_speed=new StringBuilder(255);
							StringBuilder stb_totalwidth=new StringBuilder(255);
							StringBuilder stb_comment=new StringBuilder(255);
							GetPrivateProfileString(sectone,"tag","",stb_tag,255,filename);
							GetPrivateProfileString(sectone,"capacity","",stb_capacity,255,filename);
							GetPrivateProfileString(sectone,"datawidth","",stb_datawidth,255,filename);
							GetPrivateProfileString(sectone,"devicelocator","",stb_devicelocator,255,filename);
							GetPrivateProfileString(sectone,"formfactor","",stb_formfactor,255,filename);
							GetPrivateProfileString(sectone,"memorytype","",stb_memorytype,255,filename);
							GetPrivateProfileString(sectone,"speed","",stb_speed,255,filename);
							GetPrivateProfileString(sectone,"totalwidth","",stb_totalwidth,255,filename);
							GetPrivateProfileString(sectone,"comment","",stb_comment,255,filename);
							
							// errmsg is built before the insert so a failed row can be logged with
							// the raw values read from the file.
							errmsg=id+" computerid; "+
								stb_tag+" tag; "+
								stb_capacity+" capacity; "+
								stb_datawidth+" datawidth ; "+
								stb_devicelocator+" devicelocator; "+
								stb_formfactor+" formfactor; "+
								stb_memorytype+" memorytype ; "+
								stb_speed+" speed; "+
								stb_totalwidth+" totalwidth; "+
								stb_comment+" comment; ";
							try
							{
								// A capacity that is not a number fails this row alone.
								double capac = Convert.ToDouble(stb_capacity.ToString()) / 1024 / 1024;//MB存到数据库中不够长
								sql="insert into \r\n"+
									"DMO_physicalmemoryinfo(computerid,tag,capacity,datawidth,devicelocator,\r\n"+
									"formfactor,memorytype,speed,totalwidth,comment,updatedate) \r\n"+
									"values(@id,@tag,@capacity,@datawidth,@devicelocator,\r\n"+
									"@formfactor,@memorytype,@speed,@totalwidth,@comment,@updatedate)";
								// All rows of this call get time as updatedate, which keeps them
								// selectable as one batch by the max(updatedate) query above.
								SqlParameter[] param=new SqlParameter[]{
																		   new SqlParameter("@id",id),
																		   new SqlParameter("@tag",stb_tag.ToString().Trim()),
                                                                           new SqlParameter("@capacity", capac.ToString().Trim()),
																		   new SqlParameter("@datawidth",stb_datawidth.ToString().Trim()),
																		   new SqlParameter("@devicelocator",stb_devicelocator.ToString().Trim()),
																		   new SqlParameter("@formfactor",stb_formfactor.ToString().Trim()),
																		   new SqlParameter("@memorytype",stb_memorytype.ToString().Trim()),
																		   new SqlParameter("@speed",stb_speed.ToString().Trim()),
																		   new SqlParameter("@totalwidth",stb_totalwidth.ToString().Trim()),
																		   new SqlParameter("@comment",stb_comment.ToString().Trim()),
																		   new SqlParameter("@updatedate",time)
																	   };
								conn.ExecuteNonQuery(sql,param);
							}
							catch
							{
								// A failed insert is logged and the loop continues, so the batch
								// can hold fewer rows than sum; the next run then sees a count
								// mismatch and inserts every section again.
								logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg2",typeof(FrmInforMessage))+errmsg);
							}
						}
					}
				}
			
				// The table name is returned whenever a change was detected, even when some or all
				// inserts failed and were only logged.
				return sum>0 && recchg==true ? ",DMO_physicalmemoryinfo" : "" ;
			}
			catch(Exception ee)
			{
				// Errors from the query, the comparison loop or the capacity conversion there end
				// up here and give an empty result.
				logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg3",typeof(FrmInforMessage))+ee.Message);
				return "";
			}
			finally
			{
				// Runs on every exit of the main try, closing the connection opened above.
				conn.Close();
			}
		}
		#endregion

		#region ReadDmoPrinter
		/// <summary>
		/// Follows the same flow as ReadDmoPhysicalMemory for win32_printer sections and the
		/// DMO_printerinfo table, returning ",DMO_printerinfo" when it detected a change.
		/// </summary>
		static private string ReadDmoPrinter(string id,string filename,DateTime time)
		{	//读取记录打印机的文件
			//这里进行数据保存先new对象
			SqlServerConnection conn=new SqlServerConnection();
			try
			{
				conn.Open() ;
			}
			catch(System.Exception eee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg1",typeof(FrmInforMessage))+eee.Message);
				return "";
			}
			try
			{
				bool recchg=false;//为确定记录的数据是否更改
				string sect="win32_printer";//记录打印机的节点
				int sum = GetPrivateProfileInt(sect,"SUM",0,filename);//节点的数量
				//sql查询语句改为通用的，使代码移植性更强
				string sqlquery="select * \r\n "+
					"from DMO_printerinfo \r\n"+
					"where computerid='{0}' \r\n"+
					"and updatedate=(select max(updatedate) \r\n"+
					"from DMO_printerinfo where computerid='{0}')";
				// Quotes in id are doubled because it is formatted into the SQL text, as in the
				// memory query.
				string sql=string.Format(sqlquery,(id ?? "").Replace("'","''"));
				DataTable tb=conn.ReadDataTable(sql);
				// Equal counts lead to a field check; a differing count is a change by itself; a
				// SUM of 0 skips both.
				if(sum>0 && sum==tb.Rows.Count)
				{
					for(int k=0;k<sum;k++)
					{
						string sectone=sect+k;
						StringBuilder stb_deviceid=new StringBuilder(255);
						StringBuilder stb_caption=new StringBuilder(255);
						StringBuilder stb_drivername=new StringBuilder(255);
						StringBuilder stb_name=new StringBuilder(255);
						StringBuilder stb_portname=new StringBuilder(255);
						StringBuilder stb_printprocessor=new StringBuilder(255);
						GetPrivateProfileString(sectone,"deviceid","",stb_deviceid,255,filename);
						GetPrivateProfileString(sectone,"caption","",stb_caption,255,filename);
						GetPrivateProfileString(sectone,"drivername","",stb_drivername,255,filename);
						GetPrivateProfileString(sectone,"name","",stb_name,255,filename);
						GetPrivateProfileString(sectone,"portname","",stb_portname,255,filename);
						GetPrivateProfileString(sectone,"PrintProcessor","",stb_printprocessor,255,filename);
						
						// Six fields are compared; PrintJobDataType and comment are read only for
						// the insert, so a change in just those keeps the existing rows.
						recchg=true;
						for(int j=0;j<tb.Rows.Count;j++)
						{
							// DBNull values become empty strings here, equal to an absent INI key,
							// and are compared without trimming.
							string deviceid=tb.Rows[j]["deviceid"].ToString();
							string caption=tb.Rows[j]["caption"].ToString();
							string drivername=tb.Rows[j]["drivername"].ToString();
							string name=tb.Rows[j]["name"].ToString();
							string portname=tb.Rows[j]["portname"].ToString();
							string printprocessor=tb.Rows[j]["PrintProcessor"].ToString();
							if(stb_deviceid.ToString().Trim()==deviceid &&
								stb_caption.ToString().Trim()==caption &&
								stb_drivername.ToString().Trim()==drivername &&
								stb_name.ToString().Trim()==name &&
								stb_portname.ToString().Trim()==portname &&
								stb_printprocessor.ToString().Trim()==printprocessor 
								)
							{
								recchg=false;
								break;
							}
						}
						// The first section with no equal row ends the check.
						if(recchg)
						{
							break;
						}
					}
				}
				else if(sum>0 && sum!=tb.Rows.Count)
				{
					recchg = true;
				}
				if(recchg)
				{
					// All sections are inserted again as one batch stamped with time.
					for(int k=0;k<sum;k++)
					{ 
						string errmsg="";
						string sectone=sect+k;
						StringBuilder stb_computerid=new StringBuilder(255);
						GetPrivateProfileString(sectone,"computerid","",stb_computerid,255,filename);
						// A section without a computerid value is skipped; the stored computerid
						// is the id argument.
						if(stb_computerid.ToString()!="")
						{
							StringBuilder stb_deviceid=new StringBuilder(255);
							StringBuilder stb_caption=new StringBuilder(255);
							StringBuilder stb_drivername=new StringBuilder(255);
							StringBuilder stb_name=new StringBuilder(255);
							StringBuilder stb_portname=new StringBuilder(255);
							StringBuilder stb_printerjobdatatype=new StringBuilder(255);
							StringBuilder stb_printprocessor=new StringBuilder(255);
							StringBuilder stb_comment=new StringBuilder(255);
							GetPrivateProfileString(sectone,"deviceid","",stb_deviceid,255,filename);
							GetPrivateProfileString(sectone,"caption","",stb_caption,255,filename);
							GetPrivateProfileString(sectone,"drivername","",stb_drivername,255,filename);
							GetPrivateProfileString(sectone,"name","",stb_name,255,filename);
							GetPrivateProfileString(sectone,"portname","",stb_portname,255,filename);
							// The INI key PrintJobDataType fills the printerjobdatatype column.
							GetPrivateProfileString(sectone,"PrintJobDataType","",stb_printerjobdatatype,255,filename);
							GetPrivateProfileString(sectone,"PrintProcessor","",stb_printprocessor,255,filename);
							GetPrivateProfileString(sectone,"comment","",stb_comment,255,filename);
							
							// The log text starts with the table name, which tells failed printer
							// rows apart from the other kinds in the log.
							errmsg="DMO_printerinfo！"+
								id+" computerid; "+
								stb_deviceid+" deviceid ; "+
								stb_caption+" caption; "+
								stb_drivername+" drivername; "+
								stb_portname+" portname;"+
								stb_name+" name; "+
								stb_printerjobdatatype+" PrintJobDataType;"+
								stb_printprocessor+" PrintProcessor;"+
								stb_comment+" comment;";

							try
							{
								sql="insert into \r\n"+
									"DMO_printerinfo(computerid,deviceid,caption,drivername,name,portname,\r\n"+
									"printerjobdatatype,printprocessor,comment,updatedate) \r\n"+
									"values(@id,@deviceid,@caption,@drivername,@name,@portname,\r\n"+
									"@printerjobdatatype,@printprocessor,@comment,@updatedate)";
								// Values are passed as parameters, so quotes in names or port
								// names need no escaping here.
								SqlParameter[] param=new SqlParameter[]{
																		   new SqlParameter("@id",id),
																		   new SqlParameter("@deviceid",stb_deviceid.ToString().Trim()),
																		   new SqlParameter("@caption",stb_caption.ToString().Trim()),
																		   new SqlParameter("@drivername",stb_drivername.ToString().Trim()),
																		   new SqlParameter("@name",stb_name.ToString().Trim()),
																		   new SqlParameter("@portname",stb_portname.ToString().Trim()),
																		   new SqlParameter("@printerjobdatatype",stb_printerjobdatatype.ToString().Trim()),
																		   new SqlParameter("@printprocessor",stb_printprocessor.ToString().Trim()),
																		   new SqlParameter("@comment",stb_comment.ToString().Trim()),
																		   new SqlParameter("@updatedate",time)
																	   };
								conn.ExecuteNonQuery(sql,param);
							}
							catch
							{
								// A failed insert is only logged; the loop goes on and the table
								// name is still returned.
								logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg2",typeof(FrmInforMessage))+errmsg);
							}
						}
					}
				}
				
				// A non-empty result means a change was detected, not that every row was stored.
				return sum>0 && recchg==true? ",DMO_printerinfo" : "" ;
			}
			catch(Exception ee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg3",typeof(FrmInforMessage))+ee.Message);
				return "";
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion

		#region ReadDmoProcessor
		/// <summary>
		/// Follows the same flow for win32_processor sections and the DMO_processorinfo table,
		/// returning ",DMO_processorinfo" when it detected a change.
		/// </summary>
		static private string ReadDmoProcessor(string id,string filename,DateTime time)
		{
			//读取记录处理器的文件
			//这里进行数据保存先new对象
			SqlServerConnection conn=new SqlServerConnection();
			try
			{
				conn.Open() ;
			}
			catch(System.Exception eee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg1",typeof(FrmInforMessage))+eee.Message);
				return "";
			}
			try
			{
				bool recchg=false;//为确定记录的数据是否更改
				string sect="win32_processor";//记录处理器的节点
				// A missing SUM key gives 0, which leads to an empty result with no database
				// writes.
				int sum = GetPrivateProfileInt(sect,"SUM",0,filename);//节点的数量
				//sql查询语句改为通用的，使代码移植性更强
				string sqlquery="select * from DMO_processorinfo \r\n "+
								"where computerid='{0}' and updatedate=\r\n "+
								"(select max(updatedate) from DMO_processorinfo where computerid='{0}')";
				// Quotes in id are doubled before it is placed in the query text.
				string sql=string.Format(sqlquery,(id ?? "").Replace("'","''"));
				DataTable tb=conn.ReadDataTable(sql);
				if(sum>0 && sum==tb.Rows.Count)
				{
					for(int k=0;k<sum;k++)
					{
						string sectone=sect+k;
						StringBuilder stb_manufacturer=new StringBuilder(255);
						StringBuilder stb_clockspeed=new StringBuilder(255);
						StringBuilder stb_model=new StringBuilder(255);
						StringBuilder stb_name=new StringBuilder(255);
						StringBuilder stb_processorid=new StringBuilder(255);
						GetPrivateProfileString(sectone,"manufacturer","",stb_manufacturer,255,filename);
						// The INI key CurrentClockSpeed is compared with the clockspeed column as
						// text, with no numeric conversion, so only an identical string matches.
						GetPrivateProfileString(sectone,"CurrentClockSpeed","",stb_clockspeed,255,filename);
						GetPrivateProfileString(sectone,"model","",stb_model,255,filename);
						GetPrivateProfileString(sectone,"Name","",stb_name,255,filename);
						GetPrivateProfileString(sectone,"processorid","",stb_processorid,255,filename);

						// Five fields are compared; comment is read only for the insert.
						recchg=true;
						for(int j=0;j<tb.Rows.Count;j++)
						{
							string manufacturer=tb.Rows[j]["manufacturer"].ToString();
							string clockspeed=tb.Rows[j]["clockspeed"].ToString();
							string model=tb.Rows[j]["model"].ToString();
							string name=tb.Rows[j]["name"].ToString();
							string processorid=tb.Rows[j]["processorid"].ToString();
							// The first stored row equal in all five fields clears recchg for this
							// section.
							if(stb_manufacturer.ToString().Trim()==manufacturer &&
								stb_clockspeed.ToString().Trim()==clockspeed &&
								stb_model.ToString().Trim()==model &&
								stb_name.ToString().Trim()==name &&
								stb_processorid.ToString().Trim()==processorid 
								)
							{
								recchg=false;
								break;
							}
						}
						// One unmatched section is enough to store a new snapshot.
						if(recchg)
						{
							break;
						}
					}
				}
				else if(sum>0 && sum!=tb.Rows.Count)
				{
					// A count mismatch triggers the insert without a field check.
					recchg = true;
				}
				if(recchg)
				{
					for(int k=0;k<sum;k++)
					{
						string errmsg="";
						string sectone=sect+k;
						StringBuilder stb_computerid=new StringBuilder(255);
						GetPrivateProfileString(sectone,"computerid","",stb_computerid,255,filename);
						// A section without computerid is skipped, while the stored computerid
						// comes from id.
						if(stb_computerid.ToString()!="")
						{
							StringBuilder stb_manufacturer=new StringBuilder(255);
							StringBuilder stb_clockspeed=new StringBuilder(255);
							StringBuilder stb_model=new StringBuilder(255);
							StringBuilder stb_name=new StringBuilder(255);
							StringBuilder stb_processorid=new StringBuilder(255);
							StringBuilder stb_comment=new StringBuilder(255);
							GetPrivateProfileString(sectone,"manufacturer","",stb_manufacturer,255,filename);
							GetPrivateProfileString(sectone,"CurrentClockSpeed","",stb_clockspeed,255,filename);
							GetPrivateProfileString(sectone,"model","",stb_model,255,filename);
							GetPrivateProfileString(sectone,"Name","",stb_name,255,filename);
							GetPrivateProfileString(sectone,"processorid","",stb_processorid,255,filename);
							GetPrivateProfileString(sectone,"comment","",stb_comment,255,filename);

							errmsg=id+" computerid; "+
								stb_manufacturer+" manufacturer; "+
								stb_clockspeed+" CurrentClockSpeed; "+
								stb_model+" model ; "+
								stb_name+" Name; "+
								stb_processorid+" processorid; "+
								stb_comment+" comment; ";
							try
							{
								// The insert stores CurrentClockSpeed under clockspeed, the column
								// the comparison reads back on the next run.
								sql="insert into \r\n"+
									"DMO_processorinfo(computerid,manufacturer,clockspeed,model,name,processorid,comment,updatedate) \r\n"+
									"values(@id,@manufacturer,@clockspeed,@model,@name,@processorid,@comment,@updatedate)";
								SqlParameter[] param=new SqlParameter[]{
																		   new SqlParameter("@id",id),
																		   new SqlParameter("@manufacturer",stb_manufacturer.ToString().Trim()),
																		   new SqlParameter("@clockspeed",stb_clockspeed.ToString().Trim()),
																		   new SqlParameter("@model",stb_model.ToString().Trim()),
																		   new SqlParameter("@name",stb_name.ToString().Trim()),
																		   new SqlParameter("@processorid",stb_processorid.ToString().Trim()),
																		   new SqlParameter("@comment",stb_comment.ToString().Trim()),
																		   new SqlParameter("@updatedate",time)
																	   };
								conn.ExecuteNonQuery(sql,param);
							}
							catch
							{
								// The failed row is logged and the loop continues with the next
								// section.
								logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg2",typeof(FrmInforMessage))+errmsg);
							}
						}
					}
				}
				
				// The table name is returned after a detected change, whether or not each insert
				// succeeded.
				return sum>0 && recchg==true ? ",DMO_processorinfo" : "" ;
			}
			catch(Exception ee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg3",typeof(FrmInforMessage))+ee.Message);
				return "";
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion

		#region ReadDmoSerialPort
		/// <summary>
		/// Follows the same flow for win32_serialport sections and DMO_serialportinfo, with two
		/// differences: maxbaudrate defaults to 0, and name, pnpdeviceid and providertype are cut
		/// to fixed lengths both before comparing and before storing.
		/// </summary>
		static private string ReadDmoSerialPort(string id,string filename,DateTime time)
		{	//读取记录串口的文件
			//这里进行数据保存先new对象
			SqlServerConnection conn=new SqlServerConnection();
			try
			{
				conn.Open() ;
			}
			catch(System.Exception eee)
			{
				logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg1",typeof(FrmInforMessage))+eee.Message);
				return "";
			}
			try
			{
				bool recchg=false;//为确定记录的数据是否更改
				string sect="win32_serialport";//记录串口的节点
				int sum = GetPrivateProfileInt(sect,"SUM",0,filename);//节点的数量
				//sql查询语句改为通用的，使代码移植性更强
				string sqlquery="select * from DMO_serialportinfo \r\n "+
					"where computerid='{0}' and updatedate=\r\n "+
					"(select max(updatedate) from DMO_serialportinfo where computerid='{0}')";
				// Quotes in id are doubled before it is placed in the query text.
				string sql=string.Format(sqlquery,(id ?? "").Replace("'","''"));
				DataTable tb=conn.ReadDataTable(sql);
				if(sum>0 && sum==tb.Rows.Count)
				{
					for(int k=0;k<sum;k++)
					{
						string sectone=sect+k;
						StringBuilder stb_deviceid=new StringBuilder(255);
						StringBuilder stb_caption=new StringBuilder(255);
						StringBuilder stb_maxbaudrate=new StringBuilder(255);
						StringBuilder stb_name=new StringBuilder(255);
						StringBuilder stb_pnpdeviceid=new StringBuilder(255);
						StringBuilder stb_providertype=new StringBuilder(255);
						StringBuilder stb_status=new StringBuilder(255);
						GetPrivateProfileString(sectone,"deviceid","",stb_deviceid,255,filename);
						GetPrivateProfileString(sectone,"caption","",stb_caption,255,filename);
						GetPrivateProfileString(sectone,"maxbaudrate","",stb_maxbaudrate,255,filename);
						//如果maxbaudrate为空，赋0并保存
						string mbslen = stb_maxbaudrate.ToString();
						// An empty maxbaudrate is compared as "0", the same value the insert
						// stores for a missing key through GetPrivateProfileInt's default, so a
						// port without a rate still matches its stored row.
						if(mbslen == "")
						{
							mbslen = "0";
						}
						GetPrivateProfileString(sectone,"name","",stb_name,255,filename);
						GetPrivateProfileString(sectone,"pnpdeviceid","",stb_pnpdeviceid,255,filename);
						GetPrivateProfileString(sectone,"providertype","",stb_providertype,255,filename);
						GetPrivateProfileString(sectone,"status","",stb_status,255,filename);

						// A value longer than the limit is cut to its first 60 (name) or 32
						// (pnpdeviceid, providertype) characters without trimming, and a shorter
						// one is trimmed; the length tested is the untrimmed one. A 70-character
						// name compares by its first 60 characters, trimmed again in the
						// comparison below.
						string namelen = stb_name.Length > 60 ? stb_name.ToString().Substring(0, 60) : stb_name.ToString().Trim();
						string pnpdeviceidlen = stb_pnpdeviceid.Length > 32 ? stb_pnpdeviceid.ToString().Substring(0, 32) : stb_pnpdeviceid.ToString().Trim();
						string providertypelen = stb_providertype.Length > 32 ? stb_providertype.ToString().Substring(0, 32) : stb_providertype.ToString().Trim();

						// Seven fields are compared; comment is read only for the insert.
						recchg=true;
						for(int j=0;j<tb.Rows.Count;j++)
						{
							string deviceid=tb.Rows[j]["deviceid"].ToString();
							string caption=tb.Rows[j]["caption"].ToString();
							string maxbaudrate=tb.Rows[j]["maxbaudrate"].ToString();
							string name=tb.Rows[j]["name"].ToString();
							string pnpdeviceid=tb.Rows[j]["pnpdeviceid"].ToString();
							string providertype=tb.Rows[j]["providertype"].ToString();
							string status=tb.Rows[j]["status"].ToString();
							// The stored maxbaudrate is matched as text against mbslen, e.g.
							// "115200" must equal the column's string form.
							if(stb_deviceid.ToString().Trim()==deviceid &&
								stb_caption.ToString().Trim()==caption &&
								mbslen==maxbaudrate &&
								namelen.Trim()==name &&
								pnpdeviceidlen.Trim()==pnpdeviceid &&
								providertypelen.Trim()==providertype &&
								stb_status.ToString().Trim()==status 
								)
							{
								recchg=false;
								break;
							}
						}
						// The first unmatched section ends the check.
						if(recchg)
						{
							break;
						}
					}
				}
				else if(sum>0 && sum!=tb.Rows.Count)
				{
					// A count mismatch triggers the insert without a field check.
					recchg = true;
				}
				if(recchg)
				{
					for(int k=0;k<sum;k++)
					{
						string errmsg="";
						string sectone=sect+k;
						StringBuilder stb_computerid=new StringBuilder(255);
						GetPrivateProfileString(sectone,"computerid","",stb_computerid,255,filename);
						// A section without computerid is skipped, while the stored computerid
						// comes from id.
						if(stb_computerid.ToString()!="")
						{
							StringBuilder stb_deviceid=new StringBuilder(255);
							StringBuilder stb_caption=new StringBuilder(255);
							StringBuilder stb_name=new StringBuilder(255);
							StringBuilder stb_pnpdeviceid=new StringBuilder(255);
							StringBuilder stb_providertype=new StringBuilder(255);
							StringBuilder stb_status=new StringBuilder(255);
							StringBuilder stb_comment=new StringBuilder(255);
							GetPrivateProfileString(sectone,"deviceid","",stb_deviceid,255,filename);
							GetPrivateProfileString(sectone,"caption","",stb_caption,255,filename);
							// A missing maxbaudrate becomes 0 through the default argument, the
							// same as the "0" used in the comparison above.
							int maxbaudrate = GetPrivateProfileInt(sectone,"maxbaudrate",0,filename);
							GetPrivateProfileString(sectone,"name","",stb_name,255,filename);
							GetPrivateProfileString(sectone,"pnpdeviceid","",stb_pnpdeviceid,255,filename);
							GetPrivateProfileString(sectone,"providertype","",stb_providertype,255,filename);
							GetPrivateProfileString(sectone,"status","",stb_status,255,filename);
							GetPrivateProfileString(sectone,"comment","",stb_comment,255,filename);
							
							errmsg=id+" computerid; "+
								stb_caption+" caption; "+
								stb_name+" name; "+
								stb_pnpdeviceid+" pnpdeviceid ; "+
								stb_providertype+" providertype; "+
								stb_status+" status; "+
								stb_comment+" comment; ";
							try
							{
								sql="insert into \r\n"+
									"DMO_serialportinfo(computerid,deviceid,caption,maxbaudrate,name,\r\n"+
									"pnpdeviceid,providertype,status,comment,updatedate) \r\n"+
									"values(@id,@deviceid,@caption,@maxbaudrate,@name,\r\n"+
									"@pnpdeviceid,@providertype,@status,@comment,@updatedate)";
								// The same 60- and 32-character cuts as in the comparison apply
								// here, so long values are stored in the form the next run
								// compares them against.
								SqlParameter[] param=new SqlParameter[]{
																		   new SqlParameter("@id",id),
																		   new SqlParameter("@deviceid",stb_deviceid.ToString().Trim()),
																		   new SqlParameter("@caption",stb_caption.ToString().Trim()),
																		   new SqlParameter("@maxbaudrate",maxbaudrate),
																		   new SqlParameter("@name",stb_name.Length > 60 ? stb_name.ToString().Substring(0, 60) : stb_name.ToString().Trim()),
																		   new SqlParameter("@pnpdeviceid",stb_pnpdeviceid.Length > 32 ? stb_pnpdeviceid.ToString().Substring(0, 32) : stb_pnpdeviceid.ToString().Trim()),
																		   new SqlParameter("@providertype",stb_providertype.Length > 32 ? stb_providertype.ToString().Substring(0, 32) : stb_providertype.ToString().Trim()),
																		   new SqlParameter("@status",stb_status.ToString().Trim()),
																		   new SqlParameter("@comment",stb_comment.ToString().Trim()),
																		   new SqlParameter("@updatedate",time)
																	   };
								conn.ExecuteNonQuery(sql,param);
							}
							catch
							{
								// A failed insert is logged and the remaining sections are still
								// inserted.
								logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg2",typeof(FrmInforMessage))+errmsg);
							}
						}
					}
				}
				// A non-empty result means a change was detected, even if inserts failed.
				return sum>0 && recchg==true ? ",DMO_serialportinfo" : "" ;
			}
			catch(Exception ee)
			{
				// Errors from the query or the comparison loop are logged here and give an empty
				// result.
				logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg3",typeof(FrmInforMessage))+ee.Message);
				return "";
			}
			finally
			{
				// Closes the connection on every exit of the main try.
				conn.Close();
			}
		}
		#endregion
	}
	#endregion

}
