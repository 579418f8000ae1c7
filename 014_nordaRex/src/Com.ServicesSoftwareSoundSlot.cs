/*
 * Compares one computer's inventory, read from a profile file, with the newest snapshot stored in
 * SQL Server and writes a new snapshot when they differ. Services, sound devices and system slots
 * follow one pattern. Each reads the section's SUM count and loads the rows with the greatest
 * updatedate for the computer. If the counts differ, or some file entry has no matching row, it
 * inserts every file entry stamped with the given time and returns a ",table" fragment naming the
 * table written. Installed software always replaces the newest snapshot, parking the old rows in a
 * temporary table, and records the differences in a change-history table. Each method opens its
 * own connection, logs and swallows failures, and closes the connection in finally.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Text;
using DMS.Common;
using DMS.Common.App;
using DMS.CommonNr;
using System.Data.SqlClient;
using System.Data;
using System.Net.NetworkInformation;

namespace nordaRex
{
	public sealed partial class Com
	{
        /// <summary>
        /// Returns ",DMO_servicesInfo" when it wrote a new service snapshot for computer id. It
        /// returns "" when nothing changed, when SUM is zero or missing, or when the connection or
        /// the query failed. The file is expected to hold a win32_service section with SUM and
        /// numbered sections win32_service0 up to win32_service{SUM-1}.
        /// </summary>
        private static string ReadDmoServices(string id, string filename, DateTime time)
        {
            // The connection is opened in its own try so that an open failure can be logged and
            // answered with "" before the main try, whose finally closes the connection.
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            try
            {
                bool b = false;
                string returntext;
                int sum;
                string strtmp;
                // Concatenating with "" turns a null id into an empty string, and doubling single
                // quotes lets the value sit inside the quoted literals of the string-built select.
                // The parameterized inserts below use id as given.
                string sqlid = ("" + id).Replace("'", "''");

                string ssection = "win32_service";
                // GetPrivateProfileInt returns the default 0 when the section or key is absent, so
                // a missing section reads as no services.
                sum = GetPrivateProfileInt(ssection, "SUM", 0, filename);
                // Loads only the newest snapshot: the rows whose updatedate equals the greatest
                // updatedate stored for this computer. Older snapshots stay in the table and are
                // ignored here.
                strtmp = @"select * from DMO_servicesInfo                                 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_servicesInfo where computerid='{0}')";
                strtmp = string.Format(strtmp, sqlid);
                DataTable dt = cn.ReadDataTable(strtmp);
                // Entry-by-entry comparison runs only when the counts already agree; differing
                // counts are handled below without reading the entries. Example: SUM=3 against 3
                // stored rows, and the second file entry names a service not among the stored
                // names, so b becomes true and the loop stops at that entry.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        ssection = "win32_service" + i.ToString();
                        StringBuilder spid = new StringBuilder(255);
                        StringBuilder sname = new StringBuilder(255);
                        StringBuilder sstatus = new StringBuilder(255);
                        // Values longer than the 255-character buffer come back cut short. Only
                        // Name takes part in the comparison; ProcessId and status are read but not
                        // compared, so a change of status alone leaves b false.
                        GetPrivateProfileString(ssection, "ProcessId", "", spid, 255, filename);
                        GetPrivateProfileString(ssection, "Name", "", sname, 255, filename);
                        GetPrivateProfileString(ssection, "status", "", sstatus, 255, filename);
                        // b starts true for each entry and is cleared only when some stored row
                        // has the same name, so after the loop it is true exactly when an
                        // unmatched entry was found.
                        b = true;
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            string scid = dt.Rows[k]["ServicesID"].ToString();
                            string sname1 = dt.Rows[k]["name"].ToString();
                            string sstatus1 = dt.Rows[k]["status"].ToString();
                            // The file value is trimmed and the stored value is compared as
                            // stored; rows written by this method were trimmed on insert, so the
                            // two line up.
                            if (sname.ToString().Trim() == sname1)
                            {
                                b = false;
                                break;
                            }
                        }
                        if (b)
                        {
                            break;
                        }
                    }
                }
                // A count mismatch always counts as a change, for example SUM=4 against 3 stored
                // rows. With SUM of 0, b stays false and no empty snapshot is written.
                if (sum > 0 && sum != dt.Rows.Count)
                {
                    b = true;
                }

                // Writes the whole file list as a new snapshot, not just the differing entries.
                // All rows share updatedate = time, so the next call's max(updatedate) selects
                // exactly this set.
                if (b)//如果存在变更
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string errordesc = "";
                        ssection = "win32_service" + i.ToString();
                        StringBuilder sid1 = new StringBuilder(255);
                        // Sections without a computerid key are skipped; the stored computerid
                        // comes from the id argument, not from this key.
                        GetPrivateProfileString(ssection, "computerid", "", sid1, 255, filename);
                        if (sid1.ToString() != "")
                        {
                            StringBuilder spid = new StringBuilder(255);
                            StringBuilder sname = new StringBuilder(255);
                            StringBuilder sstatus = new StringBuilder(255);
                            GetPrivateProfileString(ssection, "ProcessId", "", spid, 255, filename);
                            GetPrivateProfileString(ssection, "Name", "", sname, 255, filename);
                            GetPrivateProfileString(ssection, "status", "", sstatus, 255, filename);
                            // Built before the insert so that the failure log can name the entry.
                            // The catch below logs it without the exception message and goes on
                            // with the next entry.
                            errordesc = "" + id + " computerid; " + spid + " ProcessId; " + sname + " name; " + sstatus + " status; ";
                            try
                            {
                                //插入DMO_servicesInfo
                                strtmp = @"insert into 
                                    DMO_servicesInfo(computerid,ServicesId,Name,status,updatedate) 
                                    values(@id,@ServicesId,@Name,@status,@updatedate)";
                                SqlParameter[] sqlpara ={new SqlParameter("@id",id)
                                , new SqlParameter("@ServicesId",spid.ToString().Trim())
                                , new SqlParameter("@name",sname.ToString().Trim())
                                , new SqlParameter("@status",sstatus.ToString().Trim())
                                , new SqlParameter("@updatedate",time)
                                                       };
                                // A failed insert does not reset b, so the return value still
                                // names the table even if some or all rows were not written.
                                cn.ExecuteNonQuery(strtmp, sqlpara);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg2", typeof(FrmInforMessage)) + errordesc);
                            }
                        }
                    }
                }
                // Non-empty only when sum > 0 and b, which are exactly the cases in which the
                // insert loop ran.
                if (sum > 0 && b)
                {
                    returntext = ",DMO_servicesInfo";
                }
                else
                {
                    returntext = "";
                }
                return returntext;
            }
            catch (Exception err)
            {
                // A failure while reading the file or running the select ends the method with ""
                // after logging; rows already inserted stay in place.
                logger.Write(ResourceLib.GetString("Com.ReadDmoServices.msg3", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }
        /// <summary>
        /// 软件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="time"></param>
        private static void ReadDmoSoftwareSuiteAndSoftChangehis(string id, string filename, DateTime time)
        {
            // Opens its own connection; if opening fails, the error is logged and the method
            // returns with nothing changed.
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg1", typeof(FrmInforMessage)) + err.Message);
                return;
            }
            try
            {
                string ssection = "win32_installedsoftware";
                // SUM of win32_installedsoftware gives the count of numbered sections
                // win32_installedsoftware0 onward, or 0 when it is missing.
                int sum = GetPrivateProfileInt(ssection, "SUM", 0, filename);

                string strtmp = "";
                string sqlid = ("" + id).Replace("'", "''");

                //先清空DMO_softwaresuiteinfo_tmp
                strtmp = "delete from DMO_softwaresuiteinfo_tmp where computerid='" + sqlid + "'";
                // Clears this computer's rows from the temporary table so that it will hold only
                // the snapshot copied next; rows of other computers are untouched.
                cn.ExecuteNonQuery(strtmp);

                //将DMO_softwaresuiteinfo换入DMO_softwaresuiteinfo_tmp
                strtmp = @"insert into DMO_softwaresuiteinfo_tmp 
                                select * 
                                from DMO_softwaresuiteinfo 
                                where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_softwaresuiteinfo where computerid='{0}')";
                // INSERT with SELECT * and no column list matches columns by position, so the copy
                // depends on DMO_softwaresuiteinfo_tmp having the same columns in the same order
                // as DMO_softwaresuiteinfo. Only this computer's newest snapshot is copied.
                strtmp = string.Format(strtmp, sqlid);
                cn.ExecuteNonQuery(strtmp);

                //删除DMO_softwaresuiteinfo中本次采集的记录
                strtmp = @"delete from DMO_softwaresuiteinfo 
                            where computerid='{0}' 
                            and updatedate=(select max(updatedate) 
                            from DMO_softwaresuiteinfo where computerid='{0}')";
                // With the old newest snapshot saved in the temporary table, it is removed from
                // the main table so that the file's entries replace it. This runs on every call,
                // whether or not anything changed.
                strtmp = string.Format(strtmp, sqlid);
                cn.ExecuteNonQuery(strtmp);
                //重新从配置文件中读取数据,并插入DMO_softwaresuiteinfo中
                for (int i = 0; i < sum; i++)
                {
                    string errordesc = "";
                    ssection = "win32_installedsoftware" + i.ToString();
                    StringBuilder sid1 = new StringBuilder(255);
                    // Only sections with a computerid key are inserted; each row takes computerid
                    // from the id argument and updatedate from time.
                    GetPrivateProfileString(ssection, "computerid", "", sid1, 255, filename);
                    if (sid1.ToString() != "")
                    {
                        StringBuilder sDisplayName = new StringBuilder(255);
                        StringBuilder sDisplayVersion = new StringBuilder(255);
                        StringBuilder sInstalldate = new StringBuilder(255);
                        StringBuilder sInstallsource = new StringBuilder(255);
                        StringBuilder sUninstallString = new StringBuilder(255);
                        GetPrivateProfileString(ssection, "DisplayName", "", sDisplayName, 255, filename);
                        GetPrivateProfileString(ssection, "DisplayVersion", "", sDisplayVersion, 255, filename);
                        GetPrivateProfileString(ssection, "InstallDate", "", sInstalldate, 255, filename);
                        GetPrivateProfileString(ssection, "InstallSource", "", sInstallsource, 255, filename);
                        GetPrivateProfileString(ssection, "UninstallString", "", sUninstallString, 255, filename);

                        // Single quotes are stripped from the display name before it is stored.
                        // The comparisons below strip them from the previous snapshot's names as
                        // well, so both sides compare alike.
                        sDisplayName = sDisplayName.Replace("'", "");

                        // Holds every value read for the entry so that a failed insert can be
                        // logged with its data.
                        errordesc = "DMO_softwaresuiteinfo！" + id + " computerid; " + sDisplayName + " name; " + sDisplayVersion + " version ; " + sInstalldate + " InstallDate; " + sInstallsource + " comment; " + sUninstallString + " UninstallString;  ";
                        try
                        {
                            strtmp = @"insert into 
                                    DMO_softwaresuiteinfo(computerid,version,name,installdate,uninstallstring,comment,updatedate) 
                                    values(@id,@version,@name,@installdate,@uninstallstring,@comment,@updatedate)";
                            // Only computerid, version, name, installdate, uninstallstring,
                            // comment (filled from InstallSource) and updatedate are set here. The
                            // other columns that the history inserts read come from whatever the
                            // table holds, and DBNull becomes "" through ToString.
                            SqlParameter[] sqlpara ={new SqlParameter("@id",id)
                                                        ,new SqlParameter("@version",sDisplayVersion.ToString().Trim())
                                                        ,new SqlParameter("@name",sDisplayName.ToString().Trim())
                                                        ,new SqlParameter("@installdate",sInstalldate.ToString().Trim())
                                                        ,new SqlParameter("@uninstallstring",sUninstallString.ToString().Trim())
                                                        ,new SqlParameter("@comment",sInstallsource.ToString().Trim())
                                                        ,new SqlParameter("@updatedate",time)
                                                       };
                            cn.ExecuteNonQuery(strtmp, sqlpara);
                        }
                        catch (Exception err)
                        {
                            // A failed row is logged with its values and the exception, and the
                            // loop continues with the next entry.
                            logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg2", typeof(FrmInforMessage)) + errordesc + err.Message);
                        }
                    }
                }
                strtmp = @"select * 
                            from DMO_softwaresuiteinfo 
                            where computerid='{0}' 
                            and updatedate=(select max(updatedate) 
                            from DMO_softwaresuiteinfo where computerid='{0}')";
                strtmp = string.Format(strtmp, sqlid);
                // dt1 is the new snapshot, the newest rows now in the main table. If no row was
                // inserted, for example with SUM of 0, max(updatedate) falls back to the next
                // older snapshot still stored, and dt1 holds that one or nothing.
                DataTable dt1 = cn.ReadDataTable(strtmp);
                //对比DMO_softwaresuiteinfo_tmp和DMO_softwaresuiteinfo,查找变更信息
                strtmp = @"select * 
                            from DMO_softwaresuiteinfo_tmp 
                            where computerid='{0}' and updatedate=(select max(updatedate) 
                            from DMO_softwaresuiteinfo_tmp where computerid='{0}')";
                strtmp = string.Format(strtmp, sqlid);
                // dt is the previous snapshot. After the clearing above, the temporary table holds
                // for this computer only the copy made at the start of this call.
                DataTable dt = cn.ReadDataTable(strtmp);
                // When there was no previous snapshot, as on a computer's first collection, no
                // history rows are written.
                if (dt.Rows.Count > 0)
                {
                    // Both change-type texts come from ResourceLib. changetype labels previous
                    // rows missing from the new snapshot, and ADDchangetype labels new rows
                    // missing from the previous one.
                    string changetype = ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg8", typeof(FrmInforMessage));
                    string ADDchangetype = ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg9", typeof(FrmInforMessage));
                    bool bresult = false;
                    try
                    {
                        // Each previous row is matched against the new rows on name and version
                        // only; installdate, uninstallstring and comment are read but not
                        // compared. Example: version 1.0 in dt and 2.0 in dt1 under the same name
                        // gives one history row in each direction.
                        foreach (DataRow dr in dt.Rows)
                        {
                            bresult = true;
                            string version = dr["version"].ToString();
                            string name = dr["name"].ToString().Replace("'", "");
                            string installdate = dr["installdate"].ToString();
                            string uninstallstring = dr["uninstallstring"].ToString();
                            string comment = dr["comment"].ToString();
                            foreach (DataRow drs in dt1.Rows)
                            {
                                string version1 = drs["version"].ToString();
                                string name1 = drs["name"].ToString();
                                string installdate1 = drs["installdate"].ToString();
                                string uninstallstring1 = drs["uninstallstring"].ToString();
                                string comment1 = drs["comment"].ToString();
                                // Matching is exact, case-sensitive string equality, so the same
                                // name with two versions counts as two separate entries.
                                if (version1 == version && name1 == name)
                                {
                                    bresult = false;
                                    break;
                                }
                            }
                            // This previous-snapshot row has no counterpart in the new snapshot,
                            // so it is written to the history with changetype.
                            if (bresult)
                            {
                                try
                                {
                                    strtmp = @"insert into 
                                        DMO_softchangehis(computerid,version,productid,publish,name,
                                                        registercompany,registeruser,installdate,uninstallstring,
                                                        clanguage,installlocation,comment,updatedate,changetype,changedate) 
                                        values(@computerid,@version,@productid,@publish,@name,
                                                @registercompany,@registeruser,@installdate,@uninstallstring,
                                                @clanguage,@installlocation,@comment,@updatedate,@changetype,@changedate)";
                                    // All values come from the previous-snapshot row. updatedate
                                    // keeps that row's stored date converted to a string, and
                                    // changedate records the time of this collection.
                                    SqlParameter[] sqlpara ={new SqlParameter("@computerid",id)
                                                        ,new SqlParameter("@version",version)
                                                        ,new SqlParameter("@productid",dr["productid"].ToString())
                                                        ,new SqlParameter("@publish",dr["publish"].ToString())
                                                        ,new SqlParameter("@name",name)
                                                        ,new SqlParameter("@registercompany",dr["registercompany"].ToString())
                                                        ,new SqlParameter("@registeruser",dr["registeruser"].ToString())
                                                        ,new SqlParameter("@installdate",installdate)
                                                        ,new SqlParameter("@uninstallstring",uninstallstring)
                                                        ,new SqlParameter("@clanguage",dr["clanguage"].ToString())
                                                        ,new SqlParameter("@installlocation",dr["installlocation"].ToString())
                                                        ,new SqlParameter("@comment",comment)
                                                        ,new SqlParameter("@updatedate",dr["updatedate"].ToString())
                                                        ,new SqlParameter("@changetype",changetype)
                                                        ,new SqlParameter("@changedate",time)};
                                    cn.ExecuteNonQuery(strtmp, sqlpara);

                                }
                                catch (Exception err)
                                {
                                    // A failed history insert is logged and the loop moves on. The
                                    // enclosing catch only sees failures outside these inserts,
                                    // such as a missing column in a row.
                                    logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg3", typeof(FrmInforMessage)) + err.Message);
                                }
                            }
                        }

                    }
                    catch (Exception err)
                    {
                        logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg4", typeof(FrmInforMessage)) + err.Message);
                    }
                    // Second pass in the reverse direction: each new row absent from the previous
                    // snapshot is recorded with ADDchangetype. It runs even if the first pass
                    // ended early in its catch.
                    try
                    {
                        foreach (DataRow dr in dt1.Rows)
                        {
                            // bresult is reset for each new row and cleared only when a previous
                            // row has the same name and version.
                            bresult = true;
                            string version = dr["version"].ToString();
                            string name = dr["name"].ToString();
                            string installdate = dr["installdate"].ToString();
                            string uninstallstring = dr["uninstallstring"].ToString();
                            string comment = dr["comment"].ToString();

                            foreach (DataRow drs in dt.Rows)
                            {
                                string version1 = drs["version"].ToString();
                                string name1 = drs["name"].ToString().Replace("'", "");
                                string installdate1 = drs["installdate"].ToString();
                                string uninstallstring1 = drs["uninstallstring"].ToString();
                                string comment1 = drs["comment"].ToString();
                                if (version1 == version && name1 == name)
                                {
                                    bresult = false;
                                    break;
                                }
                            }
                            if (bresult)
                            {
                                try
                                {
                                    strtmp = @"insert into 
                                        DMO_softchangehis(computerid,version,productid,publish,name,
                                                        registercompany,registeruser,installdate,uninstallstring,
                                                        clanguage,installlocation,comment,updatedate,changetype,changedate) 
                                        values(@computerid,@version,@productid,@publish,@name,
                                                @registercompany,@registeruser,@installdate,@uninstallstring,
                                                @clanguage,@installlocation,@comment,@updatedate,@changetype,@changedate)";
                                    // Same column set as the first pass, but the values come from
                                    // the new-snapshot row and the change type is ADDchangetype.
                                    SqlParameter[] sqlpara ={new SqlParameter("@computerid",id)
                                                        ,new SqlParameter("@version",version)
                                                        ,new SqlParameter("@productid",dr["productid"].ToString())
                                                        ,new SqlParameter("@publish",dr["publish"].ToString())
                                                        ,new SqlParameter("@name",name)
                                                        ,new SqlParameter("@registercompany",dr["registercompany"].ToString())
                                                        ,new SqlParameter("@registeruser",dr["registeruser"].ToString())
                                                        ,new SqlParameter("@installdate",installdate)
                                                        ,new SqlParameter("@uninstallstring",uninstallstring)
                                                        ,new SqlParameter("@clanguage",dr["clanguage"].ToString())
                                                        ,new SqlParameter("@installlocation",dr["installlocation"].ToString())
                                                        ,new SqlParameter("@comment",comment)
                                                        ,new SqlParameter("@updatedate",dr["updatedate"].ToString())
                                                        ,new SqlParameter("@changetype",ADDchangetype)
                                                        ,new SqlParameter("@changedate",time)};
                                    cn.ExecuteNonQuery(strtmp, sqlpara);
                                }
                                catch (Exception err)
                                {
                                    logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg5", typeof(FrmInforMessage)) + err.Message);
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg6", typeof(FrmInforMessage)) + err.Message);
                    }
                }
            }
            catch (Exception err)
            {
                // Failures in the temporary-table steps or in the two selects end up here and are
                // logged with the computer id. Steps that already ran are not rolled back; a
                // failure after the delete, for example, leaves the previous snapshot only in the
                // temporary table.
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg7", typeof(FrmInforMessage)) + id + err.Message);
            }
            finally
            {
                cn.Close();
            }
        }
        /// <summary>
        /// 声卡
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filename"></param>
        /// <param name="time"></param>
        private static string ReadDmoSoundDevice(string id, string filename, DateTime time)
        {
            // Returns ",DMO_sounddeviceinfo" when a new sound-device snapshot was written, and ""
            // otherwise or on failure. It follows the compare-then-write pattern of the services
            // method, with an added marker row for computers that report no device.
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            try
            {
                bool b = false;
                string returntext;
                int sum;
                string strtmp;
                string sqlid = ("" + id).Replace("'", "''");
                string ssection = "win32_sounddevice";
                // SUM of win32_sounddevice counts the numbered sections win32_sounddevice0 onward;
                // a missing key reads as 0.
                sum = GetPrivateProfileInt(ssection, "SUM", 0, filename);
                strtmp = @"select * from DMO_sounddeviceinfo 
                                where computerid='{0}'and updatedate=
                                (select max(updatedate) from DMO_sounddeviceinfo where computerid='{0}')";
                strtmp = string.Format(strtmp, sqlid);
                // dt holds only the rows of this computer's newest snapshot.
                DataTable dt = cn.ReadDataTable(strtmp);
                // With no devices in the file, a single marker row with deviceid NODEVICE records
                // the empty state. It is skipped when the newest snapshot is already exactly that
                // one marker row, so repeated empty collections add nothing.
                if (sum == 0)//如果不存在
                {
                    if (dt.Rows.Count == 1 && dt.Rows[0]["deviceid"].ToString() == "NODEVICE")
                    {

                    }
                    else
                    {
                        strtmp = @"insert into 
                                    DMO_sounddeviceinfo(computerid,deviceid,updatedate) 
                                    values ('{0}','NODEVICE','{1}')";
                        // This insert formats sqlid and time into quoted literals, so the date
                        // text comes from DateTime.ToString under the current culture. The return
                        // value stays "" because sum is 0.
                        strtmp = string.Format(strtmp, sqlid, time);
                        cn.ExecuteNonQuery(strtmp);
                    }
                }
                // Example: the newest snapshot is the single NODEVICE marker row and the file now
                // has SUM=1. The counts match, the deviceid differs, so b becomes true and a real
                // snapshot is written.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        ssection = "win32_sounddevice" + i.ToString();
                        StringBuilder sdeviceid = new StringBuilder(255);
                        StringBuilder scaption = new StringBuilder(255);
                        StringBuilder smanufacturer = new StringBuilder(255);
                        StringBuilder sname = new StringBuilder(255);
                        GetPrivateProfileString(ssection, "deviceid", "", sdeviceid, 255, filename);
                        GetPrivateProfileString(ssection, "caption", "", scaption, 255, filename);
                        GetPrivateProfileString(ssection, "manufacturer", "", smanufacturer, 255, filename);
                        GetPrivateProfileString(ssection, "name", "", sname, 255, filename);

                        // A caption or name longer than 60 characters is cut to its first 60
                        // characters without trimming; a shorter one is trimmed. This is the same
                        // rule the insert below applies, so a stored value compares equal to the
                        // file value on the next run. Example: a 75-character caption is compared
                        // as its first 60 characters.
                        string scaption1 = (scaption.Length > 60) ? scaption.ToString().Substring(0, 60) : scaption.ToString().Trim();
                        string sname1 = (sname.Length > 60) ? sname.ToString().Substring(0, 60) : sname.ToString().Trim();

                        b = true;
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            string sdeviceid1 = dt.Rows[k]["deviceid"].ToString();
                            string scaption2 = dt.Rows[k]["caption"].ToString();
                            string smanufacturer2 = dt.Rows[k]["manufacturer"].ToString();
                            string sname2 = dt.Rows[k]["name"].ToString();
                            // An entry counts as present only when a single stored row matches all
                            // four of deviceid, caption, manufacturer and name; the stored values
                            // are compared as stored.
                            if (sdeviceid.ToString().Trim() == sdeviceid1 && scaption1.ToString().Trim() == scaption2 && smanufacturer.ToString().Trim() == smanufacturer2 && sname1.ToString().Trim() == sname2)
                            {
                                b = false;
                                break;
                            }
                        }
                        if (b)
                        {
                            break;
                        }
                    }
                }
                // Differing counts always count as a change, for example SUM=2 against 1 stored
                // row.
                if (sum > 0 && sum != dt.Rows.Count)
                {
                    b = true;
                }


                // Writes every file entry as a new snapshot, all rows sharing updatedate = time.
                if (b)//如果存在变更
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string errordesc = "";
                        ssection = "win32_sounddevice" + i.ToString();
                        StringBuilder sid1 = new StringBuilder(255);
                        GetPrivateProfileString(ssection, "computerid", "", sid1, 255, filename);
                        // Sections without a computerid key are skipped; the stored computerid is
                        // the id argument.
                        if (sid1.ToString() != "")
                        {
                            StringBuilder sdeviceid = new StringBuilder(255);
                            StringBuilder scaption = new StringBuilder(255);
                            StringBuilder smanufacturer = new StringBuilder(255);
                            StringBuilder sname = new StringBuilder(255);
                            StringBuilder scomment = new StringBuilder(255);
                            GetPrivateProfileString(ssection, "deviceid", "", sdeviceid, 255, filename);
                            GetPrivateProfileString(ssection, "caption", "", scaption, 255, filename);
                            GetPrivateProfileString(ssection, "manufacturer", "", smanufacturer, 255, filename);
                            GetPrivateProfileString(ssection, "name", "", sname, 255, filename);
                            // comment is stored but plays no part in the comparison, so a change
                            // in comment alone does not trigger a new snapshot.
                            GetPrivateProfileString(ssection, "comment", "", scomment, 255, filename);
                            errordesc = "" + id + " computerid; " + sdeviceid + " deviceid; " + scaption + " caption; " + smanufacturer + " manufacturer; " + sname + " name; ";
                            try
                            {
                                //插入DMO_sounddeviceinfo
                                strtmp = @"insert into 
                                    DMO_sounddeviceinfo(computerid,deviceid,caption,manufacturer,name,comment,updatedate) 
                                    values(@id,@deviceid,@caption,@manufacturer,@name,@comment,@updatedate)";
                                // caption and name follow the same 60-character rule as the
                                // comparison above; manufacturer is stored as read.
                                SqlParameter[] sqlpara ={new SqlParameter("@id",id)
                                                        ,new SqlParameter("@deviceid",sdeviceid.ToString().Trim())

                                                        ,new SqlParameter("@caption",(scaption.Length>60)?scaption.ToString().Substring(0,60):scaption.ToString().Trim())
                                                        ,new SqlParameter("@manufacturer",smanufacturer.ToString())
                                                        ,new SqlParameter("@name",(sname.Length>60)?sname.ToString().Substring(0,60):sname.ToString().Trim())

                                                        ,new SqlParameter("@comment",scomment.ToString().Trim())
                                                        ,new SqlParameter("@updatedate",time)
                                                       };
                                cn.ExecuteNonQuery(strtmp, sqlpara);
                            }
                            catch
                            {
                                // The failure is logged with the entry's values but without the
                                // exception message, and the loop continues.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg2", typeof(FrmInforMessage)) + errordesc);
                            }
                        }
                    }
                }
                // Non-empty only when entries were written. The NODEVICE marker insert still
                // returns "" because sum is 0 there.
                if (sum > 0 && b)
                {
                    returntext = ",DMO_sounddeviceinfo";
                }
                else
                {
                    returntext = "";
                }
                return returntext;
            }
            catch (Exception err)
            {
                // Failures in the file reads, the select or the marker insert end here, returning
                // "" after logging.
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg3", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Returns ",DMO_systemslotinfo" when the system-slot list in the file differs from the
        /// newest stored snapshot for computer id and was written as a new snapshot, and ""
        /// otherwise or on failure. Unlike the sound-device method, a SUM of 0 writes nothing.
        /// </summary>
        private static string ReadDmoSystemSlot(string id, string filename, DateTime time)
        {
            SqlServerConnection cn = new SqlServerConnection();
            try
            {
                cn.Open();
            }
            catch (Exception err)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg1", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            try
            {
                bool b = false;
                string returntext;
                int sum;
                string strtmp;
                string sqlid = ("" + id).Replace("'", "''");

                string ssection = "win32_systemslot";
                // SUM of win32_systemslot counts the numbered sections win32_systemslot0 onward; a
                // missing key reads as 0.
                sum = GetPrivateProfileInt(ssection, "SUM", 0, filename);
                // Selects only the rows of this computer's newest snapshot, the ones carrying the
                // greatest updatedate.
                strtmp = @"select * from DMO_systemslotinfo where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_systemslotinfo where computerid='{0}')";
                strtmp = string.Format(strtmp, sqlid);
                DataTable dt = cn.ReadDataTable(strtmp);
                // Runs only when the counts agree. Example: SUM=2 against 2 stored rows, and the
                // first entry's status differs from every stored row, so b becomes true and the
                // loop stops.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        ssection = "win32_systemslot" + i.ToString();
                        StringBuilder stag = new StringBuilder(255);
                        StringBuilder scaption = new StringBuilder(255);
                        StringBuilder sslotdesignation = new StringBuilder(255);
                        StringBuilder sstatus = new StringBuilder(255);
                        GetPrivateProfileString(ssection, "tag", "", stag, 255, filename);
                        GetPrivateProfileString(ssection, "caption", "", scaption, 255, filename);
                        GetPrivateProfileString(ssection, "slotdesignation", "", sslotdesignation, 255, filename);
                        GetPrivateProfileString(ssection, "status", "", sstatus, 255, filename);
                        b = true;
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            string stag1 = dt.Rows[k]["tag"].ToString();
                            string scaption1 = dt.Rows[k]["caption"].ToString();
                            string ssltdesignation1 = dt.Rows[k]["slotdesignation"].ToString();
                            string sstatus1 = dt.Rows[k]["status"].ToString();
                            // All four of tag, caption, slotdesignation and status must match
                            // within one stored row; comment is not compared.
                            if (stag.ToString().Trim() == stag1 && scaption.ToString().Trim() == scaption1 && sslotdesignation.ToString().Trim() == ssltdesignation1 && sstatus.ToString().Trim() == sstatus1)
                            {
                                b = false;
                                break;
                            }
                        }
                        if (b)
                        {
                            break;
                        }
                    }
                }
                // Differing counts always count as a change, for example SUM=5 against 4 stored
                // rows.
                if (sum > 0 && sum != dt.Rows.Count)
                {
                    b = true;
                }

                // Writes every file entry as a new snapshot with updatedate = time, so the next
                // call compares against this set.
                if (b)//如果存在变更
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string errordesc = "";
                        ssection = "win32_systemslot" + i.ToString();
                        StringBuilder sid1 = new StringBuilder(255);
                        GetPrivateProfileString(ssection, "computerid", "", sid1, 255, filename);
                        // Sections lacking a computerid key are skipped; the stored computerid is
                        // the id argument.
                        if (sid1.ToString() != "")
                        {
                            StringBuilder stag = new StringBuilder(255);
                            StringBuilder scaption = new StringBuilder(255);
                            StringBuilder sslotdesignation = new StringBuilder(255);
                            StringBuilder sstatus = new StringBuilder(255);
                            StringBuilder scomment = new StringBuilder(255);
                            GetPrivateProfileString(ssection, "tag", "", stag, 255, filename);
                            GetPrivateProfileString(ssection, "caption", "", scaption, 255, filename);
                            GetPrivateProfileString(ssection, "slotdesignation", "", sslotdesignation, 255, filename);
                            GetPrivateProfileString(ssection, "status", "", sstatus, 255, filename);
                            GetPrivateProfileString(ssection, "comment", "", scomment, 255, filename);
                            // Collects the entry's values so that a failed insert can be logged
                            // with them.
                            errordesc = "DMO_systemslotinfo！" + id + " computerid; " + stag + " tag; " + scaption + " caption ; " + sslotdesignation + " slotdesignation; " + sstatus + " status; " + scomment + " comment;  ";
                            try
                            {
                                //插入DMO_systemslotinfo
                                strtmp = @"insert into 
                                    DMO_systemslotinfo(computerid,tag,caption,slotdesignation,status,comment,updatedate) 
                                    values(@id,@tag,@caption,@slotdesignation,@status,@comment,@updatedate)";
                                // All text values are trimmed, matching the trimmed file values
                                // used in the comparison above.
                                SqlParameter[] sqlpara ={new SqlParameter("@id",id)
                                , new SqlParameter("@tag",stag.ToString().Trim())
                                , new SqlParameter("@caption",scaption.ToString().Trim())
                                , new SqlParameter("@slotdesignation",sslotdesignation.ToString().Trim())
                                , new SqlParameter("@status",sstatus.ToString().Trim())
                                , new SqlParameter("@comment",scomment.ToString().Trim())
                                , new SqlParameter("@updatedate",time)
                                                       };
                                cn.ExecuteNonQuery(strtmp, sqlpara);
                            }
                            catch
                            {
                                // Logs the entry without the exception message and continues with
                                // the next section.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg2", typeof(FrmInforMessage)) + errordesc);
                            }
                        }
                    }
                }
                // Non-empty only when sum > 0 and b, the cases in which the insert loop ran.
                if (sum > 0 && b)
                {
                    returntext = ",DMO_systemslotinfo";
                }
                else
                {
                    returntext = "";
                }
                return returntext;
            }
            catch (Exception err)
            {
                // Any failure outside the per-row inserts is logged and answered with "".
                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg3", typeof(FrmInforMessage)) + err.Message);
                return "";
            }
            finally
            {
                // Runs on every path after a successful open, including the early returns inside
                // the try.
                cn.Close();
            }
        }
	}	
}
