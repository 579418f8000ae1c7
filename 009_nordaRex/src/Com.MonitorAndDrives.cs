/*
 * Compares the hardware inventory that a client wrote into a profile file with the newest rows
 * stored on the server for the same computer id, and writes a fresh snapshot when the two differ.
 * Each of the three methods opens its own SqlServerConnection and reads a SUM count from a summary
 * section. It then loads the server rows that carry the latest updatedate for that id, and pairs
 * file section N with server row N by position. A count mismatch or any differing compared field
 * sets isClear, which triggers one insert per file section, all stamped with the same time
 * argument. The disk method also fills in caption from Win32_PhysicalMedia serial numbers when
 * nothing changed. Each method returns a comma-prefixed table name only when it took the insert
 * path, and an empty string otherwise or on failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DMS.Common;
using System.Text;

namespace nordaRex
{
    /// <summary>
    /// 注释：该类的方法是用于读取client收集最新信息后的相关表格更新到Server的；
    /// </summary>
    public sealed partial class Com
    {
        /// <summary>
        /// 在Server数据库比较存储和client传上来的dmo_desktopmonitorinfo表信息
        /// 如果不同则插入最新的信息更新Server信息
        /// 如果相同则作罢
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string ReadDmoDesktopMonitor(string id, string filename, DateTime time)
        {
            // Each call builds its own connection and closes it in the finally block below, so no
            // connection is shared between the three methods.
            SqlServerConnection con = new SqlServerConnection();
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                // If opening fails, the exception message is logged and an empty string is
                // returned before the try/finally is entered, so Close is not reached for a
                // connection that never opened.
                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg1", typeof(FrmInforMessage))+ex.Message);
                return "";
            }
            #region
            try
            {
                // isClear becomes true only when the file snapshot differs from the server's
                // latest one, and it alone decides whether rows are inserted.
                bool isClear = false;;
                //the first step:
                //读取文件中dmo_desktopmonitorinfo的总记录数
                string strResSection = "win32_desktopmonitor";
                int maxsCount = 0;
                // Reads the record count from the SUM key of the summary section. A missing key
                // yields the default 0, and with 0 neither comparison branch runs, so nothing is
                // inserted and the method returns an empty string.
                maxsCount = GetPrivateProfileInt(strResSection, "SUM", 0, filename);
                //the second step：
                string sql = @"select * from DMO_desktopmonitorinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_desktopmonitorinfo where computerid='{0}')";
                // The id is placed inside the quoted literal with each single quote doubled so
                // that it stays within the string, and a null id becomes an empty string. The
                // subquery limits the result to the rows sharing the newest updatedate for this
                // computer, which is the last group written by the insert below.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));
                // dt holds that latest snapshot. If the server has no rows yet for this id and SUM
                // is above 0, the counts differ and the method takes the insert path.
                DataTable dt = con.ReadDataTable(sql);
                //the third step：
                //if...else...
                //在Server上比较client上传来的DMO_desktopmonitorinfo表的记录数和相关字段的值
                //如果一致，那说明该信息在当前环境中和Server上一致，所以不作操作
                //如果不一致则用client的最新的DMO_desktopmonitorinfo表的信息更新Server上DMO_desktopmonitorinfo表信息	
                if (maxsCount > 0 && maxsCount == dt.Rows.Count)
                {
                    // With equal counts, file section k is paired with server row k by position,
                    // so the outcome depends on the order in which the query returns rows.
                    // Example: SUM=2, and two server rows whose four compared fields match
                    // sections win32_desktopmonitor0 and win32_desktopmonitor1, leave isClear
                    // false, and nothing is written.
                    for (int k = 0; k < maxsCount; k++)//循环每条DMO_desktopmonitorinfo记录
                    {
                        string strResSectionTmp = "win32_desktopmonitor" + k;
                        // Each value is read into a 255-character buffer, so a longer value is cut
                        // short before it is compared.
                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder monitormanufacturer = new StringBuilder(255);
                        StringBuilder monitortype = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);

                        GetPrivateProfileString(strResSectionTmp, "DeviceID", "", deviceid, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "MonitorManufacturer", "", monitormanufacturer, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "MonitorType", "", monitortype, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "Name", "", name, 255, filename);

                        // Server values are taken as stored through ToString, which gives an empty
                        // string for a DBNull column. Only the file side is trimmed, so a stored
                        // value with surrounding spaces counts as different.
                        string deviceidTmp = dt.Rows[k]["deviceid"].ToString();
                        string monitormanufacturerTmp = dt.Rows[k]["monitormanufacturer"].ToString();
                        string monitortypeTmp = dt.Rows[k]["monitortype"].ToString();
                        string nameTmp = dt.Rows[k]["name"].ToString();

                        // Only DeviceID, MonitorManufacturer, MonitorType and Name take part here.
                        // A change in any other field, such as ScreenWidth, does not by itself
                        // cause a new snapshot.
                        if (deviceid.ToString().Trim() != deviceidTmp ||
                            monitormanufacturer.ToString().Trim() != monitormanufacturerTmp ||
                            monitortype.ToString().Trim() != monitortypeTmp ||
                            name.ToString().Trim() != nameTmp)
                        {
                            // One differing record is enough: the loop stops, and the whole set is
                            // inserted again, not just that record.
                            isClear = true;
                            break;
                        }
                    }
                }
                //client传来的DMO_desktopmonitorinfo表和Server上对应的不一致，则插入新记录
                else if (maxsCount > 0 && maxsCount != dt.Rows.Count)
                {
                    // Different counts, for example SUM=3 against 2 server rows, mark the snapshot
                    // as changed without any field comparison.
                    isClear = true;
                }
                //the forth step:
                //插入一条新的记录资料到数据表DMO_desktopmonitorinfo
                if (isClear)
                {
                    // Inserts one row per file section, all carrying the same updatedate from
                    // time, so these rows form the group that the next call's max(updatedate)
                    // query treats as newest.
                    for (int i = 0; i < maxsCount; i++)
                    {
                        string extstrs = "";
                        string strResSectionTmp = "win32_desktopmonitor" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // A section without a computerid key is skipped. The key only gates the
                        // insert; the id argument is the value actually stored.
                        GetPrivateProfileString(strResSectionTmp, "computerid", "", computerid, 255, filename);
                        if (computerid.ToString() != "")
                        {
                            StringBuilder bandwidth = new StringBuilder(255);
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder description = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder displaytype = new StringBuilder(255);
                            StringBuilder installdate = new StringBuilder(255);
                            StringBuilder islocked = new StringBuilder(255);
                            StringBuilder monitormanufacturer = new StringBuilder(255);
                            StringBuilder monitortype = new StringBuilder(255);
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder pixelsperxlogicalinch = new StringBuilder(255);
                            StringBuilder pixelsperylogicalinch = new StringBuilder(255);
                            StringBuilder screenheight = new StringBuilder(255);
                            StringBuilder screenwidth = new StringBuilder(255);
                            StringBuilder status = new StringBuilder(255);
                            StringBuilder systemname = new StringBuilder(255);

                            GetPrivateProfileString(strResSectionTmp, "Bandwidth", "", bandwidth, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "Caption", "", caption, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "Description", "", description, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "DeviceID", "", deviceid, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "DisplayType", "", displaytype, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "InstallDate", "", installdate, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "IsLocked", "", islocked, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "MonitorManufacturer", "", monitormanufacturer, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "MonitorType", "", monitortype, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "Name", "", name, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "PixelsPerXLogicalInch", "", pixelsperxlogicalinch, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "PixelsPerYLogicalInch", "", pixelsperylogicalinch, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "ScreenHeight", "", screenheight, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "ScreenWidth", "", screenwidth, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "Status", "", status, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "SystemName", "", systemname, 255, filename);

                            // extstrs is a readable summary of the record that is used only in the
                            // failure log line. The StringBuilder values contribute their current
                            // text.
                            extstrs = id + " computerid; " + caption + " Caption; " 
                                + deviceid + " DeviceID ; "+ monitormanufacturer + " MonitorManufacturer; " 
                                + name + " Name;"+systemname+" SystemName; ";
                            try
                            {
                                // The column list and the values list must stay aligned one to
                                // one. The parameter is spelled @bandwith both in the SQL text and
                                // in the parameter array, so a rename must change both.
                                sql = "insert into \r\n                                    DMO_desktopmonitorinfo(computerid,bandwidth,caption,description,deviceid,\r\n                                                            displaytype,installdate,islocked,monitormanufacturer,\r\n                                                            monitortype,name,pixelsperxlogicalinch,pixelsperylogicalinch,\r\n                                                            screenheight,screenwidth,status,systemname,updatedate) \r\n                                    values(@id,@bandwith,@caption,@description,@deviceid,\r\n                                            @displaytype,@installdate,@islocked,@monitormanufacturer,\r\n                                            @monitortype,@name,@pixelsperxlogicalinch,@pixelsperylogicalinch,\r\n                                            @screenheight,@screenwidth,@status,@systemname,@updatedate)";
                                // Every value except id and the DateTime time is passed as a
                                // trimmed string taken from the profile buffers.
                                SqlParameter[] param = new SqlParameter[]{
                                new SqlParameter("@id", id),
                                new SqlParameter("@bandwith", bandwidth.ToString().Trim()),
                                new SqlParameter("@caption", caption.ToString().Trim()),
                                new SqlParameter("@description", description.ToString().Trim()),
                                new SqlParameter("@deviceid", deviceid.ToString().Trim()),
                                new SqlParameter("@displaytype", displaytype.ToString().Trim()),
                                new SqlParameter("@installdate", installdate.ToString().Trim()),
                                new SqlParameter("@islocked", islocked.ToString().Trim()),
                                new SqlParameter("@monitormanufacturer", monitormanufacturer.ToString().Trim()),
                                new SqlParameter("@monitortype", monitortype.ToString().Trim()),
                                new SqlParameter("@name", name.ToString().Trim()),
                                new SqlParameter("@pixelsperxlogicalinch", pixelsperxlogicalinch.ToString().Trim()),
                                new SqlParameter("@pixelsperylogicalinch", pixelsperylogicalinch.ToString().Trim()),
                                new SqlParameter("@screenheight", screenheight.ToString().Trim()),
                                new SqlParameter("@screenwidth", screenwidth.ToString().Trim()),
                                new SqlParameter("@status", status.ToString().Trim()),
                                new SqlParameter("@systemname", systemname.ToString().Trim()),
                                new SqlParameter("@updatedate", time)
                                };
                                // Each insert runs on its own. A failure is logged and the loop
                                // moves on to the next section, so a snapshot can end up partial
                                // while the method still reports the table as updated.
                                con.ExecuteNonQuery(sql, param);
                            }
                            catch
                            {
                                // The bare catch keeps no exception details: the log line carries
                                // only the resource message and the extstrs summary.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg2", typeof(FrmInforMessage)) + extstrs);
                            }
                        }
                    }
                }
                // Yields the table name with a leading comma, a form that can be appended to other
                // names, only after the insert path ran. Unchanged data yields an empty string.
                return maxsCount > 0 && isClear ? ",DMO_desktopmonitorinfo" : "";
            }
            catch (Exception ex)
            {
                // Any other failure, such as a column missing from dt, is logged and turns into an
                // empty result, even if some inserts had already succeeded.
                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg3", typeof(FrmInforMessage))+ex.Message);
                return "";
            }
            finally
            {
                // Runs on every exit from the try, including both returns, so the connection
                // opened above is closed.
                con.Close();
            }
            #endregion
        }

        /// <summary>
        /// 在Server数据库比较存储和client传上来的DMO_DiskDriveInfo表信息
        /// 如果不同则插入最新的信息更新Server信息
        /// 如果相同则补全缺少的序列信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string ReadDmoDiskDriver(string id, string filename, DateTime time)
        {
            // Opening failures are logged under this method's own msg1 key and return an empty
            // string before the try/finally is entered.
            SqlServerConnection con = new SqlServerConnection();
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg1", typeof(FrmInforMessage))+ex.Message);
                return "";
            }
            #region
            try
            {
                // As in the monitor method, isClear selects between inserting a new snapshot and
                // patching captions of the existing one.
                bool isClear = false; ;
                //the first step:
                //读取文件中DMO_diskdriveinfo的总记录数
                string strResSection = "win32_diskdrive";
                int maxsCount = 0;
                // SUM of win32_diskdrive gives the number of sections, numbered from
                // win32_diskdrive0 to win32_diskdrive(SUM-1). A missing key yields 0, and then
                // neither the insert nor the caption fill runs.
                maxsCount = GetPrivateProfileInt(strResSection, "SUM", 0, filename);
                //the second step：
                string sql = @"select * from DMO_diskdriveinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_diskdriveinfo where computerid='{0}')";
                // Single quotes in id are doubled, and the query keeps only the rows with the
                // newest updatedate for this computer.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));
                DataTable dt = con.ReadDataTable(sql);
                //the third step：
                //if...else...
                //在Server上比较client上传来的DMO_DiskDriveInfo表的记录数和相关字段的值
                //如果一致，那说明该信息在当前环境中和Server上一致，所以不作操作
                //如果不一致则用client的最新的DMO_diskdriveinfo表的信息更新Server上DMO_diskdriveinfo表信息	
                if (maxsCount > 0 && maxsCount == dt.Rows.Count)
                {
                    // Section k pairs with row k by position, as in the monitor method. Here seven
                    // fields decide equality.
                    for (int k = 0; k < maxsCount; k++)//循环每条DMO_diskdriveinfo记录
                    {
                        string strResSectionTmp = "win32_diskdrive" + k;
                        StringBuilder caption = new StringBuilder(255);
                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder interfacetype = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder mediatype = new StringBuilder(255);
                        StringBuilder model = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder size = new StringBuilder(255);
                       
                        // caption is read but is not compared below. The server caption can hold a
                        // serial number written by the fill or insert path rather than the file's
                        // caption.
                        GetPrivateProfileString(strResSectionTmp, "caption", "", caption, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "deviceid", "", deviceid, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "interfacetype", "", interfacetype, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "manufacturer", "", manufacturer, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "mediatype", "", mediatype, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "model", "", model, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "name", "", name, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "size", "", size, 255, filename);
                        
                        string captionTmp="";
                        captionTmp = dt.Rows[k]["caption"].ToString();
                        string deviceidTmp = dt.Rows[k]["deviceid"].ToString();
                        string interfacetypeTmp = dt.Rows[k]["interfacetype"].ToString();
                        string manufacturerTmp = dt.Rows[k]["manufacturer"].ToString();
                        string mediatypeTmp = dt.Rows[k]["mediatype"].ToString();
                        string modelTmp = dt.Rows[k]["model"].ToString();
                        string nameTmp = dt.Rows[k]["name"].ToString();
                        // The file key size corresponds to the server column csize.
                        string sizeTmp = dt.Rows[k]["csize"].ToString();

                        // Example: if only size differs for disk 1 of 2, isClear becomes true, the
                        // loop stops, and both disks are inserted again under the new time.
                        if (deviceid.ToString().Trim() != deviceidTmp ||
                            interfacetype.ToString().Trim() != interfacetypeTmp ||
                            manufacturer.ToString().Trim() != manufacturerTmp ||
                            mediatype.ToString().Trim() != mediatypeTmp ||
                            model.ToString().Trim() != modelTmp ||
                            name.ToString().Trim() != nameTmp ||
                            size.ToString().Trim() != sizeTmp)
                        {
                            isClear = true;
                            break;
                        }
                    }
                }
                //client传来的DMO_diskdriveinfo表和Server上对应的不一致，则插入新记录
                else if (maxsCount > 0 && maxsCount != dt.Rows.Count)
                {
                    // A count mismatch marks the data as changed without a field comparison.
                    isClear = true;
                }

                //逐条更新Win32_DiskDrive比对后不一致的信息
                if (!isClear)
                {
                    // When no change was found, the rows of the latest snapshot are patched in
                    // place instead of inserting new ones, by filling in caption from the physical
                    // media sections.
                    int autoid;
                    string compdeviceid;
                    string compcaption;
                    string compmodel;
                    string serial;

                    // Reaching this point with maxsCount above 0 means the counts matched and
                    // every compared field agreed.
                    if (maxsCount > 0 && dt.Rows.Count>0)
                    {
                        for (int m = 0; m < dt.Rows.Count; m++)
                        {
                            // autoid is parsed as an int. A value that does not parse throws,
                            // which ends the whole method through the outer catch; that catch logs
                            // the id.
                            autoid = int.Parse(dt.Rows[m]["autoid"].ToString());
                            compdeviceid = dt.Rows[m]["deviceid"].ToString();
                            compcaption = dt.Rows[m]["caption"].ToString();
                            compmodel = dt.Rows[m]["model"].ToString();

                            // Only rows whose caption is empty or merely repeats the model are
                            // patched. A caption that already differs from model is left alone.
                            if (compcaption == "" || compcaption == compmodel)
                            {
                                //更新dmo_disdriveinfo中caption 的介质信息
                                StringBuilder _serialnumber = new StringBuilder(255);
                                StringBuilder _tag = new StringBuilder(255);
                                // serial is reset for each row so that a serial number found for
                                // an earlier row is not carried over.
                                serial = "";

                                try
                                {
                                    //the second step：获取序列信息
                                    string strResSection2 = "Win32_PhysicalMedia";
                                    int maxsCount2 = 0;
                                    // Scans Win32_PhysicalMedia0 onward, up to that section's own
                                    // SUM, for the section whose Tag equals this row's deviceid.
                                    // The server deviceid is compared untrimmed against the
                                    // trimmed Tag.
                                    maxsCount2 = GetPrivateProfileInt(strResSection2, "SUM", 0, filename);
                                    for (int n = 0; n < maxsCount2; n++)//循环每条Win32_PhysicalMedia记录
                                    {
                                        string strResSectionTmp = "Win32_PhysicalMedia" + n;
                                        // The two buffers are reused across sections. After the
                                        // loop they hold the matched section's values when it
                                        // broke on a match, and otherwise those of the last
                                        // section read.
                                        GetPrivateProfileString(strResSectionTmp, "SerialNumber", "", _serialnumber, 255, filename);
                                        GetPrivateProfileString(strResSectionTmp, "Tag", "", _tag, 255, filename);
                       
                                        if (compdeviceid.ToString() == _tag.ToString().Trim())
                                        {
                                            serial = _serialnumber.ToString().Trim();
                                            break;
                                        }
                                    }
                                }
                                catch (Exception _ex)
                                {
                                    // A failure during the lookup is logged, and the row is still
                                    // considered for the update below.
                                    logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg2", typeof(FrmInforMessage))+_ex.Message);
                                }

                                // The update runs only when both buffers are non-empty as the scan
                                // left them. The value written is serial, not the buffer text.
                                if (_serialnumber.ToString().Trim() != "" && _tag.ToString().Trim() != "")
                                {
                                    // Targets a single row by autoid, so that row keeps its
                                    // updatedate and stays part of the latest group.
                                    string _sql = "UPDATE DMO_diskdriveinfo SET caption = @caption WHERE autoid = @autoid";
                                    SqlParameter[] _param = new SqlParameter[]{
                                        new SqlParameter("@caption", serial),
                                        new SqlParameter("@autoid", autoid)
                                    };
                                    // This update has no try of its own, so a failure here ends
                                    // the method through the outer catch, and later rows are not
                                    // patched.
                                    con.ExecuteNonQuery(_sql, _param);
                                }
                            }
                        }
                    }
                }
                //the forth step:
                //插入一条新的记录资料到数据表DMO_diskdriveinfo
                if (isClear)
                {
                    // Each disk section becomes a new row. caption is filled from the
                    // Win32_PhysicalMedia serial number that matches deviceid, not from the file's
                    // caption key.
                    for (int i = 0; i < maxsCount; i++)
                    {
                        string extstr="";
                        string serialr="";

                        string strResSectionTmp = "win32_diskdrive" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // Sections without a computerid key are skipped, and the id argument is
                        // stored instead of the file value.
                        GetPrivateProfileString(strResSectionTmp, "computerid", "", computerid, 255, filename);
                        if (computerid.ToString() != "")
                        {
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder interfacetype = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            StringBuilder mediatype = new StringBuilder(255);
                            StringBuilder model = new StringBuilder(255);
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder scsibus = new StringBuilder(255);
                            StringBuilder sectorspertrack = new StringBuilder(255);
                            StringBuilder signature = new StringBuilder(255);
                            StringBuilder size = new StringBuilder(255);
                            
                            // comment is read from the file section and stored as is, after
                            // trimming.
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(strResSectionTmp, "deviceid", "", deviceid, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "interfacetype", "", interfacetype, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "manufacturer", "", manufacturer, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "mediatype", "", mediatype, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "model", "", model, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "name", "", name, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "scsibus", "", scsibus, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "sectorspertrack", "", sectorspertrack, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "signature", "", signature, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "size", "", size, 255, filename);
                           
                            GetPrivateProfileString(strResSectionTmp, "comment", "", comment, 255, filename);
                    
                            // The geometry values are read as integers and default to 0 when a key
                            // is missing.
                            int bytespersectorN = GetPrivateProfileInt(strResSectionTmp, "bytespersector", 0, filename);
                            int totalcylinders = GetPrivateProfileInt(strResSectionTmp, "totalcylinders", 0, filename);
                            int totalheads = GetPrivateProfileInt(strResSectionTmp, "totalheads", 0, filename);
                            int totalsectors = GetPrivateProfileInt(strResSectionTmp, "totalsectors", 0, filename);
                            int totaltracks = GetPrivateProfileInt(strResSectionTmp, "totaltracks", 0, filename);

                            //bit：CD采集的是media type信息、IDE磁盘采集的是interface type信息和deviceid，PHSICAL_DISK采集的是caption对应的信息()
                            //the second step：根据deviceid填充该Server上的caption字段值
                            try
                            {
                                //the second step：
                                string strResSection2 = "Win32_PhysicalMedia";
                                int maxsCount2 = 0;
                                // Same serial lookup as in the fill path, but with fresh buffers
                                // per section and both sides trimmed. serialr stays empty when no
                                // Tag matches.
                                maxsCount2 = GetPrivateProfileInt(strResSection2, "SUM", 0, filename);
                                for (int j = 0; j < maxsCount2; j++)//循环每条Win32_PhysicalMedia记录
                                {
                                    string strResSectionTmp2 = "Win32_PhysicalMedia" + j;
                                    StringBuilder serialnumber = new StringBuilder(255);
                                    StringBuilder tag = new StringBuilder(255);
                                    GetPrivateProfileString(strResSectionTmp2, "SerialNumber", "", serialnumber, 255, filename);
                                    GetPrivateProfileString(strResSectionTmp2, "Tag", "", tag, 255, filename);
                               
                                    if (deviceid.ToString().Trim() == tag.ToString().Trim())
                                    {
                                        serialr = serialnumber.ToString().Trim();
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                // Lookup failures are logged with the msg2 key shared with the
                                // fill path, and the insert goes ahead with whatever serialr
                                // holds.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg2", typeof(FrmInforMessage))+ex1.Message);
                            }


                            //拼接sql语句具体信息
                            extstr ="DMO_diskdriveinfo！" + id + " computerid; " 
                                   + serialr + " caption; "+ deviceid + "deviceid ; " 
                                   + interfacetype + " interfacetype; " + manufacturer + " manufacturer; "
                                   + mediatype + " mediatype; " + model + " model; " + name + " name; "
                                   + scsibus + " scsibus; " + sectorspertrack + " sectorspertrack; "
                                   + signature + " signature; " + size + " size; " + comment + " comment; ";
                       
                            // extstr, built just above from the record's values, is logged only if
                            // this insert fails.
                            try
                            {
                                sql = @"insert into 
                                    DMO_diskdriveinfo(computerid,bytespersector,caption,deviceid,
                                                        interfacetype,manufacturer,mediatype,model,name,
                                                        scsibus,sectorspertrack,signature,csize,
                                                        totalcylinders,totalheads,totalsectors,totaltracks,comment,updatedate) 
                                    values(@id,@bytespersector,@caption,@deviceid,
                                            @interfacetype,@manufacturer,@mediatype,@model,@name,
                                            @scsibus,@sectorspertrack,@signature,@csize,
                                            @totalcylinders,@totalheads,@totalsectors,@totaltracks,@comment,@updatedate)";
                                // The geometry values are passed as int, the remaining text fields
                                // as trimmed strings, and caption receives serialr.
                                SqlParameter[] param = new SqlParameter[]{
                                    new SqlParameter("@id", id),
                                    new SqlParameter("@bytespersector", bytespersectorN ),
                                    new SqlParameter("@caption", serialr ),
                                    new SqlParameter("@deviceid", deviceid.ToString().Trim()),
                                    new SqlParameter("@interfacetype", interfacetype.ToString().Trim()),
                                    new SqlParameter("@manufacturer", manufacturer.ToString().Trim()),
                                    new SqlParameter("@mediatype", mediatype.ToString().Trim()),
                                    new SqlParameter("@model", model.ToString().Trim()),
                                    new SqlParameter("@name", name.ToString().Trim()),
                                    new SqlParameter("@scsibus", scsibus.ToString().Trim()),
                                    new SqlParameter("@sectorspertrack", sectorspertrack.ToString().Trim()),
                                    new SqlParameter("@signature", signature.ToString().Trim()),
                                    new SqlParameter("@csize", size.ToString().Trim()),
                                    new SqlParameter("@totalcylinders", totalcylinders ),
                                    new SqlParameter("@totalheads", totalheads ),
                                    new SqlParameter("@totalsectors", totalsectors ),
                                    new SqlParameter("@totaltracks", totaltracks ),
                                    new SqlParameter("@comment", comment.ToString().Trim()),
                                    new SqlParameter("@updatedate", time)
                                    };
                                // As with monitors, a failed insert does not stop the loop, so the
                                // new snapshot can hold fewer rows than SUM.
                                con.ExecuteNonQuery(sql, param);
                            }
                            catch (Exception ee)
                            {
                                // This catch appends the exception message after the record
                                // summary, so the log shows both the values and the cause.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg3", typeof(FrmInforMessage)) + extstr+ee.Message);
                            }
                        }
                    }
                }
                // Returns the comma-prefixed table name only when the insert path ran. A caption
                // fill alone returns an empty string.
                return maxsCount > 0 && isClear ? ",DMO_diskdriveinfo" : "";
            }
            catch (Exception ex)
            {
                // The outer failure log includes the computer id before the exception message.
                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg4", typeof(FrmInforMessage))+id+ex.Message);
                return "";
            }
            finally
            {
                // Closes the connection on every exit from the try, including the caption-fill
                // path.
                con.Close();
            }
            #endregion
        }

        /// <summary>
        /// 在Server数据库比较存储和client传上来的dmo_floppydriveinfo表信息
        /// 如果不同则插入最新的信息更新Server信息
        /// 如果相同则作罢
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string ReadDmoFloppyDriver(string id, string filename, DateTime time)
        {
            // Opening failures are logged under this method's own msg1 key and return an empty
            // string without entering the try/finally.
            SqlServerConnection con = new SqlServerConnection();
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg1", typeof(FrmInforMessage))+ex.Message);
                return "";
            }
            #region
            try
            {
                // isClear decides whether a new floppy snapshot is inserted; nothing is patched
                // when it stays false.
                bool isClear = false;;
                //the first step:
                //读取文件中dmo_floppydriveinfo的总记录数
                string strResSection = "win32_floppycontroller";
                int maxsCount = 0;
                // The count comes from section win32_floppycontroller, and records are read from
                // win32_floppycontroller0 onward, while rows are written to DMO_floppydriveinfo.
                maxsCount = GetPrivateProfileInt(strResSection, "SUM", 0, filename);
                //the second step：
                string sql = @"select * 
                                from DMO_floppydriveinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_floppydriveinfo where computerid='{0}')";
                // Single quotes in id are doubled, and only the rows with this computer's newest
                // updatedate are loaded.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));
                DataTable dt = con.ReadDataTable(sql);
                //the third step：
                //if...else...
                //在Server上比较client上传来的dmo_floppydriveinfo表的记录数和相关字段的值
                //如果一致，那说明该信息在当前环境中和Server上一致，所以不作操作
                //如果不一致则用client的最新的dmo_floppydriveinfo表的信息更新Server上dmo_floppydriveinfo表信息	
                if (maxsCount > 0 && maxsCount == dt.Rows.Count)
                {
                    // Sections and rows are paired by position. Three fields decide equality:
                    // deviceid, manufacturer and name.
                    for (int k = 0; k < maxsCount; k++)//循环每条DMO_floppydriveinfo记录
                    {
                        string strResSectionTmp = "win32_floppycontroller" + k;
                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);

                        GetPrivateProfileString(strResSectionTmp, "deviceid", "", deviceid, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "manufacturer", "", manufacturer, 255, filename);
                        GetPrivateProfileString(strResSectionTmp, "name", "", name, 255, filename);

                        string deviceidTmp = dt.Rows[k]["deviceid"].ToString();
                        string manufacturerTmp = dt.Rows[k]["manufacturer"].ToString();
                        string nameTmp = dt.Rows[k]["name"].ToString();

                        // The file values are trimmed while the server values are not. Example: a
                        // stored manufacturer with a trailing space differs from the trimmed file
                        // value and forces a new snapshot.
                        if (deviceid.ToString().Trim() != deviceidTmp ||
                            manufacturer.ToString().Trim() != manufacturerTmp ||
                            name.ToString().Trim() != nameTmp)
                        {
                            isClear = true;
                            break;
                        }
                    }
                }
                //client传来的DMO_floppydriveinfo表和Server上对应的不一致，则插入新记录
                else if (maxsCount > 0 && maxsCount != dt.Rows.Count)
                {
                    // A count mismatch, including a server that has no rows yet, marks the data as
                    // changed.
                    isClear = true;
                }
                //the forth step:
                //插入一条新的记录资料到数据表DMO_floppydriveinfo
                if (isClear)
                {
                    // One row is inserted per controller section, all sharing updatedate = time,
                    // so together they form the next latest group.
                    for (int i = 0; i < maxsCount; i++)
                    {
                        string extstrs = "";
                        string strResSectionTmp = "win32_floppycontroller" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // Sections without a computerid key are skipped. The stored computerid is
                        // the id argument.
                        GetPrivateProfileString(strResSectionTmp, "computerid", "", computerid, 255, filename);
                        if (computerid.ToString() != "")
                        {
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder compressionmethod = new StringBuilder(255);
                            StringBuilder defaultblocksize = new StringBuilder(255);
                            StringBuilder description = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            StringBuilder maxblocksize = new StringBuilder(255);
                            StringBuilder maxmediasize = new StringBuilder(255);
                            StringBuilder minblocksize = new StringBuilder(255);
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder status = new StringBuilder(255);
                            StringBuilder statusinfo = new StringBuilder(255);
                            StringBuilder systemname = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(strResSectionTmp, "caption", "", caption, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "compressionmethod", "", compressionmethod, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "defaultblocksize", "", defaultblocksize, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "description", "", description, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "deviceid", "", deviceid, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "manufacturer", "", manufacturer, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "maxblocksize", "", maxblocksize, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "maxmediasize", "", maxmediasize, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "minblocksize", "", minblocksize, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "name", "", name, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "status", "", status, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "statusinfo", "", statusinfo, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "systemname", "", systemname, 255, filename);
                            GetPrivateProfileString(strResSectionTmp, "comment", "", comment, 255, filename);

                            // extstrs summarises a few of the record's fields for the failure log
                            // only.
                            extstrs = id + " computerid; " + caption + " Caption; " 
                                + compressionmethod + " compressionmethod ; " + description + " description; " 
                                + name + " Name;" + systemname + " SystemName; ";
                            try
                            {
                                // Sixteen columns and sixteen values must stay in the same order,
                                // with updatedate last.
                                sql = @"insert into 
                                    DMO_floppydriveinfo(computerid,caption,compressionmethod,defaultblocksize,
                                                        description,deviceid,manufacturer,maxblocksize,maxmediasize,
                                                        minblocksize,name,status,statusinfo,systemname,comment,updatedate) 
                                    values(@id,@caption,@compressionmethod,@defaultblocksize,
                                            @description,@deviceid,@manufacturer,@maxblocksize,@maxmediasize,
                                            @minblocksize,@name,@status,@statusinfo,@systemname,@comment,@updatedate)";
                                // Every value except id and time is passed as a trimmed string,
                                // including the block and media size fields.
                                SqlParameter[] param = new SqlParameter[]{
                                    new SqlParameter("@id", id),
                                    new SqlParameter("@caption", caption.ToString().Trim()),
                                    new SqlParameter("@compressionmethod", compressionmethod.ToString().Trim()),
                                    new SqlParameter("@defaultblocksize", defaultblocksize.ToString().Trim()),
                                    new SqlParameter("@description", description.ToString().Trim()),
                                    new SqlParameter("@deviceid", deviceid.ToString().Trim()),
                                    new SqlParameter("@manufacturer", manufacturer.ToString().Trim()),
                                    new SqlParameter("@maxblocksize", maxblocksize.ToString().Trim()),
                                    new SqlParameter("@maxmediasize", maxmediasize.ToString().Trim()),
                                    new SqlParameter("@minblocksize", minblocksize.ToString().Trim()),
                                    new SqlParameter("@name", name.ToString().Trim()),
                                    new SqlParameter("@status", status.ToString().Trim()),
                                    new SqlParameter("@statusinfo", statusinfo.ToString().Trim()),
                                    new SqlParameter("@systemname", systemname.ToString().Trim()),
                                    new SqlParameter("@comment", comment.ToString().Trim()),
                                    new SqlParameter("@updatedate", time)
                                };
                                // A failed insert is logged and skipped, and the loop continues
                                // with the next section.
                                con.ExecuteNonQuery(sql, param);
                            }
                            catch
                            {
                                // The bare catch logs only the resource message and the summary,
                                // without the exception text.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg2", typeof(FrmInforMessage)) + extstrs);
                            }
                        }
                    }
                }
                // The comma-prefixed table name is returned only after the insert path ran, and an
                // empty string otherwise.
                return maxsCount > 0 && isClear ? ",DMO_floppydriveinfo" : "";
            }
            catch (Exception ex)
            {
                // Any other failure is logged and yields an empty string, even if some inserts
                // already succeeded.
                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg3", typeof(FrmInforMessage))+ex.Message);
                return "";
            }
            finally
            {
                // Closes the connection on every exit from the try.
                con.Close();
            }
            #endregion
        }
    }
}
