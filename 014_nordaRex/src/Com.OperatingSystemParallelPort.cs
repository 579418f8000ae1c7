/*
 * Synchronises two hardware-inventory tables with an INI snapshot file. Each method reads an entry
 * count from an unnumbered section and loads the newest stored batch for the computer. It then
 * decides whether the file differs from that batch. Only when it does are all file entries written
 * as a new batch stamped with the caller's time, so older batches stay in the table and the newest
 * one has the greatest updatedate. Each method opens its own connection, logs and swallows
 * failures, and returns its table name with a leading comma when a new batch was due, or an empty
 * string otherwise.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.ServiceProcess;
using System.Data;
using System.Data.SqlClient;
using System.Configuration.Install;
using Microsoft.Win32;
using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        /// <summary>
        /// Compares the operating-system entries in the INI file at filename with the newest stored
        /// batch for id. When they differ, it inserts every entry that has a computerid key as a
        /// new batch dated time. Returns ",DMO_OperatingSystemInfo" whenever the file was judged
        /// different, even if some inserts were skipped or failed. Returns "" when nothing
        /// differed, the file had no entries, or the connection or query failed.
        /// </summary>
        private static string ReadDmoOperatingSystem(string id, string filename, DateTime time)
        {
            // The connection belongs to this call alone; it is opened here and closed in the
            // finally block further down.
            SqlServerConnection sqlcon = new SqlServerConnection();
            try
            {
                // If Open throws, the method logs and returns "" before the try/finally below is
                // entered, so Close is not called on that path.
                sqlcon.Open();
            }
            catch (Exception ex1)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg1", typeof(FrmInforMessage)) + ex1.Message);
                return "";
            }
            try
            {
                // flag ends true when the file must be written as a new batch. It starts false, so
                // a SUM of 0 leads to no insert and an empty result.
                bool flag = false;
                string sql;
                string section = "win32_operatingsystem";
                // SUM in the unnumbered section gives how many numbered sections follow,
                // win32_operatingsystem0 up to win32_operatingsystem(SUM-1). A missing key or file
                // yields the default 0.
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);

                // Selects only the rows that share the newest updatedate for this computer. That
                // is the last batch written, because every row of a batch gets the same time value
                // in the insert below.
                sql = @"select * 
                                from DMO_OperatingSystemInfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_OperatingSystemInfo where computerid='{0}')";
                // The id is placed in the text as a literal, so each single quote is doubled to
                // keep it inside the quoted string. A null id is turned into an empty string
                // first, so Replace is never called on null.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));
                DataTable dt = sqlcon.ReadDataTable(sql);

                // The field-by-field check only runs when the file and the stored batch hold the
                // same number of entries. Differing counts mark the batch as changed straight away
                // in the else branch.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    // Each file entry must find some stored row with identical values. The first
                    // entry that finds none sets flag and ends the scan. Example: SUM=2 and two
                    // stored rows; entry 0 matches row 1 and entry 1 matches neither, so flag is
                    // true after i=1. The match is not one-to-one: two identical entries can both
                    // match the same row.
                    for (int i = 0; i < sum; i++)
                    {
                        string seName = "win32_operatingsystem" + i;
                        // 255-character buffers: GetPrivateProfileString copies at most 254
                        // characters plus the terminator, so longer values are cut. A missing key
                        // leaves the empty default.
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder bootdevice = new StringBuilder(255);
                        StringBuilder buildnumber = new StringBuilder(255);
                        StringBuilder buildtype = new StringBuilder(255);
                        StringBuilder codeset = new StringBuilder(255);
                        StringBuilder csdversion = new StringBuilder(255);
                        StringBuilder description = new StringBuilder(255);
                        StringBuilder installdate = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder serialnumber = new StringBuilder(255);
                        StringBuilder systemdevice = new StringBuilder(255);
                        StringBuilder systemdirectory = new StringBuilder(255);
                        StringBuilder systemdrive = new StringBuilder(255);
                        StringBuilder version = new StringBuilder(255);
                        StringBuilder windowsdirectory = new StringBuilder(255);

                        // Only these fifteen keys take part in the comparison. A change in free
                        // memory, process counts, LastBootUpTime or any other unread key does not
                        // by itself cause a new batch.
                        GetPrivateProfileString(seName, "name", "", name, 255, filename);
                        GetPrivateProfileString(seName, "bootdevice", "", bootdevice, 255, filename);
                        GetPrivateProfileString(seName, "buildnumber", "", buildnumber, 255, filename);
                        GetPrivateProfileString(seName, "buildtype", "", buildtype, 255, filename);
                        GetPrivateProfileString(seName, "codeset", "", codeset, 255, filename);
                        GetPrivateProfileString(seName, "csdversion", "", csdversion, 255, filename);
                        GetPrivateProfileString(seName, "description", "", description, 255, filename);
                        GetPrivateProfileString(seName, "InstallDate", "", installdate, 255, filename);
                        GetPrivateProfileString(seName, "manufacturer", "", manufacturer, 255, filename);
                        GetPrivateProfileString(seName, "serialnumber", "", serialnumber, 255, filename);
                        GetPrivateProfileString(seName, "systemdevice", "", systemdevice, 255, filename);
                        GetPrivateProfileString(seName, "systemdirectory", "", systemdirectory, 255, filename);
                        GetPrivateProfileString(seName, "systemdrive", "", systemdrive, 255, filename);
                        GetPrivateProfileString(seName, "version", "", version, 255, filename);
                        GetPrivateProfileString(seName, "windowsdirectory", "", windowsdirectory, 255, filename);
                        
                        // An entry counts as a miss until a matching row clears flag. The flag is
                        // reset for every entry, so a match found for an earlier entry does not
                        // carry over.
                        flag = true;
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // ToString on a DBNull value gives an empty string, so a NULL stored
                            // value matches an empty or missing INI key. A column missing from the
                            // result throws and ends in the outer catch.
                            string name1 = dt.Rows[j]["name"].ToString();
                            string bootdevice1 = dt.Rows[j]["bootdevice"].ToString();
                            string buildnumber1 = dt.Rows[j]["buildnumber"].ToString();
                            string buildtype1 = dt.Rows[j]["buildtype"].ToString();
                            string codeset1 = dt.Rows[j]["codeset"].ToString();
                            string csdversion1 = dt.Rows[j]["csdversion"].ToString();
                            string description1 = dt.Rows[j]["description"].ToString();
                            string installdate1 = dt.Rows[j]["InstallDate"].ToString();
                            string manufacturer1 = dt.Rows[j]["manufacturer"].ToString();
                            string serialnumber1 = dt.Rows[j]["serialnumber"].ToString();
                            string systemdevice1 = dt.Rows[j]["systemdevice"].ToString();
                            string systemdirectory1 = dt.Rows[j]["systemdirectory"].ToString();
                            string systemdrive1 = dt.Rows[j]["systemdrive"].ToString();
                            string version1 = dt.Rows[j]["version"].ToString();
                            string windowsdirectory1 = dt.Rows[j]["windowsdirectory"].ToString();

                            // File values are trimmed before comparing, while stored values are
                            // compared exactly as read. The == on strings is ordinal and
                            // case-sensitive, so a difference only in letter case also counts as a
                            // change.
                            if (name.ToString().Trim() == name1 && bootdevice.ToString().Trim() == bootdevice1
                                && buildnumber.ToString().Trim() == buildnumber1 && buildtype.ToString().Trim() == buildtype1
                                && codeset.ToString().Trim() == codeset1 && csdversion.ToString().Trim() == csdversion1
                                && description.ToString().Trim() == description1 && installdate.ToString().Trim() == installdate1
                                && manufacturer.ToString().Trim() == manufacturer1 && serialnumber.ToString().Trim() == serialnumber1
                                && systemdevice.ToString().Trim() == systemdevice1 && systemdirectory.ToString().Trim() == systemdirectory1
                                && systemdrive.ToString().Trim() == systemdrive1 && version.ToString().Trim() == version1
                                && windowsdirectory.ToString().Trim() == windowsdirectory1)
                            {
                                flag = false;
                                break;
                            }
                        }
                        // One unmatched entry is enough to rewrite the whole batch, so the
                        // remaining entries are not checked.
                        if (flag)
                            break;
                    }
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                    flag = true;
                // A changed snapshot is written in full, not only the entries that differ. The
                // next call's max(updatedate) query then sees the complete current set as one
                // batch.
                if (flag)
                {
                    // The entries are read from the file again here, with the full set of keys,
                    // because the comparison buffers belonged to the earlier loop and covered only
                    // a subset.
                    for (int i = 0; i < sum; i++)
                    {
                        string sql1 = "";
                        string seName = "win32_operatingsystem" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // An entry with an empty or missing computerid key is skipped. The key's
                        // value only decides whether the entry is inserted; the row is stored
                        // under the id argument.
                        GetPrivateProfileString(seName, "computerid", "", computerid, 255, filename);
                        if (computerid.ToString() != "")
                        {
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder bootdevice = new StringBuilder(255);
                            StringBuilder buildnumber = new StringBuilder(255);
                            StringBuilder buildtype = new StringBuilder(255);
                            StringBuilder codeset = new StringBuilder(255);
                            StringBuilder countrycode = new StringBuilder(255);
                            StringBuilder csdversion = new StringBuilder(255);
                            StringBuilder csname = new StringBuilder(255);
                            StringBuilder description = new StringBuilder(255);
                            StringBuilder encryptionlevel = new StringBuilder(255);
                            // Numeric keys use GetPrivateProfileInt with default 0. Missing keys,
                            // and values with no leading digits, are stored as 0.
                            int freephysicalmemory = GetPrivateProfileInt(seName, "freephysicalmemory", 0, filename);
                            int freespaceinpagingfiles = GetPrivateProfileInt(seName, "freespaceinpagingfiles", 0, filename);
                            int freevirtualmemory = GetPrivateProfileInt(seName, "freevirtualmemory", 0, filename);
                            int largesystemcache = GetPrivateProfileInt(seName, "largesystemcache", 0, filename);
                            StringBuilder localdatetime = new StringBuilder(255);
                            StringBuilder locale = new StringBuilder(255);
                            StringBuilder installdate = new StringBuilder(255);
                            StringBuilder lastbootuptime = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            int maxnumberofprocesses = GetPrivateProfileInt(seName, "maxnumberofprocesses", 0, filename);
                            int maxprocessmemorysize = GetPrivateProfileInt(seName, "maxprocessmemorysize", 0, filename);
                            int numberoflicenseusers = GetPrivateProfileInt(seName, "numberoflicenseusers", 0, filename);
                            int numberofprocesses = GetPrivateProfileInt(seName, "numberofprocesses", 0, filename);
                            int numberofusers = GetPrivateProfileInt(seName, "numberofusers", 0, filename);
                            StringBuilder organization = new StringBuilder(255);
                            StringBuilder oslanguage = new StringBuilder(255);
                            StringBuilder osproductsuite = new StringBuilder(255);
                            StringBuilder ostype = new StringBuilder(255);
                            StringBuilder othertypedescription = new StringBuilder(255);
                            StringBuilder plusproductid = new StringBuilder(255);
                            StringBuilder plusproductnumber = new StringBuilder(255);
                            StringBuilder cprimary = new StringBuilder(255);
                            StringBuilder producttype = new StringBuilder(255);
                            StringBuilder quantumlength = new StringBuilder(255);
                            StringBuilder quantumtype = new StringBuilder(255);
                            StringBuilder registereduser = new StringBuilder(255);
                            StringBuilder serialnumber = new StringBuilder(255);
                            StringBuilder servicepackmajorversion = new StringBuilder(255);
                            StringBuilder servicepackminorversion = new StringBuilder(255);
                            StringBuilder sizestoredinpagingfiles = new StringBuilder(255);
                            StringBuilder status = new StringBuilder(255);
                            StringBuilder suitemask = new StringBuilder(255);
                            StringBuilder systemdevice = new StringBuilder(255);
                            StringBuilder systemdirectory = new StringBuilder(255);
                            StringBuilder systemdrive = new StringBuilder(255);
                            int totalswapspacesize = GetPrivateProfileInt(seName, "totalswapspacesize", 0, filename);
                            int totalvisiblememorysize = GetPrivateProfileInt(seName, "totalvisiblememorysize", 0, filename);
                            StringBuilder version = new StringBuilder(255);
                            StringBuilder windowsdirectory = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);
                            
                            // Text keys are read into their buffers one by one. The mixed-case
                            // names InstallDate and LastBootUpTime still match, because INI key
                            // lookup by GetPrivateProfileString ignores case.
                            GetPrivateProfileString(seName, "name", "", name, 255, filename);
                            GetPrivateProfileString(seName, "bootdevice", "", bootdevice, 255, filename);
                            GetPrivateProfileString(seName, "buildnumber", "", buildnumber, 255, filename);
                            GetPrivateProfileString(seName, "buildtype", "", buildtype, 255, filename);
                            GetPrivateProfileString(seName, "codeset", "", codeset, 255, filename);
                            GetPrivateProfileString(seName, "countrycode", "", countrycode, 255, filename);
                            GetPrivateProfileString(seName, "csdversion", "", csdversion, 255, filename);
                            GetPrivateProfileString(seName, "csname", "", csname, 255, filename);
                            GetPrivateProfileString(seName, "description", "", description, 255, filename);
                            GetPrivateProfileString(seName, "encryptionlevel", "", encryptionlevel, 255, filename);
                            GetPrivateProfileString(seName, "localdatetime", "", localdatetime, 255, filename);
                            GetPrivateProfileString(seName, "locale", "", locale, 255, filename);
                            GetPrivateProfileString(seName, "InstallDate", "", installdate, 255, filename);
                            GetPrivateProfileString(seName, "LastBootUpTime", "", lastbootuptime, 255, filename);
                            GetPrivateProfileString(seName, "manufacturer", "", manufacturer, 255, filename);
                            
                            GetPrivateProfileString(seName, "organization", "", organization, 255, filename);
                            GetPrivateProfileString(seName, "oslanguage", "", oslanguage, 255, filename);
                            GetPrivateProfileString(seName, "osproductsuite", "", osproductsuite, 255, filename);
                            GetPrivateProfileString(seName, "ostype", "", ostype, 255, filename);
                            GetPrivateProfileString(seName, "othertypedescription", "", othertypedescription, 255, filename);
                            GetPrivateProfileString(seName, "plusproductid", "", plusproductid, 255, filename);
                            GetPrivateProfileString(seName, "plusproductnumber", "", plusproductnumber, 255, filename);
                            GetPrivateProfileString(seName, "cprimary", "", cprimary, 255, filename);
                            GetPrivateProfileString(seName, "producttype", "", producttype, 255, filename);
                            GetPrivateProfileString(seName, "quantumlength", "", quantumlength, 255, filename);
                            GetPrivateProfileString(seName, "quantumtype", "", quantumtype, 255, filename);
                            GetPrivateProfileString(seName, "registereduser", "", registereduser, 255, filename);
                            GetPrivateProfileString(seName, "serialnumber", "", serialnumber, 255, filename);
                            GetPrivateProfileString(seName, "servicepackmajorversion", "", servicepackmajorversion, 255, filename);
                            GetPrivateProfileString(seName, "servicepackminorversion", "", servicepackminorversion, 255, filename);
                            GetPrivateProfileString(seName, "sizestoredinpagingfiles", "", sizestoredinpagingfiles, 255, filename);
                            GetPrivateProfileString(seName, "status", "", status, 255, filename);
                            GetPrivateProfileString(seName, "suitemask", "", suitemask, 255, filename);
                            GetPrivateProfileString(seName, "systemdevice", "", systemdevice, 255, filename);
                            GetPrivateProfileString(seName, "systemdirectory", "", systemdirectory, 255, filename);
                            GetPrivateProfileString(seName, "systemdrive", "", systemdrive, 255, filename);
                            GetPrivateProfileString(seName, "version", "", version, 255, filename);
                            GetPrivateProfileString(seName, "windowsdirectory", "", windowsdirectory, 255, filename);
                            GetPrivateProfileString(seName, "comment", "", comment, 255, filename);
                            
                            // sql1 is only a short readable summary of this entry for the failure
                            // log. It is never executed.
                            sql1 = id + " computerid; " + name + " name; " + bootdevice + " bootdevice;" + buildtype + " buildtype; " + csname + " csname ; " + description + " description; " + organization + " organization; " + oslanguage + " oslanguage; " + osproductsuite + " osproductsuite; " + ostype + " ostype; ";
                            try
                            {
                                // Every value in this statement is passed as a parameter, so
                                // quotes in file values need no escaping here, unlike the id in
                                // the select above.
                                sql = @"insert into 
                                    DMO_OperatingSystemInfo(Computerid,name,bootdevice,buildnumber,buildtype,codeset,
                                                            countrycode,csdversion,csname,description,encryptionlevel,
                                                            freephysicalmemory,freespaceinpagingfiles,freevirtualmemory,
                                                            largesystemcache,localdatetime,locale,InstallDate,LastBootUpTime,
                                                            manufacturer,maxnumberofprocesses,maxprocessmemorysize,
                                                            numberoflicenseusers,numberofprocesses,numberofusers,organization,
                                                            oslanguage,osproductsuite,ostype,othertypedescription,plusproductid,
                                                            plusproductnumber,cprimary,producttype,quantumlength,quantumtype,
                                                            registereduser,serialnumber,servicepackmajorversion,
                                                            servicepackminorversion,sizestoredinpagingfiles,status,suitemask,
                                                            systemdevice,systemdirectory,systemdrive,totalswapspacesize,
                                                            totalvisiblememorysize,version,windowsdirectory,comment,updatedate) 
                                    values(@id,@name,@bootdevice,@buildnumber,@buildtype,@codeset,
                                            @countrycode,@csdversion,@csname,@description,@encryptionlevel,
                                            @freephysicalmemory,@freespaceinpagingfiles,@freevirtualmemory,
                                            @largesystemcache,@localdatetime,@locale,@InstallDate,@LastBootUpTime,
                                            @manufacturer,@maxnumberofprocesses,@maxprocessmemorysize,
                                            @numberoflicenseusers,@numberofprocesses,@numberofusers,@organization,
                                            @oslanguage,@osproductsuite,@ostype,@othertypedescription,@plusproductid,
                                            @plusproductnumber,@cprimary,@producttype,@quantumlength,@quantumtype,
                                            @registereduser,@serialnumber,@servicepackmajorversion,
                                            @servicepackminorversion,@sizestoredinpagingfiles,@status,@suitemask,
                                            @systemdevice,@systemdirectory,@systemdrive,@totalswapspacesize,
                                            @totalvisiblememorysize,@version,@windowsdirectory,@comment,@updatedate)";
                                // SqlClient binds these parameters by name, so their order need
                                // not follow the column list, but each @ name must appear in the
                                // statement. Types are inferred from the values: strings as
                                // NVarChar, ints as Int, and time as DateTime.
                                SqlParameter[] parameter =
				                {
				                    new SqlParameter("@id",id),
				                    new SqlParameter("@name",name.ToString().Trim()),
                                    new SqlParameter("@bootdevice",bootdevice.ToString().Trim()),
                                    new SqlParameter("@buildnumber",buildnumber.ToString().Trim()),
                                    new SqlParameter("@buildtype",buildtype.ToString().Trim()),
                                    new SqlParameter("@codeset",codeset.ToString().Trim()),
                                    new SqlParameter("@countrycode",countrycode.ToString().Trim()),
                                    new SqlParameter("@csdversion",csdversion.ToString().Trim()),
                                    new SqlParameter("@csname",csname.ToString().Trim()),
                                    new SqlParameter("@description",description.ToString().Trim()),
                                    new SqlParameter("@encryptionlevel",encryptionlevel.ToString().Trim()),
                                    new SqlParameter("@freephysicalmemory",freephysicalmemory),
                                    new SqlParameter("@freespaceinpagingfiles",freespaceinpagingfiles),
                                    new SqlParameter("@freevirtualmemory",freevirtualmemory),
                                    new SqlParameter("@largesystemcache",largesystemcache),
                                    new SqlParameter("@localdatetime",localdatetime.ToString().Trim()),
                                    new SqlParameter("@locale",locale.ToString().Trim()),
                                    new SqlParameter("@InstallDate",installdate.ToString().Trim()),
                                    new SqlParameter("@LastBootUpTime",lastbootuptime.ToString().Trim()),
                                    new SqlParameter("@manufacturer",manufacturer.ToString()),
                                    new SqlParameter("@maxnumberofprocesses",maxnumberofprocesses),
                                    new SqlParameter("@maxprocessmemorysize",maxprocessmemorysize),
                                    new SqlParameter("@numberoflicenseusers",numberoflicenseusers),
                                    new SqlParameter("@numberofprocesses",numberofprocesses),
                                    new SqlParameter("@numberofusers",numberofusers),
                                    new SqlParameter("@organization",organization.ToString().Trim()),
                                    new SqlParameter("@oslanguage",oslanguage.ToString().Trim()),
                                    new SqlParameter("@osproductsuite",osproductsuite.ToString().Trim()),
                                    new SqlParameter("@ostype",ostype.ToString().Trim()),
                                    new SqlParameter("@othertypedescription",othertypedescription.ToString().Trim()),
                                    new SqlParameter("@plusproductid",plusproductid.ToString().Trim()),
                                    new SqlParameter("@plusproductnumber",plusproductnumber.ToString().Trim()),
                                    new SqlParameter("@cprimary",cprimary.ToString().Trim()),
                                    new SqlParameter("@producttype",producttype.ToString().Trim()),
                                    new SqlParameter("@quantumlength",quantumlength.ToString().Trim()),
                                    new SqlParameter("@quantumtype",quantumtype.ToString().Trim()),
                                    new SqlParameter("@registereduser",registereduser.ToString().Trim()),
                                    new SqlParameter("@serialnumber",serialnumber.ToString().Trim()),
                                    new SqlParameter("@servicepackmajorversion",servicepackmajorversion.ToString().Trim()),
                                    new SqlParameter("@servicepackminorversion",servicepackminorversion.ToString().Trim()),
                                    new SqlParameter("@sizestoredinpagingfiles",sizestoredinpagingfiles.ToString().Trim()),
                                    new SqlParameter("@status",status.ToString().Trim()),
                                    new SqlParameter("@suitemask",suitemask.ToString().Trim()),
                                    new SqlParameter("@systemdevice",systemdevice.ToString().Trim()),
                                    new SqlParameter("@systemdirectory",systemdirectory.ToString().Trim()),
                                    new SqlParameter("@systemdrive",systemdrive.ToString().Trim()),
                                    new SqlParameter("@totalswapspacesize",totalswapspacesize),
                                    new SqlParameter("@totalvisiblememorysize",totalvisiblememorysize),
                                    new SqlParameter("@version",version.ToString()),
                                    new SqlParameter("@windowsdirectory",windowsdirectory.ToString().Trim()),
                                    new SqlParameter("@comment",comment.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
				                };
                                // Each insert has its own try, so a failing entry is logged with
                                // its summary and the loop moves on. Rows already inserted for
                                // this batch stay in the table.
                                sqlcon.ExecuteNonQuery(sql, parameter);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg2", typeof(FrmInforMessage)) + sql1);
                            }
                        }
                    }
                }
                // The result depends on the comparison, not on how many inserts succeeded. The
                // table name carries a leading comma, so the results of several such calls can be
                // concatenated into one comma-separated list.
                if (sum > 0 && flag)
                    return ",DMO_OperatingSystemInfo";
                else
                    return "";
            }
            catch (Exception ex)
            {
                // Any other failure, such as the select throwing or a column missing from its
                // result, is logged by message and reported as no change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Runs on every path after a successful Open, including the returns and caught
                // exceptions inside the try block.
                sqlcon.Close();
            }
        }
        /// <summary>
        /// Applies the same steps as ReadDmoOperatingSystem to the Win32_ParallelPort sections and
        /// the DMO_parallelportinfo table. Only name and deviceid are compared, and name, deviceid
        /// and comment are stored. Returns ",DMO_parallelportinfo" when a new batch was due,
        /// otherwise "".
        /// </summary>
        private static string ReadDmoParallelPort(string id, string filename, DateTime time)
        {
            // The connection belongs to this call and is closed only in the finally block of the
            // second try.
            SqlServerConnection sqlcon = new SqlServerConnection();
            try
            {
                // An Open failure is logged, and the method returns "" before the try/finally, so
                // Close is not called on that path.
                sqlcon.Open();
            }
            catch (Exception ex1)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg1", typeof(FrmInforMessage)) + ex1.Message);
                return "";
            }
            try
            {
                // flag stays false unless the file differs from the stored batch, so a SUM of 0
                // writes nothing and returns "".
                bool flag = false;
                string sql;
                string section = "Win32_ParallelPort";
                // SUM names how many numbered sections exist, Win32_ParallelPort0 up to
                // Win32_ParallelPort(SUM-1). A missing key or file gives 0.
                int sum = GetPrivateProfileInt(section, "SUM", 0, filename);

                // Picks the rows of the latest batch for this computer. Every row of a batch
                // shares one updatedate, because each insert uses the same time argument.
                sql = @"select * from DMO_parallelportinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_parallelportinfo where computerid='{0}')";
                // Single quotes in id are doubled so the value stays inside the SQL literal. A
                // null id becomes an empty string.
                sql = string.Format(sql, (id ?? "").Replace("'", "''"));

                DataTable dt = sqlcon.ReadDataTable(sql);
                // Example: SUM=1 and the newest stored batch has two rows; the counts differ, so
                // the else branch marks the file changed without comparing fields. SUM=0 leaves
                // flag false and writes nothing, even if rows are stored.
                if (sum > 0 && sum == dt.Rows.Count)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        // Section names are the prefix plus the zero-based index, so i=0 reads
                        // Win32_ParallelPort0.
                        string sename = "Win32_ParallelPort" + i;
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder deviceid = new StringBuilder(255);

                        GetPrivateProfileString(sename, "name", "", name, 255, filename);
                        GetPrivateProfileString(sename, "deviceid", "", deviceid, 255, filename);

                        // Each entry starts as unmatched and is cleared by the first stored row
                        // with equal values. The reset per entry keeps an earlier match from
                        // hiding a later miss.
                        flag = true;
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // DBNull columns turn into empty strings here, so a NULL name or
                            // deviceid matches an empty INI value.
                            string name1 = dt.Rows[j]["name"].ToString();
                            string deviceid1 = dt.Rows[j]["deviceid"].ToString();

                            // A port entry counts as stored when some row has the same trimmed
                            // name and deviceid, compared ordinally and case-sensitively. The
                            // comment key is ignored, so a change only in comment does not trigger
                            // a new batch.
                            if (name.ToString().Trim() == name1 && deviceid.ToString().Trim() == deviceid1)
                            {
                                flag = false;
                                break;
                            }
                        }
                        // The first entry with no matching row decides the outcome, so the scan
                        // stops there.
                        if (flag)
                            break;
                    }
                }
                else if (sum > 0 && sum != dt.Rows.Count)
                    flag = true;
                // When a difference is found, all entries in the file are inserted again, not just
                // the unmatched ones. The next query for the latest batch then returns the
                // complete current set.
                if (flag)
                {
                    for (int i = 0; i < sum; i++)
                    {
                        string sql1 = "";
                        string sename = "Win32_ParallelPort" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // Each entry is re-read from its numbered section, including the
                        // computerid key that was not read during the comparison.
                        GetPrivateProfileString(sename, "computerid", "", computerid, 255, filename);
                        // Entries whose computerid key is missing or empty are skipped. The stored
                        // computerid is always the id argument, not this key's value.
                        if (computerid.ToString() != "")
                        {
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(sename, "name", "", name, 255, filename);
                            GetPrivateProfileString(sename, "deviceid", "", deviceid, 255, filename);
                            GetPrivateProfileString(sename, "comment", "", comment, 255, filename);

                            // sql1 only describes the entry for the failure log and is not run
                            // against the database.
                            sql1 = id + " computerid; " + name + " name; " + deviceid + " deviceid; " + comment + " comment ; ";
                            try
                            {
                                // The insert uses parameters, so file values with quotes need no
                                // escaping. Every row of this batch gets the same updatedate from
                                // time.
                                sql = @"insert into 
                                    DMO_parallelportinfo(computerid,deviceid,name,comment,updatedate) 
                                    values(@id,@deviceid,@name,@comment,@updatedate)";
                                SqlParameter[] parameter =
				                {
				                    new SqlParameter("@id",id),
				                    new SqlParameter("@name",name.ToString().Trim()),
                                    new SqlParameter("@deviceid",deviceid.ToString().Trim()),
                                    new SqlParameter("@comment",comment.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
				                };
                                // A failed insert is caught per entry and logged with its summary,
                                // and the next entry is still tried. Rows already written stay in
                                // the table.
                                sqlcon.ExecuteNonQuery(sql, parameter);
                            }
                            catch
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg2", typeof(FrmInforMessage)) + sql1);
                            }
                        }
                    }
                }
                // Reports the table as changed whenever a new batch was due, regardless of how
                // many inserts succeeded. The leading comma lets results of several calls be
                // concatenated into one list.
                if (sum > 0 && flag)
                    return ",DMO_parallelportinfo";
                else
                    return "";
            }
            catch (Exception ex)
            {
                // Failures outside the per-insert try, such as the select throwing or a missing
                // column, are logged and reported as no change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Closes the connection on every path that got past Open, whether the method
                // returned normally or caught an exception.
                sqlcon.Close();
            }
        }
    }
}
