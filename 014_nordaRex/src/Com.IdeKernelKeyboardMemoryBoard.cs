/*
 * Copies hardware and driver inventory from a client's INI-style report file into SQL Server
 * tables, with one private static reader per device kind taking the computer id, the report path
 * and the upload time. Each reader opens its own DMS.Common.SqlServerConnection, reads a SUM count
 * from the device section, then reads numbered sections named after that section with 0, 1, 2 and
 * so on appended. Four readers append a full snapshot stamped with the upload time only when the
 * file differs from the newest stored one. The driver reader always stores the new list and
 * records differences in a history table.
 */
using System;
using System.Text;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Resources;
using System.Data.SqlClient;
using System.Data;
using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        /// <summary>
        /// 读取从客户端获取的硬盘控制器信息
        /// </summary>
        private static string ReadDmoIdeController(string id, string filename, DateTime time)
        {
            // Returns ",DMO_idecontrollerinfo" when a new snapshot was written and an empty string
            // otherwise. A failed Open returns before the second try block is entered, so its
            // finally never runs and Close is not called on a connection that never opened.
            DMS.Common.SqlServerConnection sqlconn = new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch (Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }

            try
            {
                bool flag = false;
                string strSection = "win32_idecontroller";
                // SUM is the number of numbered controller sections in the file. When the key is
                // missing, the default 0 comes back, neither branch below sets flag, and the
                // method writes nothing and returns an empty string.
                int num = Com.GetPrivateProfileInt(strSection, "SUM", 0, filename);

                string strsql;
                DataTable dt;

                // The newest snapshot is every row sharing the computer's latest updatedate,
                // because each upload stamps all of its rows with the same time value.
                strsql = @"select * from DMO_idecontrollerinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_idecontrollerinfo where computerid='{0}')";
                // The id is placed into the SQL text with each single quote doubled. A null id
                // becomes an empty string first, so Replace is never called on null.
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                dt = sqlconn.ReadDataTable(strsql);

                // With equal counts, each file entry must match some stored row on both
                // manufacturer and name. The first entry without a match leaves flag true and
                // stops the scan. Example: two controllers in the file and two stored rows, where
                // the second file entry has a new name. At i = 1 no row matches, flag stays true,
                // and a full snapshot follows. The check runs only from file to database, so equal
                // counts are what stand in for the reverse direction.
                if (num > 0 && num == dt.Rows.Count)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string key = "win32_idecontroller" + i;

                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "manufacturer", "", manufacturer, 255, filename);
                        Com.GetPrivateProfileString(key, "name", "", name, 255, filename);

                        // flag is raised before each inner search and cleared only by a match, so
                        // its value after the inner loop tells whether entry i was found.
                        flag = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string manufacturer2 = dt.Rows[j]["manufacturer"].ToString();
                            string name2 = dt.Rows[j]["name"].ToString();

                            // File values are trimmed but stored values are not. Stored values
                            // were trimmed when they were inserted below, so unchanged data still
                            // compares equal.
                            if (manufacturer.ToString().Trim() == manufacturer2
                                && name.ToString().Trim() == name2)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            break;
                        }
                    }
                }
                else if (num > 0 && num != dt.Rows.Count)
                {
                    flag = true;
                }

                if (flag)
                {
                    // Every entry is rewritten, not only the changed ones, so the next upload can
                    // compare against all rows at the newest updatedate.
                    for (int i = 0; i < num; i++)
                    {
                        string detail = "";
                        string key = "win32_idecontroller" + i;

                        StringBuilder strid = new StringBuilder(255);

                        // The computerid value read from the file is only tested for emptiness.
                        // The id argument is what gets stored, and sections without a computerid
                        // value are skipped.
                        Com.GetPrivateProfileString(key, "computerid", "", strid, 255, filename);

                        if (strid.ToString() != "")
                        {
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            Com.GetPrivateProfileString(key, "name", "", name, 255, filename);
                            Com.GetPrivateProfileString(key, "caption", "", caption, 255, filename);
                            Com.GetPrivateProfileString(key, "manufacturer", "", manufacturer, 255, filename);
                            Com.GetPrivateProfileString(key, "comment", "", comment, 255, filename);

                            // detail is used only in the failure log below, to identify which
                            // entry was rejected.
                            detail = id + " computerid; " + caption + " caption; " + manufacturer + " manufacturer ; " + name + " Name;" + comment + " comment; ";
                            try
                            {
                                // All values go in as parameters. Every row of this upload gets
                                // the same time, which is what groups the rows into one snapshot.
                                strsql = @"insert into 
                                        DMO_idecontrollerinfo(computerid,name,caption,manufacturer,comment,updatedate) 
                                        values(@id,@name,@caption,@manufacturer,@comment,@updatedate)";

                                SqlParameter[] sqlpara = {
                                                              new SqlParameter("@id", id),
                                                              new SqlParameter("@name", name.ToString().Trim()),
                                                              new SqlParameter("@caption", caption.ToString().Trim()),
                                                              new SqlParameter("@manufacturer", manufacturer.ToString().Trim()),
                                                              new SqlParameter("@comment", comment.ToString().Trim()),                                                              
                                                              new SqlParameter("@updatedate", time)
                                                          };
                                sqlconn.ExecuteNonQuery(strsql, sqlpara);
                            }
                            catch
                            {
                                // A failed insert is logged and the loop moves on to the next
                                // section. The stored snapshot can then hold fewer rows than SUM,
                                // and the next upload sees different counts and writes again.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg2", typeof(FrmInforMessage)) + detail);
                                continue;
                            }
                        }
                    }
                }

                // The result reports that a rewrite was attempted, not how many inserts succeeded.
                // In the paths above, flag is only ever set when num is above 0.
                if (num > 0 && flag)
                {
                    return ",DMO_idecontrollerinfo";
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as the select or a profile read throwing, is logged with
                // its message and reported as an empty result.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoIdeController.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Runs on every path after a successful Open, including the returns inside the try
                // block.
                sqlconn.Close();
            }
        }

        /// <summary>
        /// 读取客户端的驱动程序信息
        /// </summary>
        private static string ReadDmoKernelDriver(string id, string filename, DateTime time)
        {
            // Unlike the other readers, this one inserts the file's list on every call. It returns
            // the two table names joined by '、', with no leading comma, whenever no exception
            // escapes, even when SUM is 0 and nothing changed.
            DMS.Common.SqlServerConnection sqlconn = new DMS.Common.SqlServerConnection();

            try
            {
                sqlconn.Open();
            }
            catch (Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }

            try
            {
                bool flag = false;
                string strSection = "win32_systemdriver";
                // num is the number of numbered driver sections, or 0 when the SUM key is absent.
                int num = Com.GetPrivateProfileInt(strSection, "SUM", 0, filename);

                string strsql;
                // inserted counts only successful inserts. It decides whether the previous
                // snapshot is removed from the main table.
                int inserted = 0;

                // The temp rows for this computer are cleared first, so after the copy below the
                // temp table holds exactly one snapshot for it.
                strsql = @"delete from DMO_KernalDrivers_tmp where computerid='" + (id ?? "").Replace("'", "''") + "'";
                sqlconn.ExecuteNonQuery(strsql);

                // insert ... select * needs DMO_KernalDrivers_tmp to have the same columns in the
                // same order as DMO_KernalDrivers. The copy runs before any new row is inserted,
                // so the newest date it sees belongs to the previous upload.
                strsql = @"insert into DMO_KernalDrivers_tmp 
                            select * from DMO_KernalDrivers where computerid='{0}' 
                            and updatedate=(select max(updatedate) from DMO_KernalDrivers where computerid='{0}')";

                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                sqlconn.ExecuteNonQuery(strsql);


                // Each section that has a computerid value becomes one row stamped with time.
                // Sections without it are skipped and are not counted.
                for (int i = 0; i < num; i++)
                {
                    string detail = "";
                    string key = "win32_systemdriver" + i;

                    StringBuilder strid = new StringBuilder(255);

                    Com.GetPrivateProfileString(key, "computerid", "", strid, 255, filename);

                    if (strid.ToString() != "")
                    {
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder status = new StringBuilder(255);
                        StringBuilder comment = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "name", "", name, 255, filename);
                        Com.GetPrivateProfileString(key, "status", "", status, 255, filename);
                        Com.GetPrivateProfileString(key, "comment", "", comment, 255, filename);

                        detail = id + " computerid; " + name + " Name;" + status + " status; " + comment + " comment; ";
                        try
                        {
                            strsql = @"insert into 
                                DMO_KernalDrivers(computerid,name,status,comment,updatedate) 
                                values(@id,@name,@status,@comment,@updatedate)";

                            SqlParameter[] sqlpara = {
                                                            new SqlParameter("@id", id),
                                                            new SqlParameter("@name", name.ToString().Trim()),
                                                            new SqlParameter("@status", status.ToString().Trim()),
                                                            new SqlParameter("@comment", comment.ToString().Trim()),                                                                                                                        
                                                            new SqlParameter("@updatedate", time)
                                                        };
                            sqlconn.ExecuteNonQuery(strsql, sqlpara);
                            // The counter only advances after ExecuteNonQuery returns, so a
                            // throwing insert jumps to the catch block and is not counted.
                            inserted++;
                        }
                        catch
                        {
                            logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg2", typeof(FrmInforMessage)) + detail);
                            continue;
                        }

                    }
                }

                // Delete the previous snapshot from the main table once the new one holds at least
                // one row. Unlike the other device readers, drivers keep only the newest list here,
                // and the history table records the differences. This must run after the copy above,
                // or the old list is lost.
                if (inserted > 0)
                {
                    // Example: the old snapshot is stamped T1 and copied to the temp table, and
                    // the new rows are stamped T2. This statement removes the main-table rows at
                    // T1. The updatedate<>@updatedate test keeps the new rows if T1 and T2 are the
                    // same value.
                    strsql = @"delete from DMO_KernalDrivers 
                            where computerid='{0}' and updatedate<>@updatedate and updatedate=(select max(updatedate) from DMO_KernalDrivers_tmp where computerid='{0}')";
                    strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                    SqlParameter[] delpara = { new SqlParameter("@updatedate", time) };
                    sqlconn.ExecuteNonQuery(strsql, delpara);
                }

                // After that delete, the newest rows in the main table are the new snapshot. When
                // nothing was inserted, they are still the old snapshot, which equals the temp
                // copy, so neither pass below finds a difference.
                strsql = @"select * from DMO_KernalDrivers 
                            where computerid='{0}' and updatedate=
                            (select max(updatedate) from DMO_KernalDrivers where computerid='{0}')";
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                DataTable dt2 = sqlconn.ReadDataTable(strsql);

                // This reads back the previous snapshot copied into the temp table, by its own
                // newest date.
                strsql = @"select * from DMO_KernalDrivers_tmp 
                            where computerid='{0}' and updatedate=
                           (select max(updatedate) from DMO_KernalDrivers_tmp where computerid='{0}')";
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                // From here on, dt is the previous list and dt2 is the current list. Both come
                // from the database, so names are compared exactly, without trimming.
                DataTable dt = sqlconn.ReadDataTable(strsql);

                // The first pass writes a history row for each old driver whose name is missing
                // from the new snapshot. The history action text is fixed in SQL.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // flag records whether this old name occurs anywhere in the new list. It is
                    // reset for each old row.
                    flag = false;
                    string name = dt.Rows[i]["name"].ToString();
                    for (int j = 0; j < dt2.Rows.Count; j++)
                    {
                        // Each old name is compared with every row of the new snapshot.
                        string name2 = dt2.Rows[j]["name"].ToString();

                        if (name2 == name)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        // The insert names no columns, so the values must follow the history
                        // table's column order: id, name, status, comment, the row's own snapshot
                        // date, the action text, then the upload time as @curdate. Example: old
                        // {A, B} and new {B, C} give a row for A here and a row for C in the next
                        // pass.
                        strsql = @"insert DMO_KernalHis values(@id,@name,@status,@comment,@updatedate,'删除',@curdate)";
                        // The snapshot date is passed as the string form of the DataRow value,
                        // while @curdate passes the DateTime itself.
                        SqlParameter[] sqlpara = {                                                        
                                                            new SqlParameter("@id", id),
                                                            new SqlParameter("@name", name),
                                                            new SqlParameter("@status", dt.Rows[i]["status"].ToString()),
                                                            new SqlParameter("@comment", dt.Rows[i]["comment"].ToString()),                                                                                                                        
                                                            new SqlParameter("@updatedate", dt.Rows[i]["updatedate"].ToString()),
                                                            new SqlParameter("@curdate", time)
                                                        };
                        sqlconn.ExecuteNonQuery(strsql, sqlpara);
                    }
                }

                // The second pass writes history rows for new drivers that have no name match in
                // the old snapshot, using a localized action text. A first upload has no old
                // snapshot and records none.
                if (dt.Rows.Count > 0)
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    // flag marks a current driver name that was already present in the previous
                    // list. Names that are absent there are recorded as additions.
                    flag = false;
                    string name = dt2.Rows[i]["name"].ToString();
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        string name2 = dt.Rows[j]["name"].ToString();

                        if (name2 == name)
                        {
                            flag = true;
                            break;
                        }
                    }

                    if (!flag)
                    {
                        // The localized action text is concatenated into the SQL literal, while
                        // every other value stays a parameter.
                        strsql = @"insert DMO_KernalHis values(@id,@name,@status,@comment,@updatedate,'" + DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg4", typeof(FrmInforMessage)) + "',@curdate)";
                        SqlParameter[] sqlpara = {                                                        
                                                            new SqlParameter("@id", id),
                                                            new SqlParameter("@name", name),
                                                            new SqlParameter("@status", dt2.Rows[i]["status"].ToString()),
                                                            new SqlParameter("@comment", dt2.Rows[i]["comment"].ToString()),
                                                            new SqlParameter("@updatedate", dt2.Rows[i]["updatedate"].ToString()),
                                                            new SqlParameter("@curdate", time)
                                                        };
                        sqlconn.ExecuteNonQuery(strsql, sqlpara);
                    }
                }
                // Reached after both passes whether or not any history row was written.
                return "DMO_KernalDrivers、DMO_KernalHis";
            }
            catch (Exception ex)
            {
                // Any failure, including the temp-table copy or the trimming delete, is logged and
                // reported as an empty result. Statements that ran before it are not undone here.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKernelDriver.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Closes the connection on every path that follows a successful Open.
                sqlconn.Close();
            }

        }


        /// <summary>
        /// 读取客户端的键盘信息
        /// </summary>
        private static string ReadDmoKeyboard(string id, string filename, DateTime time)
        {
            // Follows the same detect-then-rewrite flow as the IDE controller reader, but it
            // compares keyboards by name only and returns ",DMO_keyboardinfo" when it writes.
            DMS.Common.SqlServerConnection sqlconn = new DMS.Common.SqlServerConnection();
            try
            {
                sqlconn.Open();
            }
            catch (Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }

            try
            {
                bool flag = false;
                string strSection = "win32_keyboard";
                // A missing SUM key gives 0, so no comparison or insert happens and the result is
                // empty.
                int num = Com.GetPrivateProfileInt(strSection, "SUM", 0, filename);

                string strsql;
                DataTable dt;

                strsql = @"select * from DMO_keyboardinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_keyboardinfo where computerid='{0}')";
                // The single quotes in the id are doubled before the id is placed into the SQL
                // text of both the outer query and the subquery.
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                dt = sqlconn.ReadDataTable(strsql);

                // Only the name takes part in the match. Example: same count and same names, but a
                // keyboard whose status changed, still leaves flag false, so no new snapshot is
                // stored.
                if (num > 0 && num == dt.Rows.Count)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string key = "win32_keyboard" + i;

                        StringBuilder name = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "name", "", name, 255, filename);

                        // Raised before each search and cleared by a matching name. It stays true
                        // for the first file entry with no stored counterpart.
                        flag = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string name2 = dt.Rows[j]["name"].ToString();

                            // The file value is trimmed to match how names were stored by the
                            // insert below.
                            if (name.ToString().Trim() == name2)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            break;
                        }
                    }
                }
                else if (num > 0 && num != dt.Rows.Count)
                {
                    // A different count forces a full rewrite without any field comparison.
                    flag = true;
                }

                if (flag)
                {
                    // Writes the whole keyboard list again with the same time value, making it the
                    // newest snapshot for the next comparison.
                    for (int i = 0; i < num; i++)
                    {
                        string detail = "";
                        string key = "win32_keyboard" + i;

                        StringBuilder strid = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "computerid", "", strid, 255, filename);

                        // Only sections that carry a computerid value are stored. The id argument,
                        // not the file value, goes into the computerid column.
                        if (strid.ToString() != "")
                        {
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder description = new StringBuilder(255);
                            StringBuilder status = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            Com.GetPrivateProfileString(key, "name", "", name, 255, filename);
                            Com.GetPrivateProfileString(key, "caption", "", caption, 255, filename);
                            Com.GetPrivateProfileString(key, "description", "", description, 255, filename);
                            Com.GetPrivateProfileString(key, "status", "", status, 255, filename);
                            Com.GetPrivateProfileString(key, "comment", "", comment, 255, filename);

                            // detail feeds only the failure log, so the skipped keyboard can be
                            // traced.
                            detail = id + " computerid; " + name + " Name;" + caption + " Caption; " + comment + " comment ; " + description + " description; " + status + " status; ";
                            try
                            {
                                strsql = @"insert into 
                                        DMO_keyboardinfo(computerid,name,caption,description,status,comment,updatedate) 
                                        values(@id,@name,@caption,@description,@status,@comment,@updatedate)";

                                SqlParameter[] sqlpara = {
                                                              new SqlParameter("@id", id),
                                                              new SqlParameter("@name", name.ToString().Trim()),
                                                              new SqlParameter("@caption", caption.ToString().Trim()),
                                                              new SqlParameter("@description", description.ToString().Trim()),
                                                              new SqlParameter("@status", status.ToString().Trim()),
                                                              new SqlParameter("@comment", comment.ToString().Trim()),                                                              
                                                              new SqlParameter("@updatedate", time)
                                                          };
                                sqlconn.ExecuteNonQuery(strsql, sqlpara);
                            }
                            catch
                            {
                                // A rejected row is logged and skipped, so the remaining keyboards
                                // are still inserted under the same time.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg2", typeof(FrmInforMessage)) + detail);
                                continue;
                            }
                        }
                    }
                }


                // Non-empty only when a rewrite was attempted for a file that reported at least
                // one keyboard.
                if (num > 0 && flag)
                {
                    return ",DMO_keyboardinfo";
                }
                else
                {
                    return "";
                }

            }
            catch (Exception ex)
            {
                // Failures outside the per-row inserts end the method with a logged message and an
                // empty result.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoKeyboard.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Releases the connection after any outcome of the main try block.
                sqlconn.Close();
            }
        }


        /// <summary>
        /// 读取客户端内存设备信息
        /// </summary>
        private static string ReadDmoMemoryDevice(string id, string filename, DateTime time)
        {
            // Same detect-then-rewrite flow as the other device readers, keyed on device id plus
            // address range. It returns ",DMO_memorydeviceinfo" when it writes.
            DMS.Common.SqlServerConnection sqlconn = new DMS.Common.SqlServerConnection();

            try
            {
                sqlconn.Open();
            }
            catch (Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }

            try
            {
                bool flag = false;
                string strSection = "win32_memorydevice";
                // SUM gives the count of numbered memory device sections, or 0 when it is missing.
                int num = Com.GetPrivateProfileInt(strSection, "SUM", 0, filename);

                string strsql;
                DataTable dt;

                strsql = @"select * from DMO_memorydeviceinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_memorydeviceinfo where computerid='{0}')";
                // The newest memory snapshot is read with the id quoted and its single quotes
                // doubled.
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                dt = sqlconn.ReadDataTable(strsql);

                // A file entry matches a stored row only when deviceid, startingaddress and
                // endingaddress are all equal. Example: same count, but one device whose
                // endingaddress grew, has no match, so flag stays true and the whole list is
                // rewritten. The comment field is not compared.
                if (num > 0 && num == dt.Rows.Count)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string key = "win32_memorydevice" + i;

                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder startingaddress = new StringBuilder(255);
                        StringBuilder endingaddress = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "deviceid", "", deviceid, 255, filename);
                        Com.GetPrivateProfileString(key, "startingaddress", "", startingaddress, 255, filename);
                        Com.GetPrivateProfileString(key, "endingaddress", "", endingaddress, 255, filename);

                        // Cleared by the first stored row that matches on all three fields.
                        flag = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string deviceid2 = dt.Rows[j]["deviceid"].ToString();
                            string startingaddress2 = dt.Rows[j]["startingaddress"].ToString();
                            string endingaddress2 = dt.Rows[j]["endingaddress"].ToString();

                            // Trimmed file values are compared with stored values that were
                            // trimmed when inserted.
                            if (deviceid.ToString().Trim() == deviceid2
                                && startingaddress.ToString().Trim() == startingaddress2
                                && endingaddress.ToString().Trim() == endingaddress2)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            break;
                        }
                    }
                }
                else if (num > 0 && num != dt.Rows.Count)
                {
                    // When the device count differs from the stored row count, a rewrite is forced
                    // directly.
                    flag = true;
                }

                if (flag)
                {
                    // The full list is inserted again with one shared time value.
                    for (int i = 0; i < num; i++)
                    {
                        string detail = "";
                        string key = "win32_memorydevice" + i;

                        StringBuilder strid = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "computerid", "", strid, 255, filename);

                        // Sections lacking a computerid value are left out of the new snapshot.
                        if (strid.ToString() != "")
                        {
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder startingaddress = new StringBuilder(255);
                            StringBuilder endingaddress = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            Com.GetPrivateProfileString(key, "deviceid", "", deviceid, 255, filename);
                            Com.GetPrivateProfileString(key, "startingaddress", "", startingaddress, 255, filename);
                            Com.GetPrivateProfileString(key, "endingaddress", "", endingaddress, 255, filename);
                            Com.GetPrivateProfileString(key, "comment", "", comment, 255, filename);

                            // detail is only logged if the insert fails.
                            detail = id + " computerid; " + deviceid + " deviceid;" + startingaddress + " startingaddress; " + comment + " comment ; " + endingaddress + " endingaddress; ";
                            try
                            {
                                strsql = @"insert into 
                                    DMO_memorydeviceinfo(computerid,deviceid,startingaddress,endingaddress,comment,updatedate) 
                                    values(@id,@deviceid,@startingaddress,@endingaddress,@comment,@updatedate)";

                                SqlParameter[] sqlpara = {
                                                              new SqlParameter("@id", id),
                                                              new SqlParameter("@deviceid", deviceid.ToString().Trim()),
                                                              new SqlParameter("@startingaddress", startingaddress.ToString().Trim()),
                                                              new SqlParameter("@endingaddress", endingaddress.ToString().Trim()),
                                                              new SqlParameter("@comment", comment.ToString().Trim()),                                                              
                                                              new SqlParameter("@updatedate", time)
                                                          };
                                sqlconn.ExecuteNonQuery(strsql, sqlpara);
                            }
                            catch
                            {
                                // A failed row is logged and skipped, leaving a shorter snapshot.
                                // Its count mismatch then triggers a rewrite on the next upload.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg2", typeof(FrmInforMessage)) + detail);
                                continue;
                            }
                        }
                    }
                }


                // Reports the memory table only when a rewrite was attempted and the file listed
                // devices.
                if (num > 0 && flag)
                {
                    return ",DMO_memorydeviceinfo";
                }
                else
                {
                    return "";
                }

            }
            catch (Exception ex)
            {
                // Errors outside the row inserts are logged and yield an empty result.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMemoryDevice.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Always closes the connection opened at the start once the main try block has
                // been entered.
                sqlconn.Close();
            }
        }

        /// <summary>
        /// 读取客户端主板设备信息
        /// </summary>
        private static string ReadDmoMethodBoardDevice(string id, string filename, DateTime time)
        {
            // Motherboard counterpart of the device readers. It matches on caption, deviceid and
            // both bus types, and returns ",DMO_motherboarddeviceinfo" when it writes.
            DMS.Common.SqlServerConnection sqlconn = new DMS.Common.SqlServerConnection();

            try
            {
                sqlconn.Open();
            }
            catch (Exception ex)
            {
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg1", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }

            try
            {
                bool flag = false;
                string strSection = "win32_motherboarddevice";
                // A missing SUM key yields 0, and the method then returns an empty string without
                // writing.
                int num = Com.GetPrivateProfileInt(strSection, "SUM", 0, filename);

                string strsql;
                DataTable dt;

                strsql = @"select * 
                                from DMO_motherboarddeviceinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_motherboarddeviceinfo where computerid='{0}')";
                // Builds the query for the newest motherboard snapshot with the quote-doubled id
                // used twice.
                strsql = string.Format(strsql, (id ?? "").Replace("'", "''"));
                dt = sqlconn.ReadDataTable(strsql);

                // A file entry counts as unchanged only when all four fields equal some stored
                // row. A difference in the comment field alone is not detected, because comment is
                // not read in this comparison.
                if (num > 0 && num == dt.Rows.Count)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string key = "win32_motherboarddevice" + i;

                        StringBuilder caption = new StringBuilder(255);
                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder primarybustype = new StringBuilder(255);
                        StringBuilder secondarybustype = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "caption", "", caption, 255, filename);
                        Com.GetPrivateProfileString(key, "deviceid", "", deviceid, 255, filename);
                        Com.GetPrivateProfileString(key, "primarybustype", "", primarybustype, 255, filename);
                        Com.GetPrivateProfileString(key, "secondarybustype", "", secondarybustype, 255, filename);

                        // Stays true for a file entry whose four values match no stored row. That
                        // ends the scan and triggers the rewrite.
                        flag = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string caption2 = dt.Rows[j]["caption"].ToString();
                            string deviceid2 = dt.Rows[j]["deviceid"].ToString();
                            string primarybustype2 = dt.Rows[j]["primarybustype"].ToString();
                            string secondarybustype2 = dt.Rows[j]["secondarybustype"].ToString();

                            // Each file value is trimmed, and the stored values were trimmed on
                            // insert, so unchanged devices compare equal.
                            if (caption.ToString().Trim() == caption2
                                && deviceid.ToString().Trim() == deviceid2
                                && primarybustype.ToString().Trim() == primarybustype2
                                && secondarybustype.ToString().Trim() == secondarybustype2)
                            {
                                flag = false;
                                break;
                            }
                        }

                        if (flag)
                        {
                            break;
                        }
                    }
                }
                else if (num > 0 && num != dt.Rows.Count)
                {
                    // A different number of devices forces a rewrite without comparing fields.
                    flag = true;
                }

                if (flag)
                {
                    // Stores every motherboard device again under the same time, so they form the
                    // newest snapshot.
                    for (int i = 0; i < num; i++)
                    {
                        string detail = "";
                        string key = "win32_motherboarddevice" + i;

                        StringBuilder strid = new StringBuilder(255);

                        Com.GetPrivateProfileString(key, "computerid", "", strid, 255, filename);

                        // Only sections with a non-empty computerid value are inserted.
                        if (strid.ToString() != "")
                        {
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder primarybustype = new StringBuilder(255);
                            StringBuilder secondarybustype = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            Com.GetPrivateProfileString(key, "caption", "", caption, 255, filename);
                            Com.GetPrivateProfileString(key, "deviceid", "", deviceid, 255, filename);
                            Com.GetPrivateProfileString(key, "primarybustype", "", primarybustype, 255, filename);
                            Com.GetPrivateProfileString(key, "secondarybustype", "", secondarybustype, 255, filename);
                            Com.GetPrivateProfileString(key, "comment", "", comment, 255, filename);

                            // detail is used only in the failure log for a rejected row.
                            detail = id + " computerid; " + deviceid + " deviceid;" + caption + " caption; " + comment + " comment ; " + primarybustype + " primarybustype; " + secondarybustype + " secondarybustype; ";
                            try
                            {
                                strsql = @"insert into 
                                    DMO_motherboarddeviceinfo(computerid,caption,deviceid,primarybustype,secondarybustype,comment,updatedate) 
                                    values(@id,@caption,@deviceid,@primarybustype,@secondarybustype,@comment,@updatedate)";

                                SqlParameter[] sqlpara = {
                                                              new SqlParameter("@id", id),
                                                              new SqlParameter("@caption", caption.ToString().Trim()),
                                                              new SqlParameter("@deviceid", deviceid.ToString().Trim()),
                                                              new SqlParameter("@primarybustype", primarybustype.ToString().Trim()),
                                                              new SqlParameter("@secondarybustype", secondarybustype.ToString().Trim()),
                                                              new SqlParameter("@comment", comment.ToString().Trim()),                                                              
                                                              new SqlParameter("@updatedate", time)
                                                          };
                                sqlconn.ExecuteNonQuery(strsql, sqlpara);
                            }
                            catch
                            {
                                // The failed row is logged and the loop continues, so the other
                                // devices are still stored.
                                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg2", typeof(FrmInforMessage)) + detail);
                                continue;
                            }
                        }
                    }
                }


                // Non-empty only when a rewrite was attempted for at least one reported device.
                if (num > 0 && flag)
                {
                    return ",DMO_motherboarddeviceinfo";
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the row inserts is logged and returns an empty string.
                logger.Write(DMS.Common.ResourceLib.GetString("Com.ReadDmoMethodBoardDevice.msg3", typeof(FrmInforMessage)) + ex.Message);
                return "";
            }
            finally
            {
                // Closes the connection whether the method returned normally or through the catch
                // block.
                sqlconn.Close();
            }
        }
    }
}
