/*
 * Three methods each copy one device section of an INI-style collection file into a SQL Server
 * table for one computer, but only when the file's entries differ from that computer's most
 * recently stored batch. Each method opens its own SqlServerConnection and reads the entry count
 * from the SUM key of the base section. It then loads the rows whose updatedate equals the
 * computer's maximum and compares the file entries against them field by field. On a difference,
 * every entry with a non-empty computerid key is inserted with one shared time stamp, which makes
 * those rows the latest batch for the next call. Each method returns its table name prefixed by a
 * comma when the insert pass ran, otherwise an empty string, and closes the connection in a
 * finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.ServiceProcess;

using DMS.Common;

namespace nordaRex
{
    public sealed partial class Com
    {
        //鼠标
        private static string ReadDmoMouse(string id, string filename,DateTime time)
        {
            // Each call creates a fresh connection, opens it here and closes it in the finally
            // block below, so no connection is shared between the readers.
            SqlServerConnection c = new SqlServerConnection();
            try
            {
                c.Open();
            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg1", typeof(FrmInforMessage)) + exp.Message);
                // An open failure returns before the try/finally is entered, so Close is not
                // called on a connection that never opened. The empty result is the same value
                // returned when nothing was inserted.
                return "";
            }

            
            try
            {
                // Stays false unless a difference is found, and it decides both whether the insert
                // pass runs and what is returned. With SUM missing or 0 it is never set, so
                // nothing is written.
                bool b_insert = false;

                //表的名字
                string tableName = "win32_pointingdevice";
                
                //读取文件的总条数
                int number = GetPrivateProfileInt(tableName, "SUM", 0, filename);
                //读取数据库上一次收集的信息
                string strsql = @"select * from DMO_mouseinfo 
                                where computerid='{0}' and updatedate=
                                (select max(updatedate) from DMO_mouseinfo where computerid='{0}')";
                // Single quotes in the id are doubled so the id stays inside the quoted literal,
                // and both {0} placeholders get the same escaped value. The insert further down
                // passes id as a parameter instead.
                strsql = string.Format(strsql, id == null ? null : id.Replace("'", "''"));

                // Holds the latest stored batch: all rows for this computer that share the highest
                // updatedate, which is the single time stamp written by one earlier insert pass.
                DataTable dt = c.ReadDataTable(strsql);
                // Equal counts need an entry-by-entry check, while unequal positive counts (next
                // branch) always count as a change. Example: SUM=2 and two stored rows; entry 0
                // matches a row but entry 1 matches none, so b_insert ends true and both file
                // entries are inserted.
                if (number > 0 && number == dt.Rows.Count)
                {
                    //若文件数据没有数据库存储的数据多
                    for (int i = 0; i < number; i++)
                    {
                        // Entry sections are named by the base section plus a zero-based index, so
                        // SUM=2 means win32_pointingdevice0 and win32_pointingdevice1.
                        string nn = "win32_pointingdevice" + i;
                        //设备id
                        StringBuilder v1 = new StringBuilder(255);
                        //名称分配设备
                        StringBuilder v2 = new StringBuilder(255);
                        //硬件设备
                        StringBuilder v3 = new StringBuilder(255);
                        //生产厂商
                        StringBuilder v4 = new StringBuilder(255);

                        // Missing keys come back as the empty default. Only these four fields
                        // decide whether the mouse data has changed; the other keys stored below
                        // are not compared.
                        GetPrivateProfileString(nn, "deviceid", "", v1, 255, filename);
                        GetPrivateProfileString(nn, "name", "", v2, 255, filename);
                        GetPrivateProfileString(nn, "hardwaretype", "", v3, 255, filename);
                        GetPrivateProfileString(nn, "manufacturer", "", v4, 255, filename);
                        // The entry is assumed new until a stored row with all four fields equal
                        // is found. A match does not use up the row, so two identical file entries
                        // can both match one stored row.
                        b_insert = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string stra = dt.Rows[j]["deviceid"].ToString();
                            string strb = dt.Rows[j]["name"].ToString();
                            string strc = dt.Rows[j]["hardwaretype"].ToString();
                            string strd = dt.Rows[j]["manufacturer"].ToString();

                            // File values are trimmed before comparing, and the insert pass stores
                            // trimmed values, so an unchanged entry equals its stored copy. A NULL
                            // column becomes an empty string through DBNull.ToString and therefore
                            // equals a missing key.
                            if (v1.ToString().Trim() == stra &&
                                v2.ToString().Trim() == strb &&
                                v3.ToString().Trim() == strc &&
                                v4.ToString().Trim() == strd
                                )
                            {
                                b_insert = false;
                                break;
                            }
                        }
                        // The first entry with no matching row is enough to rewrite the whole set,
                        // so the remaining entries are not checked.
                        if (b_insert)
                        {
                            break;
                        }
                    }
                }
                else if (number > 0 && number != dt.Rows.Count)
                {
                    // A different count means the device list changed. Examples are SUM=3 against
                    // two stored rows, or any positive SUM when no batch is stored yet for this
                    // computer.
                    b_insert = true;
                }

                // The insert pass writes every qualifying entry again, not only the changed ones,
                // so the new batch is a full snapshot that the next call compares against.
                if (b_insert)
                {
                    //一行一行的信息添加
                    for (int i = 0; i < number; i++)
                    {
                        //添加数据时的信息，在调试时需要用到
                        //出错时便于查看
                        string str1 = "";
                        string tableIndex = "win32_pointingdevice" + i;

                        StringBuilder caption = new StringBuilder(255);
                        GetPrivateProfileString(tableIndex, "computerid", "", caption, 255, filename);
                        // Entries whose computerid key is empty or absent are skipped here,
                        // although they were counted in SUM and compared above. The value read is
                        // only tested; the id argument is what gets stored. Example: SUM=2 with
                        // one such entry stores one row, so the next call sees 2 against 1 and
                        // writes a batch again.
                        if (caption.ToString() != "")
                        {
                            //标题
                            StringBuilder v1 = new StringBuilder(255);
                            //设备的标识
                            StringBuilder v2 = new StringBuilder(255);
                            //名称分配设备
                            StringBuilder v3 = new StringBuilder(255);
                            //支持设备接口
                            StringBuilder v4 = new StringBuilder(255);
                            // Integer keys fall back to the default 0 when absent. This value and
                            // the quadspeedthreshold value are bound directly as ints, not as
                            // trimmed strings.
                            int v5 = GetPrivateProfileInt(tableIndex, "doublespeedthreshold", 0, filename);
                            //硬件设备
                            StringBuilder v6 = new StringBuilder(255);
                            //安装设备文件
                            StringBuilder v7 = new StringBuilder(255);
                            //安装设备区
                            StringBuilder v8 = new StringBuilder(255);
                            //设备的最新数据更新的日期
                            StringBuilder v9 = new StringBuilder(255);
                            //生产厂商
                            StringBuilder v10 = new StringBuilder(255);
                            //设备类型
                            StringBuilder v11 = new StringBuilder(255);

                            StringBuilder v13 = new StringBuilder(255);
                            StringBuilder v14 = new StringBuilder(255);
                            StringBuilder v15 = new StringBuilder(255);
                            StringBuilder v18 = new StringBuilder(255);

                            GetPrivateProfileString(tableIndex, "caption", "", v1, 255, filename);                      
                            GetPrivateProfileString(tableIndex, "deviceid", "", v2, 255, filename);
                            GetPrivateProfileString(tableIndex, "name", "", v3, 255, filename);
                            GetPrivateProfileString(tableIndex, "deviceinterface", "", v4, 255, filename);
                            int v12 = GetPrivateProfileInt(tableIndex, "quadspeedthreshold", 0, filename);
                            GetPrivateProfileString(tableIndex, "hardwaretype", "", v6, 255, filename);
                            GetPrivateProfileString(tableIndex, "inffilename", "", v7, 255, filename);
                            GetPrivateProfileString(tableIndex, "infsection", "", v8, 255, filename);  
                            GetPrivateProfileString(tableIndex, "datetime", "", v9, 255, filename);
                            GetPrivateProfileString(tableIndex, "manufacturer", "", v10, 255, filename);
                            GetPrivateProfileString(tableIndex, "pointingtype", "", v11, 255, filename);

                            GetPrivateProfileString(tableIndex, "samplerate", "", v13, 255, filename);
                            GetPrivateProfileString(tableIndex, "status", "", v14, 255, filename);
                            GetPrivateProfileString(tableIndex, "statusinfo", "", v15, 255, filename);
                            GetPrivateProfileString(tableIndex, "comment", "", v18, 255, filename);

                            //信息输入sql语句
                            str1 = id + " computerid; " +
                                   v1 + " caption; " +
                                   v2 + " deviceid;" +
                                   v18 + " comment ; " +
                                   v3 + " name; " +
                                   v6 + " hardwaretype; " +
                                   v7 + " inffilename; ";
                            // The text in str1 is used only in the log message written when this
                            // entry's insert fails; it does not feed the SQL.
                            str1 = str1 +
                                   v7 + " infsection;" +
                                   v10 + " manufacturer ; " +
                                   v18 + " pointingtype ; " +
                                   v13 + " samplerate ; " +
                                   v14 + " status ; " +
                                   v15 + " statusinfo ; ";

                            // The per-entry try lets one failing insert be logged and skipped
                            // while later entries are still inserted. Earlier inserts of the same
                            // pass are not rolled back.
                            try
                            { 
                                string strSql = @"insert into 
                                    DMO_mouseinfo(computerid,caption,deviceid,name,deviceinterface,
                                                doublespeedthreshold,hardwaretype,inffilename,infsection,
                                                datetime,manufacturer,pointingtype,quadspeedthreshold,
                                                samplerate,status,statusinfo,comment,updatedate) 
                                    values(@id,@caption,@deviceid,@name,@deviceinterface,
                                            @doublespeedthreshold,@hardwaretype,@inffilename,@infsection,
                                            @datetime,@manufacturer,@pointingtype,@quadspeedthreshold,
                                            @samplerate,@status,@statusinfo,@comment,@updatedate)";

                                // String values are trimmed to match the comparison above. The
                                // same time goes into updatedate for every entry, so the whole
                                // pass forms one batch for the next max(updatedate) lookup.
                                SqlParameter[] paras = new SqlParameter[]{
                                new SqlParameter("@id",id),
                                new SqlParameter("@caption",v1.ToString().Trim()),
                                new SqlParameter("@deviceid",v2.ToString().Trim()),
                                new SqlParameter("@name",v3.ToString().Trim()),
                                new SqlParameter("@deviceinterface",v4.ToString().Trim()),
                                new SqlParameter("@doublespeedthreshold",v5),
                                new SqlParameter("@hardwaretype",v6.ToString().Trim()),
                                new SqlParameter("@inffilename",v7.ToString().Trim()),
                                new SqlParameter("@infsection",v8.ToString().Trim()),
                                new SqlParameter("@datetime",v9.ToString().Trim()),
                                new SqlParameter("@manufacturer",v10.ToString().Trim()),
                                new SqlParameter("@pointingtype",v11.ToString().Trim()),
                                new SqlParameter("@quadspeedthreshold",v12),
                                new SqlParameter("@samplerate",v13.ToString().Trim()),
                                new SqlParameter("@status",v14.ToString().Trim()),
                                new SqlParameter("@statusinfo",v15.ToString().Trim()),
                                new SqlParameter("@comment",v18.ToString().Trim()),
                                new SqlParameter("@updatedate",time)                                
                                };

                                // Runs on the connection opened at the start of the method. A
                                // failure is caught just below and does not reach the outer catch.
                                c.ExecuteNonQuery(strSql, paras);
                            }
                            catch
                            {
                                //防止这一条信息出错而导致别的信息不能与数组库
                                //将这一条错误的数据写入日志文件
                                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg2", typeof(FrmInforMessage)) + str1);
                            }
                        }
                    }
                }
                // The table name is returned whenever the insert pass ran, even if every single
                // insert failed and was only logged. The number > 0 test is already implied,
                // because b_insert can only become true when number is positive.
                return (number > 0 && b_insert) ? ",DMO_mouseinfo" : "";
            }
            //获取鼠标的信息出错了
            catch(Exception exp)
            {                
                // Anything thrown outside the per-entry inserts, such as a failed query or file
                // read, ends up here. Rows inserted before the failure stay in the table, while
                // the method returns an empty string.
                logger.Write(ResourceLib.GetString("Com.ReadDmoMouse.msg3", typeof(FrmInforMessage)) + exp.Message);

                return "";
            }
            //无论怎样都要关闭数据库连接
            finally
            {
                // Runs on every path after a successful Open, including the returns inside the try
                // and catch blocks.
                c.Close();
            }
        }

        /// <summary>
        /// 读取网络适配器
        /// </summary>
        private static string ReadDmoNetAdapter(string id, string filename, DateTime time)
        {
            // Same flow as the mouse reader, over the win32_networkadapter sections and the
            // DMO_netadapterinfo table.
            SqlServerConnection c = new SqlServerConnection();
            try
            {
                c.Open();
            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg1", typeof(FrmInforMessage)) + exp.Message);
                return "";
            }


            try
            {
                bool b_insert = false;

                //表的名字
                string tableName = "win32_networkadapter";

                //读取文件的总条数
                int number = GetPrivateProfileInt(tableName, "SUM", 0, filename);
                //读取数据库上一次收集的信息
                string strsql = @"select * from DMO_netadapterinfo where computerid='{0}' and updatedate=
                                      (select max(updatedate) from DMO_netadapterinfo where computerid='{0}')";
                // Same quote doubling as in the mouse query; the id is the only value placed
                // directly into this SQL text.
                strsql = string.Format(strsql, id == null ? null : id.Replace("'", "''"));

                DataTable dt = c.ReadDataTable(strsql);
                // Example: SUM=1 and one stored row whose macaddress differs from the file. The
                // nine-field check below finds no match, so b_insert becomes true and the adapter
                // list is written again.
                if (number > 0 && number == dt.Rows.Count)
                {
                    //若文件数据没有数据库存储的数据多
                    for (int i = 0; i < number; i++)
                    {
                        string nn = "win32_networkadapter" + i;
                        //设备标识
                        StringBuilder v1 = new StringBuilder(255);
                        StringBuilder v2 = new StringBuilder(255);

                        StringBuilder v3 = new StringBuilder(255);
                        //描述
                        StringBuilder v4 = new StringBuilder(255);

                        StringBuilder v5 = new StringBuilder(255);

                        StringBuilder v7 = new StringBuilder(255);
                        StringBuilder v8 = new StringBuilder(255);
                        StringBuilder v9 = new StringBuilder(255);
                        StringBuilder v10 = new StringBuilder(255);

                        // Nine string keys are compared. The index key, stored as cindex, is read
                        // only in the insert pass, so a change in it alone does not start a new
                        // batch.
                        GetPrivateProfileString(nn, "deviceid", "", v1, 255, filename);
                        GetPrivateProfileString(nn, "adaptertype", "", v2, 255, filename);
                        GetPrivateProfileString(nn, "caption", "", v3, 255, filename);
                        GetPrivateProfileString(nn, "description", "", v4, 255, filename);
                        GetPrivateProfileString(nn, "manufacturer", "", v5, 255, filename);
                        GetPrivateProfileString(nn, "macaddress", "", v7, 255, filename);
                        GetPrivateProfileString(nn, "productname", "", v8, 255, filename);
                        GetPrivateProfileString(nn, "name", "", v9, 255, filename);
                        GetPrivateProfileString(nn, "servicename", "", v10, 255, filename);
                        b_insert = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string s1 = dt.Rows[j]["deviceid"].ToString();
                            string s2 = dt.Rows[j]["adaptertype"].ToString();
                            string s3 = dt.Rows[j]["caption"].ToString();
                            string s4 = dt.Rows[j]["description"].ToString();
                            string s5 = dt.Rows[j]["manufacturer"].ToString();
                            string s6 = dt.Rows[j]["macaddress"].ToString();
                            string s7 = dt.Rows[j]["productname"].ToString();
                            string s8 = dt.Rows[j]["name"].ToString();
                            string s9 = dt.Rows[j]["servicename"].ToString();

                            // v7 holds macaddress and is paired with s6 because the buffer
                            // numbering skips v6. Each pair compares one file key against the
                            // column of the same name.
                            if (
                                v1.ToString().Trim() == s1 &&
                                v2.ToString().Trim() == s2 &&
                                v3.ToString().Trim() == s3 &&
                                v4.ToString().Trim() == s4 &&
                                v5.ToString().Trim() == s5 &&
                                v7.ToString().Trim() == s6 &&
                                v8.ToString().Trim() == s7 &&
                                v9.ToString().Trim() == s8 &&
                                v10.ToString().Trim() == s9)
                            {
                                b_insert = false;
                                break;
                            }
                        }
                        // As in the mouse reader, one unmatched adapter is enough to rewrite all
                        // entries, so checking stops here.
                        if (b_insert)
                        {
                            break;
                        }
                    }
                }
                else if (number > 0 && number != dt.Rows.Count)
                {
                    // A changed adapter count rewrites the list without any field comparison.
                    b_insert = true;
                }

                if (b_insert)
                {
                    //一行一行的信息添加
                    for (int i = 0; i < number; i++)
                    {
                        //添加数据时的信息，在调试时需要用到
                        //出错时便于查看
                        string str1 = "";
                        string tableIndex = "win32_networkadapter" + i;

                        StringBuilder caption = new StringBuilder(255);
                        GetPrivateProfileString(tableIndex, "computerid", "", caption, 255, filename);
                        // Only entries with a non-empty computerid key are written. The stored
                        // computer id is always the id argument, not the file value.
                        if (caption.ToString() != "")
                        {
                            //设备标识
                            StringBuilder v1 = new StringBuilder(255);
                            //适配器类型
                            StringBuilder v2 = new StringBuilder(255);
                            //在数组堆中的编号
                            int v3 = GetPrivateProfileInt(tableIndex, "index", 0, filename);
                            //说明
                            StringBuilder v4 = new StringBuilder(255);
                            //描述
                            StringBuilder v5 = new StringBuilder(255);
                            //生产厂商
                            StringBuilder v6 = new StringBuilder(255);
                            //MAC地址
                            StringBuilder v7 = new StringBuilder(255);
                            StringBuilder v8 = new StringBuilder(255);
                            StringBuilder v9 = new StringBuilder(255);
                            StringBuilder v10 = new StringBuilder(255);
                            // The comment key is stored but, as in the other readers, it is not
                            // part of the change check.
                            StringBuilder v18 = new StringBuilder(255);


                            GetPrivateProfileString(tableIndex, "deviceid", "", v1, 255, filename);
                            GetPrivateProfileString(tableIndex, "adaptertype", "", v2, 255, filename);                            
                            GetPrivateProfileString(tableIndex, "caption", "", v4, 255, filename);
                            GetPrivateProfileString(tableIndex, "description", "", v5, 255, filename);
                            GetPrivateProfileString(tableIndex, "manufacturer", "", v6, 255, filename);
                            GetPrivateProfileString(tableIndex, "macaddress", "", v7, 255, filename);
                            GetPrivateProfileString(tableIndex, "productname", "", v8, 255, filename);
                            GetPrivateProfileString(tableIndex, "name", "", v9, 255, filename);
                            GetPrivateProfileString(tableIndex, "servicename", "", v10, 255, filename);

                            GetPrivateProfileString(tableIndex, "comment", "", v18, 255, filename);

                            //信息输入sql语句
                            str1 = id + " computerid; " +
                                   v1 + " deviceid;" +
                                   v4 + " caption; " +
                                   v2 + " adaptertype ; " +
                                   v5 + " description; " +
                                   v6 + " manufacturer; " +
                                   v7 + " macaddress; " +
                                   v8 + " productname; " +
                                   v10 + " servicename; " +
                                   v9 + " name; ";

                            try
                            {
                                string strSql = @"insert into 
                                    DMO_netadapterinfo(computerid,deviceid,adaptertype,cindex,
                                                        caption,description,manufacturer,macaddress,
                                                        productname,name,servicename,comment,updatedate) 
                                    values(@id,@deviceid,@adaptertype,@cindex,
                                            @caption,@description,@manufacturer,@macaddress,
                                            @productname,@name,@servicename,@comment,@updatedate)";

                                // cindex is bound to the integer read from the index key, which is
                                // 0 when the key is absent. Strings are trimmed so that they
                                // compare equal to the trimmed file values on the next call.
                                SqlParameter[] paras = new SqlParameter[]{                                
                                new SqlParameter("@id",id),
                                new SqlParameter("@deviceid",v1.ToString().Trim()),
                                new SqlParameter("@adaptertype",v2.ToString().Trim()),
                                new SqlParameter("@cindex",v3),
                                new SqlParameter("@caption",v4.ToString().Trim()),
                                new SqlParameter("@description",v5.ToString().Trim()),
                                new SqlParameter("@manufacturer",v6.ToString().Trim()),
                                new SqlParameter("@macaddress",v7.ToString().Trim()),
                                new SqlParameter("@productname",v8.ToString().Trim()),
                                new SqlParameter("@name",v9.ToString().Trim()),
                                new SqlParameter("@servicename",v10.ToString().Trim()),

                                new SqlParameter("@comment",v18.ToString().Trim()),
                                new SqlParameter("@updatedate",time)
                                };

                                // A failure here is caught below and logged with str1, and the
                                // loop moves on to the next adapter.
                                c.ExecuteNonQuery(strSql, paras);
                            }
                            catch
                            {
                                //防止这一条信息出错而导致别的信息不能与数组库
                                //将这一条错误的数据写入日志文件
                                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg2", typeof(FrmInforMessage)) + str1);
                            }
                        }
                    }
                }
                // Returns the table name whenever the insert pass ran, regardless of how many
                // inserts succeeded.
                return (number > 0 && b_insert) ? ",DMO_netadapterinfo" : "";
            }
            //获取网络适配器的信息出错了
            catch (Exception exp)
            {
                // Errors outside the per-entry inserts end the method with an empty string, and
                // rows already inserted are kept.
                logger.Write(ResourceLib.GetString("Com.ReadDmoNetAdapter.msg3", typeof(FrmInforMessage)) + exp.Message);

                return "";
            }
            //无论怎样都要关闭数据库连接
            finally
            {
                // Closes the connection on every path after Open succeeded.
                c.Close();
            }
        }

        /// <summary>
        /// 读取ODBC
        /// </summary>
        private static string ReadDmoOdbcDrivers(string id, string filename, DateTime time)
        { 
            // Third reader with the same flow; ODBC drivers are identified by their name and
            // status keys only.
            SqlServerConnection c = new SqlServerConnection();
            try
            {
                c.Open();
            }
            catch (Exception exp)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg1", typeof(FrmInforMessage)) + exp.Message);
                return "";
            }


            try
            {
                bool b_insert = false;

                //表的名字
                string tableName = "win32_odbcdriver";

                //读取文件的总条数
                int number = GetPrivateProfileInt(tableName, "SUM", 0, filename);
                //读取数据库上一次收集的信息
                string strsql = @"select * 
                                from DMO_ODBCDrivers 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_ODBCDrivers where computerid='{0}')";
                // The same escaped id fills both placeholders, so the subquery and the outer
                // filter select the same computer.
                strsql = string.Format(strsql, id == null ? null : id.Replace("'", "''"));

                DataTable dt = c.ReadDataTable(strsql);
                // Example: SUM=2, two stored drivers, and file entry 0 has a status that differs
                // from every stored row. No match is found, so both drivers are written again even
                // if entry 1 is unchanged.
                if (number > 0 && number == dt.Rows.Count)
                {
                    //若文件数据没有数据库存储的数据多
                    for (int i = 0; i < number; i++)
                    {
                        string nn = "win32_odbcdriver" + i;
                        //名称
                        StringBuilder v1 = new StringBuilder(255);
                        //状态
                        StringBuilder v2 = new StringBuilder(255);

                        GetPrivateProfileString(nn, "name", "", v1, 255, filename);
                        GetPrivateProfileString(nn, "status", "", v2, 255, filename);
                        b_insert = true;

                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string s1 = dt.Rows[j]["name"].ToString();
                            string s2 = dt.Rows[j]["status"].ToString();

                            // Both fields must match within one stored row. The comment is not
                            // compared, so a change only to the comment is not written.
                            if (
                                v1.ToString().Trim() == s1 &&
                                v2.ToString().Trim() == s2)
                            {
                                b_insert = false;
                                break;
                            }
                        }
                        if (b_insert)
                        {
                            break;
                        }
                    }
                }
                else if (number > 0 && number != dt.Rows.Count)
                {
                    b_insert = true;
                }

                if (b_insert)
                {
                    //一行一行的信息添加
                    for (int i = 0; i < number; i++)
                    {
                        //添加数据时的信息，在调试时需要用到
                        //出错时便于查看
                        string str1 = "";
                        string tableIndex = "win32_odbcdriver" + i;

                        StringBuilder caption = new StringBuilder(255);
                        GetPrivateProfileString(tableIndex, "computerid", "", caption, 255, filename);
                        // Drivers without a computerid key are skipped here even though SUM
                        // counted them and the comparison above included them.
                        if (caption.ToString() != "")
                        {
                            //驱动程序的名称
                            StringBuilder v1 = new StringBuilder(255);
                            //状态
                            StringBuilder v2 = new StringBuilder(255);
                            //备注
                            StringBuilder v3 = new StringBuilder(255);

                            GetPrivateProfileString(tableIndex, "name", "", v1, 255, filename);
                            GetPrivateProfileString(tableIndex, "status", "", v2, 255, filename);                            
                            GetPrivateProfileString(tableIndex, "comment", "", v3, 255, filename);

                            //信息输入sql语句
                            str1 = id + " computerid; " +
                                   v3 + " comment ; " +
                                   v2 + " status; " +
                                   v1 + " name; ";

                            try
                            {
                                string strSql = @"insert into 
                                    DMO_ODBCDrivers(computerid,name,status,comment,updatedate) 
                                    values(@id,@name,@status,@comment,@updatedate)";

                                // Four file values plus the shared time stamp. Name and status are
                                // trimmed exactly as they are in the comparison, so stored rows
                                // can match later file entries.
                                SqlParameter[] paras = new SqlParameter[]{                                
                                new SqlParameter("@id",id),
                                new SqlParameter("@name",v1.ToString().Trim()),
                                new SqlParameter("@status",v2.ToString().Trim()),
                               
                                new SqlParameter("@comment",v3.ToString().Trim()),
                                new SqlParameter("@updatedate",time)
                                };

                                c.ExecuteNonQuery(strSql, paras);
                            }
                            catch
                            {
                                //防止这一条信息出错而导致别的信息不能与数组库
                                //将这一条错误的数据写入日志文件
                                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg2", typeof(FrmInforMessage)) + str1);
                            }
                        }
                    }
                }
                // Same return rule as the other readers: the comma-prefixed table name only when a
                // new batch was attempted.
                return (number > 0 && b_insert) ? ",DMO_ODBCDrivers" : "";
            }
            //获取ODBC驱动程序的信息出错了
            catch (Exception exp)
            {
                // Failures outside the per-entry inserts are logged with the exception text, and
                // the caller receives an empty string.
                logger.Write(ResourceLib.GetString("Com.ReadDmoOdbcDrivers.msg3", typeof(FrmInforMessage)) + exp.Message);

                return "";
            }
            //无论怎样都要关闭数据库连接
            finally
            {
                // Closes the connection on every path after a successful Open, including both
                // returns above.
                c.Close();
            }
        }
    }
}
