/*
 * Compares the hardware inventory for one computer, read from an INI file, with the latest
 * snapshot stored in SQL Server for three device kinds: desktop monitors, disk drives and floppy
 * controllers. Each reader opens its own connection, reads the section count from the file and
 * loads the stored rows with the newest updatedate for that computer. It then checks every file
 * section against those rows, and inserts every section as a new snapshot stamped with the given
 * time when any section lacks a match or the counts differ. Each reader returns its table name
 * after a comma when it inserted, and an empty string otherwise or on error.
 */
using System;
using System.Text;
using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        /// <summary>
        /// Reads the win32_desktopmonitor sections of the INI file named by filename and stores
        /// them as a new DMO_desktopmonitorinfo snapshot for computer id, but only when they differ
        /// from the newest stored snapshot. The time argument becomes the updatedate of every
        /// inserted row, so the rows of one run form one snapshot.
        /// </summary>
        private static string ReadDmoDesktopMonitor(string id, string filename, DateTime time)
        {
            SqlServerConnection cn = new SqlServerConnection();
            // If opening fails, the method logs and returns "" at once. That return sits outside
            // the later try, so its finally block with Close does not run for this path.
            try
            {
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }

            try
            {
                // Set to true when the file snapshot must be inserted. It stays false when the
                // section count is zero or every section finds a matching stored row.
                bool isSame = false;
                string tableName = "win32_desktopmonitor";
                // The SUM key of the base section gives how many numbered sections follow. A
                // missing key or file yields the default 0, which skips both the comparison and
                // the insert, and the method returns "".
                int winNum = GetPrivateProfileInt(tableName, "SUM", 0, filename);


                // The subquery picks the newest updatedate for this computer, so only the last
                // stored snapshot is compared. Older snapshots stay in the table and are ignored.
                string sql = @"select * from DMO_desktopmonitorinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_desktopmonitorinfo where computerid='{0}')";

                // Single quotes in id are doubled so the quoted literal in the WHERE clause stays
                // well formed. A null id is matched as an empty string.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));

                System.Data.DataTable dt = cn.ReadDataTable(sql);


                // Comparison runs only when the file and the latest snapshot have the same number
                // of entries. For example, with SUM=2 and two stored rows, section 0 may match row
                // 1 and section 1 may match row 0, and nothing is inserted.
                if (winNum > 0 && winNum == dt.Rows.Count)
                {
                    for (int i = 0; i < winNum; i++)
                    {
                        // Sections are numbered from zero after the base name, so SUM=2 means
                        // win32_desktopmonitor0 and win32_desktopmonitor1.
                        string sectionName = "win32_desktopmonitor" + i;

                        // Each buffer holds 255 characters and is also passed as the size to
                        // GetPrivateProfileString. Longer INI values come back truncated, so both
                        // the comparison and the insert see the cut value.
                        StringBuilder tempdeviceid = new StringBuilder(255);
                        StringBuilder tempmonitormanufacturer = new StringBuilder(255);
                        StringBuilder tempmonitortype = new StringBuilder(255);
                        StringBuilder tempname = new StringBuilder(255);

                        GetPrivateProfileString(sectionName, "DeviceID", "", tempdeviceid, 255, filename);
                        GetPrivateProfileString(sectionName, "MonitorManufacturer", "", tempmonitormanufacturer, 255, filename);
                        GetPrivateProfileString(sectionName, "MonitorType", "", tempmonitortype, 255, filename);
                        GetPrivateProfileString(sectionName, "Name", "", tempname, 255, filename);


                        // Each section starts as unmatched and is cleared by the first stored row
                        // equal on all four fields. Rows are not used up by a match, so two
                        // identical sections can both match one row.
                        isSame = true;
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            string deviceid = dt.Rows[n]["deviceid"].ToString();
                            string monitormanufacturer = dt.Rows[n]["monitormanufacturer"].ToString();
                            string monitortype = dt.Rows[n]["monitortype"].ToString();
                            string name = dt.Rows[n]["name"].ToString();

                            // The INI values are trimmed but the database values are not. Stored
                            // values therefore match only if they were saved without surrounding
                            // spaces, which the inserts below ensure by trimming too.
                            if (tempdeviceid.ToString().Trim() == deviceid && tempmonitormanufacturer.ToString().Trim() == monitormanufacturer && tempmonitortype.ToString().Trim() == monitortype && tempname.ToString().Trim() == name)
                            {
                                isSame = false;
                                break;
                            }
                        }

                        // One section without a match is enough to save the whole snapshot, so the
                        // remaining sections are not checked.
                        if (isSame)
                        {
                            break;
                        }
                    }
                }
                else if (winNum > 0 && winNum != dt.Rows.Count)
                {
                    // A different count always means a change. This covers an empty table (zero
                    // rows against SUM>0), so a computer's first run inserts every section.
                    isSame = true;
                }

                if (isSame)
                {
                    // The insert loop walks all SUM sections again, not just the unmatched one, so
                    // the new snapshot is complete. This matters because the next run compares
                    // only against rows with the newest updatedate.
                    for (int i = 0; i < winNum; i++)
                    {
                        string mydata = "";
                        string sectionName = "win32_desktopmonitor" + i;

                        StringBuilder tempcomputerid = new StringBuilder(255);
                        GetPrivateProfileString(sectionName, "computerid", "", tempcomputerid, 255, filename);

                        // A section without a non-empty computerid key is skipped entirely. The
                        // inserted computerid is still the method's id argument, not the value
                        // read from the file.
                        if (tempcomputerid.ToString() != "")
                        {

                            StringBuilder tempbandwidth = new StringBuilder(255);
                            StringBuilder tempcaption = new StringBuilder(255);
                            StringBuilder tempdescription = new StringBuilder(255);
                            StringBuilder tempdeviceid = new StringBuilder(255);
                            StringBuilder tempdisplaytype = new StringBuilder(255);
                            StringBuilder tempinstalldate = new StringBuilder(255);
                            StringBuilder templislocked = new StringBuilder(255);
                            StringBuilder tempmonitormanufacturer = new StringBuilder(255);
                            StringBuilder tempmonitortype = new StringBuilder(255);
                            StringBuilder tempname = new StringBuilder(255);
                            StringBuilder temppixelsperxlogicalinch = new StringBuilder(255);
                            StringBuilder temppixelsperylogicalinch = new StringBuilder(255);
                            StringBuilder tempscreenheight = new StringBuilder(255);
                            StringBuilder tempscreenwidth = new StringBuilder(255);
                            StringBuilder tempstatus = new StringBuilder(255);
                            StringBuilder tempsystemname = new StringBuilder(255);

                            GetPrivateProfileString(sectionName, "Bandwidth", "", tempbandwidth, 255, filename);
                            GetPrivateProfileString(sectionName, "Caption", "", tempcaption, 255, filename);
                            GetPrivateProfileString(sectionName, "Description", "", tempdescription, 255, filename);
                            GetPrivateProfileString(sectionName, "DeviceID", "", tempdeviceid, 255, filename);
                            GetPrivateProfileString(sectionName, "DisplayType", "", tempdisplaytype, 255, filename);
                            GetPrivateProfileString(sectionName, "InstallDate", "", tempinstalldate, 255, filename);
                            GetPrivateProfileString(sectionName, "IsLocked", "", templislocked, 255, filename);
                            GetPrivateProfileString(sectionName, "MonitorManufacturer", "", tempmonitormanufacturer, 255, filename);
                            GetPrivateProfileString(sectionName, "MonitorType", "", tempmonitortype, 255, filename);
                            GetPrivateProfileString(sectionName, "Name", "", tempname, 255, filename);
                            GetPrivateProfileString(sectionName, "PixelsPerXLogicalInch", "", temppixelsperxlogicalinch, 255, filename);
                            GetPrivateProfileString(sectionName, "PixelsPerYLogicalInch", "", temppixelsperylogicalinch, 255, filename);
                            GetPrivateProfileString(sectionName, "ScreenHeight", "", tempscreenheight, 255, filename);
                            GetPrivateProfileString(sectionName, "ScreenWidth", "", tempscreenwidth, 255, filename);
                            GetPrivateProfileString(sectionName, "Status", "", tempstatus, 255, filename);
                            GetPrivateProfileString(sectionName, "SystemName", "", tempsystemname, 255, filename);


                            // Builds a short summary of the row, used only in the log line if the
                            // insert fails.
                            mydata = id + " computerid; " +
                                   tempcaption + " Caption; " +
                                   tempdeviceid + " DeviceID ; " +
                                   tempmonitormanufacturer + " MonitorManufacturer; " +
                                   tempname + " Name;" +
                                   tempsystemname + " SystemName; ";

                            // Each insert has its own try, so one failing row is logged and the
                            // loop continues with the next section. The method still returns the
                            // table name in that case.
                            try
                            {
                                sql = @"insert into 
                                    DMO_desktopmonitorinfo(computerid,bandwidth,caption,description,deviceid,
                                                            displaytype,installdate,islocked,monitormanufacturer,
                                                            monitortype,name,pixelsperxlogicalinch,pixelsperylogicalinch,
                                                            screenheight,screenwidth,status,systemname,updatedate) 
                                    values(@id,@bandwith,@caption,@description,@deviceid,
                                            @displaytype,@installdate,@islocked,@monitormanufacturer,
                                            @monitortype,@name,@pixelsperxlogicalinch,@pixelsperylogicalinch,
                                            @screenheight,@screenwidth,@status,@systemname,@updatedate)";

                                // Every parameter name must match a placeholder in the insert
                                // text, including the spelling @bandwith. All string values are
                                // trimmed so later comparisons against these rows line up with the
                                // trimmed INI values.
                                System.Data.SqlClient.SqlParameter[] parameters ={
                                new System.Data.SqlClient.SqlParameter("@id",id),
                                new System.Data.SqlClient.SqlParameter("@bandwith",tempbandwidth.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@caption",tempcaption.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@description",tempdescription.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@deviceid",tempdeviceid.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@displaytype",tempdisplaytype.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@installdate",tempinstalldate.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@islocked",templislocked.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@monitormanufacturer",tempmonitormanufacturer.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@monitortype",tempmonitortype.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@name",tempname.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@pixelsperxlogicalinch",temppixelsperxlogicalinch.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@pixelsperylogicalinch",temppixelsperylogicalinch.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@screenheight",tempscreenheight.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@screenwidth",tempscreenwidth.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@status",tempstatus.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@systemname",tempsystemname.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@updatedate",time)};

                                cn.ExecuteNonQuery(sql, parameters);
                            }
                            catch
                            {
                                // The caught exception is discarded. The log line carries only the
                                // message text and the row summary.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg2", typeof(FrmInforMessage)) + mydata);
                            }
                        }
                    }
                }

                // Returns ",DMO_desktopmonitorinfo" only when sections exist and a new snapshot
                // was attempted. Without sections, or when all matched, it returns "".
                return winNum > 0 && isSame ? ",DMO_desktopmonitorinfo" : "";
            }
            catch (Exception err)
            {
                // Any other failure, such as a failed select, also ends with "". Inserts that
                // already ran before the failure are kept.
                logger.Write(ResourceLib.GetString("Com.ReadDmoDesktopMonitor.msg3", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            finally
            {
                // Closes the connection on every path that got past a successful Open, including
                // the returns inside the try.
                cn.Close();
            }
        }

        /// <summary>
        /// Compares the win32_diskdrive sections with the newest DMO_diskdriveinfo snapshot and
        /// inserts a new one when they differ, as the monitor reader does. In both outcomes it
        /// fills the caption column with a serial number taken from the Win32_PhysicalMedia
        /// sections whose Tag equals the drive's deviceid.
        /// </summary>
        private static string ReadDmoDiskDriver(string id, string filename, DateTime time)
        {
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                // If opening fails, the method logs and returns "", and the finally block below is
                // not reached.
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }

            try
            {
                bool isSame = false;
                string tableName = "win32_diskdrive";
                // Zero sections leave isSame false. The later repair step also requires winNum >
                // 0, so nothing is read or written and "" is returned.
                int winNum = GetPrivateProfileInt(tableName, "SUM", 0, filename);


                string sql = @"select * from DMO_diskdriveinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_diskdriveinfo where computerid='{0}')";

                // Quote doubling and null handling are the same as in the monitor reader's select.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));

                System.Data.DataTable dt = cn.ReadDataTable(sql);


                // Equal counts lead to a per-section search for a matching stored row. Different
                // counts, including an empty table, go straight to inserting.
                if (winNum > 0 && winNum == dt.Rows.Count)
                {
                    for (int i = 0; i < winNum; i++)
                    {
                        string sectionName = "win32_diskdrive" + i;

                        StringBuilder tempcaption = new StringBuilder(255);
                        StringBuilder tempdeviceid = new StringBuilder(255);
                        StringBuilder tempinterfacetype = new StringBuilder(255);
                        StringBuilder tempmanufacturer = new StringBuilder(255);
                        StringBuilder tempmediatype = new StringBuilder(255);
                        StringBuilder tempmodel = new StringBuilder(255);
                        StringBuilder tempname = new StringBuilder(255);
                        StringBuilder tempsize = new StringBuilder(255);

                        // Lowercase key names are read here, unlike the mixed-case keys of the
                        // monitor sections. The stored value for size lives in the csize column.
                        GetPrivateProfileString(sectionName, "caption", "", tempcaption, 255, filename);
                        GetPrivateProfileString(sectionName, "deviceid", "", tempdeviceid, 255, filename);
                        GetPrivateProfileString(sectionName, "interfacetype", "", tempinterfacetype, 255, filename);
                        GetPrivateProfileString(sectionName, "manufacturer", "", tempmanufacturer, 255, filename);
                        GetPrivateProfileString(sectionName, "mediatype", "", tempmediatype, 255, filename);
                        GetPrivateProfileString(sectionName, "model", "", tempmodel, 255, filename);
                        GetPrivateProfileString(sectionName, "name", "", tempname, 255, filename);
                        GetPrivateProfileString(sectionName, "size", "", tempsize, 255, filename);


                        // caption is read from each row but takes no part in the match, because
                        // the stored caption is replaced by a serial number and would not equal
                        // the INI caption.
                        isSame = true;
                        string caption = "";
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            caption = dt.Rows[n]["caption"].ToString();
                            string deviceid = dt.Rows[n]["deviceid"].ToString();
                            string interfacetype = dt.Rows[n]["interfacetype"].ToString();
                            string manufacturer = dt.Rows[n]["manufacturer"].ToString();
                            string mediatype = dt.Rows[n]["mediatype"].ToString();
                            string model = dt.Rows[n]["model"].ToString();
                            string name = dt.Rows[n]["name"].ToString();
                            string csize = dt.Rows[n]["csize"].ToString();

                            // Seven fields must all be equal, with size compared against csize.
                            // Only the INI side is trimmed, as in the monitor reader.
                            if (tempdeviceid.ToString().Trim() == deviceid && tempinterfacetype.ToString().Trim() == interfacetype && tempmanufacturer.ToString().Trim() == manufacturer && tempmediatype.ToString().Trim() == mediatype && tempmodel.ToString().Trim() == model && tempname.ToString().Trim() == name && tempsize.ToString().Trim() == csize)
                            {
                                isSame = false;
                                break;
                            }
                        }

                        if (isSame)
                        {
                            break;
                        }
                    }
                }
                else if (winNum > 0 && winNum != dt.Rows.Count)
                {
                    isSame = true;
                }

                // An unchanged snapshot gets no new rows. Instead its stored rows may have their
                // caption filled in with a serial number.
                if (!isSame)
                {
                    if (winNum > 0 && dt.Rows.Count > 0)
                    {
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            // int.Parse throws if autoid is null or not an integer. The outer
                            // catch then logs and returns "" for the whole method.
                            int autoid = int.Parse(dt.Rows[n]["autoid"].ToString());
                            string deviceid = dt.Rows[n]["deviceid"].ToString();
                            string caption = dt.Rows[n]["caption"].ToString();
                            string model = dt.Rows[n]["model"].ToString();

                            // Only rows whose caption is empty, or still equal to the model text,
                            // are candidates. A row that already holds a different caption is left
                            // alone.
                            if (caption == "" || caption == model)
                            {
                                // These buffers are created once per stored row and reused across
                                // the section loop. After the loop they hold the values of the
                                // matching section, or of the last section read if none matched.
                                StringBuilder tempSerialNumber = new StringBuilder(255);
                                StringBuilder tempTag = new StringBuilder(255);
                                string tempcaption2 = "";

                                #region 获取PhysicalMedia SerialNumber
                                try
                                {
                                    string tableName2 = "Win32_PhysicalMedia";
                                    // Win32_PhysicalMedia has its own SUM count. When it is 0, the
                                    // buffers stay empty and no update happens.
                                    int winNum2 = GetPrivateProfileInt(tableName2, "SUM", 0, filename);
                                    for (int i = 0; i < winNum2; i++)
                                    {
                                        string sectionName2 = "Win32_PhysicalMedia" + i;

                                        GetPrivateProfileString(sectionName2, "SerialNumber", "", tempSerialNumber, 255, filename);
                                        GetPrivateProfileString(sectionName2, "Tag", "", tempTag, 255, filename);

                                        // The stored deviceid is compared untrimmed against the
                                        // trimmed Tag. tempcaption2 receives the trimmed serial
                                        // number of the first matching section.
                                        if (deviceid.ToString() == tempTag.ToString().Trim())
                                        {
                                            tempcaption2 = tempSerialNumber.ToString().Trim();
                                            break;
                                        }
                                    }
                                }
                                catch (Exception err)
                                {
                                    // A failure while reading the media sections is logged and
                                    // does not stop the other rows. The update check below still
                                    // runs with whatever the buffers hold.
                                    logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg2", typeof(FrmInforMessage)) + err.Message);
                                }
                                #endregion

                                // The update runs when the buffers hold a non-empty SerialNumber
                                // and Tag, and it writes tempcaption2. Example: one media section
                                // with Tag equal to the deviceid and a non-empty serial sets that
                                // serial as the caption of the row with this autoid.
                                if (tempSerialNumber.ToString().Trim() != "" && tempTag.ToString().Trim() != "")
                                {
                                    // autoid is an int from int.Parse, so concatenating it only
                                    // inserts digits. The caption itself is passed as a parameter.
                                    string sql2 = "UPDATE DMO_diskdriveinfo SET caption = @caption WHERE autoid = " + autoid + "";
                                    System.Data.SqlClient.SqlParameter[] parameters2 = { new System.Data.SqlClient.SqlParameter("@caption", tempcaption2) };
                                    cn.ExecuteNonQuery(sql2, parameters2);
                                }
                            }
                        }
                    }
                }

                if (isSame)
                {
                    // The insert path reads every section again and adds geometry fields that took
                    // no part in the comparison.
                    for (int i = 0; i < winNum; i++)
                    {
                        string mydata = "";
                        string sectionName = "win32_diskdrive" + i;
                        string tempcaption2 = "";

                        StringBuilder tempcomputerid = new StringBuilder(255);
                        GetPrivateProfileString(sectionName, "computerid", "", tempcomputerid, 255, filename);

                        // Sections without a computerid key are skipped, as in the monitor reader.
                        if (tempcomputerid.ToString() != "")
                        {
                            StringBuilder tempdeviceid = new StringBuilder(255);
                            StringBuilder tempinterfacetype = new StringBuilder(255);
                            StringBuilder tempmanufacturer = new StringBuilder(255);
                            StringBuilder tempmediatype = new StringBuilder(255);
                            StringBuilder tempmodel = new StringBuilder(255);
                            StringBuilder tempname = new StringBuilder(255);
                            StringBuilder tempscsibus = new StringBuilder(255);
                            StringBuilder tempsectorspertrack = new StringBuilder(255);
                            StringBuilder tempsignature = new StringBuilder(255);
                            StringBuilder tempsize = new StringBuilder(255);
                            StringBuilder tempcomment = new StringBuilder(255);
                            // The five integer fields come from GetPrivateProfileInt, which yields
                            // 0 for a missing key. Such a missing value is stored as 0, not as
                            // null.
                            int tempbytespersector = 0;
                            int temptotalcylinders = 0;
                            int temptotalheads = 0;
                            int temptotalsectors = 0;
                            int temptotaltracks = 0;

                            GetPrivateProfileString(sectionName, "deviceid", "", tempdeviceid, 255, filename);
                            GetPrivateProfileString(sectionName, "interfacetype", "", tempinterfacetype, 255, filename);
                            GetPrivateProfileString(sectionName, "manufacturer", "", tempmanufacturer, 255, filename);
                            GetPrivateProfileString(sectionName, "mediatype", "", tempmediatype, 255, filename);
                            GetPrivateProfileString(sectionName, "model", "", tempmodel, 255, filename);
                            GetPrivateProfileString(sectionName, "name", "", tempname, 255, filename);
                            GetPrivateProfileString(sectionName, "scsibus", "", tempscsibus, 255, filename);
                            GetPrivateProfileString(sectionName, "sectorspertrack", "", tempsectorspertrack, 255, filename);
                            GetPrivateProfileString(sectionName, "signature", "", tempsignature, 255, filename);
                            GetPrivateProfileString(sectionName, "size", "", tempsize, 255, filename);
                            GetPrivateProfileString(sectionName, "comment", "", tempcomment, 255, filename);
                            tempbytespersector = GetPrivateProfileInt(sectionName, "bytespersector", 0, filename);
                            temptotalcylinders = GetPrivateProfileInt(sectionName, "totalcylinders", 0, filename);
                            temptotalheads = GetPrivateProfileInt(sectionName, "totalheads", 0, filename);
                            temptotalsectors = GetPrivateProfileInt(sectionName, "totalsectors", 0, filename);
                            temptotaltracks = GetPrivateProfileInt(sectionName, "totaltracks", 0, filename);

                            #region 获取PhysicalMedia SerialNumber

                            // The serial number lookup from the repair step is repeated with fresh
                            // buffers for each media section. Both sides are trimmed here, and the
                            // first Tag equal to this drive's deviceid wins.
                            try
                            {
                                string tableName2 = "Win32_PhysicalMedia";
                                int winNum2 = GetPrivateProfileInt(tableName2, "SUM", 0, filename);
                                for (int n = 0; n < winNum2; n++)
                                {
                                    string sectionName2 = "Win32_PhysicalMedia" + n;

                                    StringBuilder tempSerialNumber = new StringBuilder(255);
                                    StringBuilder tempTag = new StringBuilder(255);

                                    GetPrivateProfileString(sectionName2, "SerialNumber", "", tempSerialNumber, 255, filename);
                                    GetPrivateProfileString(sectionName2, "Tag", "", tempTag, 255, filename);

                                    if (tempdeviceid.ToString().Trim() == tempTag.ToString().Trim())
                                    {
                                        // When no Tag matches, tempcaption2 stays "" and the row
                                        // is inserted with an empty caption. A later run with an
                                        // unchanged snapshot can then fill it in through the
                                        // repair step.
                                        tempcaption2 = tempSerialNumber.ToString().Trim();
                                        break;
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg2", typeof(FrmInforMessage)) + err.Message);
                            }

                            #endregion


                            // This summary goes into the log only when the insert fails. It starts
                            // with the table name because this log line also carries the exception
                            // message.
                            mydata = "DMO_diskdriveinfo！" + id + " computerid; " +
                                                                tempcaption2 + " caption; " +
                                                                tempdeviceid + "deviceid ; " +
                                                                tempinterfacetype + " interfacetype; " +
                                                                tempmanufacturer + " manufacturer; " +
                                                                tempmediatype + " mediatype; " +
                                                                tempmodel + " model; " +
                                                                tempname + " name; " +
                                                                tempscsibus + " scsibus; " +
                                                                tempsectorspertrack + " sectorspertrack; " +
                                                                tempsignature + " signature; " +
                                                                tempsize + " size; " +
                                                                tempcomment + " comment; ";

                            try
                            {
                                // The INI key size is written to the csize column, which is the
                                // column the comparison above reads back.
                                sql = @"insert into 
                                    DMO_diskdriveinfo(computerid,bytespersector,caption,deviceid,
                                                        interfacetype,manufacturer,mediatype,model,name,
                                                        scsibus,sectorspertrack,signature,csize,
                                                        totalcylinders,totalheads,totalsectors,totaltracks,comment,updatedate) 
                                    values(@id,@bytespersector,@caption,@deviceid,
                                            @interfacetype,@manufacturer,@mediatype,@model,@name,
                                            @scsibus,@sectorspertrack,@signature,@csize,
                                            @totalcylinders,@totalheads,@totalsectors,@totaltracks,@comment,@updatedate)";

                                // The caption parameter receives the serial number from
                                // Win32_PhysicalMedia rather than any caption key, since no
                                // caption key is read on this path.
                                System.Data.SqlClient.SqlParameter[] parameters ={
                                new System.Data.SqlClient.SqlParameter("@id",id),
                                new System.Data.SqlClient.SqlParameter("@bytespersector",tempbytespersector),
                                new System.Data.SqlClient.SqlParameter("@caption",tempcaption2),
                                new System.Data.SqlClient.SqlParameter("@deviceid",tempdeviceid.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@interfacetype",tempinterfacetype.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@manufacturer",tempmanufacturer.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@mediatype",tempmediatype.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@model",tempmodel.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@name",tempname.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@scsibus",tempscsibus.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@sectorspertrack",tempsectorspertrack.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@signature",tempsignature.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@csize",tempsize.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@totalcylinders",temptotalcylinders),
                                new System.Data.SqlClient.SqlParameter("@totalheads",temptotalheads),
                                new System.Data.SqlClient.SqlParameter("@totalsectors",temptotalsectors),
                                new System.Data.SqlClient.SqlParameter("@totaltracks",temptotaltracks),
                                new System.Data.SqlClient.SqlParameter("@comment",tempcomment.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@updatedate",time)};

                                cn.ExecuteNonQuery(sql, parameters);
                            }
                            catch (Exception err)
                            {
                                // A failing insert is logged with the row summary and the
                                // exception message, and the loop moves on to the next section.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg3", typeof(FrmInforMessage)) + mydata + err.Message);
                            }
                        }
                    }
                }

                // The table name is returned only when inserts were attempted. Updating captions
                // alone still returns "".
                return winNum > 0 && isSame ? ",DMO_diskdriveinfo" : "";
            }
            catch (Exception err)
            {
                // This log line also includes the computer id, which helps tell the failing
                // computer apart when the outer catch fires.
                logger.Write(ResourceLib.GetString("Com.ReadDmoDiskDriver.msg4", typeof(FrmInforMessage)) + id + err.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Compares the win32_floppycontroller sections with the newest DMO_floppydriveinfo
        /// snapshot and inserts a full new snapshot when any section has no matching row or the
        /// counts differ. It follows the same flow as the monitor reader, with three comparison
        /// fields.
        /// </summary>
        private static string ReadDmoFloppyDriver(string id, string filename, DateTime time)
        {
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                // An open failure is logged and returns "" without reaching the finally block.
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }

            try
            {
                bool isSame = false;
                string tableName = "win32_floppycontroller";
                // The section count comes from the SUM key of the win32_floppycontroller section,
                // and the rows go into DMO_floppydriveinfo. A count of 0 means nothing is
                // inserted.
                int winNum = GetPrivateProfileInt(tableName, "SUM", 0, filename);


                string sql = @"select * 
                                from DMO_floppydriveinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_floppydriveinfo where computerid='{0}')";

                // The id is quote-doubled and null becomes "", as in the other readers.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));

                System.Data.DataTable dt = cn.ReadDataTable(sql);


                // With equal counts, each section looks for a stored row equal on deviceid,
                // manufacturer and name. The other fields written by the insert do not decide
                // whether a snapshot is new.
                if (winNum > 0 && winNum == dt.Rows.Count)
                {
                    for (int i = 0; i < winNum; i++)
                    {
                        string sectionName = "win32_floppycontroller" + i;

                        StringBuilder tempdeviceid = new StringBuilder(255);
                        StringBuilder tempmanufacturer = new StringBuilder(255);
                        StringBuilder tempname = new StringBuilder(255);

                        GetPrivateProfileString(sectionName, "deviceid", "", tempdeviceid, 255, filename);
                        GetPrivateProfileString(sectionName, "manufacturer", "", tempmanufacturer, 255, filename);
                        GetPrivateProfileString(sectionName, "name", "", tempname, 255, filename);


                        // The flag is reset for each section, and the first equal row clears it
                        // again.
                        isSame = true;
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            string deviceid = dt.Rows[n]["deviceid"].ToString();
                            string manufacturer = dt.Rows[n]["manufacturer"].ToString();
                            string name = dt.Rows[n]["name"].ToString();

                            // Trimmed INI values are compared against untrimmed stored values.
                            if (tempdeviceid.ToString().Trim() == deviceid && tempmanufacturer.ToString().Trim() == manufacturer && tempname.ToString().Trim() == name)
                            {
                                isSame = false;
                                break;
                            }
                        }

                        // The first section without a match ends the search and marks the snapshot
                        // as changed.
                        if (isSame)
                        {
                            break;
                        }
                    }
                }
                else if (winNum > 0 && winNum != dt.Rows.Count)
                {
                    // A count mismatch, including no stored rows at all, marks the snapshot as
                    // changed without comparing fields.
                    isSame = true;
                }

                if (isSame)
                {
                    // All sections are inserted again under the same updatedate, so the next
                    // comparison sees the whole set.
                    for (int i = 0; i < winNum; i++)
                    {
                        string mydata = "";
                        string sectionName = "win32_floppycontroller" + i;

                        StringBuilder tempcomputerid = new StringBuilder(255);
                        GetPrivateProfileString(sectionName, "computerid", "", tempcomputerid, 255, filename);

                        // Sections missing a computerid key are skipped, and the id argument is
                        // what gets stored.
                        if (tempcomputerid.ToString() != "")
                        {

                            StringBuilder tempcaption = new StringBuilder(255);
                            StringBuilder tempcompressionmethod = new StringBuilder(255);
                            StringBuilder tempdefaultblocksize = new StringBuilder(255);
                            StringBuilder tempdescription = new StringBuilder(255);
                            StringBuilder tempdeviceid = new StringBuilder(255);
                            StringBuilder tempmanufacturer = new StringBuilder(255);
                            StringBuilder tempmaxblocksize = new StringBuilder(255);
                            StringBuilder tempmaxmediasize = new StringBuilder(255);
                            StringBuilder tempminblocksize = new StringBuilder(255);
                            StringBuilder tempname = new StringBuilder(255);
                            StringBuilder tempstatus = new StringBuilder(255);
                            StringBuilder tempstatusinfo = new StringBuilder(255);
                            StringBuilder tempsystemname = new StringBuilder(255);
                            StringBuilder tempcomment = new StringBuilder(255);

                            // Fourteen string fields are read per section. The block sizes and
                            // media size are kept as trimmed text, not converted to numbers.
                            GetPrivateProfileString(sectionName, "caption", "", tempcaption, 255, filename);
                            GetPrivateProfileString(sectionName, "compressionmethod", "", tempcompressionmethod, 255, filename);
                            GetPrivateProfileString(sectionName, "defaultblocksize", "", tempdefaultblocksize, 255, filename);
                            GetPrivateProfileString(sectionName, "description", "", tempdescription, 255, filename);
                            GetPrivateProfileString(sectionName, "deviceid", "", tempdeviceid, 255, filename);
                            GetPrivateProfileString(sectionName, "manufacturer", "", tempmanufacturer, 255, filename);
                            GetPrivateProfileString(sectionName, "maxblocksize", "", tempmaxblocksize, 255, filename);
                            GetPrivateProfileString(sectionName, "maxmediasize", "", tempmaxmediasize, 255, filename);
                            GetPrivateProfileString(sectionName, "minblocksize", "", tempminblocksize, 255, filename);
                            GetPrivateProfileString(sectionName, "name", "", tempname, 255, filename);
                            GetPrivateProfileString(sectionName, "status", "", tempstatus, 255, filename);
                            GetPrivateProfileString(sectionName, "statusinfo", "", tempstatusinfo, 255, filename);
                            GetPrivateProfileString(sectionName, "systemname", "", tempsystemname, 255, filename);
                            GetPrivateProfileString(sectionName, "comment", "", tempcomment, 255, filename);

                            // This row summary is used only in the log message when the insert
                            // fails.
                            mydata = id + " computerid; " +
                                   tempcaption + " Caption; " +
                                   tempcompressionmethod + " compressionmethod ; " +
                                   tempdescription + " description; " +
                                   tempname + " Name;" +
                                   tempsystemname + " SystemName; ";

                            // Each insert is guarded on its own so that one failing row does not
                            // stop the remaining sections.
                            try
                            {
                                sql = @"insert into 
                                    DMO_floppydriveinfo(computerid,caption,compressionmethod,defaultblocksize,
                                                        description,deviceid,manufacturer,maxblocksize,maxmediasize,
                                                        minblocksize,name,status,statusinfo,systemname,comment,updatedate) 
                                    values(@id,@caption,@compressionmethod,@defaultblocksize,
                                            @description,@deviceid,@manufacturer,@maxblocksize,@maxmediasize,
                                            @minblocksize,@name,@status,@statusinfo,@systemname,@comment,@updatedate)";

                                // Parameter names match the placeholders in the insert text one
                                // for one, and updatedate takes the shared time of this run.
                                System.Data.SqlClient.SqlParameter[] parameters ={
                                new System.Data.SqlClient.SqlParameter("@id",id),
                                new System.Data.SqlClient.SqlParameter("@caption",tempcaption.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@compressionmethod",tempcompressionmethod.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@defaultblocksize",tempdefaultblocksize.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@description",tempdescription.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@deviceid",tempdeviceid.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@manufacturer",tempmanufacturer.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@maxblocksize",tempmaxblocksize.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@maxmediasize",tempmaxmediasize.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@minblocksize",tempminblocksize.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@name",tempname.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@status",tempstatus.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@statusinfo",tempstatusinfo.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@systemname",tempsystemname.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@comment",tempcomment.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@updatedate",time)};

                                cn.ExecuteNonQuery(sql, parameters);
                            }
                            catch
                            {
                                // The exception is dropped, and only the message text and row
                                // summary are logged.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg2", typeof(FrmInforMessage)) + mydata);
                            }
                        }
                    }
                }

                // Returns ",DMO_floppydriveinfo" when sections existed and a new snapshot was
                // attempted, otherwise "".
                return winNum > 0 && isSame ? ",DMO_floppydriveinfo" : "";
            }
            catch (Exception err)
            {
                // Select or other unexpected failures are logged and give "". Rows inserted before
                // the failure remain.
                logger.Write(ResourceLib.GetString("Com.ReadDmoFloppyDriver.msg3", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            finally
            {
                // Closes the connection opened at the start on every path through the try.
                cn.Close();
            }
        }
    }
}
