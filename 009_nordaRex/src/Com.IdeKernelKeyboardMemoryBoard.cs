/*
 * Copies hardware inventory from an INI file into SQL Server, one method per device table: IDE
 * controllers, kernel drivers, keyboards, memory devices and motherboard devices. Each method
 * opens its own connection and reads the device count from the INI key "SUM". It loads the rows of
 * the computer's latest snapshot, meaning the rows with the highest updatedate, and decides
 * whether the INI data differs from them. If it differs, it inserts every INI section as a new
 * snapshot stamped with the given time. Each method returns ",<table name>" when it found a change
 * and an empty string otherwise, including after any logged failure.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Text;


namespace nordaRex
{
    public sealed partial class Com
    {
        //读取DMO_idecontrollerinfo所对应文件
        private static string ReadDmoIdeController(string id,string filename,DateTime time)
        {
            // A new connection is made on every call. It is opened in its own try, so a failed
            // open returns before the later finally block, and Close runs only for a connection
            // that opened.
            DMS.Common.SqlServerConnection sqlconn=new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch(Exception ex)
            {
                // A failed open is logged with the exception text and gives the same empty result
                // as "nothing changed", so the caller cannot tell the two apart.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg1", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            try
            {
                //程序启动之处使用，从ini中读取数据,因上下次读取的记录数不相等，会程序错误。故比较亦增加此限制
                bool isChange=false;
                string keyname="win32_idecontroller";
                // The count comes from key SUM in section "win32_idecontroller", with 0 as the
                // default when the key is absent. A count of 0 or less skips both the comparison
                // and the inserts, so the method returns "".
                int ideCONUM = GetPrivateProfileInt(keyname,"SUM",0,filename);
                // This query selects only the newest snapshot: rows whose updatedate equals the
                // maximum for this computer. Older snapshots stay in the table and are ignored
                // here.
                string commandText1="select * from DMO_idecontrollerinfo \r\n                                where computerid='{0}' and updatedate=\r\n                                (select max(updatedate) from DMO_idecontrollerinfo where computerid='{0}')";
                // Single quotes in id are doubled before the value is pasted into the query text.
                // A null id becomes an empty string, so the query then matches only rows whose
                // computerid is empty.
                commandText1=string.Format(commandText1,(id ?? "").Replace("'","''"));
                DataTable dt = sqlconn.ReadDataTable(commandText1);
                int i;
                string sectionname;
                StringBuilder szNametocValue,szCapValue,szManValue;
                // The check pairs INI section i with table row i by position. For example, with
                // SUM=2 and two stored rows, section "win32_idecontroller1" is checked against
                // dt.Rows[1]. Only manufacturer and name are compared.
                if(ideCONUM >0 &&  ideCONUM==dt.Rows.Count)
                {
                    for(i=0; i < ideCONUM; i++)
                    {
                        sectionname = "win32_idecontroller"+i;
                        szNametocValue = new StringBuilder( 255);
                        szManValue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"manufacturer","",szManValue,255,filename);
                        GetPrivateProfileString(sectionname,"name","",szNametocValue,255,filename);
                        string szManValue_t = dt.Rows[i]["manufacturer"].ToString();
                        string szNametocValue_t = dt.Rows[i]["name"].ToString();
                        // Only the INI value is trimmed; the stored value is compared as ToString
                        // returns it, and DBNull gives "". The comparison is ordinal and
                        // case-sensitive, so " Intel" against "Intel" is equal, but "intel"
                        // against "Intel" counts as a change. The first mismatch stops the loop.
                        if(szManValue.ToString().Trim()!=szManValue_t || szNametocValue.ToString().Trim() != szNametocValue_t)
                        {
                            isChange=true;
                            break;
                        }
                    }
                }
                else if(ideCONUM >0 &&  ideCONUM!=dt.Rows.Count)
                {
                    isChange=true;
                }
                if(isChange)
                {
                    // The whole INI list is written again as one new snapshot, all with the same
                    // updatedate, so the max(updatedate) query returns exactly these rows next
                    // time. Existing rows are never updated or deleted.
                    for(i=0; i < ideCONUM; i++)
                    {
                        string logRow="";
                        sectionname = "win32_idecontroller"+i;
                        StringBuilder szvalue = new StringBuilder( 255);
                        // The section's computerid key acts only as a filter: a section without it
                        // is skipped. Its value is never stored; the id argument is used instead.
                        GetPrivateProfileString(sectionname,"computerid","",szvalue,255,filename);
                        if(szvalue.ToString() != "")
                        {
                            szNametocValue = new StringBuilder( 255);
                            szCapValue = new StringBuilder(255);
                            szManValue = new StringBuilder( 255);
                            StringBuilder szCommValue = new StringBuilder(255);
                            GetPrivateProfileString(sectionname,"name","",szNametocValue,255,filename);
                            GetPrivateProfileString(sectionname,"caption","",szCapValue,255,filename);
                            GetPrivateProfileString(sectionname,"manufacturer","",szManValue,255,filename);
                            GetPrivateProfileString(sectionname,"comment","",szCommValue,255,filename);
                            // The log text is built before the insert so a failed insert can
                            // report the values it tried to write.
                            logRow=string.Concat(id, " computerid; ",szCapValue, " caption; ",szManValue, " manufacturer ; ",szNametocValue, " Name;",szCommValue, " comment; ");
                            try
                            {
                                commandText1=@"insert into 
                                        DMO_idecontrollerinfo(computerid,name,caption,manufacturer,comment,updatedate) 
                                        values(@id,@name,@caption,@manufacturer,@comment,@updatedate)";

                                // Unlike the select, the insert passes values as parameters, so id
                                // needs no quote escaping here. Every text value is trimmed, which
                                // matches the trimmed INI side of the later comparisons.
                                SqlParameter[] p=new SqlParameter[]
                                {
                                    new SqlParameter("@id",id),
                                    new SqlParameter("@name",szNametocValue.ToString().Trim()),
                                    new SqlParameter("@caption",szCapValue.ToString().Trim()),
                                    new SqlParameter("@manufacturer",szManValue.ToString().Trim()),
                                    new SqlParameter("@comment",szCommValue.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)};
                                sqlconn.ExecuteNonQuery(commandText1,p);
                            }
                            catch
                            {
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg2", typeof(DMS.Common.FrmInforMessage))+logRow);
                            }
                        }
                    }
                }
                // The result depends only on isChange and the count, not on how many inserts
                // succeeded, so the table name is returned even if every insert failed.
                return (ideCONUM >0 && isChange) ?",DMO_idecontrollerinfo":"";
            }
            catch(Exception ex)
            {
                // Any other failure, such as the select throwing, is logged and returns "". Rows
                // already inserted before the failure remain.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg3", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            finally
            {
                // Close runs on every path after a successful open, including the early returns
                // inside the try.
                sqlconn.Close();
            }
        }
        //读取DMO_KernalDrivers所对应文件
        private static string ReadDmoKernelDriver(string id,string filename,DateTime time)
        {
            // Same connection pattern as the other readers: a failed open is logged and returns ""
            // without reaching the finally.
            DMS.Common.SqlServerConnection sqlconn=new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch(Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg1", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            try
            {
                string commandText;
                //程序启动之处使用，从ini中读取数据,因上下次读取的记录数不相等，会程序错误。故比较亦增加此限制
                bool isChange=false;
                string keyname="win32_systemdriver";
                // The count comes from section "win32_systemdriver", key SUM; 0 means no insert
                // and an empty result.
                int kernelDriverNum = GetPrivateProfileInt(keyname,"SUM",0,filename);
                // The escaped id is computed once because three statements below embed it in their
                // SQL text.
                string safeId=(id ?? "").Replace("'","''");


                // These two deletes run on every call, before and regardless of any change check.
                // Both DMO_KernalDrivers_tmp and DMO_KernalHis lose all rows for this computer. If
                // either delete throws, the outer catch returns "" and nothing is inserted.
                commandText="delete from DMO_KernalDrivers_tmp where computerid='" + safeId +"'";
                sqlconn.ExecuteNonQuery(commandText);

                commandText="delete from DMO_KernalHis where computerid='" + safeId +"'";
                sqlconn.ExecuteNonQuery(commandText);

                // Reads the newest DMO_KernalDrivers snapshot for this computer, chosen by the
                // maximum updatedate.
                string commandText1="select * from DMO_KernalDrivers \r\n                                where computerid='{0}' and updatedate=(select max(updatedate) from DMO_KernalDrivers where computerid='{0}')";
                commandText1=string.Format(commandText1,safeId);
                DataTable dt = sqlconn.ReadDataTable(commandText1);

                // Unlike the other readers, this method compares only the counts and no field
                // values. With SUM=40 and 40 stored rows, isChange stays false even if every
                // driver name differs. With SUM=41 and 40 stored rows, all 41 sections are
                // inserted.
                if(kernelDriverNum >0 && kernelDriverNum==dt.Rows.Count)
                {
                    isChange=false;
                }
                else if(kernelDriverNum >0 && kernelDriverNum!=dt.Rows.Count)
                {
                    isChange=true;
                }
                if(isChange)
                {
                    // Walks the sections "win32_systemdriver0" to "win32_systemdriver{SUM-1}". A
                    // section without a computerid key is skipped without affecting the others.
                    for(int i=0; i < kernelDriverNum; i++)
                    {
                        string logRow="";
                        string sectionname = "win32_systemdriver"+i;
                        StringBuilder szvalue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"computerid","",szvalue,255,filename);
                        if(szvalue.ToString() != "")
                        {
                            StringBuilder szNametocValue = new StringBuilder( 255);
                            StringBuilder szManValue = new StringBuilder( 255);
                            StringBuilder szCommValue = new StringBuilder(255);
                            GetPrivateProfileString(sectionname,"name","",szNametocValue,255,filename);
                            // The INI "status" value is read into szManValue and written to the
                            // status column; that buffer holds no manufacturer here.
                            GetPrivateProfileString(sectionname,"status","",szManValue,255,filename);
                            GetPrivateProfileString(sectionname,"comment","",szCommValue,255,filename);
                            logRow=string.Concat(id, " computerid; ",szNametocValue, " Name;",szManValue, " status; ",szCommValue, " comment; ");
                            try
                            {
                                commandText1=@"insert into 
                                DMO_KernalDrivers(computerid,name,status,comment,updatedate) 
                                values(@id,@name,@status,@comment,@updatedate)";

                                // All three text values are trimmed before insert, and every row
                                // gets the same updatedate from the time argument.
                                SqlParameter[] p=new SqlParameter[] 
                                {
                                    new SqlParameter("@id",id),
                                    new SqlParameter("@name",szNametocValue.ToString().Trim()),
                                    new SqlParameter("@status",szManValue.ToString().Trim()),
                                    new SqlParameter("@comment",szCommValue.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
                                };
                                sqlconn.ExecuteNonQuery(commandText1,p);
                            }
                            catch
                            {
                                // The failed row is logged and skipped. The method still reports a
                                // change, because its return depends only on isChange.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg2", typeof(DMS.Common.FrmInforMessage)) +logRow);
                            }
                        }
                    }
                }
                // The result is ",DMO_KernalDrivers" only when SUM is positive and differs from
                // the stored row count.
                return (kernelDriverNum >0 && isChange)?",DMO_KernalDrivers":"";
            }
            catch(Exception ex)
            {
                // Catches failures from the deletes, the select or building parameters, logs the
                // message and returns "".
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg3", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            finally
            {
                sqlconn.Close();
            }
        }
        //读取DMO_keyboardinfo所对应文件
        private static string ReadDmoKeyboard(string id,string filename,DateTime time)
        {
            // Opens its own connection; a failure is logged and returns "" before any INI reading.
            DMS.Common.SqlServerConnection sqlconn=new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch(Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg1", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            try
            {
                //程序启动之处使用，从ini中读取数据,因上下次读取的记录数不相等，会程序错误。故比较亦增加此限制
                bool isChange=false;
                string keyname="win32_keyboard";
                // The keyboard count is read from section "win32_keyboard", key SUM, defaulting to
                // 0.
                int keyBoardNum = GetPrivateProfileInt(keyname,"SUM",0,filename);


                // Selects the latest keyboard snapshot for this computer, the rows sharing the
                // maximum updatedate.
                string commandText1="select * from DMO_keyboardinfo \r\n                                where computerid='{0}' and updatedate=\r\n                                (select max(updatedate) from DMO_keyboardinfo where computerid='{0}')";
                commandText1=string.Format(commandText1,(id ?? "").Replace("'","''"));
                DataTable dt = sqlconn.ReadDataTable(commandText1);
                // With equal counts, only the name field is compared, section i against row i. A
                // change only in caption, description, status or comment is not detected, so no
                // new snapshot is written.
                if(keyBoardNum >0 && keyBoardNum==dt.Rows.Count)
                {
                    for(int i=0; i < keyBoardNum; i++)
                    {
                        string sectionname = "win32_keyboard"+i;
                        StringBuilder szNametocValue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"name","",szNametocValue,255,filename);
                        string szNametocValue_t = dt.Rows[i]["name"].ToString();
                        // The INI name is trimmed and the stored name is used as read, then
                        // compared case-sensitively. The first difference sets isChange and ends
                        // the loop.
                        if(szNametocValue.ToString().Trim() != szNametocValue_t)
                        {
                            isChange=true;
                            break;
                        }
                    }
                }
                else if(keyBoardNum >0 && keyBoardNum!=dt.Rows.Count)
                {
                    isChange=true;
                }
                if(isChange)
                {
                    // Every section with a computerid key is inserted as part of the new snapshot,
                    // not only the section that differed.
                    for(int i=0; i < keyBoardNum; i++)
                    {
                        string logRow="";
                        string sectionname = "win32_keyboard"+i;
                        StringBuilder szvalue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"computerid","",szvalue,255,filename);
                        if(szvalue.ToString() != "")
                        {
                            StringBuilder szNametocValue = new StringBuilder( 255);
                            StringBuilder szCapValue = new StringBuilder(255);
                            StringBuilder szDesValue = new StringBuilder(255);
                            StringBuilder szStatusValue = new StringBuilder(255);
                            StringBuilder szCommValue = new StringBuilder(255);
                            GetPrivateProfileString(sectionname,"name","",szNametocValue,255,filename);
                            GetPrivateProfileString(sectionname,"caption","",szCapValue,255,filename);
                            GetPrivateProfileString(sectionname,"description","",szDesValue,255,filename);
                            GetPrivateProfileString(sectionname,"status","",szStatusValue,255,filename);
                            GetPrivateProfileString(sectionname,"comment","",szCommValue,255,filename);
                            // The log line lists the values in a different order from the insert's
                            // columns; it is used only when that row's insert fails.
                            logRow=string.Concat(id, " computerid; ",szNametocValue, " Name;",szCapValue, " Caption; ",szCommValue, " comment ; ",szDesValue, " description; ",szStatusValue, " status; ");
                            //Name,Caption,Description,Status
                            try
                            {
                                commandText1=@"insert into 
                                        DMO_keyboardinfo(computerid,name,caption,description,status,comment,updatedate) 
                                        values(@id,@name,@caption,@description,@status,@comment,@updatedate)";

                                // Six values from the section plus the shared time stamp. Empty
                                // INI keys become empty strings, not NULL, because the read
                                // default is "".
                                SqlParameter[] p=new SqlParameter[]
                                {
                                    new SqlParameter("@id",id),
                                    new SqlParameter("@name",szNametocValue.ToString().Trim()),
                                    new SqlParameter("@caption",szCapValue.ToString().Trim()),
                                    new SqlParameter("@description",szDesValue.ToString().Trim()),
                                    new SqlParameter("@status",szStatusValue.ToString().Trim()),
                                    new SqlParameter("@comment",szCommValue.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
                                };
                                sqlconn.ExecuteNonQuery(commandText1,p);
                            }
                            catch
                            {
                                // The failure is logged and the next keyboard section is still
                                // tried.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg2", typeof(DMS.Common.FrmInforMessage)) +logRow);
                            }
                        }
                    }
                }
                // Returns ",DMO_keyboardinfo" whenever a change was found, regardless of how many
                // inserts succeeded.
                return (keyBoardNum >0 && isChange)?",DMO_keyboardinfo":"";
            }
            catch(Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg3", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            finally
            {
                sqlconn.Close();
            }
        }
        //读取DMO_memorydeviceinfo所对应文件
        private static string ReadDmoMemoryDevice(string id,string filename,DateTime time)
        {

            // A fresh connection for this call; an open failure is logged and returns "" before
            // the try/finally below.
            DMS.Common.SqlServerConnection sqlconn=new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch(Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg1", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            try
            {
                //程序启动之处使用，从ini中读取数据,因上下次读取的记录数不相等，会程序错误。故比较亦增加此限制
                bool isChange=false;
                string keyname="win32_memorydevice";
                // The count comes from section "win32_memorydevice", key SUM; a missing key gives
                // 0 and an empty result.
                int memoryDevNum = GetPrivateProfileInt(keyname,"SUM",0,filename);


                // Loads the latest snapshot for this computer from DMO_memorydeviceinfo.
                string commandText1="select * from DMO_memorydeviceinfo \r\n                                where computerid='{0}' and updatedate=\r\n                                (select max(updatedate) from DMO_memorydeviceinfo where computerid='{0}')";
                commandText1=string.Format(commandText1,(id ?? "").Replace("'","''"));
                DataTable dt = sqlconn.ReadDataTable(commandText1);

                // With equal counts, deviceid, startingaddress and endingaddress are compared as
                // text, section i against row i. The comment field is inserted but not compared.
                if(memoryDevNum >0 && memoryDevNum==dt.Rows.Count)
                {
                    for(int i=0; i < memoryDevNum; i++)
                    {
                        string sectionname = "win32_memorydevice"+i;
                        StringBuilder szDrivesValue = new StringBuilder( 255);
                        StringBuilder szTypeValue = new StringBuilder( 255);
                        StringBuilder szCapValue = new StringBuilder(255);
                        GetPrivateProfileString(sectionname,"deviceid","",szDrivesValue,255,filename);
                        GetPrivateProfileString(sectionname,"startingaddress","",szTypeValue,255,filename);
                        GetPrivateProfileString(sectionname,"endingaddress","",szCapValue,255,filename);
                        // Stored values are converted with ToString, so a non-text column is
                        // compared by its string form against the trimmed INI text, and a format
                        // difference alone counts as a change.
                        string szDrivesValue_t = dt.Rows[i]["deviceid"].ToString();
                        string szTypeValue_t = dt.Rows[i]["startingaddress"].ToString();
                        string szCapValue_t = dt.Rows[i]["endingaddress"].ToString();
                        // Any one of the three fields differing marks a change and stops the
                        // check. For example, a startingaddress of "0" in the INI against "0 " in
                        // the table differs, because only the INI side is trimmed.
                        if(szDrivesValue.ToString().Trim()!=szDrivesValue_t || szTypeValue.ToString().Trim() != szTypeValue_t || szCapValue.ToString().Trim() != szCapValue_t)
                        {
                            isChange=true;
                            break;
                        }
                    }
                }
                else if(memoryDevNum >0 && memoryDevNum!=dt.Rows.Count)
                {
                    isChange=true;
                }
                if(isChange)
                {
                    // Re-reads each section, this time including comment, and inserts it as a new
                    // row stamped with the time argument.
                    for(int i=0; i < memoryDevNum; i++)
                    {
                        string logRow="";
                        string sectionname = "win32_memorydevice"+i;
                        StringBuilder szvalue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"computerid","",szvalue,255,filename);
                        // Sections whose computerid is empty or absent are left out of the new
                        // snapshot. The stored row count can then fall below SUM, and the next
                        // call will see a count mismatch.
                        if(szvalue.ToString() != "")
                        {
                            StringBuilder szDrivesValue = new StringBuilder( 255);
                            StringBuilder szTypeValue = new StringBuilder( 255);
                            StringBuilder szCapValue = new StringBuilder(255);
                            StringBuilder szCommValue = new StringBuilder(255);
                            GetPrivateProfileString(sectionname,"deviceid","",szDrivesValue,255,filename);
                            GetPrivateProfileString(sectionname,"startingaddress","",szTypeValue,255,filename);
                            GetPrivateProfileString(sectionname,"endingaddress","",szCapValue,255,filename);
                            GetPrivateProfileString(sectionname,"comment","",szCommValue,255,filename);
                            // The log text records the values read for this section, for use only
                            // if the insert throws.
                            logRow=string.Concat(id, " computerid; ",szDrivesValue, " deviceid;",szTypeValue, " startingaddress; ",szCommValue, " comment ; ",szCapValue, " endingaddress; ");
                            try
                            {
                                commandText1=@"insert into 
                                    DMO_memorydeviceinfo(computerid,deviceid,startingaddress,endingaddress,comment,updatedate) 
                                    values(@id,@deviceid,@startingaddress,@endingaddress,@comment,@updatedate)";
                                // Values are trimmed and passed as parameters; the id is passed
                                // exactly as received.
                                SqlParameter[] p=new SqlParameter[]{
                                    new SqlParameter("@id",id),
                                    new SqlParameter("@deviceid",szDrivesValue.ToString().Trim()),
                                    new SqlParameter("@startingaddress",szTypeValue.ToString().Trim()),
                                    new SqlParameter("@endingaddress",szCapValue.ToString().Trim()),
                                    new SqlParameter("@comment",szCommValue.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
                                };
                                sqlconn.ExecuteNonQuery(commandText1,p);
                            }
                            catch
                            {
                                // A single failed insert is logged and skipped.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg2", typeof(DMS.Common.FrmInforMessage)) +logRow);
                            }
                        }
                    }
                }
                // ",DMO_memorydeviceinfo" is returned only when SUM is positive and a change was
                // found.
                return (memoryDevNum >0 && isChange) ?",DMO_memorydeviceinfo":"";
            }
            catch(Exception ex)
            {
                // Failures outside the per-row inserts end the method here with a log entry and an
                // empty result.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg3", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            finally
            {
                sqlconn.Close();
            }
        }
        //读取DMO_motherboarddeviceinfo所对应文件
        private static string ReadDmoMethodBoardDevice(string id,string filename,DateTime time)
        {

            // Opens its own connection; an open failure is logged and returns "".
            DMS.Common.SqlServerConnection sqlconn=new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch(Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg1", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            try
            {
                //程序启动之处使用，从ini中读取数据,因上下次读取的记录数不相等，会程序错误。故比较亦增加此限制
                bool isChange=false;
                string keyname="win32_motherboarddevice";
                // The number of motherboard devices comes from section "win32_motherboarddevice",
                // key SUM, defaulting to 0.
                int boardChip = GetPrivateProfileInt(keyname,"SUM",0,filename);
                // Selects the rows of the latest DMO_motherboarddeviceinfo snapshot for this
                // computer.
                string commandText1="select * \r\n                                from DMO_motherboarddeviceinfo \r\n                                where computerid='{0}' \r\n                                and updatedate=(select max(updatedate) \r\n                                from DMO_motherboarddeviceinfo where computerid='{0}')";
                commandText1=string.Format(commandText1,(id ?? "").Replace("'","''"));
                DataTable dt = sqlconn.ReadDataTable(commandText1);

                // With equal counts, four fields are compared per position: caption, deviceid,
                // primarybustype and secondarybustype. Comment is not compared.
                if(boardChip >0 && boardChip == dt.Rows.Count)
                {
                    for(int i=0; i < boardChip; i++)
                    {
                        string sectionname = "win32_motherboarddevice"+i;
                        StringBuilder szCapValue = new StringBuilder( 255);
                        StringBuilder szDevValue = new StringBuilder( 255);
                        StringBuilder szPrimaValue = new StringBuilder(255);
                        StringBuilder szSecoValue = new StringBuilder(255);
                        GetPrivateProfileString(sectionname,"caption","",szCapValue,255,filename);
                        GetPrivateProfileString(sectionname,"deviceid","",szDevValue,255,filename);
                        GetPrivateProfileString(sectionname,"primarybustype","",szPrimaValue,255,filename);
                        GetPrivateProfileString(sectionname,"secondarybustype","",szSecoValue,255,filename);
                        string szCapValue_t = dt.Rows[i]["caption"].ToString();
                        string szDevValue_t = dt.Rows[i]["deviceid"].ToString();
                        string szPrimaValue_t = dt.Rows[i]["primarybustype"].ToString();
                        string szSecoValue_t = dt.Rows[i]["secondarybustype"].ToString();
                        // The INI side is trimmed and the stored side is not, and matching is
                        // case-sensitive. The first difference in any of the four fields sets
                        // isChange and ends the loop.
                        if(szCapValue.ToString().Trim()!=szCapValue_t || szDevValue.ToString().Trim() != szDevValue_t || szPrimaValue.ToString().Trim() != szPrimaValue_t || szSecoValue.ToString().Trim() != szSecoValue_t)
                        {
                            isChange=true;
                            break;
                        }
                    }
                }
                else if(boardChip >0 && boardChip != dt.Rows.Count)
                {
                    isChange=true;
                }
                if(isChange)
                {
                    // Writes a complete new snapshot from the INI sections
                    // "win32_motherboarddevice0" upward, all sharing the same updatedate.
                    for(int i=0; i < boardChip; i++)
                    {
                        string logRow="";
                        string sectionname = "win32_motherboarddevice"+i;
                        StringBuilder szvalue = new StringBuilder( 255);
                        GetPrivateProfileString(sectionname,"computerid","",szvalue,255,filename);
                        // Only sections that carry a computerid key are inserted; the stored
                        // computerid always comes from the id argument.
                        if(szvalue.ToString() != "")
                        {
                            StringBuilder szCapValue = new StringBuilder( 255);
                            StringBuilder szDevValue = new StringBuilder( 255);
                            StringBuilder szPrimaValue = new StringBuilder(255);
                            StringBuilder szSecoValue = new StringBuilder(255);
                            StringBuilder szCommValue = new StringBuilder(255);
                            GetPrivateProfileString(sectionname,"caption","",szCapValue,255,filename);
                            GetPrivateProfileString(sectionname,"deviceid","",szDevValue,255,filename);
                            GetPrivateProfileString(sectionname,"primarybustype","",szPrimaValue,255,filename);
                            GetPrivateProfileString(sectionname,"secondarybustype","",szSecoValue,255,filename);
                            GetPrivateProfileString(sectionname,"comment","",szCommValue,255,filename);
                            // The log line is prepared ahead of the insert so a failure can be
                            // reported with the values that were attempted.
                            logRow=string.Concat(id, " computerid; ",szDevValue, " deviceid;",szCapValue, " caption; ",szCommValue, " comment ; ",szPrimaValue, " primarybustype; ",szSecoValue, " secondarybustype; ");

                            try
                            {
                                commandText1=@"insert into 
                                    DMO_motherboarddeviceinfo(computerid,caption,deviceid,primarybustype,secondarybustype,comment,updatedate) 
                                    values(@id,@caption,@deviceid,@primarybustype,@secondarybustype,@comment,@updatedate)";

                                // Seven parameters in the column order of the insert; all text
                                // values are trimmed.
                                SqlParameter[] p=new SqlParameter[]
                                {
                                    new SqlParameter("@id",id),
                                                                       new SqlParameter("@caption",szCapValue.ToString().Trim()),
                                                                       new SqlParameter("@deviceid",szDevValue.ToString().Trim()),
                                                                       new SqlParameter("@primarybustype",szPrimaValue.ToString().Trim()),
                                                                       new SqlParameter("@secondarybustype",szSecoValue.ToString().Trim()),
                                                                       new SqlParameter("@comment",szCommValue.ToString().Trim()),
                                                                       new SqlParameter("@updatedate",time)};
                                sqlconn.ExecuteNonQuery(commandText1,p);
                            }
                            catch
                            {
                                // A failed insert is logged with its row text and the loop
                                // continues.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg2", typeof(DMS.Common.FrmInforMessage)) +logRow);
                            }
                        }
                    }
                }
                // Returns ",DMO_motherboarddeviceinfo" when SUM is positive and a change was
                // found, even if some or all inserts failed.
                return (boardChip >0 && isChange) ?",DMO_motherboarddeviceinfo":"";
            }
            catch(Exception ex)
            {
                // Other exceptions are logged with their message and give an empty result.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg3", typeof(DMS.Common.FrmInforMessage)) +ex.Message);
                return "";
            }
            finally
            {
                // The connection is closed on every path once it has opened.
                sqlconn.Close();
            }
        }
    }
}
