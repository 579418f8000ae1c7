/*
 * Records a computer's mouse, network adapter and ODBC driver inventory from an INI file into SQL
 * Server tables, adding a new snapshot only when the INI contents differ from the latest stored
 * one. Each of the three methods follows the same path: open its own connection, read the device
 * count from the SUM key of a summary section, and load that computer's rows with the newest
 * updatedate. If the counts match, the INI sections and rows are compared one by one; any
 * difference, or a count mismatch, sets the update flag. When the flag is set, every INI section
 * is inserted as a new row stamped with the caller's time. The method then returns a
 * comma-prefixed table name, or an empty string when nothing was written or something failed.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DMS.Common;

namespace nordaRex
{
	public sealed partial class Com
	{
        // 读取鼠标信息 即DMO_mouseinfo表
		private static string ReadDmoMouse( string id, string filename, DateTime time )
		{
			// Each method opens and closes its own connection, so none of the three shares
			// connection state with the others.
			SqlServerConnection conn = new SqlServerConnection();
			try
			{
				// If Open throws, the catch below logs and returns "" before the second try is
				// entered, so the finally block's Close does not run on that path.
				conn.Open();
			}
			catch ( Exception e )
			{ 
                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg1", typeof(FrmInforMessage)) + e.Message); 
                return ""; 
			}
			try
			{
                //更新标志   
				bool update = false;    
				// This section only holds the SUM count; the devices themselves are in sections
				// named by appending an index, e.g. win32_pointingdevice0, win32_pointingdevice1.
				string key = "win32_pointingdevice"; 
                
                //鼠标数目
				int iSum = GetPrivateProfileInt( key,
					"SUM", 0, filename );
				//是否已经存在记录
				string sql="select * from DMO_mouseinfo \r\n" +
                    "where computerid='{0}' and updatedate=\r\n" + 
                    "(select max(updatedate) from DMO_mouseinfo where computerid='{0}')";
				// Single quotes are doubled because the id is formatted into the SQL text, e.g.
				// ab'c becomes ab''c; a null id becomes an empty string.
				sql = String.Format( sql, ( id ?? "" ).Replace( "'", "''" ) );
				// Only rows from the newest snapshot come back, since the subquery picks the
				// single latest updatedate for this computer.
				System.Data.DataTable dtReturn = conn.ReadDataTable( sql );
				// With SUM missing or 0, GetPrivateProfileInt gives 0, neither branch runs, update
				// stays false and nothing is written even if the table holds rows.
				if( iSum > 0 && iSum == dtReturn.Rows.Count )
				{
					// INI section i is paired with row i in the order ReadDataTable returns the
					// rows.
					for( int i = 0; i < iSum; i++ )
					{
                        //生成节名
                        string sectionName = "win32_pointingdevice" + i;
                        //备份ini表示的值
						StringBuilder sDeviceId = new StringBuilder(255);
						StringBuilder sName = new StringBuilder(255);
						StringBuilder sHardwareType = new StringBuilder(255);
						StringBuilder sManufacturer = new StringBuilder(255);
                        //读取ini得到各值
						GetPrivateProfileString( sectionName,
							"deviceid", "", sDeviceId, 255, filename );
						// Each read passes 255, the capacity of its buffer; a missing key leaves
						// the default empty string.
						GetPrivateProfileString( sectionName,
							"name", "", sName, 255, filename );
						GetPrivateProfileString( sectionName,
							"hardwaretype", "", sHardwareType, 255, filename );
						GetPrivateProfileString( sectionName,
							"manufacturer", "", sManufacturer, 255, filename );
						//备份数据表表示的值
						string dDeviceId = dtReturn.Rows[i]["deviceid"].ToString();
						string dName = dtReturn.Rows[i]["name"].ToString();
						string dHardwareType = dtReturn.Rows[i]["hardwaretype"].ToString();
						string dManufacturer = dtReturn.Rows[i]["manufacturer"].ToString();
						// Only the INI side is trimmed, so INI " X " equals stored "X" but stored
						// "X " differs; a DBNull column converts to "" through ToString.
						if( sDeviceId.ToString().Trim() != dDeviceId ||
							sName.ToString().Trim() != dName ||
							sHardwareType.ToString().Trim() != dHardwareType ||
							sManufacturer.ToString().Trim() != dManufacturer )
						{
							// One differing device is enough to rewrite the whole set, so the loop
							// stops at the first mismatch.
							update = true;
							break;
						}
					}					
				}
				else if( iSum > 0 && iSum != dtReturn.Rows.Count )				
				{
					// E.g. SUM=2 with one stored row means a device was added, so a new snapshot
					// is written without comparing fields.
					update = true;
				}
				//需要更新数据库 使用该表时能取出数据库中最近一次日期时间数据
				if( update == true )
				{
					// All rows of the new snapshot get the same time value, which is what lets the
					// max(updatedate) query return them together next run.
					for( int i = 0; i < iSum; i++ )
					{	
						string error = "";
                        //生成节名
                        string sectionName = "win32_pointingdevice" + i;
                        //备份ini表示的值
						StringBuilder sComputerId = new StringBuilder(255);
                        //读取ini
						GetPrivateProfileString( sectionName,
							"computerid", "", sComputerId, 255, filename );
						// Sections without a computerid are skipped, so the snapshot can hold
						// fewer rows than SUM; e.g. SUM=2 with one skipped section stores one row,
						// and the next run sees 2 against 1 and writes again.
						if( sComputerId.ToString() != "" )
						{
							StringBuilder sCaption = new StringBuilder(255);
							StringBuilder sDeviceId = new StringBuilder(255);
							StringBuilder sName = new StringBuilder(255);
							StringBuilder sDeviceInterface = new StringBuilder(255);
							// A missing numeric key is stored as 0.
							int iDoublespeedthreshold = GetPrivateProfileInt( sectionName,
								"doublespeedthreshold", 0, filename );
							StringBuilder sHardwareType = new StringBuilder(255);
							StringBuilder sInffilename = new StringBuilder(255);
							StringBuilder sInfsection = new StringBuilder(255);
							StringBuilder sDatetime = new StringBuilder(255);
							StringBuilder sManufacturer = new StringBuilder(255);
							StringBuilder sPointingtype = new StringBuilder(255);
							int iQuadspeedthreshold = GetPrivateProfileInt( sectionName,
								"quadspeedthreshold", 0, filename );
							StringBuilder sSamplerate = new StringBuilder(255);
							StringBuilder sStatus = new StringBuilder(255);
							StringBuilder sStatusinfo = new StringBuilder(255);
							StringBuilder sComment = new StringBuilder(255);

							GetPrivateProfileString( sectionName,
								"caption", "", sCaption, 255, filename );
							GetPrivateProfileString( sectionName,
								"deviceid", "", sDeviceId, 255, filename );	
							GetPrivateProfileString( sectionName,
								"name", "", sName, 255, filename );				
							GetPrivateProfileString( sectionName,
								"deviceinterface", "", sDeviceInterface, 255, filename );							
							GetPrivateProfileString( sectionName,
								"hardwaretype", "", sHardwareType, 255, filename );
							GetPrivateProfileString( sectionName,
								"inffilename", "", sInffilename, 255, filename );						
							GetPrivateProfileString( sectionName,
								"infsection", "", sInfsection, 255, filename );						
							GetPrivateProfileString( sectionName,
								"datetime", "", sDatetime, 255, filename );
							GetPrivateProfileString( sectionName,
								"manufacturer", "", sManufacturer, 255, filename );						
							GetPrivateProfileString( sectionName,
								"pointingtype", "", sPointingtype, 255, filename );
							GetPrivateProfileString( sectionName,
								"samplerate", "", sSamplerate, 255, filename );
							GetPrivateProfileString( sectionName,
								"status", "", sStatus, 255, filename );						
							GetPrivateProfileString( sectionName,
								"statusinfo", "", sStatusinfo, 255, filename );						
							GetPrivateProfileString( sectionName,
								"comment", "", sComment, 255, filename );

							// This text is built only for the failure log below and uses the
							// untrimmed buffers plus the method's id.
							error = id + " computerid; " + sCaption + " caption; "  + sDeviceId + " deviceid;" +
								sComment + " comment ; " + sName + " name; " + sHardwareType + " hardwaretype; " +
								sInffilename + " inffilename; " + sInfsection + " infsection;" +
								sManufacturer + " manufacturer ; " + sPointingtype + " pointingtype ; " +
								sSamplerate + " samplerate ; " + sStatus + " status ; " +
								sStatusinfo + " statusinfo ; ";

							try
							{
								sql = @"insert into 
                                    DMO_mouseinfo(computerid,caption,deviceid,name,deviceinterface,
                                                doublespeedthreshold,hardwaretype,inffilename,infsection,
                                                datetime,manufacturer,pointingtype,quadspeedthreshold,
                                                samplerate,status,statusinfo,comment,updatedate) 
                                    values(@id,@caption,@deviceid,@name,@deviceinterface,
                                            @doublespeedthreshold,@hardwaretype,@inffilename,@infsection,
                                            @datetime,@manufacturer,@pointingtype,@quadspeedthreshold,
                                            @samplerate,@status,@statusinfo,@comment,@updatedate)";
								// The computerid column is filled from the id argument, not from
								// the INI computerid value checked above.
								SqlParameter[] parameters =
									{
										new SqlParameter("@id", id),
										new SqlParameter("@caption", sCaption.ToString().Trim()),
										new SqlParameter("@deviceid", sDeviceId.ToString().Trim()),
										new SqlParameter("@name",sName.ToString().Trim()),
										new SqlParameter("@deviceinterface", sDeviceInterface.ToString().Trim()),
										new SqlParameter("@doublespeedthreshold", iDoublespeedthreshold),
										new SqlParameter("@hardwaretype", sHardwareType.ToString().Trim()),
										new SqlParameter("@inffilename", sInffilename.ToString().Trim()),
										new SqlParameter("@infsection", sInfsection.ToString().Trim()),
										new SqlParameter("@datetime", sDatetime.ToString().Trim()),
										new SqlParameter("@manufacturer", sManufacturer.ToString().Trim()),
										new SqlParameter("@pointingtype", sPointingtype.ToString().Trim()),
										new SqlParameter("@quadspeedthreshold", iQuadspeedthreshold),
										new SqlParameter("@samplerate", sSamplerate.ToString().Trim()),
										new SqlParameter("@status", sStatus.ToString().Trim()),
										new SqlParameter("@statusinfo", sStatusinfo.ToString().Trim()),
										new SqlParameter("@comment", sComment.ToString().Trim()),
										new SqlParameter( "@updatedate", time )
									};
								// A failed insert is caught per row, so the remaining sections are
								// still attempted and the method still reports the table as
								// updated.
								conn.ExecuteNonQuery( sql, parameters );
							}
							catch
							{
                                // The logged text lists the values of the row that could not be
                                // inserted.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg2", typeof(FrmInforMessage)) + error);
							}
						}
					}
				}

				// The leading comma means results of several calls can be joined by concatenation,
				// e.g. ",DMO_mouseinfo,DMO_ODBCDrivers".
				return( iSum > 0 && update == true ? ",DMO_mouseinfo" : "" );
			}
			catch( Exception e )
			{ 
                // Errors outside the per-row insert, such as the select failing or a missing
                // column, end the whole method with "".
                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg3", typeof(FrmInforMessage)) + e.Message); 
                return ""; 
			}
			finally
			{
				// Runs on every path after a successful Open, including the returns above.
				conn.Close();
			}
			
		}

        // 读取 DMO_netadapterinfo 表 网卡信息
		private static string ReadDmoNetAdapter( string id, string filename, DateTime time )
		{
			// Same connect, compare and insert sequence as the mouse method, applied to network
			// adapters.
			SqlServerConnection conn = new SqlServerConnection();
			try
			{
				conn.Open();
			}
			catch ( Exception e )
			{ 
                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg1", typeof(FrmInforMessage)) + e.Message); 
                return ""; 
			}
			try
			{
				bool update = false;
				string key = "win32_networkadapter"; 
				// A missing or zero SUM makes this method return "" without touching the table.
				int iSum = GetPrivateProfileInt( key,
					"SUM", 0, filename );

				//与鼠标相同
				string sql = @"select * from DMO_netadapterinfo where computerid='{0}' and updatedate=
                                      (select max(updatedate) from DMO_netadapterinfo where computerid='{0}')";
				// Doubling quotes keeps an id containing ' from ending the literal in the
				// formatted query.
				sql = String.Format( sql, ( id ?? "" ).Replace( "'", "''" ) );
				System.Data.DataTable dtReturn = conn.ReadDataTable( sql );
				// Row counts are compared first; only equal non-zero counts lead to field
				// comparison.
				if( iSum > 0 && iSum == dtReturn.Rows.Count )
				{
					for( int i = 0; i < iSum; i++ )
					{
						// Section names are win32_networkadapter0, win32_networkadapter1 and so on
						// up to SUM-1.
						string sectionName = "win32_networkadapter" + i;
						StringBuilder sDeviceId = new StringBuilder(255);
						StringBuilder sAdaptertype = new StringBuilder(255);
						StringBuilder sCaption = new StringBuilder(255);
						StringBuilder sDescription = new StringBuilder(255);
						StringBuilder sManufacturer = new StringBuilder(255);
						StringBuilder sMacaddress = new StringBuilder(255);
						StringBuilder sProductname = new StringBuilder(255);
						StringBuilder sName = new StringBuilder(255);
						StringBuilder sServicename = new StringBuilder(255);
						GetPrivateProfileString( sectionName,
							"deviceid", "", sDeviceId, 255, filename );
						GetPrivateProfileString( sectionName,
							"adaptertype", "", sAdaptertype, 255, filename );
						GetPrivateProfileString( sectionName,
							"caption", "", sCaption, 255, filename );
						GetPrivateProfileString( sectionName,
							"description", "", sDescription, 255, filename );
						GetPrivateProfileString( sectionName,
							"manufacturer", "", sManufacturer, 255, filename );
						GetPrivateProfileString( sectionName,
							"macaddress", "", sMacaddress, 255, filename );
						GetPrivateProfileString( sectionName,
							"productname", "", sProductname, 255, filename );
						GetPrivateProfileString( sectionName,
							"name", "", sName, 255, filename );
						GetPrivateProfileString( sectionName,
							"servicename", "", sServicename, 255, filename );

						// Reading a column that the result set lacks throws and is handled by the
						// outer catch.
						string dDeviceId = dtReturn.Rows[i]["deviceid"].ToString();
						string dAdaptertype = dtReturn.Rows[i]["adaptertype"].ToString();
						string dCaption = dtReturn.Rows[i]["caption"].ToString();
						string dDescription = dtReturn.Rows[i]["description"].ToString();
						string dManufacturer = dtReturn.Rows[i]["manufacturer"].ToString();
						string dMacaddress = dtReturn.Rows[i]["macaddress"].ToString();
						string dProductname = dtReturn.Rows[i]["productname"].ToString();
						string dName = dtReturn.Rows[i]["name"].ToString();
						string dServicename = dtReturn.Rows[i]["servicename"].ToString();

						// Only adapter type, manufacturer and name decide a change; a difference
						// in MAC address, description or the other fields alone does not start a
						// new snapshot.
						if( sAdaptertype.ToString().Trim() != dAdaptertype ||						
							sManufacturer.ToString().Trim() != dManufacturer ||
							sName.ToString().Trim() != dName )
						{
							update = true;
							break;
						}
					}					
				}
				else if( iSum > 0 && iSum != dtReturn.Rows.Count )				
				{
					// Any change in adapter count forces a full rewrite.
					update = true;
				}	
						
				if( update == true )
				{
					// The new snapshot repeats every section with a computerid, including adapters
					// whose fields did not change.
					for( int i = 0; i < iSum; i++ )
					{
						string progresssql = "";
						string sectionName = "win32_networkadapter" + i;
						StringBuilder sComputerId = new StringBuilder(255);
						GetPrivateProfileString( sectionName,
							"computerid", "", sComputerId, 255, filename );
						// An empty computerid skips the section, which can leave the stored row
						// count below SUM and trigger another write next run.
						if( sComputerId.ToString() != "" )
						{
							StringBuilder sDeviceId = new StringBuilder(255);
							StringBuilder sAdaptertype = new StringBuilder(255);
							// The INI index key is stored in the cindex column and defaults to 0
							// when absent.
							int iIndex = GetPrivateProfileInt( sectionName,
								"index", 0, filename );
							StringBuilder sCaption = new StringBuilder(255);
							StringBuilder sDescription = new StringBuilder(255);
							StringBuilder sManufacturer = new StringBuilder(255);
							StringBuilder sMacaddress = new StringBuilder(255);
							StringBuilder sProductname = new StringBuilder(255);
							StringBuilder sName = new StringBuilder(255);
							StringBuilder sServicename = new StringBuilder(255);
							StringBuilder sComment = new StringBuilder(255);

							GetPrivateProfileString( sectionName,
								"deviceid", "", sDeviceId, 255, filename );
							GetPrivateProfileString( sectionName,
								"adaptertype", "", sAdaptertype, 255, filename );
							GetPrivateProfileString( sectionName,
								"caption", "", sCaption, 255, filename );
							GetPrivateProfileString( sectionName,
								"description", "", sDescription, 255, filename );
							GetPrivateProfileString( sectionName,
								"manufacturer", "", sManufacturer, 255, filename );
							GetPrivateProfileString( sectionName,
								"macaddress", "", sMacaddress, 255, filename );
							GetPrivateProfileString( sectionName,
								"productname", "", sProductname, 255, filename );
							GetPrivateProfileString( sectionName,
								"name", "", sName, 255, filename );
							GetPrivateProfileString( sectionName,
								"servicename", "", sServicename, 255, filename );
							GetPrivateProfileString( sectionName,
								"comment", "", sComment, 255, filename );
							// Used only in the failure log; it is built from the untrimmed
							// buffers.
							progresssql = id + " computerid; " +
								sDeviceId + " deviceid;" + sCaption + " caption; " + sAdaptertype + " adaptertype ; " +
								sDescription + " description; " +
								sManufacturer + " manufacturer; " + sMacaddress + " macaddress; " + sProductname + " productname; " +
								sServicename + " servicename; " + sName + " name; ";

							try
							{
								sql = @"insert into 
                                    DMO_netadapterinfo(computerid,deviceid,adaptertype,cindex,
                                                        caption,description,manufacturer,macaddress,
                                                        productname,name,servicename,comment,updatedate) 
                                    values(@id,@deviceid,@adaptertype,@cindex,
                                            @caption,@description,@manufacturer,@macaddress,
                                            @productname,@name,@servicename,@comment,@updatedate)";
								// Every string value is trimmed before insertion, matching the
								// trimmed form the comparison uses.
								SqlParameter[] parameters =
									{
										new SqlParameter("@id", id),
										new SqlParameter("@deviceid", sDeviceId.ToString().Trim()),
										new SqlParameter("@adaptertype", sAdaptertype.ToString().Trim()),
										new SqlParameter("@cindex", iIndex),
										new SqlParameter("@caption", sCaption.ToString().Trim()),
										new SqlParameter("@description", sDescription.ToString().Trim()),
										new SqlParameter("@manufacturer", sManufacturer.ToString().Trim()),
										new SqlParameter("@macaddress", sMacaddress.ToString().Trim()),
										new SqlParameter("@productname", sProductname.ToString().Trim()),
										new SqlParameter("@name",sName.ToString().Trim()),
										new SqlParameter("@servicename", sServicename.ToString().Trim()),
										new SqlParameter("@comment", sComment.ToString().Trim()),
										new SqlParameter( "@updatedate", time )
									};
								// Failure here is logged and the loop moves on to the next
								// adapter.
								conn.ExecuteNonQuery( sql, parameters );							
							}
							catch
							{
                                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg2", typeof(FrmInforMessage)) + progresssql);
							}
						}
					}
				}

				// Returns the table name only when a rewrite was decided, even if some inserts
				// failed.
				return( iSum > 0 && update == true ? ",DMO_netadapterinfo" : "" );
			}
			catch( Exception e )
			{ 
                // Any other exception is logged and reported as no update.
                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg3", typeof(FrmInforMessage)) + e.Message); 
                return ""; 
			}
			finally
			{
				conn.Close();
			}

		}

        // 读取 驱动程序信息
		private static string ReadDmoOdbcDrivers( string id, string filename, DateTime time )
		{
			// Same pattern again for ODBC drivers, with only name and status compared.
			SqlServerConnection conn = new SqlServerConnection();
			try
			{
				conn.Open();
			}
			catch ( Exception e )
			{ 
                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg1", typeof(FrmInforMessage)) + e.Message); 
                return ""; 
			}
			try
			{
				bool update = false;
				string key = "win32_odbcdriver"; 
				// Without a SUM value the method writes nothing and returns "".
				int iSum = GetPrivateProfileInt( key,
					"SUM", 0, filename );
				//与鼠标相同
				string sql = @"select * 
                                from DMO_ODBCDrivers 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_ODBCDrivers where computerid='{0}')";
				sql = String.Format( sql, ( id ?? "" ).Replace( "'", "''" ) );
				System.Data.DataTable dtReturn = conn.ReadDataTable( sql );
				// Equal non-zero counts lead to field comparison; other non-zero counts force an
				// update.
				if( iSum > 0 && iSum == dtReturn.Rows.Count )
				{
					for( int i = 0; i < iSum; i++ )
					{
						string sectionName = "win32_odbcdriver" + i;
						StringBuilder sName = new StringBuilder(255);
						StringBuilder sStatus = new StringBuilder(255);
						GetPrivateProfileString( sectionName,
							"name", "", sName, 255, filename );
						GetPrivateProfileString( sectionName,
							"status", "", sStatus, 255, filename );

						string dName = dtReturn.Rows[i]["name"].ToString();
						string dStatus = dtReturn.Rows[i]["status"].ToString();

						// Both name and status must match the stored row at the same index, after
						// trimming the INI side only.
						if( sName.ToString().Trim() != dName ||
							sStatus.ToString().Trim() != dStatus )
						{
							update = true;
							break;
						}
					}					
				}
				else if( iSum > 0 && iSum != dtReturn.Rows.Count )				
				{
					// E.g. three driver sections against two stored rows sets the flag
					// immediately.
					update = true;
				}	
						
				if( update == true )
				{
					// Writes one row per section, all sharing the same time value, so they form
					// one snapshot.
					for( int i = 0; i < iSum; i++ )
					{
						string progresssql = "";
						string sectionName = "win32_odbcdriver" + i;
						StringBuilder sComputerId = new StringBuilder(255);
						GetPrivateProfileString( sectionName,
							"computerid", "", sComputerId, 255, filename );
						// Sections with no computerid are not inserted.
						if( sComputerId.ToString() != "" )
						{
							StringBuilder sName = new StringBuilder(255);
							StringBuilder sStatus = new StringBuilder(255);
							StringBuilder sComment = new StringBuilder(255);

							GetPrivateProfileString( sectionName,
								"name", "", sName, 255, filename );
							GetPrivateProfileString( sectionName,
								"status", "", sStatus, 255, filename );
							GetPrivateProfileString( sectionName,
								"comment", "", sComment, 255, filename );
							// Text for the failure log only, built from the untrimmed values.
							progresssql = id + " computerid; " + sComment + " comment ; " + sStatus + " status; " +
								sName + " name; ";
							try
							{
								// The parameterised insert takes the INI values directly, so no
								// quoting is needed here unlike the select above.
								sql = @"insert into 
                                    DMO_ODBCDrivers(computerid,name,status,comment,updatedate) 
                                    values(@id,@name,@status,@comment,@updatedate)";
								SqlParameter[] parameters =
									{
										new SqlParameter("@id", id),
										new SqlParameter("@name", sName.ToString().Trim()),
										new SqlParameter("@status", sStatus.ToString().Trim()),
										new SqlParameter("@comment", sComment.ToString().Trim()),
										new SqlParameter( "@updatedate", time )
									};
								// Each insert is independent; a failure does not undo rows already
								// written.
								conn.ExecuteNonQuery( sql, parameters );							
							}
							catch
							{
                                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg2", typeof(FrmInforMessage)) + progresssql);
							}
						}
					}
				}

				// Reports the table as updated whenever the flag was set and SUM was positive.
				return( iSum > 0 && update == true ? ",DMO_ODBCDrivers" : "" );
			}
			catch( Exception e )
			{ 
                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg3", typeof(FrmInforMessage)) + e.Message);
                return ""; 
			}
			finally
			{
				// Closes the connection opened above on every path after Open succeeded.
				conn.Close();
			}

		}
	}
}
