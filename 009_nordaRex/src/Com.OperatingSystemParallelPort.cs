/*
 * Synchronises operating-system and parallel-port inventory from an INI-style cache file into SQL
 * Server, one method per table. Each method reads a record count from a base section of the file
 * and loads the computer's latest stored snapshot, meaning the rows sharing the highest
 * updatedate. It then compares file sections with database rows pair by pair. On any difference,
 * or when the counts disagree, it inserts a complete new snapshot stamped with the caller's time.
 * The method returns ",TableName" when it detected a change and the empty string otherwise,
 * including on errors, which are logged through logger with resource-based messages.
 */
using System;
using System.Data;
using System.Text;
using DMS.Common;
using System.Data.SqlClient;

namespace nordaRex
{
    /// <summary>
    /// 公用调用函数
    /// </summary>
    public sealed partial class Com
    {
        #region 私有函数



        /// <summary>
        /// 读取DMO操作系统信息
        /// </summary>
        /// <param name="id">客户端唯一编号</param>
        /// <param name="filename">信息缓存文件</param>
        /// <returns></returns>
        static string ReadDmoOperatingSystem(string id, string filename, DateTime time)
        {
            // A new connection is made for each call. If Open throws, the message is logged and ""
            // is returned before the main try block is entered, so the finally block that calls
            // Close is never reached for a connection that never opened.
            SqlServerConnection myconnection = new SqlServerConnection();
            try
            {
                myconnection.Open();
            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg1", typeof(FrmInforMessage)) + exp.Message);
                return "";
            }

            // Every path after a successful Open passes through this try, including the early
            // returns, so the finally block below closes the connection whether the method returns
            // normally or after a logged exception.
            try
            {
                // Set to true when the cached file data is judged to differ from the stored
                // snapshot. It alone decides whether the insert loop runs and, together with
                // iTotal, what string is returned.
                bool UpdateInfo = false;
                string strBlock = "win32_operatingsystem";
                // The base section holds only the SUM count, and the records themselves live in
                // sections named by appending an index. For example, SUM=2 means sections
                // win32_operatingsystem0 and win32_operatingsystem1 are read. A missing key yields
                // 0, which skips both the comparison and the insert, so the method returns "".
                int iTotal = Com.GetPrivateProfileInt(strBlock, "SUM", 0, filename);
                // The subquery picks the newest updatedate for this computer, and the outer query
                // returns every row carrying it. Because each call inserts all of its rows with
                // the same time value, these rows form exactly the last snapshot written.
                string strSql = @"select * 
                                from DMO_OperatingSystemInfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_OperatingSystemInfo where computerid='{0}')";
                // The id is placed inside a quoted SQL literal, so each single quote is doubled:
                // an id of ab'c becomes ab''c. A null id is treated as the empty string, which
                // matches no stored rows unless rows with an empty computerid exist.
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable myTable = myconnection.ReadDataTable(strSql);
                // There are three cases. When counts match and are positive, rows are compared
                // field by field. When counts differ and the file has records, a rewrite is
                // forced; for example, SUM=1 with no stored rows on a first run gives
                // UpdateInfo=true. When SUM is 0 or less, nothing is compared or written.
                if (iTotal > 0 && iTotal == myTable.Rows.Count)
                {
                    // Section i of the file is paired with row i in the order the query returns
                    // the rows, so the comparison depends on both sides listing the records in the
                    // same order.
                    for (int i = 0; i < iTotal; i++)
                    {
                        strBlock = "win32_operatingsystem" + i;
                        #region 定义变量
                        // Each buffer holds up to 255 characters, which is the size passed to
                        // every GetPrivateProfileString call below, so longer file values arrive
                        // truncated to what fits.
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder bootdevice = new StringBuilder(255);
                        StringBuilder buildnumber = new StringBuilder(255);
                        StringBuilder buildtype = new StringBuilder(255);
                        StringBuilder codeset = new StringBuilder(255);
                        StringBuilder csdversion = new StringBuilder(255);
                        StringBuilder description = new StringBuilder(255);
                        StringBuilder InstallDate = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder serialnumber = new StringBuilder(255);
                        StringBuilder systemdevice = new StringBuilder(255);
                        StringBuilder systemdirectory = new StringBuilder(255);
                        StringBuilder systemdrive = new StringBuilder(255);
                        StringBuilder version = new StringBuilder(255);
                        StringBuilder windowsdirectory = new StringBuilder(255);
                        #endregion
                        // These hold the stored column values for row i, while the StringBuilders
                        // above hold the freshly cached file values for section i.
                        string dmoname = "", dmoBootDevice = "", dmoBuildNumber = "", dmoBuildType = "", dmoCodeSet = "";
                        string dmoCsdVersion = "", dmoDescription = "", dmoInstallDate = "", dmoManufacturer = "";
                        string dmoSerialNumber = "", dmoSystemDevice = "", dmoSystemDirectory = "", dmoSystemDrive = "";
                        string dmoVersion = "", dmoWindowsDirectory = "";
                        // Each key is read from section strBlock with "" as the default, so a
                        // missing key compares as empty rather than failing.
                        GetPrivateProfileString(strBlock, "name", "", name, 255, filename);
                        GetPrivateProfileString(strBlock, "bootdevice", "", bootdevice, 255, filename);
                        GetPrivateProfileString(strBlock, "buildnumber", "", buildnumber, 255, filename);
                        GetPrivateProfileString(strBlock, "buildtype", "", buildtype, 255, filename);
                        GetPrivateProfileString(strBlock, "codeset", "", codeset, 255, filename);
                        GetPrivateProfileString(strBlock, "csdversion", "", csdversion, 255, filename);
                        GetPrivateProfileString(strBlock, "description", "", description, 255, filename);
                        GetPrivateProfileString(strBlock, "InstallDate", "", InstallDate, 255, filename);
                        GetPrivateProfileString(strBlock, "manufacturer", "", manufacturer, 255, filename);
                        GetPrivateProfileString(strBlock, "serialnumber", "", serialnumber, 255, filename);
                        GetPrivateProfileString(strBlock, "systemdevice", "", systemdevice, 255, filename);
                        GetPrivateProfileString(strBlock, "systemdirectory", "", systemdirectory, 255, filename);
                        GetPrivateProfileString(strBlock, "systemdrive", "", systemdrive, 255, filename);
                        GetPrivateProfileString(strBlock, "version", "", version, 255, filename);
                        GetPrivateProfileString(strBlock, "windowsdirectory", "", windowsdirectory, 255, filename);
                        // Columns are read by name, so a missing column throws and is handled by
                        // the outer catch. A DBNull value becomes "" through ToString and
                        // therefore matches an absent key in the file.
                        dmoname = myTable.Rows[i]["name"].ToString();
                        dmoBootDevice = myTable.Rows[i]["bootdevice"].ToString();
                        dmoBuildNumber = myTable.Rows[i]["buildnumber"].ToString();
                        dmoBuildType = myTable.Rows[i]["buildtype"].ToString();
                        dmoCodeSet = myTable.Rows[i]["codeset"].ToString();
                        dmoCsdVersion = myTable.Rows[i]["csdversion"].ToString();
                        dmoDescription = myTable.Rows[i]["description"].ToString();
                        dmoInstallDate = myTable.Rows[i]["InstallDate"].ToString();
                        dmoManufacturer = myTable.Rows[i]["manufacturer"].ToString();
                        dmoSerialNumber = myTable.Rows[i]["serialnumber"].ToString();
                        dmoSystemDevice = myTable.Rows[i]["systemdevice"].ToString();
                        dmoSystemDirectory = myTable.Rows[i]["systemdirectory"].ToString();
                        dmoSystemDrive = myTable.Rows[i]["systemdrive"].ToString();
                        dmoVersion = myTable.Rows[i]["version"].ToString();
                        dmoWindowsDirectory = myTable.Rows[i]["windowsdirectory"].ToString();
                        // Only these fifteen fields take part in the comparison. File values are
                        // trimmed but database values are not, and the fields that are inserted
                        // but not compared here, such as the memory counters, localdatetime or
                        // LastBootUpTime, never trigger a new snapshot by themselves. The first
                        // mismatch stops the loop, because one difference is enough to rewrite
                        // everything.
                        if (name.ToString().Trim() != dmoname ||
                            bootdevice.ToString().Trim() != dmoBootDevice ||
                            buildnumber.ToString().Trim() != dmoBuildNumber ||
                            buildtype.ToString().Trim() != dmoBuildType ||
                            codeset.ToString().Trim() != dmoCodeSet ||
                            csdversion.ToString().Trim() != dmoCsdVersion ||
                            description.ToString().Trim() != dmoDescription ||
                            InstallDate.ToString().Trim() != dmoInstallDate ||
                            manufacturer.ToString().Trim() != dmoManufacturer ||
                            serialnumber.ToString().Trim() != dmoSerialNumber ||
                            systemdevice.ToString().Trim() != dmoSystemDevice ||
                            systemdirectory.ToString().Trim() != dmoSystemDirectory ||
                            systemdrive.ToString().Trim() != dmoSystemDrive ||
                            version.ToString().Trim() != dmoVersion ||
                            windowsdirectory.ToString().Trim() != dmoWindowsDirectory
                            )
                        {
                            UpdateInfo = true;
                            break;
                        }
                    }
                }
                else if (iTotal > 0 && iTotal != myTable.Rows.Count)
                {
                    UpdateInfo = true;
                }
                // A change leads to inserting every section again as a new snapshot rather than
                // updating single rows. Earlier rows are not touched, so older snapshots stay in
                // the table and later reads pick the new ones through max(updatedate).
                if (UpdateInfo)
                {
                    #region 采集信息并保存
                    for (int i = 0; i < iTotal; i++)
                    {
                        string strlog = "";
                        strBlock = "win32_operatingsystem" + i;

                        StringBuilder csid = new StringBuilder(255);
                        // A section counts only if its computerid key is non-empty, and sections
                        // without it are skipped silently. The file's computerid value is only
                        // tested here; the row is stored under the id argument instead.
                        Com.GetPrivateProfileString(strBlock, "computerid", "", csid, 255, filename);
                        if (csid.ToString() != "")
                        {
                            #region 定义变量
                            // These buffers cover the full column set of the insert, which is
                            // wider than the fields compared above.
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

                            StringBuilder localdatetime = new StringBuilder(255);
                            StringBuilder locale = new StringBuilder(255);
                            StringBuilder InstallDate = new StringBuilder(255);
                            StringBuilder LastBootUpTime = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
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
                            StringBuilder version = new StringBuilder(255);
                            StringBuilder windowsdirectory = new StringBuilder(255);

                            StringBuilder comment = new StringBuilder(255);
                            #endregion
                            Com.GetPrivateProfileString(strBlock, "name", "", name, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "bootdevice", "", bootdevice, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "buildnumber", "", buildnumber, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "buildtype", "", buildtype, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "codeset", "", codeset, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "countrycode", "", countrycode, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "csdversion", "", csdversion, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "csname", "", csname, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "description", "", description, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "encryptionlevel", "", encryptionlevel, 255, filename);

                            // Numeric keys are read as integers with 0 as the default, so a
                            // missing or non-numeric entry is stored as 0 rather than NULL.
                            int freephysicalmemory = Com.GetPrivateProfileInt(strBlock, "freephysicalmemory", 0, filename);
                            int freespaceinpagingfiles = Com.GetPrivateProfileInt(strBlock, "freespaceinpagingfiles", 0, filename);
                            int freevirtualmemory = Com.GetPrivateProfileInt(strBlock, "freevirtualmemory", 0, filename);

                            int largesystemcache = Com.GetPrivateProfileInt(strBlock, "largesystemcache", 0, filename);
                            Com.GetPrivateProfileString(strBlock, "localdatetime", "", localdatetime, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "locale", "", locale, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "InstallDate", "", InstallDate, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "LastBootUpTime", "", LastBootUpTime, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "manufacturer", "", manufacturer, 255, filename);
                            int maxnumberofprocesses = Com.GetPrivateProfileInt(strBlock, "maxnumberofprocesses", 0, filename);
                            int maxprocessmemorysize = Com.GetPrivateProfileInt(strBlock, "maxprocessmemorysize", 0, filename);
                            int numberoflicenseusers = Com.GetPrivateProfileInt(strBlock, "numberoflicenseusers", 0, filename);
                            int numberofprocesses = Com.GetPrivateProfileInt(strBlock, "numberofprocesses", 0, filename);
                            int numberofusers = Com.GetPrivateProfileInt(strBlock, "numberofusers", 0, filename);
                            Com.GetPrivateProfileString(strBlock, "organization", "", organization, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "oslanguage", "", oslanguage, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "osproductsuite", "", osproductsuite, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "ostype", "", ostype, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "othertypedescription", "", othertypedescription, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "plusproductid", "", plusproductid, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "plusproductnumber", "", plusproductnumber, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "cprimary", "", cprimary, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "producttype", "", producttype, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "quantumlength", "", quantumlength, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "quantumtype", "", quantumtype, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "registereduser", "", registereduser, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "serialnumber", "", serialnumber, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "servicepackmajorversion", "", servicepackmajorversion, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "servicepackminorversion", "", servicepackminorversion, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "sizestoredinpagingfiles", "", sizestoredinpagingfiles, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "status", "", status, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "suitemask", "", suitemask, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "systemdevice", "", systemdevice, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "systemdirectory", "", systemdirectory, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "systemdrive", "", systemdrive, 255, filename);
                            int totalswapspacesize = Com.GetPrivateProfileInt(strBlock, "totalswapspacesize", 0, filename);
                            int totalvisiblememorysize = Com.GetPrivateProfileInt(strBlock, "totalvisiblememorysize", 0, filename);

                            Com.GetPrivateProfileString(strBlock, "version", "", version, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "windowsdirectory", "", windowsdirectory, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "comment", "", comment, 255, filename);

                            // This is a short summary of identifying fields, used only in the
                            // failure log of this section's insert. Concatenating a StringBuilder
                            // calls its ToString, so the current buffer text appears.
                            strlog = id + " computerid; " +
                                name + " name; " +
                                bootdevice + " bootdevice;" +
                                buildtype + " buildtype; " +
                                csname + " csname ; " +
                                description + " description; " +
                                organization + " organization; " +
                                oslanguage + " oslanguage; " +
                                osproductsuite + " osproductsuite; " +
                                ostype + " ostype; ";
                            // Each insert has its own try, so one failed row is logged and the
                            // loop goes on with the next section instead of aborting the whole
                            // snapshot through the outer catch.
                            try
                            {
                                // Unlike the select, this statement passes all values as
                                // parameters, so file contents need no quote escaping. The column
                                // list and the values list must stay aligned one to one.
                                strSql = @"insert into 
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

                                // Every row of this call gets the same time value for @updatedate,
                                // which is what groups the rows into one snapshot for the
                                // max(updatedate) query of later calls. Most string values are
                                // trimmed, matching the trimmed file side of the comparison.
                                SqlParameter[] paras ={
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
                                    new SqlParameter("@InstallDate",InstallDate.ToString().Trim()),
                                    new SqlParameter("@LastBootUpTime",LastBootUpTime.ToString().Trim()),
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
                                // Each section is inserted as its own statement. If a later
                                // section fails, the earlier rows of this snapshot remain stored,
                                // so the newest snapshot can hold fewer rows than SUM, and the
                                // next call then sees a count mismatch.
                                myconnection.ExecuteNonQuery(strSql, paras);
                            }
                            catch
                            {
                                // The message combines the resource text with the strlog summary
                                // rather than the exception, and continue moves on to the next
                                // section index.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg2", typeof(FrmInforMessage)) + strlog);
                                continue;
                            }
                        }
                    }
                    #endregion
                }
                // The table name is returned whenever a change was detected, even if some or all
                // of the inserts failed. The leading comma lets the caller append it to other
                // table names.
                if (iTotal > 0 && UpdateInfo)
                {
                    return ",DMO_OperatingSystemInfo";
                }
                return "";
            }
            catch (Exception e)
            {
                // Failures outside the per-row inserts, such as the select or a missing column,
                // are logged with msg3 and the exception text, and the method then reports no
                // change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoOperatingSystem.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                // This runs after either return path of the main try and releases the connection
                // opened at the start.
                myconnection.Close();
            }
        }

