/*
 * Reads one computer's inventory from an INI-style file through the Win32 profile functions and
 * brings four SQL Server tables up to date: installed software, sound devices, expansion slots and
 * USB controllers. Each method opens its own connection and reads the entry count from key "SUM"
 * of a base section, with the entries themselves in sections numbered from 0. It then loads the
 * computer's newest stored snapshot (the rows with its greatest updatedate) and compares the file
 * entries with it. When the count or any value differs, the file entries are written as a new
 * snapshot stamped with the caller's time; the software method first deletes the computer's old
 * rows instead of keeping them. The three device methods return a table name prefixed with a comma
 * when they wrote a new snapshot and an empty string otherwise, and failures to open or write are
 * logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DMS.Common;

namespace nordaRex
{
    /// <summary>
    ///  通用类
    /// </summary>
    public sealed partial class Com
    {
        #region 读取SoftwareSuiteInfo信息

        /// <summary>
        /// 读取uinstall软件列表帮助类
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filename">文件路径</param>
        /// <param name="time">当前时间</param>
        private static void ReadDmoSoftwareSuiteAndSoftChangehis(string id, string filename, DateTime time)
        {
            // Matches each installed-software entry in the file against the newest stored list,
            // refreshes publisher and product id on matched names, and rewrites the computer's
            // whole list when anything differs. It returns nothing, so the caller cannot tell
            // whether rows were written.
            SqlServerConnection myConn_ = new SqlServerConnection();

            // The finally block that closes the connection belongs to the second try only, so an
            // open failure is logged and the method returns before touching the file.
            try
            {
                myConn_.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg1", typeof(FrmInforMessage)) + ex.Message);
                return;
            }
            try
            {

                bool isNew = false;

                string sqlSection = "win32_installedsoftware";
                // GetPrivateProfileInt yields the default 0 when the section or key is missing, so
                // an absent file skips both branches below and writes nothing except the tmp-table
                // delete.
                int i_ = GetPrivateProfileInt(sqlSection, "SUM", 0, filename);

                // This empties the whole tmp table, for every computer, on each call; nothing
                // later in this method writes to it.
                string sql_ = "delete from DMO_softwaresuiteinfo_tmp";
                myConn_.ExecuteNonQuery(sql_);


                sql_ = @"select * from DMO_softwaresuiteinfo                                 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_softwaresuiteinfo where computerid='{0}')";

                // The id is spliced into the query text, so single quotes are doubled and a null
                // id becomes an empty string; the later parameterized statements pass id
                // unchanged.
                sql_ = String.Format(sql_, (id ?? string.Empty).Replace("'", "''"));

                // myData holds only the newest snapshot; for a computer with no stored rows it is
                // empty, so any file with entries goes to the count-mismatch branch.
                System.Data.DataTable myData = myConn_.ReadDataTable(sql_);




                // Per-entry matching runs only when the counts agree: 12 file entries against 12
                // rows are checked one by one, while 12 against 11 go straight to a rewrite. The
                // count includes entries with a blank computerid, which the loop then skips.
                if (i_ > 0 && i_ == myData.Rows.Count)
                {
                    //比较已安装软件的数据，是否相同
                    isNew = false;
                    // The loop does not stop at the first mismatch, so the publisher refresh below
                    // still runs for every entry that does match.
                    for (int j = 0; j < i_; j++)
                    {
                        string sqlKey = "win32_installedsoftware" + j.ToString();
                        StringBuilder computerid_ = new StringBuilder(255);
                        // A 255-character buffer means any value longer than 254 characters is cut
                        // off when read.
                        GetPrivateProfileString(sqlKey, "computerid", "", computerid_, 255, filename);


                        // Entries without a computerid are ignored here and in the insert loop
                        // alike.
                        if (computerid_.ToString() != "")
                        {
                            StringBuilder name_ = new StringBuilder(255);
                            StringBuilder version_ = new StringBuilder(255);
                            StringBuilder installdate_ = new StringBuilder(255);
                            StringBuilder productId_ = new StringBuilder(255);
                            StringBuilder publish_ = new StringBuilder(255);

                            GetPrivateProfileString(sqlKey, "DisplayName", "", name_, 255, filename);
                            GetPrivateProfileString(sqlKey, "DisplayVersion", "", version_, 255, filename);
                            GetPrivateProfileString(sqlKey, "InstallDate", "", installdate_, 255, filename);
                            GetPrivateProfileString(sqlKey, "ProductId", "", productId_, 255, filename);
                            GetPrivateProfileString(sqlKey, "Publisher", "", publish_, 255, filename);

                            // Raw copies are kept before quote doubling because the parameterized
                            // update below needs no escaping.
                            string rawName_ = name_.ToString();
                            string rawPublish_ = publish_.ToString().Trim();

                            // Quotes are doubled because the name sits inside a quoted literal of
                            // the DataTable filter expression, where '' stands for one quote;
                            // version and install date go in as read.
                            name_ = name_.Replace("'", "''");
                            publish_ = publish_.Replace("'", "''");

                            // A match needs equal version, name and install date, regardless of
                            // row order, unlike the positional comparison in the device methods.
                            System.Data.DataRow[] rows = myData.Select("version = '" + version_ + "' and " +
                                                                         " name = '" + name_ + "' and " +
                                                                         " installdate = '" + installdate_ + "' ");
                            // A single unmatched entry is enough to mark the whole list for
                            // rewriting.
                            if (rows.Length <= 0)
                            {
                                isNew = true;
                            }
                            else
                            {
                                //更新对应的数据
                                try
                                {
                                    // Only rows whose publisher is null, empty or 'Unavailable'
                                    // are filled in. The WHERE clause filters on name alone, not
                                    // on computerid or version, so every such row with that name
                                    // in the table is updated; any failure here is swallowed
                                    // silently.
                                    sql_ = "UPDATE DMO_softwaresuiteinfo SET productid = @productid,publish = @publish WHERE  name = @name" +
                                        " AND (publish IS NULL OR publish = '' OR publish = 'Unavailable')";
                                    System.Data.SqlClient.SqlParameter[] updateParameters = {
                                        new System.Data.SqlClient.SqlParameter("@productid",productId_.ToString().Trim()),
                                        new System.Data.SqlClient.SqlParameter("@publish",rawPublish_),
                                        new System.Data.SqlClient.SqlParameter("@name",rawName_)
                                    };
                                    myConn_.ExecuteNonQuery(sql_, updateParameters);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                else if (i_ > 0 && i_ != myData.Rows.Count)
                {
                    // Differing counts, including an empty stored list, always mean a rewrite.
                    isNew = true;
                }


                // With 0 file entries isNew stays false, so a missing or empty file never deletes
                // stored software rows.
                if (isNew)
                {

                    //插入已安装软件数据表
                    //删除原数据
                    sql_ = "delete from DMO_softwaresuiteinfo where computerid=@id";

                    // All of the computer's rows are removed, not only the newest snapshot, and
                    // before any insert; a row whose insert fails below stays absent until the
                    // next run that detects a change.
                    myConn_.ExecuteNonQuery(sql_, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@id", id) });

                    // The file is read a second time so that all seven fields are gathered for the
                    // insert.
                    for (int j = 0; j < i_; j++)
                    {
                        string tmpStr = "";
                        string sqlKey = "win32_installedsoftware" + j.ToString();
                        StringBuilder computerid_ = new StringBuilder(255);
                        GetPrivateProfileString(sqlKey, "computerid", "", computerid_, 255, filename);

                        if (computerid_.ToString() != "")
                        {
                            StringBuilder name_ = new StringBuilder(255);
                            StringBuilder version_ = new StringBuilder(255);
                            StringBuilder productId_ = new StringBuilder(255);
                            StringBuilder publish_ = new StringBuilder(255);
                            StringBuilder installdate_ = new StringBuilder(255);
                            StringBuilder installsource_ = new StringBuilder(255);
                            StringBuilder comment_ = new StringBuilder(255);
                            GetPrivateProfileString(sqlKey, "DisplayName", "", name_, 255, filename);
                            GetPrivateProfileString(sqlKey, "DisplayVersion", "", version_, 255, filename);
                            GetPrivateProfileString(sqlKey, "ProductId", "", productId_, 255, filename);
                            GetPrivateProfileString(sqlKey, "Publisher", "", publish_, 255, filename);
                            GetPrivateProfileString(sqlKey, "InstallDate", "", installdate_, 255, filename);
                            GetPrivateProfileString(sqlKey, "InstallSource", "", installsource_, 255, filename);
                            // UninstallString is read into comment_; the insert maps comment_ to
                            // the uninstallstring column and installsource_ to the comment column.
                            GetPrivateProfileString(sqlKey, "UninstallString", "", comment_, 255, filename);

                            //针对数据库对字段长度的限制截断发行商
                            if (publish_.Length >= 100)
                                publish_ = publish_.Remove(90, publish_.Length - 90);

                            // tmpStr only feeds the failure log. publish_ has already been cut
                            // above: a 120-character publisher is reduced by Remove(90, 30) to its
                            // first 90 characters, while one of 99 characters is kept whole.
                            tmpStr = "DMO_softwaresuiteinfo！" + id + " computerid; " + name_ + " name; " + version_ +
                                " version ; " + productId_ + " productId;" + publish_ + " publisher;" +
                                installdate_ + " InstallDate; " + installsource_ + " comment; " + comment_ +
                                " UninstallString;  ";
                            try
                            {
                                sql_ = @"insert into 
                                                        DMO_softwaresuiteinfo(computerid,version,productid,publish,name,installdate,uninstallstring,comment,updatedate) 
                                                        values(@id,@version,@productId,@publisher,@name,@installdate,@uninstallstring,@comment,@updatedate)";
                                // Every row of this run gets the same time as updatedate, which is
                                // how the next run finds them together through max(updatedate).
                                System.Data.SqlClient.SqlParameter[] parameters = {
                                new System.Data.SqlClient.SqlParameter("@id",id),
                                new System.Data.SqlClient.SqlParameter("@version",version_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@productId",productId_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@publisher",publish_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@name",name_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@installdate",installdate_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@uninstallstring",comment_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@comment",installsource_.ToString().Trim()),
                                new System.Data.SqlClient.SqlParameter("@updatedate",time)
                            };

                                // Each insert has its own try, so one failing row is logged with
                                // its field text and the loop continues.
                                myConn_.ExecuteNonQuery(sql_, parameters);

                            }
                            catch (Exception ex)
                            {
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg2", typeof(FrmInforMessage)) + tmpStr + ex.Message);
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors outside the per-row try, such as the delete or the snapshot query, end
                // the method with a log entry carrying the id.
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoftwareSuiteAndSoftChangehis.msg7", typeof(FrmInforMessage)) + id + ex.Message);
            }
            finally
            {
                // The connection is closed on normal completion and after a logged exception
                // alike.
                myConn_.Close();
            }
        }

        #endregion

        #region 读取DmoSoundDeviceInfo信息


        /// <summary>
        /// 读取声音设备信息帮助类
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filename">文件路径</param>
        /// <param name="time">当前时间</param>
        /// <returns></returns>
        private static string ReadDmoSoundDevice(string id, string filename, DateTime time)
        {
            // Compares sound-device entries with the newest snapshot by position and appends a new
            // snapshot when they differ. When the file lists no devices it records one NODEVICE
            // marker row instead. Returns ",DMO_sounddeviceinfo" only when a snapshot with real
            // devices was inserted.
            SqlServerConnection myConn_ = new SqlServerConnection();

            try
            {
                myConn_.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg1", typeof(FrmInforMessage)) + ex.Message);
                // An open failure returns the same empty string as "no change", so the caller
                // cannot tell them apart.
                return "";
            }
            try
            {
                bool isNew = false;

                string sqlSection = "win32_sounddevice";
                // A missing section or file also gives 0 here and therefore leads to the NODEVICE
                // marker below.
                int i_ = GetPrivateProfileInt(sqlSection, "SUM", 0, filename);
                string sql_ = @"select * from DMO_sounddeviceinfo 
                                where computerid='{0}'and updatedate=
                                (select max(updatedate) from DMO_sounddeviceinfo where computerid='{0}')";
                sql_ = string.Format(sql_, (id ?? string.Empty).Replace("'", "''"));

                // Rows come back in whatever order the query returns, since it has no ORDER BY.
                System.Data.DataTable myData = myConn_.ReadDataTable(sql_);

                //如果没有该硬件信息，插入一个空的记录
                if (i_ == 0)
                {
                    // The marker is skipped only when the newest snapshot is already exactly one
                    // NODEVICE row, so repeated empty reports add nothing. Example: a snapshot of
                    // 2 devices followed by a report of 0 inserts the marker, which becomes the
                    // newest snapshot.
                    if (!(myData.Rows.Count == 1 && myData.Rows[0]["deviceid"].ToString() == "NODEVICE"))
                    {
                        sql_ = @"insert into 
                                    DMO_sounddeviceinfo(computerid,deviceid,updatedate) 
                                    values (@id,'NODEVICE',@updatedate)";
                        System.Data.SqlClient.SqlParameter[] emptyParameters = {
                            new System.Data.SqlClient.SqlParameter("@id",id),
                            new System.Data.SqlClient.SqlParameter("@updatedate",time)
                        };

                        // This insert is outside any per-row try, so a failure goes to the outer
                        // catch; even on success the return stays empty because isNew is still
                        // false.
                        myConn_.ExecuteNonQuery(sql_, emptyParameters);
                    }
                }

                // A stored NODEVICE marker counts as one row, so a file with one device is
                // compared against it and differs on deviceid.
                if (i_ > 0 && i_ == myData.Rows.Count)
                {
                    //比较声音设备的数据和每一条记录是否相同
                    for (int j = 0; j < i_; j++)
                    {
                        // File entry j is compared with row j as returned, so the result depends
                        // on that order agreeing with the file's numbering.
                        string sqlKey = "win32_sounddevice" + j.ToString();
                        StringBuilder deviceid_ = new StringBuilder(255);
                        StringBuilder caption_ = new StringBuilder(255);
                        StringBuilder manufacturer_ = new StringBuilder(255);
                        StringBuilder name_ = new StringBuilder(255);

                        GetPrivateProfileString(sqlKey, "deviceid", "", deviceid_, 255, filename);
                        GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                        GetPrivateProfileString(sqlKey, "manufacturer", "", manufacturer_, 255, filename);
                        GetPrivateProfileString(sqlKey, "name", "", name_, 255, filename);


                        //截取60字符
                        string captionStr = caption_.Length > 60 ? caption_.ToString().Substring(0, 60) : caption_.ToString().Trim();
                        // Caption and name are shortened exactly as at insert so they can equal
                        // the stored text: a 75-character name becomes its first 60 characters,
                        // untrimmed, while a 40-character one is only trimmed.
                        string nameStr = name_.Length > 60 ? name_.ToString().Substring(0, 60) : name_.ToString().Trim();

                        // Indexing Rows[j] stays in range because this branch runs only when the
                        // counts are equal.
                        string deviceidDB = myData.Rows[j]["deviceid"].ToString();
                        string captionDB = myData.Rows[j]["caption"].ToString();
                        string manufacturerDB = myData.Rows[j]["manufacturer"].ToString();
                        string nameDB = myData.Rows[j]["name"].ToString();

                        // Entries with a blank computerid are compared here too, although the
                        // insert loop skips them.
                        if (deviceid_.ToString().Trim() != deviceidDB || captionStr.ToString().Trim() != captionDB ||
                            manufacturer_.ToString().Trim() != manufacturerDB || nameStr.ToString().Trim() != nameDB)
                        {
                            //有差异即可认为是新记录
                            isNew = true;
                            // One differing field is enough, so the remaining entries are not
                            // checked.
                            break;
                        }
                    }

                }
                else if (i_ > 0 && i_ != myData.Rows.Count)
                {
                    // Any count difference, including a marker row against real devices, means a
                    // new snapshot.
                    isNew = true;
                }

                // Old rows are not deleted; the new rows carry a later updatedate, so they become
                // the snapshot that the next query selects.
                if (isNew)
                {

                    //插入声音设备数据表

                    for (int j = 0; j < i_; j++)
                    {
                        string tmpStr = "";
                        string sqlKey = "win32_sounddevice" + j.ToString();
                        StringBuilder computerid_ = new StringBuilder(255);
                        GetPrivateProfileString(sqlKey, "computerid", "", computerid_, 255, filename);
                        // Entries without a computerid are not inserted, so a snapshot can hold
                        // fewer rows than SUM and the next run's count test will then differ.
                        if (computerid_.ToString() != "")
                        {
                            StringBuilder deviceid_ = new StringBuilder(255);
                            StringBuilder caption_ = new StringBuilder(255);
                            StringBuilder manufacturer_ = new StringBuilder(255);
                            StringBuilder name_ = new StringBuilder(255);
                            StringBuilder comment_ = new StringBuilder(255);

                            GetPrivateProfileString(sqlKey, "deviceid", "", deviceid_, 255, filename);
                            GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                            GetPrivateProfileString(sqlKey, "manufacturer", "", manufacturer_, 255, filename);
                            GetPrivateProfileString(sqlKey, "name", "", name_, 255, filename);
                            GetPrivateProfileString(sqlKey, "comment", "", comment_, 255, filename);


                            // tmpStr is built only for the log line written if the insert fails.
                            tmpStr = id + " computerid; " + deviceid_ + " deviceid; " + caption_ + " caption; " + manufacturer_ +
                                " manufacturer; " + name_ + " name; ";


                            try
                            {
                                sql_ = @"insert into 
                                    DMO_sounddeviceinfo(computerid,deviceid,caption,manufacturer,name,comment,updatedate) 
                                    values(@id,@deviceid,@caption,@manufacturer,@name,@comment,@updatedate)";
                                // Caption and name use the same 60-character rule as the
                                // comparison; manufacturer is passed untrimmed, whereas the
                                // comparison trims it.
                                System.Data.SqlClient.SqlParameter[] parameters = {
                                                                                     new System.Data.SqlClient.SqlParameter("@id",id),
                                                                                     new System.Data.SqlClient.SqlParameter("@deviceid",deviceid_.ToString().Trim()),
                                                                                     new System.Data.SqlClient.SqlParameter("@caption",caption_.Length > 60 ? caption_.ToString().Substring(0, 60) : caption_.ToString().Trim()),
                                                                                     new System.Data.SqlClient.SqlParameter("@manufacturer",manufacturer_.ToString()),
                                                                                     new System.Data.SqlClient.SqlParameter("@name",name_.Length > 60 ? name_.ToString().Substring(0, 60) : name_.ToString().Trim()),
                                                                                     new System.Data.SqlClient.SqlParameter("@comment",comment_.ToString().Trim()),
                                                                                     new System.Data.SqlClient.SqlParameter("@updatedate",time)
                                                                                 };
                                myConn_.ExecuteNonQuery(sql_, parameters);
                            }
                            catch
                            {
                                // The catch has no exception variable, so only the entry text is
                                // logged and the loop moves to the next entry.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg2", typeof(FrmInforMessage)) + tmpStr);
                            }
                        }
                    }
                }

                // isNew is only set when i_ is above 0, so this returns the table name exactly
                // when device rows were written, e.g. 3 entries with one changed caption give
                // ",DMO_sounddeviceinfo".
                return (i_ > 0 && isNew ? ",DMO_sounddeviceinfo" : "");

            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSoundDevice.msg3", typeof(FrmInforMessage)) + ex.Message);
                // Errors in the query or the marker insert are logged and reported as an empty
                // string.
                return "";
            }
            finally
            {
                // Closing here covers every return path after a successful open.
                myConn_.Close();
            }
        }

        #endregion

        #region 读取DmoSystemSlotInfo信息

        /// <summary>
        /// 读取扩展槽信息帮助类
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filename">文件路径</param>
        /// <param name="time">当前时间</param>
        /// <returns></returns>
        private static string ReadDmoSystemSlot(string id, string filename, DateTime time)
        {
            // Follows the same compare-then-append flow for expansion slots on tag, caption,
            // slotdesignation and status. There is no marker row, so a file reporting zero slots
            // writes nothing and the stored snapshot stays the newest.
            SqlServerConnection myConn_ = new SqlServerConnection();

            try
            {
                myConn_.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            try
            {


                bool isNew = false;

                string sqlSection = "win32_systemslot";
                // A missing section gives 0, which leaves isNew false and the return empty.
                int i_ = GetPrivateProfileInt(sqlSection, "SUM", 0, filename);

                string sql_ = @"select * from DMO_systemslotinfo where computerid='{0}' and updatedate=(select max(updatedate) 
                                from DMO_systemslotinfo where computerid='{0}')";
                // Quote doubling keeps an id containing a quote inside the string literal.
                sql_ = string.Format(sql_, (id ?? string.Empty).Replace("'", "''"));

                System.Data.DataTable myData = myConn_.ReadDataTable(sql_);

                // Only equal counts lead to field comparison; differing counts go straight to a
                // new snapshot.
                if (i_ > 0 && i_ == myData.Rows.Count)
                {
                    //比较扩展槽的数据，是否相同
                    for (int j = 0; j < i_; j++)
                    {
                        // Entry j of the file is paired with row j of the unordered query result.
                        string sqlKey = "win32_systemslot" + j.ToString();
                        StringBuilder tag_ = new StringBuilder(255);
                        StringBuilder caption_ = new StringBuilder(255);
                        StringBuilder slotdesignation_ = new StringBuilder(255);
                        StringBuilder status_ = new StringBuilder(255);

                        GetPrivateProfileString(sqlKey, "tag", "", tag_, 255, filename);
                        GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                        GetPrivateProfileString(sqlKey, "slotdesignation", "", slotdesignation_, 255, filename);
                        GetPrivateProfileString(sqlKey, "status", "", status_, 255, filename);



                        // Rows[j] is in range because this branch requires equal counts.
                        string tagDB = myData.Rows[j]["tag"].ToString();
                        string captionDB = myData.Rows[j]["caption"].ToString();
                        string slotdesignationDB = myData.Rows[j]["slotdesignation"].ToString();
                        string statusDB = myData.Rows[j]["status"].ToString();

                        // File values are trimmed while the stored ones are used as read, so
                        // stored text must already be trimmed to match.
                        if (tag_.ToString().Trim() != tagDB || caption_.ToString().Trim() != captionDB ||
                            slotdesignation_.ToString().Trim() != slotdesignationDB || status_.ToString().Trim() != statusDB)
                        {
                            //有差异即可认为是新记录
                            isNew = true;
                            // The first differing entry ends the comparison.
                            break;
                        }
                    }

                }
                else if (i_ > 0 && i_ != myData.Rows.Count)
                {
                    // Covers a computer with no stored rows as well as an added or removed slot.
                    isNew = true;
                }

                // Nothing is deleted; the new rows are told apart from older ones by the later
                // updatedate.
                if (isNew)
                {
                    //插入扩展槽数据表
                    for (int j = 0; j < i_; j++)
                    {
                        string tmpStr = "";
                        string sqlKey = "win32_systemslot" + j.ToString();
                        StringBuilder computerid_ = new StringBuilder(255);
                        GetPrivateProfileString(sqlKey, "computerid", "", computerid_, 255, filename);
                        // Entries without a computerid are skipped and never reach the table.
                        if (computerid_.ToString() != "")
                        {
                            StringBuilder tag_ = new StringBuilder(255);
                            StringBuilder caption_ = new StringBuilder(255);
                            StringBuilder slotdesignation_ = new StringBuilder(255);
                            StringBuilder status_ = new StringBuilder(255);
                            StringBuilder comment_ = new StringBuilder(255);

                            GetPrivateProfileString(sqlKey, "tag", "", tag_, 255, filename);
                            GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                            GetPrivateProfileString(sqlKey, "slotdesignation", "", slotdesignation_, 255, filename);
                            GetPrivateProfileString(sqlKey, "status", "", status_, 255, filename);
                            GetPrivateProfileString(sqlKey, "comment", "", comment_, 255, filename);


                            // tmpStr only feeds the failure log below.
                            tmpStr = "DMO_systemslotinfo！" + id + " computerid; " + tag_ + " tag; " + caption_ + " caption ; " +
                                slotdesignation_ + " slotdesignation; " + status_ + " status; " + comment_ + " comment;  ";

                            try
                            {
                                sql_ = @"insert into 
                                    DMO_systemslotinfo(computerid,tag,caption,slotdesignation,status,comment,updatedate) 
                                    values(@id,@tag,@caption,@slotdesignation,@status,@comment,@updatedate)";
                                // No length limit is applied here; each value is at most 254
                                // characters because of the 255-character read buffer.
                                System.Data.SqlClient.SqlParameter[] parameters = {
                                                                                        new System.Data.SqlClient.SqlParameter("@id",id),
                                                                                        new System.Data.SqlClient.SqlParameter("@tag",tag_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@caption",caption_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@slotdesignation",slotdesignation_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@status",status_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@comment",comment_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@updatedate",time)
                                                                                    };

                                myConn_.ExecuteNonQuery(sql_, parameters);
                            }
                            catch
                            {
                                // A failed row is logged with its field text and the loop carries
                                // on.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg2", typeof(FrmInforMessage)) + tmpStr);
                            }
                        }
                    }

                }

                // Returns ",DMO_systemslotinfo" only when a new snapshot was inserted, even if
                // some of its rows failed.
                return (i_ > 0 && isNew ? ",DMO_systemslotinfo" : "");
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoSystemSlot.msg3", typeof(FrmInforMessage)) + ex.Message);
                // Errors in the query are logged and reported as no change.
                return "";
            }
            finally
            {
                // Closes the connection on every path after a successful open.
                myConn_.Close();
            }
        }


        #endregion

        #region 读取DmoUsbControllerInfo信息


        /// <summary>
        /// 读取USB控制器信息帮助类
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="filename">文件路径</param>
        /// <param name="time">当前时间</param>
        /// <returns></returns>
        private static string ReadDmoUsbController(string id, string filename, DateTime time)
        {
            // Applies the same compare-then-append flow to USB controllers on name, caption,
            // manufacturer and status, returning ",DMO_usbcontrollerinfo" when a new snapshot was
            // inserted. Like the slot method it writes no marker for zero entries.
            SqlServerConnection myConn_ = new SqlServerConnection();
            try
            {
                myConn_.Open();
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoUsbController.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            try
            {


                bool isNew = false;

                string sqlSection = "win32_usbcontroller";
                // 0 when the section is missing, which skips both branches and returns an empty
                // string.
                int i_ = GetPrivateProfileInt(sqlSection, "SUM", 0, filename);

                string sql_ = @"select * from DMO_usbcontrollerinfo 
                                  where computerid='{0}' and updatedate= 
                                  (select max(updatedate) from DMO_usbcontrollerinfo where computerid='{0}')";
                sql_ = string.Format(sql_, (id ?? string.Empty).Replace("'", "''"));

                System.Data.DataTable myData = myConn_.ReadDataTable(sql_);

                // Equal counts lead to a field-by-field check; otherwise any positive count means
                // a new snapshot.
                if (i_ > 0 && i_ == myData.Rows.Count)
                {
                    //比较USB控制器的数据，是否相同
                    for (int j = 0; j < i_; j++)
                    {
                        // Pairing is by position against the query's row order.
                        string sqlKey = "win32_usbcontroller" + j.ToString();
                        StringBuilder name_ = new StringBuilder(255);
                        StringBuilder caption_ = new StringBuilder(255);
                        StringBuilder manufacturer_ = new StringBuilder(255);
                        StringBuilder status_ = new StringBuilder(255);

                        GetPrivateProfileString(sqlKey, "name", "", name_, 255, filename);
                        GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                        GetPrivateProfileString(sqlKey, "manufacturer", "", manufacturer_, 255, filename);
                        GetPrivateProfileString(sqlKey, "status", "", status_, 255, filename);




                        string nameDB = myData.Rows[j]["name"].ToString();
                        string captionDB = myData.Rows[j]["caption"].ToString();
                        string manufacturerDB = myData.Rows[j]["manufacturer"].ToString();
                        string statusDB = myData.Rows[j]["status"].ToString();

                        // Trimmed file values are compared with stored values as read; one
                        // difference sets isNew.
                        if (name_.ToString().Trim() != nameDB || caption_.ToString().Trim() != captionDB ||
                            manufacturer_.ToString().Trim() != manufacturerDB || status_.ToString().Trim() != statusDB)
                        {
                            //有差异即可认为是新记录
                            isNew = true;
                            break;
                        }

                    }

                }
                else if (i_ > 0 && i_ != myData.Rows.Count)
                {
                    isNew = true;
                }

                // Earlier snapshots stay in the table; the next run reads only the rows with the
                // newest updatedate.
                if (isNew)
                {
                    //插入USB控制器数据表

                    for (int j = 0; j < i_; j++)
                    {
                        string tmpStr = "";

                        string sqlKey = "win32_usbcontroller" + j.ToString();
                        StringBuilder computerid_ = new StringBuilder(255);
                        GetPrivateProfileString(sqlKey, "computerid", "", computerid_, 255, filename);
                        // Entries without a computerid are not written.
                        if (computerid_.ToString() != "")
                        {
                            StringBuilder name_ = new StringBuilder(255);
                            StringBuilder caption_ = new StringBuilder(255);
                            StringBuilder manufacturer_ = new StringBuilder(255);
                            StringBuilder status_ = new StringBuilder(255);
                            StringBuilder comment_ = new StringBuilder(255);

                            GetPrivateProfileString(sqlKey, "name", "", name_, 255, filename);
                            GetPrivateProfileString(sqlKey, "caption", "", caption_, 255, filename);
                            GetPrivateProfileString(sqlKey, "manufacturer", "", manufacturer_, 255, filename);
                            GetPrivateProfileString(sqlKey, "status", "", status_, 255, filename);
                            GetPrivateProfileString(sqlKey, "comment", "", comment_, 255, filename);

                            // tmpStr is only used in the failure log.
                            tmpStr = id + " computerid; " + name_ + " name; " + caption_ + " caption; " + manufacturer_ +
                                " manufacturer; " + status_ + " status; ";
                            try
                            {
                                sql_ = @"insert into 
                                    DMO_usbcontrollerinfo(computerid,name,caption,manufacturer,status,comment,updatedate) 
                                    values(@id,@name,@caption,@manufacturer,@status,@comment,@updatedate)";
                                // All fields are trimmed and none is shortened, so the column
                                // sizes must fit values of up to 254 characters.
                                System.Data.SqlClient.SqlParameter[] parameters = {
                                                                                        new System.Data.SqlClient.SqlParameter("@id",id),
                                                                                        new System.Data.SqlClient.SqlParameter("@name",name_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@caption",caption_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@manufacturer",manufacturer_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@status",status_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@comment",comment_.ToString().Trim()),
                                                                                        new System.Data.SqlClient.SqlParameter("@updatedate",time)
                                                                                   };

                                myConn_.ExecuteNonQuery(sql_, parameters);
                            }
                            catch
                            {
                                // Only the entry text is logged, without the exception message,
                                // and the loop continues.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoUsbController.msg2", typeof(FrmInforMessage)) + tmpStr);
                            }
                        }
                    }
                }


                // The table name is returned only when at least one entry existed and a difference
                // was found.
                return (i_ > 0 && isNew ? ",DMO_usbcontrollerinfo" : "");
            }
            catch (Exception ex)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoUsbController.msg3", typeof(FrmInforMessage)) + ex.Message);
                // Any other error is logged and reported as an empty string.
                return "";
            }
            finally
            {
                // Closes the connection whichever way the method leaves.
                myConn_.Close();
            }
        }

        #endregion

    }
}
