/*
 * Copies hardware and service inventory from an INI-style file into per-class SQL Server tables. A
 * new dated snapshot is added only when the file differs from the newest one already stored for
 * the computer. All five methods follow one path: open their own connection, read the section
 * count from the SUM key, load the rows sharing the latest updatedate, decide whether to replace,
 * then insert every numbered section stamped with the given time. Each returns either an empty
 * string or a comma followed by its table name, so a caller can append the results into a list of
 * changed tables. Every failure is logged through logger and ResourceLib instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        /// <summary>
        /// 处理物理内存信息 2006-07-03
        /// </summary>
        /// <param name="id">计算机序列号</param>
        /// <param name="filename">文件路径名</param>
        /// <param name="time">日期</param>
        /// <returns>是否有变化的表名</returns>
        private static string ReadDmoPhysicalMemory(string id, string filename, DateTime time)
        {
            // One connection per call serves the select and all inserts. The finally block at the
            // end closes it on every path once the open has succeeded.
            SqlServerConnection cn = new SqlServerConnection();
            try { cn.Open(); }
            catch (Exception exp)
            {
                // If the database cannot be opened, the msg1 text and the exception message are
                // logged and the method reports no change without reading the file at all.
                logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            try
            {
                // Set when the file must be written as a new snapshot. It stays false when SUM is
                // 0 or missing, or when every section matches its stored row.
                bool isReplace = false;
                string strClass = "win32_physicalmemory";
                // SUM under win32_physicalmemory tells how many numbered sections
                // (win32_physicalmemory0, win32_physicalmemory1, and so on) to read. A missing key
                // yields the default 0, which disables both comparison and insertion.
                int iClass = GetPrivateProfileInt(strClass, "SUM", 0, filename);
                // Loads the latest snapshot: every row of this computer whose updatedate equals
                // the computer's newest one. These are the rows that one earlier replacement wrote
                // together.
                string strSql = @"select * 
                                from DMO_physicalmemoryinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_physicalmemoryinfo where computerid='{0}')";
                // The id is placed in the SQL text, so single quotes are doubled to keep the
                // literal intact. A null id becomes an empty string here, while the inserts below
                // pass id itself as a parameter.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable dtInf = cn.ReadDataTable(strSql);
                // Fields are compared only when the counts agree. Section i is paired with row i,
                // and the select has no order by clause, so the pairing follows the order in which
                // the database returns the rows.
                if (iClass > 0 && iClass == dtInf.Rows.Count)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string section = "win32_physicalmemory" + i;
                        // Each buffer is created with capacity 255, the same size passed to every
                        // read below.
                        StringBuilder sbTag = new StringBuilder(255);
                        StringBuilder sbCapacity = new StringBuilder(255);
                        StringBuilder sbDataWidth = new StringBuilder(255);
                        StringBuilder sbDeviceLocator = new StringBuilder(255);
                        StringBuilder sbFormFactor = new StringBuilder(255);
                        StringBuilder sbMemoryType = new StringBuilder(255);
                        StringBuilder sbSpeed = new StringBuilder(255);
                        StringBuilder sbTotalWidth = new StringBuilder(255);

                        GetPrivateProfileString(section, "tag", "", sbTag, 255, filename);
                        GetPrivateProfileString(section, "capacity", "", sbCapacity, 255, filename);
                        // Capacity is kept in megabytes: the byte count is divided by 1048576 and
                        // the fraction dropped. For example, 1000000000 gives 953.67..., then
                        // "953". An empty or non-numeric capacity throws here, outside any inner
                        // try, so it reaches the outer catch, logs msg3 and returns an empty
                        // string with nothing inserted.
                        double dMemory = Convert.ToDouble(sbCapacity.ToString()) / (1024 * 1024);
                        string sMemory = dMemory.ToString();
                        // The cut happens only when a '.' appears after the first character. A
                        // whole result such as 536870912 / 1048576 = 512 has no dot and stays
                        // "512".
                        if (sMemory.IndexOf('.') > 0) sMemory = sMemory.Substring(0, sMemory.IndexOf('.'));

                        GetPrivateProfileString(section, "datawidth", "", sbDataWidth, 255, filename);
                        GetPrivateProfileString(section, "devicelocator", "", sbDeviceLocator, 255, filename);
                        GetPrivateProfileString(section, "formfactor", "", sbFormFactor, 255, filename);
                        GetPrivateProfileString(section, "memorytype", "", sbMemoryType, 255, filename);
                        GetPrivateProfileString(section, "speed", "", sbSpeed, 255, filename);
                        GetPrivateProfileString(section, "totalwidth", "", sbTotalWidth, 255, filename);

                        // Null columns turn into empty strings through ToString. These equal
                        // absent file keys, which the reads above default to empty.
                        string sTag = dtInf.Rows[i]["tag"].ToString();
                        string sCapacity = dtInf.Rows[i]["capacity"].ToString();
                        string sDataWidth = dtInf.Rows[i]["datawidth"].ToString();
                        string sDeviceLocator = dtInf.Rows[i]["devicelocator"].ToString();
                        string sFormFactor = dtInf.Rows[i]["formfactor"].ToString();
                        string sMemoryType = dtInf.Rows[i]["memorytype"].ToString();
                        string sSpeed = dtInf.Rows[i]["speed"].ToString();
                        string sTotalWidth = dtInf.Rows[i]["totalwidth"].ToString();

                        // File values are trimmed and database values are not. The comment key is
                        // not part of this test, so a change confined to it does not cause a new
                        // snapshot. One differing section decides the whole class, hence the
                        // break.
                        if (sbTag.ToString().Trim() != sTag || sMemory != sCapacity
                            || sbDataWidth.ToString().Trim() != sDataWidth
                            || sbDeviceLocator.ToString().Trim() != sDeviceLocator
                            || sbFormFactor.ToString().Trim() != sFormFactor
                            || sbMemoryType.ToString().Trim() != sMemoryType || sbSpeed.ToString().Trim() != sSpeed
                            || sbTotalWidth.ToString().Trim() != sTotalWidth)
                        {
                            isReplace = true;
                            break;
                        }
                    }
                }
                else if (iClass > 0 && iClass != dtInf.Rows.Count)
                {
                    // Any count difference forces a new snapshot, including the case of no stored
                    // rows yet. A zero SUM never reaches this branch.
                    isReplace = true;
                }

                if (isReplace)
                {
                    // All sections from 0 to SUM-1 are written again, not only the differing one,
                    // so the new updatedate group is a complete picture for the next comparison.
                    for (int i = 0; i < iClass; i++)
                    {
                        string oStr = "";
                        string section = "win32_physicalmemory" + i;
                        StringBuilder sbCompId = new StringBuilder(255);
                        // A section without a computerid key is skipped. That key only gates the
                        // row, because the stored computerid is the id argument.
                        GetPrivateProfileString(section, "computerid", "", sbCompId, 255, filename);
                        if (sbCompId.ToString() != "")
                        {
                            StringBuilder sbTag = new StringBuilder(255);
                            StringBuilder sbCapacity = new StringBuilder(255);
                            StringBuilder sbDataWidth = new StringBuilder(255);
                            StringBuilder sbDeviceLocator = new StringBuilder(255);
                            StringBuilder sbFormFactor = new StringBuilder(255);
                            StringBuilder sbMemoryType = new StringBuilder(255);
                            StringBuilder sbSpeed = new StringBuilder(255);
                            StringBuilder sbTotalWidth = new StringBuilder(255);
                            StringBuilder sbComment = new StringBuilder(255);

                            GetPrivateProfileString(section, "tag", "", sbTag, 255, filename);
                            GetPrivateProfileString(section, "capacity", "", sbCapacity, 255, filename);

                            GetPrivateProfileString(section, "datawidth", "", sbDataWidth, 255, filename);
                            GetPrivateProfileString(section, "devicelocator", "", sbDeviceLocator, 255, filename);
                            GetPrivateProfileString(section, "formfactor", "", sbFormFactor, 255, filename);
                            GetPrivateProfileString(section, "memorytype", "", sbMemoryType, 255, filename);
                            GetPrivateProfileString(section, "speed", "", sbSpeed, 255, filename);
                            GetPrivateProfileString(section, "totalwidth", "", sbTotalWidth, 255, filename);
                            GetPrivateProfileString(section, "comment", "", sbComment, 255, filename);
                            // 执行插入
                            SqlParameter[] paramArray;
                            // Raw file values gathered before the insert, so that the msg2 log
                            // line can show which section failed.
                            oStr = id + " computerid; " + sbTag + " tag; " + sbCapacity + " capacity; "
                                  + sbDataWidth + " datawidth ; " + sbDeviceLocator + " devicelocator; "
                                  + sbFormFactor + " formfactor; " + sbMemoryType + " memorytype ; "
                                  + sbSpeed + " speed; " + sbTotalWidth + " totalwidth; " + sbComment + " comment; ";
                            try
                            {
                                // A capacity that is not a number fails this row alone.
                                double dMemory = Convert.ToDouble(sbCapacity.ToString()) / (1024 * 1024);
                                string sMemory = dMemory.ToString();
                                if (sMemory.IndexOf('.') > 0) sMemory = sMemory.Substring(0, sMemory.IndexOf('.'));
                                strSql = @"insert into 
                                    DMO_physicalmemoryinfo(computerid,tag,capacity,datawidth,devicelocator,
                                                            formfactor,memorytype,speed,totalwidth,comment,updatedate) 
                                    values(@id,@tag,@capacity,@datawidth,@devicelocator,
                                            @formfactor,@memorytype,@speed,@totalwidth,@comment,@updatedate)";
                                paramArray = new SqlParameter[11];
                                paramArray[0] = new SqlParameter("@id", id);
                                paramArray[1] = new SqlParameter("@tag", sbTag.ToString().Trim());
                                // Capacity is stored as the same truncated megabyte string that
                                // the comparison computes, so the next comparison sees like
                                // values.
                                paramArray[2] = new SqlParameter("@capacity", sMemory);
                                paramArray[3] = new SqlParameter("@datawidth", sbDataWidth.ToString().Trim());
                                paramArray[4] = new SqlParameter("@devicelocator", sbDeviceLocator.ToString().Trim());
                                paramArray[5] = new SqlParameter("@formfactor", sbFormFactor.ToString().Trim());
                                paramArray[6] = new SqlParameter("@memorytype", sbMemoryType.ToString().Trim());
                                paramArray[7] = new SqlParameter("@speed", sbSpeed.ToString().Trim());
                                paramArray[8] = new SqlParameter("@totalwidth", sbTotalWidth.ToString().Trim());
                                paramArray[9] = new SqlParameter("@comment", sbComment.ToString().Trim());
                                paramArray[10] = new SqlParameter("@updatedate", time);
                                cn.ExecuteNonQuery(strSql, paramArray);
                            }
                            catch
                            {
                                // A failed row, including the non-numeric capacity case above, is
                                // logged with its values and the loop continues with the next
                                // section.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg2", typeof(DMS.Common.FrmInforMessage)) + oStr);
                            }
                        }
                    }
                }
                // The result depends only on the decision, not on how many inserts succeeded or
                // were skipped. A SUM of 0 always yields an empty string.
                if (iClass > 0 && isReplace) return ",DMO_physicalmemoryinfo";
                return "";
            }
            catch (Exception exp)
            {
                // Other failures end up here and are reported as no change, for instance a column
                // name missing from the selected rows. Inserts already done before the failure are
                // not undone by this code.
                logger.Write(ResourceLib.GetString("Com.ReadDmoPhysicalMemory.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// 处理 win32_printer 数据 2006-07-03
        /// </summary>
        private static string ReadDmoPrinter(string id, string filename, DateTime time)
        {
            // Printers follow the same open, compare and insert flow, with win32_printer sections
            // and the DMO_printerinfo table.
            SqlServerConnection cn = new SqlServerConnection();
            try { cn.Open(); }
            catch (Exception exp)
            {
                // An unavailable database is logged with this method's msg1 text and treated as no
                // change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            try
            {
                bool isReplace = false;
                string strClass = "win32_printer";
                // The count of printer sections, win32_printer0 onward. Missing means 0 and leads
                // to an empty result.
                int iClass = GetPrivateProfileInt(strClass, "SUM", 0, filename);
                string strSql = @"select * 
                                from DMO_printerinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_printerinfo where computerid='{0}')";
                // Quotes in the id are doubled before it is embedded in the select text.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable dtInf = cn.ReadDataTable(strSql);
                // When counts match, each section is checked against the row at the same position
                // in the returned table.
                if (iClass > 0 && iClass == dtInf.Rows.Count)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string section = "win32_printer" + i;
                        StringBuilder sbDeviceID = new StringBuilder(255);
                        StringBuilder sbCaption = new StringBuilder(255);
                        StringBuilder sbDriverName = new StringBuilder(255);
                        StringBuilder sbName = new StringBuilder(255);
                        StringBuilder sbPortName = new StringBuilder(255);
                        StringBuilder sbPrintProcessor = new StringBuilder(255);

                        GetPrivateProfileString(section, "deviceid", "", sbDeviceID, 255, filename);
                        GetPrivateProfileString(section, "caption", "", sbCaption, 255, filename);
                        GetPrivateProfileString(section, "drivername", "", sbDriverName, 255, filename);
                        GetPrivateProfileString(section, "name", "", sbName, 255, filename);
                        GetPrivateProfileString(section, "portname", "", sbPortName, 255, filename);
                        // This key is requested with mixed case, like the column read below.
                        GetPrivateProfileString(section, "PrintProcessor", "", sbPrintProcessor, 255, filename);

                        string sDeviceID = dtInf.Rows[i]["deviceid"].ToString();
                        string sCaption = dtInf.Rows[i]["caption"].ToString();
                        string sDriverName = dtInf.Rows[i]["drivername"].ToString();
                        string sName = dtInf.Rows[i]["name"].ToString();
                        string sPortName = dtInf.Rows[i]["portname"].ToString();
                        string sPrintProcessor = dtInf.Rows[i]["PrintProcessor"].ToString();

                        // Six fields decide a change. PrintJobDataType and comment are read only
                        // for insertion, so differences confined to them keep the stored snapshot.
                        if (sbDeviceID.ToString().Trim() != sDeviceID || sbCaption.ToString().Trim() != sCaption
                            || sbDriverName.ToString().Trim() != sDriverName || sbName.ToString().Trim() != sName
                            || sbPortName.ToString().Trim() != sPortName
                            || sbPrintProcessor.ToString().Trim() != sPrintProcessor)
                        {
                            isReplace = true;
                            break;
                        }
                    }
                }
                else if (iClass > 0 && iClass != dtInf.Rows.Count)
                {
                    // A different number of printers always triggers a full rewrite of all
                    // sections.
                    isReplace = true;
                }
                if (isReplace)
                {
                    // Every printer section is inserted, each gated by its own computerid key.
                    for (int i = 0; i < iClass; i++)
                    {
                        string oStr = "";
                        string section = "win32_printer" + i;
                        StringBuilder sbCompId = new StringBuilder(255);
                        GetPrivateProfileString(section, "computerid", "", sbCompId, 255, filename);
                        if (sbCompId.ToString() != "")
                        {
                            StringBuilder sbDeviceID = new StringBuilder(255);
                            StringBuilder sbCaption = new StringBuilder(255);
                            StringBuilder sbDriverName = new StringBuilder(255);
                            StringBuilder sbName = new StringBuilder(255);
                            StringBuilder sbPortName = new StringBuilder(255);
                            StringBuilder sbPrintJobDataType = new StringBuilder(255);
                            StringBuilder sbPrintProcessor = new StringBuilder(255);
                            StringBuilder sbComment = new StringBuilder(255);

                            GetPrivateProfileString(section, "deviceid", "", sbDeviceID, 255, filename);
                            GetPrivateProfileString(section, "caption", "", sbCaption, 255, filename);
                            GetPrivateProfileString(section, "drivername", "", sbDriverName, 255, filename);
                            GetPrivateProfileString(section, "name", "", sbName, 255, filename);
                            GetPrivateProfileString(section, "portname", "", sbPortName, 255, filename);
                            // The file key PrintJobDataType fills the printerjobdatatype column.
                            GetPrivateProfileString(section, "PrintJobDataType", "", sbPrintJobDataType, 255, filename);
                            GetPrivateProfileString(section, "PrintProcessor", "", sbPrintProcessor, 255, filename);
                            GetPrivateProfileString(section, "comment", "", sbComment, 255, filename);
                            // 执行插入
                            SqlParameter[] paramArray;
                            // Unlike the other methods, this log text begins with the table name
                            // followed by a full-width exclamation mark.
                            oStr = "DMO_printerinfo！" + id + " computerid; " + sbDeviceID + " deviceid ; " + sbCaption
                                  + " caption; " + sbDriverName + " drivername; " + sbPortName + " portname;"
                                  + sbName + " name; " + sbPrintJobDataType + " PrintJobDataType;" + sbPrintProcessor
                                  + " PrintProcessor;" + sbComment + " comment;";
                            try
                            {
                                strSql = @"insert into 
                                    DMO_printerinfo(computerid,deviceid,caption,drivername,name,portname,
                                                    printerjobdatatype,printprocessor,comment,updatedate) 
                                    values(@id,@deviceid,@caption,@drivername,@name,@portname,
                                            @printerjobdatatype,@printprocessor,@comment,@updatedate)";
                                // Ten parameters match the ten columns listed in the insert, in
                                // the same order.
                                paramArray = new SqlParameter[10];
                                paramArray[0] = new SqlParameter("@id", id);
                                paramArray[1] = new SqlParameter("@deviceid", sbDeviceID.ToString().Trim());
                                paramArray[2] = new SqlParameter("@caption", sbCaption.ToString().Trim());
                                paramArray[3] = new SqlParameter("@drivername", sbDriverName.ToString().Trim());
                                paramArray[4] = new SqlParameter("@name", sbName.ToString().Trim());
                                paramArray[5] = new SqlParameter("@portname", sbPortName.ToString().Trim());
                                paramArray[6] = new SqlParameter("@printerjobdatatype", sbPrintJobDataType.ToString().Trim());
                                paramArray[7] = new SqlParameter("@printprocessor", sbPrintProcessor.ToString().Trim());
                                paramArray[8] = new SqlParameter("@comment", sbComment.ToString().Trim());
                                paramArray[9] = new SqlParameter("@updatedate", time);
                                cn.ExecuteNonQuery(strSql, paramArray);
                            }
                            catch
                            {
                                // The row is logged with its file values and the remaining
                                // sections are still attempted.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg2", typeof(DMS.Common.FrmInforMessage)) + oStr);
                            }
                        }
                    }
                }
                // A leading comma and the table name are returned when a replacement was decided
                // for a nonzero count.
                if (iClass > 0 && isReplace) return ",DMO_printerinfo";
                return "";
            }
            catch (Exception exp)
            {
                // Unexpected errors are logged with msg3 and produce an empty result.
                logger.Write(ResourceLib.GetString("Com.ReadDmoPrinter.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// 处理CPU信息
        /// </summary>
        private static string ReadDmoProcessor(string id, string filename, DateTime time)
        {
            // Processors follow the same flow, with win32_processor sections and the
            // DMO_processorinfo table.
            SqlServerConnection cn = new SqlServerConnection();
            try { cn.Open(); }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            try
            {
                bool isReplace = false;
                string strClass = "win32_processor";
                // The number of processor sections comes from SUM, with 0 when it is absent.
                int iClass = GetPrivateProfileInt(strClass, "SUM", 0, filename);
                string strSql = @"select * from DMO_processorinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_processorinfo where computerid='{0}')";
                // Single quotes in the id are doubled because it is formatted into the select
                // text.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable dtInf = cn.ReadDataTable(strSql);
                // Per-field comparison happens only when the file and the latest snapshot hold the
                // same number of processors.
                if (iClass > 0 && iClass == dtInf.Rows.Count)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string section = "win32_processor" + i;
                        StringBuilder sbManufacturer = new StringBuilder(255);
                        StringBuilder sbCurrClockSpeed = new StringBuilder(255);
                        StringBuilder sbModel = new StringBuilder(255);
                        StringBuilder sbName = new StringBuilder(255);
                        StringBuilder sbProcessorID = new StringBuilder(255);

                        GetPrivateProfileString(section, "manufacturer", "", sbManufacturer, 255, filename);
                        GetPrivateProfileString(section, "CurrentClockSpeed", "", sbCurrClockSpeed, 255, filename);
                        GetPrivateProfileString(section, "model", "", sbModel, 255, filename);
                        GetPrivateProfileString(section, "Name", "", sbName, 255, filename);
                        GetPrivateProfileString(section, "processorid", "", sbProcessorID, 255, filename);

                        string sManufacturer = dtInf.Rows[i]["manufacturer"].ToString();
                        // The file's CurrentClockSpeed key corresponds to the clockspeed column.
                        string sCurrClockSpeed = dtInf.Rows[i]["clockspeed"].ToString();
                        string sModel = dtInf.Rows[i]["model"].ToString();
                        string sName = dtInf.Rows[i]["name"].ToString();
                        string sProcessorID = dtInf.Rows[i]["processorid"].ToString();

                        // Manufacturer, model, name and processorid decide a change. Clock speed
                        // and comment do not, so a clock speed that varies between readings alone
                        // leaves the stored snapshot in place.
                        if (sbManufacturer.ToString().Trim() != sManufacturer || sbModel.ToString().Trim() != sModel
                            || sbName.ToString().Trim() != sName || sbProcessorID.ToString().Trim() != sProcessorID)
                        {
                            isReplace = true;
                            break;
                        }
                    }
                }
                else if (iClass > 0 && iClass != dtInf.Rows.Count)
                {
                    // A changed processor count forces a rewrite of every section.
                    isReplace = true;
                }
                if (isReplace)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string oStr = "";
                        string section = "win32_processor" + i;
                        StringBuilder sbCompId = new StringBuilder(255);
                        GetPrivateProfileString(section, "computerid", "", sbCompId, 255, filename);
                        if (sbCompId.ToString() != "")
                        {
                            StringBuilder sbManufacturer = new StringBuilder(255);
                            StringBuilder sbCurrClockSpeed = new StringBuilder(255);
                            StringBuilder sbModel = new StringBuilder(255);
                            StringBuilder sbName = new StringBuilder(255);
                            StringBuilder sbProcessorID = new StringBuilder(255);

                            StringBuilder sbComment = new StringBuilder(255);

                            GetPrivateProfileString(section, "manufacturer", "", sbManufacturer, 255, filename);
                            GetPrivateProfileString(section, "CurrentClockSpeed", "", sbCurrClockSpeed, 255, filename);
                            GetPrivateProfileString(section, "model", "", sbModel, 255, filename);
                            GetPrivateProfileString(section, "Name", "", sbName, 255, filename);
                            GetPrivateProfileString(section, "processorid", "", sbProcessorID, 255, filename);

                            GetPrivateProfileString(section, "comment", "", sbComment, 255, filename);
                            // 执行插入
                            SqlParameter[] paramArray;
                            // Log text for this row, shown with msg2 if its insert fails.
                            oStr = id + " computerid; " + sbManufacturer + " manufacturer; " + sbCurrClockSpeed
                                  + " CurrentClockSpeed; " + sbModel + " model ; " + sbName + " Name; "
                                  + sbProcessorID + " processorid; " + sbComment + " comment; ";
                            try
                            {
                                strSql = @"insert into 
                                    DMO_processorinfo(computerid,manufacturer,clockspeed,model,name,processorid,comment,updatedate) 
                                    values(@id,@manufacturer,@clockspeed,@model,@name,@processorid,@comment,@updatedate)";
                                paramArray = new SqlParameter[8];
                                paramArray[0] = new SqlParameter("@id", id);
                                paramArray[1] = new SqlParameter("@manufacturer", sbManufacturer.ToString().Trim());
                                // The clock speed text from the file goes into clockspeed trimmed,
                                // without numeric conversion.
                                paramArray[2] = new SqlParameter("@clockspeed", sbCurrClockSpeed.ToString().Trim());
                                paramArray[3] = new SqlParameter("@model", sbModel.ToString().Trim());
                                paramArray[4] = new SqlParameter("@name", sbName.ToString().Trim());
                                paramArray[5] = new SqlParameter("@processorid", sbProcessorID.ToString().Trim());
                                paramArray[6] = new SqlParameter("@comment", sbComment.ToString().Trim());
                                paramArray[7] = new SqlParameter("@updatedate", time);
                                cn.ExecuteNonQuery(strSql, paramArray);
                            }
                            catch
                            {
                                // A failed insert affects only its own section. The loop
                                // continues.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg2", typeof(DMS.Common.FrmInforMessage)) + oStr);
                            }
                        }

                    }
                }

                // Returns the table name behind a comma when a replacement was decided.
                if (iClass > 0 && isReplace) return ",DMO_processorinfo";
                return "";

            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoProcessor.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }
        
        /// <summary>
        /// 处理串口信息
        /// </summary>
        private static string ReadDmoSerialPort(string id, string filename, DateTime time)
        {
            // Serial ports follow the same flow, with win32_serialport sections and the
            // DMO_serialportinfo table.
            SqlServerConnection cn = new SqlServerConnection();
            try { cn.Open(); }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            try
            {
                bool isReplace = false;
                string strClass = "win32_serialport";
                // The section count for serial ports is read from SUM, defaulting to 0.
                int iClass = GetPrivateProfileInt(strClass, "SUM", 0, filename);
                string strSql = @"select * from DMO_serialportinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_serialportinfo where computerid='{0}')";
                // Single quotes in the id are doubled because it is embedded in the select text.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable dtInf = cn.ReadDataTable(strSql);
                // Only equal counts lead to the field-by-field check below.
                if (iClass > 0 && iClass == dtInf.Rows.Count)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string section = "win32_serialport" + i;
                        StringBuilder sbDeviceID = new StringBuilder(255);
                        StringBuilder sbCaption = new StringBuilder(255);
                        StringBuilder sbMaxBaudRate = new StringBuilder(255);
                        StringBuilder sbName = new StringBuilder(255);
                        StringBuilder sbPnPDeviceID = new StringBuilder(255);
                        StringBuilder sbProviderType = new StringBuilder(255);
                        StringBuilder sbStatus = new StringBuilder(255);

                        GetPrivateProfileString(section, "deviceid", "", sbDeviceID, 255, filename);
                        GetPrivateProfileString(section, "caption", "", sbCaption, 255, filename);
                        GetPrivateProfileString(section, "maxbaudrate", "", sbMaxBaudRate, 255, filename);
                        string sMaxBaudRate = sbMaxBaudRate.ToString();
                        // An absent maxbaudrate becomes "0" for comparison. This mirrors the 0
                        // that GetPrivateProfileInt supplies at insertion, so a port without the
                        // key still matches its stored row.
                        if (sMaxBaudRate == "") { sMaxBaudRate = "0"; }

                        GetPrivateProfileString(section, "name", "", sbName, 255, filename);
                        GetPrivateProfileString(section, "pnpdeviceid", "", sbPnPDeviceID, 255, filename);
                        GetPrivateProfileString(section, "providertype", "", sbProviderType, 255, filename);
                        GetPrivateProfileString(section, "status", "", sbStatus, 255, filename);

                        // Name is cut to 60 characters, pnpdeviceid and providertype to 32, the
                        // same limits the insert applies, so long values compare against what was
                        // stored. For example, a 70-character name is compared by its first 60.
                        // Only the uncut branch trims here, and the comparison below trims both
                        // forms again.
                        string sName = sbName.Length > 60 ? sbName.ToString().Substring(0, 60) : sbName.ToString().Trim();
                        string sPnPDeviceID = sbPnPDeviceID.Length > 32 ? sbPnPDeviceID.ToString().Substring(0, 32) : sbPnPDeviceID.ToString().Trim();
                        string sProviderType = sbProviderType.Length > 32 ? sbProviderType.ToString().Substring(0, 32) : sbProviderType.ToString().Trim();

                        string sDeviceID = dtInf.Rows[i]["deviceid"].ToString();
                        string sCaption = dtInf.Rows[i]["caption"].ToString();
                        string sMaxBaud = dtInf.Rows[i]["maxbaudrate"].ToString();
                        string sName1 = dtInf.Rows[i]["name"].ToString();
                        string sPnPDeviceID1 = dtInf.Rows[i]["pnpdeviceid"].ToString();
                        string sProviderType1 = dtInf.Rows[i]["providertype"].ToString();
                        string sStatus = dtInf.Rows[i]["status"].ToString();

                        // Comment is not part of the comparison. Device id, caption and status are
                        // compared trimmed, and maxbaudrate as text.
                        if (sbDeviceID.ToString().Trim() != sDeviceID || sbCaption.ToString().Trim() != sCaption
                            || sMaxBaudRate != sMaxBaud
                            || sName.Trim() != sName1 || sPnPDeviceID.Trim() != sPnPDeviceID1
                            || sProviderType.Trim() != sProviderType1
                            || sbStatus.ToString().Trim() != sStatus)
                        {
                            isReplace = true;
                            break;
                        }
                    }
                }
                else if (iClass > 0 && iClass != dtInf.Rows.Count)
                {
                    // A different serial port count forces a full rewrite.
                    isReplace = true;
                }
                if (isReplace)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string oStr = "";
                        string section = "win32_serialport" + i;
                        StringBuilder sbCompId = new StringBuilder(255);
                        GetPrivateProfileString(section, "computerid", "", sbCompId, 255, filename);
                        if (sbCompId.ToString() != "")
                        {
                            StringBuilder sbDeviceID = new StringBuilder(255);
                            StringBuilder sbCaption = new StringBuilder(255);

                            StringBuilder sbName = new StringBuilder(255);
                            StringBuilder sbPnPDeviceID = new StringBuilder(255);
                            StringBuilder sbProviderType = new StringBuilder(255);
                            StringBuilder sbStatus = new StringBuilder(255);
                            StringBuilder sbComment = new StringBuilder(255);

                            GetPrivateProfileString(section, "deviceid", "", sbDeviceID, 255, filename);
                            GetPrivateProfileString(section, "caption", "", sbCaption, 255, filename);

                            // Read as an integer this time, defaulting to 0 when the key is
                            // missing or empty, and passed as an int parameter.
                            int iMaxBaudRate = GetPrivateProfileInt(section, "maxbaudrate", 0, filename);

                            GetPrivateProfileString(section, "name", "", sbName, 255, filename);
                            GetPrivateProfileString(section, "pnpdeviceid", "", sbPnPDeviceID, 255, filename);
                            GetPrivateProfileString(section, "providertype", "", sbProviderType, 255, filename);
                            GetPrivateProfileString(section, "status", "", sbStatus, 255, filename);
                            GetPrivateProfileString(section, "comment", "", sbComment, 255, filename);
                            // 执行插入
                            SqlParameter[] paramArray;
                            // This log text lists caption, name, pnpdeviceid, providertype, status
                            // and comment, but not deviceid or maxbaudrate.
                            oStr = id + " computerid; " + sbCaption + " caption; " + sbName + " name; "
                                  + sbPnPDeviceID + " pnpdeviceid ; " + sbProviderType + " providertype; "
                                  + sbStatus + " status; " + sbComment + " comment; ";
                            try
                            {
                                strSql = @"insert into 
                                    DMO_serialportinfo(computerid,deviceid,caption,maxbaudrate,name,
                                                        pnpdeviceid,providertype,status,comment,updatedate) 
                                    values(@id,@deviceid,@caption,@maxbaudrate,@name,
                                            @pnpdeviceid,@providertype,@status,@comment,@updatedate)";
                                paramArray = new SqlParameter[10];
                                paramArray[0] = new SqlParameter("@id", id);
                                paramArray[1] = new SqlParameter("@deviceid", sbDeviceID.ToString().Trim());
                                paramArray[2] = new SqlParameter("@caption", sbCaption.ToString().Trim());
                                paramArray[3] = new SqlParameter("@maxbaudrate", iMaxBaudRate);
                                // The same 60- and 32-character limits as in the comparison keep
                                // stored values equal to what the next run will compute.
                                paramArray[4] = new SqlParameter("@name", sbName.Length > 60 ? sbName.ToString().Substring(0, 60) : sbName.ToString().Trim());
                                paramArray[5] = new SqlParameter("@pnpdeviceid", sbPnPDeviceID.Length > 32 ? sbPnPDeviceID.ToString().Substring(0, 32) : sbPnPDeviceID.ToString().Trim());
                                paramArray[6] = new SqlParameter("@providertype", sbProviderType.Length > 32 ? sbProviderType.ToString().Substring(0, 32) : sbProviderType.ToString().Trim());
                                paramArray[7] = new SqlParameter("@status", sbStatus.ToString().Trim());
                                paramArray[8] = new SqlParameter("@comment", sbComment.ToString().Trim());
                                paramArray[9] = new SqlParameter("@updatedate", time);
                                cn.ExecuteNonQuery(strSql, paramArray);
                            }
                            catch
                            {
                                // A failed port row is logged and the remaining sections are still
                                // inserted.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg2", typeof(DMS.Common.FrmInforMessage)) + oStr);
                            }
                        }
                    }
                }
                // A comma-prefixed table name signals that new rows were attempted.
                if (iClass > 0 && isReplace) return ",DMO_serialportinfo";
                return "";
            }
            catch (Exception exp)
            {
                // Any other exception is logged with msg3 and the method reports no change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoSerialPort.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// 处理服务信息
        /// </summary>
        private static string ReadDmoServices(string id, string filename, DateTime time)
        {
            // Services follow the same opening and logging pattern, with win32_service sections
            // and the DMO_servicesInfo table.
            SqlServerConnection cn = new SqlServerConnection();
            try { cn.Open(); }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg1", typeof(DMS.Common.FrmInforMessage)) + exp.Message); return "";
            }
            try
            {
                bool isReplace = false;
                string strClass = "win32_service";
                // The service section count comes from SUM under win32_service.
                int iClass = GetPrivateProfileInt(strClass, "SUM", 0, filename);
                string strSql = @"select * from DMO_servicesInfo                                 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_servicesInfo where computerid='{0}')";
                // Single quotes in the id are doubled for the select text.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable dtInf = cn.ReadDataTable(strSql);
                // Services are compared by count only. The same number of sections as stored rows
                // means no new snapshot, whatever the names or statuses. For example, 120 sections
                // against 120 stored rows write nothing, while 121 rewrite all 121.
                if (iClass > 0 && iClass == dtInf.Rows.Count)
                {
                    isReplace = false;
                }
                else if (iClass > 0 && iClass != dtInf.Rows.Count)
                {
                    isReplace = true;
                }
                // When replacing, each section with a computerid key gets one row holding process
                // id, name and status.
                if (isReplace)
                {
                    for (int i = 0; i < iClass; i++)
                    {
                        string oStr = "";
                        string section = "win32_service" + i;
                        StringBuilder sbCompId = new StringBuilder(255);
                        GetPrivateProfileString(section, "computerid", "", sbCompId, 255, filename);
                        if (sbCompId.ToString() != "")
                        {
                            StringBuilder sbProcessId = new StringBuilder(255);                                 
                            StringBuilder sbName = new StringBuilder(255);
                            StringBuilder sbStatus = new StringBuilder(255);
                            // The file key ProcessId supplies the ServicesId column.
                            GetPrivateProfileString(section, "ProcessId", "", sbProcessId, 255, filename);
                                  
                            GetPrivateProfileString(section, "Name", "", sbName, 255, filename);
                            GetPrivateProfileString(section, "status", "", sbStatus, 255, filename);
                            // 执行插入
                            SqlParameter[] paramArray;
                            oStr = id + " computerid; " + sbProcessId + " ProcessId; " +                                    
                                   sbName + " name; " + sbStatus + " status; ";
                            try
                            {
                                strSql = @"insert into 
                                    DMO_servicesInfo(computerid,ServicesId,Name,status,updatedate) 
                                    values(@id,@ServicesId,@Name,@status,@updatedate)";
                                // Five parameters, one for each column of the insert.
                                paramArray = new SqlParameter[5];
                                paramArray[0] = new SqlParameter("@id", id);
                                paramArray[1] = new SqlParameter("@ServicesId", sbProcessId.ToString().Trim());                                       
                                paramArray[2] = new SqlParameter("@name", sbName.ToString().Trim());
                                paramArray[3] = new SqlParameter("@status", sbStatus.ToString().Trim());
                                paramArray[4] = new SqlParameter("@updatedate", time);
                                cn.ExecuteNonQuery(strSql, paramArray);
                            }
                            catch
                            {
                                // A failed service row is logged with its values and skipped.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg2", typeof(DMS.Common.FrmInforMessage)) + oStr);
                            }
                        }
                    }
                }
                // The result names the table whenever the count check led to a rewrite.
                if (iClass > 0 && isReplace) return ",DMO_servicesInfo";
                return "";

            }
            catch (Exception exp)
            {
                // Failures outside the per-row inserts are logged and reported as no change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg3", typeof(DMS.Common.FrmInforMessage)) + exp.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }
    }
}