        /// <summary>
        /// 读取DMO并口信息
        /// </summary>
        /// <param name="id">客户端唯一编号</param>
        /// <param name="filename">信息缓存文件</param>
        /// <returns></returns>
        static string ReadDmoParallelPort(string id, string filename, DateTime time)
        {
            // This method follows the same open, compare and insert sequence as
            // ReadDmoOperatingSystem, using the Win32_ParallelPort sections and the
            // DMO_parallelportinfo table. An Open failure is logged with msg1 and returns ""
            // without calling Close.
            SqlServerConnection myconnection = new SqlServerConnection();
            try
            {
                myconnection.Open();
            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg1", typeof(FrmInforMessage)) + exp.Message);
                return "";
            }

            try
            {
                // This becomes true when the file's parallel-port records differ from the latest
                // stored snapshot, or when the counts disagree.
                bool UpdateInfo = false;

                string strBlock = "Win32_ParallelPort";
                // SUM in the base section gives the number of indexed sections; for example, SUM=1
                // means only Win32_ParallelPort0 is read. A missing key yields 0, and no work is
                // done.
                int iTotal = Com.GetPrivateProfileInt(strBlock, "SUM", 0, filename);
                // This returns all rows of the newest snapshot for the computer, meaning those
                // whose updatedate equals the computer's maximum.
                string strSql = @"select * from DMO_parallelportinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_parallelportinfo where computerid='{0}')";
                // Single quotes in id are doubled before the id is formatted into the quoted
                // literal, and a null id is treated as "".
                strSql = string.Format(strSql, (id ?? "").Replace("'", "''"));
                DataTable myTable = myconnection.ReadDataTable(strSql);
                // Field comparison runs only when both sides hold the same positive count. A
                // differing count forces the rewrite in the else branch below.
                if (iTotal > 0 && iTotal == myTable.Rows.Count)
                {
                    // Section i is matched against row i in the order the query returns the rows.
                    for (int i = 0; i < iTotal; i++)
                    {
                        strBlock = "Win32_ParallelPort" + i;
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder deviceid = new StringBuilder(255);
                        Com.GetPrivateProfileString(strBlock, "name", "", name, 255, filename);
                        Com.GetPrivateProfileString(strBlock, "deviceid", "", deviceid, 255, filename);
                        // Only name and deviceid are compared. DBNull becomes "" through ToString,
                        // and the stored values are not trimmed while the file values are.
                        string dmoname = myTable.Rows[i]["name"].ToString();
                        string dmodeviceid = myTable.Rows[i]["deviceid"].ToString();
                        // A difference in either field marks the snapshot as changed, and the loop
                        // stops because the rest cannot change the outcome.
                        if (name.ToString().Trim() != dmoname ||
                            deviceid.ToString().Trim() != dmodeviceid
                            )
                        {
                            UpdateInfo = true;
                            break;
                        }
                    }
                }
                else if (iTotal > 0 && iTotal != myTable.Rows.Count)
                {
                    UpdateInfo = true;
                }
                // Every section is inserted again with the shared time value, so the new rows
                // become the latest snapshot and the older rows stay in the table.
                if (UpdateInfo)
                {
                    for (int i = 0; i < iTotal; i++)
                    {
                        string strlog = "";
                        strBlock = "Win32_ParallelPort" + i;
                        StringBuilder csid = new StringBuilder(255);
                        // Sections with an empty computerid are skipped. The inserted row uses the
                        // id argument rather than this value.
                        Com.GetPrivateProfileString(strBlock, "computerid", "", csid, 255, filename);
                        if (csid.ToString() != "")
                        {
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);
                            Com.GetPrivateProfileString(strBlock, "name", "", name, 255, filename);
                            Com.GetPrivateProfileString(strBlock, "deviceid", "", deviceid, 255, filename);
                            // comment is stored but never compared, so a change only in the
                            // comment does not cause a new snapshot.
                            Com.GetPrivateProfileString(strBlock, "comment", "", comment, 255, filename);

                            // This summary is written only to the log if the insert for this
                            // section fails.
                            strlog = id + " computerid; " +
                                name + " name; " +
                                deviceid + " deviceid; " +
                                comment + " comment ; ";
                            try
                            {
                                // The values are passed as parameters, so no escaping is needed
                                // here. The parameters are supplied in a different order than the
                                // columns but are matched by name.
                                strSql = @"insert into 
                                    DMO_parallelportinfo(computerid,deviceid,name,comment,updatedate) 
                                    values(@id,@deviceid,@name,@comment,@updatedate)";
                                // @updatedate takes the caller's time for every row of this call,
                                // which groups the rows into one snapshot.
                                SqlParameter[] paras ={
                                    new SqlParameter("@id",id),
                                    new SqlParameter("@name",name.ToString().Trim()),
                                    new SqlParameter("@deviceid",deviceid.ToString().Trim()),
                                    new SqlParameter("@comment",comment.ToString().Trim()),
                                    new SqlParameter("@updatedate",time)
                                };
                                // Each port is inserted separately, so a failure leaves the rows
                                // already written in place.
                                myconnection.ExecuteNonQuery(strSql,paras);
                            }
                            catch
                            {
                                // The failed row is logged with the summary, and the loop moves on
                                // to the next section index.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg2", typeof(FrmInforMessage)) + strlog);
                                continue;
                            }
                        }

                    }
                }
                // ",DMO_parallelportinfo" reflects that a change was detected, whether or not
                // every insert succeeded.
                if (iTotal > 0 && UpdateInfo)
                {
                    return ",DMO_parallelportinfo";
                }
                return "";
            }
            catch (Exception e)
            {
                // Errors outside the per-row inserts are logged with msg3 and reported as no
                // change.
                logger.Write(ResourceLib.GetString("Com.ReadDmoParallelPort.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                // The connection is closed on every path that got past a successful Open.
                myconnection.Close();
            }
        }

        #endregion
    }
}
