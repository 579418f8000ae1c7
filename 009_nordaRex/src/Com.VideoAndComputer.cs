/*
 * Copies video-controller and computer-system data from an agent's INI-style report file into SQL
 * Server tables, reading values with GetPrivateProfileInt and GetPrivateProfileString from the
 * file path each method receives. ReadDmoVideoController compares the report's controller sections
 * with the newest stored snapshot for the computer. Only when the number of controllers or one of
 * ten key fields differs does it insert the whole set again, stamped with the caller's time.
 * ReadDmoComputer updates one DMO_computer row from fixed sections without comparing first. Both
 * open their own connection, close it in a finally block once it is open, and log failures with a
 * localized message prefix.
 */
using DMS.Common;
using System;
using System.Text;

namespace nordaRex
{
    public sealed partial class Com
    {
        /// <summary>
        /// Both methods use this for every failure message. It starts as null, so each logging path
        /// depends on an instance being assigned to it before an error occurs.
        /// </summary>
        private static ILogger logger = null;
        //读视频数据，并入库
        private static string ReadDmoVideoController(string id, string filename, DateTime time)
        {
            // Returns ",DMO_videocontrollerinfo" when the report was judged changed, and ""
            // otherwise, including after any error. The report holds a count under
            // [win32_videocontroller] SUM and one section per controller, named
            // win32_videocontroller0, win32_videocontroller1 and so on.
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception error)
            {
                // Opening failed, so the method logs and returns "" before the try/finally below;
                // Close is not called on this path.
                logger.Write(ResourceLib.GetString("Com.ReadDmoVideoController.msg1", typeof(FrmInforMessage)) + error.Message);
                return "";
            }
            try
            {
                // This becomes true only when the report has at least one controller and it
                // differs from the stored snapshot. It decides both whether rows are inserted and
                // what the method returns.
                bool sign = false;//数据是否改变，true为改变
                string section = "win32_videocontroller";
                // Number of controller sections in the report. It is 0 when the key or the section
                // is absent, which skips both the comparison and the insert.
                int sum = Com.GetPrivateProfileInt(section, "SUM", 0, filename);
                // Fetches every row of this computer's most recent snapshot. All rows inserted by
                // one call share the same updatedate, so max(updatedate) selects the whole latest
                // batch rather than a single row.
                string sql1 =
                            @"select * 
                                from DMO_videocontrollerinfo 
                                where computerid='{0}' 
                                and updatedate=(select max(updatedate) 
                                from DMO_videocontrollerinfo where computerid='{0}')";
                // The id is spliced into the query text, so each single quote is doubled to keep
                // it a valid literal; a null id becomes an empty string.
                string strSql1 = string.Format(sql1, (id ?? "").Replace("'", "''"));
                System.Data.DataTable dt1 = conn.ReadDataTable(strSql1);

                // Equal counts lead to a field-by-field comparison. Section j is paired with the
                // j-th row in the order the query returns them, so the check is positional and not
                // matched by device id.
                if (sum > 0 && sum == dt1.Rows.Count)
                {
                    for (int j = 0; j < sum; ++j)
                    {
                        // Sections are numbered from 0. With SUM 3, the sections read are
                        // win32_videocontroller0, win32_videocontroller1 and
                        // win32_videocontroller2.
                        string section1 = "win32_videocontroller" + j;
                        // Only these ten fields take part in the change test. Differences in the
                        // other columns written below, such as resolution or refresh rate, do not
                        // trigger a new snapshot.
                        StringBuilder adaptercompatible = new StringBuilder(255);          //制造商
                        StringBuilder adapterdactype = new StringBuilder(255);             //显卡运算模式
                        StringBuilder adapterram = new StringBuilder(255);                 //ram内存
                        StringBuilder caption = new StringBuilder(255);                    //显示器厂商
                        StringBuilder description = new StringBuilder(255);                //描述
                        StringBuilder deviceid = new StringBuilder(255);                   //部件编号
                        StringBuilder driverversion = new StringBuilder(255);              //驱动器版本
                        StringBuilder name = new StringBuilder(255);                      //显卡型号
                        StringBuilder status = new StringBuilder(255);                     //状态
                        StringBuilder videoprocessor = new StringBuilder(255);             //显示器芯片


                        // A missing key yields "" through the empty default, and a value longer
                        // than the 255-character buffer comes back truncated.
                        GetPrivateProfileString(section1, "AdapterCompatibility", "", adaptercompatible, 255, filename);
                        GetPrivateProfileString(section1, "adapterdactype", "", adapterdactype, 255, filename);
                        GetPrivateProfileString(section1, "adapterram", "", adapterram, 255, filename);
                        GetPrivateProfileString(section1, "caption", "", caption, 255, filename);
                        GetPrivateProfileString(section1, "description", "", description, 255, filename);
                        GetPrivateProfileString(section1, "deviceid", "", deviceid, 255, filename);
                        GetPrivateProfileString(section1, "driverversion", "", driverversion, 255, filename);
                        GetPrivateProfileString(section1, "name", "", name, 255, filename);
                        GetPrivateProfileString(section1, "status", "", status, 255, filename);
                        GetPrivateProfileString(section1, "videoprocessor", "", videoprocessor, 255, filename);

                        string adaptercompatible1, adapterdactype1, adapterram1, caption1,
                            description1, deviceid1, driverversion1, name1, status1, videoprocessor1;

                        // NULL columns turn into "" through DBNull's ToString, so they compare
                        // equal to a missing INI key.
                        adaptercompatible1 = dt1.Rows[j]["adaptercompatible"].ToString();
                        adapterdactype1 = dt1.Rows[j]["adapterdactype"].ToString();
                        adapterram1 = dt1.Rows[j]["adapterram"].ToString();
                        caption1 = dt1.Rows[j]["caption"].ToString();
                        description1 = dt1.Rows[j]["description"].ToString();
                        deviceid1 = dt1.Rows[j]["deviceid"].ToString();
                        driverversion1 = dt1.Rows[j]["driverversion"].ToString();
                        name1 = dt1.Rows[j]["name"].ToString();
                        status1 = dt1.Rows[j]["status"].ToString();
                        videoprocessor1 = dt1.Rows[j]["videoprocessor"].ToString();
                        // Report values are trimmed here but stored values are not. The insert
                        // below trims most string fields before storing them, so unchanged data
                        // compares equal under ordinal string comparison; for example " abc " in
                        // the file matches a stored "abc".
                        if (adaptercompatible.ToString().Trim() != adaptercompatible1
                            || adapterdactype.ToString().Trim() != adapterdactype1
                            || adapterram.ToString().Trim() != adapterram1
                            || caption.ToString().Trim() != caption1
                            || description.ToString().Trim() != description1
                            || deviceid.ToString().Trim() != deviceid1
                            || driverversion.ToString().Trim() != driverversion1
                            || name.ToString().Trim() != name1
                            || status.ToString().Trim() != status1
                            || videoprocessor.ToString().Trim() != videoprocessor1
                            )
                        {
                            // The first difference is enough to mark a change, and break skips the
                            // remaining sections.
                            sign = true;
                            break;
                        }
                    }//for循环结束，判断数据是否发生改变
                }
                else if (sum > 0 && sum != dt1.Rows.Count)
                {
                    // A different controller count counts as a change without any field
                    // comparison. For example, two sections in the report against one stored row
                    // sets sign. With no stored rows yet and SUM 1, this path writes the first
                    // snapshot.
                    sign = true;
                }//数据改变

                //变了之后更新数据库
                if (sign)
                {
                    // The loop writes the report's full set, not just the changed sections, so the
                    // new batch alone describes the computer under the new updatedate.
                    for (int i = 0; i < sum; i++)
                    {
                        string str;
                        str = "";
                        string section1 = "win32_videocontroller" + i;
                        StringBuilder computerid = new StringBuilder(255);
                        // This value serves only as a presence check, and a section without a
                        // computerid key is skipped. The inserted computerid comes from the id
                        // argument, not from this value.
                        GetPrivateProfileString(section1, "computerid", "", computerid, 255, filename);
                        if (computerid.ToString() != "")
                        {
                            StringBuilder adaptercompatible = new StringBuilder(255);          //制造商
                            StringBuilder adapterdactype = new StringBuilder(255);             //显卡运算模式
                            StringBuilder adapterram = new StringBuilder(255);                 //ram内存
                            StringBuilder caption = new StringBuilder(255);                    //显示器厂商
                            // Each integer key defaults to 0 when it is absent from the section.
                            int colortableentries = Com.GetPrivateProfileInt(section1, "colortableentries", 0, filename);               //像素
                            int currentbitsperpixel = Com.GetPrivateProfileInt(section1, "currentbitsperpixel", 0, filename);           //象素位
                            int currenthorizontalresolution = Com.GetPrivateProfileInt(section1, "currenthorizontalresolution", 0, filename);     //水平分辨率
                            StringBuilder currentnumberofcolors = new StringBuilder(255);      //颜色数
                            int currentnumberofcolumns = Com.GetPrivateProfileInt(section1, "currentnumberofcolumns", 0, filename);     //水平像素点
                            int currentnumberofrows = Com.GetPrivateProfileInt(section1, "currentnumberofrows", 0, filename);        //垂直像素点
                            int currentrefreshrate = Com.GetPrivateProfileInt(section1, "currentrefreshrate", 0, filename);           //刷新率
                            StringBuilder currentscanmode = new StringBuilder(255);            //分辨率模式
                            int currentverticalresolution = Com.GetPrivateProfileInt(section1, "currentverticalresolution", 0, filename); //垂直分辨率
                            StringBuilder description = new StringBuilder(255);                //描述
                            StringBuilder deviceid = new StringBuilder(255);                   //部件编号
                            int devicespecificpens = Com.GetPrivateProfileInt(section1, "devicespecificpens", 0, filename);           //设备指定像素点
                            StringBuilder driverdate = new StringBuilder(255);                 //驱动日期
                            StringBuilder driverversion = new StringBuilder(255);              //驱动器版本
                            StringBuilder icmintent = new StringBuilder(255);                  //ICM
                            StringBuilder icmmethod = new StringBuilder(255);
                            StringBuilder inffilename = new StringBuilder(255);                //安装信息文件名称
                            StringBuilder infsection = new StringBuilder(255);                 //安装信息部分
                            StringBuilder installdate = new StringBuilder(255);                //安装日期
                            StringBuilder installdisplaydrivers = new StringBuilder(255);      //驱动启动类型
                            int maxmemorysupported = Com.GetPrivateProfileInt(section1, "maxmemorysupported", 0, filename);          //显存最大容量
                            int maxnumcontrolled = Com.GetPrivateProfileInt(section1, "maxnumcontrolled", 0, filename);              //最大控制块
                            int maxrefreshrate = Com.GetPrivateProfileInt(section1, "maxrefreshrate", 0, filename);                  //支持最大刷新率
                            int minrefreshrate = Com.GetPrivateProfileInt(section1, "minrefreshrate", 0, filename);                  //支持最小刷新率
                            StringBuilder name = new StringBuilder(255);                      //显卡型号
                            int numberofcolorplanes = Com.GetPrivateProfileInt(section1, "numberofcolorplanes", 0, filename);        //颜色分配位
                            int numberofvideopages = Com.GetPrivateProfileInt(section1, "numberofvideopages", 0, filename);          //内存页数
                            StringBuilder status = new StringBuilder(255);                     //状态
                            StringBuilder systemname = new StringBuilder(255);                 //计算器名称
                            int systempaletteentries = Com.GetPrivateProfileInt(section1, "systempaletteentries", 0, filename);       //色板中倍率
                            int timeoflastreset = Com.GetPrivateProfileInt(section1, "timeoflastreset", 0, filename);                 //重设时刻
                            StringBuilder videoarchitecture = new StringBuilder(255);          //总线类型
                            StringBuilder videomemorytype = new StringBuilder(255);            //内存芯片类型
                            StringBuilder videomode = new StringBuilder(255);                  //显卡芯片模式
                            StringBuilder videomodedescription = new StringBuilder(255);       //显卡芯片描述
                            StringBuilder videoprocessor = new StringBuilder(255);             //显示器芯片

                            GetPrivateProfileString(section1, "AdapterCompatibility", "", adaptercompatible, 255, filename);
                            GetPrivateProfileString(section1, "adapterdactype", "", adapterdactype, 255, filename);
                            GetPrivateProfileString(section1, "adapterram", "", adapterram, 255, filename);
                            GetPrivateProfileString(section1, "caption", "", caption, 255, filename);
                            GetPrivateProfileString(section1, "currentnumberofcolors", "", currentnumberofcolors, 255, filename);
                            // The colour count is read as text and parsed to long because it can
                            // exceed the int range; 32-bit colour gives 4294967296. Empty text
                            // gives 0. A non-numeric value throws outside the insert's try,
                            // reaches the outer handler, returns "" and leaves any sections
                            // already inserted in the table.
                            long currentnumberofcolors1 = currentnumberofcolors.ToString() == "" ? 0 : long.Parse(currentnumberofcolors.ToString());

                            GetPrivateProfileString(section1, "currentscanmode", "", currentscanmode, 255, filename);
                            GetPrivateProfileString(section1, "description", "", description, 255, filename);
                            GetPrivateProfileString(section1, "deviceid", "", deviceid, 255, filename);
                            GetPrivateProfileString(section1, "driverdate", "", driverdate, 255, filename);
                            GetPrivateProfileString(section1, "driverversion", "", driverversion, 255, filename);
                            GetPrivateProfileString(section1, "ICMintent", "", icmintent, 255, filename);
                            GetPrivateProfileString(section1, "ICMMethod", "", icmmethod, 255, filename);
                            GetPrivateProfileString(section1, "inffilename", "", inffilename, 255, filename);
                            GetPrivateProfileString(section1, "infsection", "", infsection, 255, filename);
                            GetPrivateProfileString(section1, "installdate", "", installdate, 255, filename);
                            GetPrivateProfileString(section1, "installdisplaydrivers", "", installdisplaydrivers, 255, filename);

                            GetPrivateProfileString(section1, "name", "", name, 255, filename);

                            GetPrivateProfileString(section1, "status", "", status, 255, filename);
                            GetPrivateProfileString(section1, "systemname", "", systemname, 255, filename);

                            GetPrivateProfileString(section1, "videoarchitecture", "", videoarchitecture, 255, filename);
                            GetPrivateProfileString(section1, "videomemorytype", "", videomemorytype, 255, filename);
                            GetPrivateProfileString(section1, "videomode", "", videomode, 255, filename);
                            GetPrivateProfileString(section1, "videomodedescription", "", videomodedescription, 255, filename);
                            GetPrivateProfileString(section1, "videoprocessor", "", videoprocessor, 255, filename);


                            // This readable dump of the section is used only in the failure log
                            // below. The StringBuilders are concatenated untrimmed, and several
                            // fields, including every integer one, are left out.
                            str = id + " computerid; " + name + " name; " + caption + " caption; " + systemname + " systemname; " + status + " status; " + adaptercompatible + " AdapterCompatibility; "
                                + adapterdactype + " adapterdactype; " + adapterram + " adapterram; ";

                            str += currentnumberofcolors + " currentnumberofcolors; " + currentscanmode + " currentscanmode; " + description + " description; "
                                + driverversion + " driverversion; " + inffilename + " inffilename; " + infsection + " infsection; ";

                            str += icmintent + " ICMintent; " + icmmethod + " ICMMethod; " + installdisplaydrivers + " installdisplaydrivers; "
                                + videoarchitecture + " videoarchitecture; " + videomemorytype + " videomemorytype; " + videomode + " videomode; "
                                + videomodedescription + " videomodedescription; " + videoprocessor + " videoprocessor; ";
                            // A failed insert is logged and the loop moves on to the next section,
                            // and the method still reports the table as changed.
                            try
                            {
                                // Values are bound by parameter name, so the column list and the
                                // VALUES list must stay aligned, and the array below must supply
                                // every @name used here.
                                string strSql3 =
                                        @"insert into 
                                    DMO_videocontrollerinfo(computerid,adaptercompatible,adapterdactype,adapterram,caption,
                                                            colortableentries,currentbitsperpixel,currenthorizontalresolution,currentnumberofcolors,
                                                            currentnumberofcolumns,currentnumberofrows,currentrefreshrate,currentscanmode,
                                                            currentverticalresolution,description,deviceid,devicespecificpens,driverdate,
                                                            driverversion,ICMintent,ICMMethod,inffilename,infsection,installdate,
                                                            installdisplaydrivers,maxmemorysupported,maxnumcontrolled,maxrefreshrate,
                                                            minrefreshrate,name,numberofcolorplanes,numberofvideopages,status,systemname,
                                                            systempaletteentries,timeoflastreset,videoarchitecture,videomemorytype,
                                                            videomode,videomodedescription,videoprocessor,updatedate) 
                                    values(@id,@adaptercompatible,@adapterdactype,@adapterram,@caption,
                                                @colortableentries,@currentbitsperpixel,@currenthorizontalresolution,@currentnumberofcolors,
                                                @currentnumberofcolumns,@currentnumberofrows,@currentrefreshrate,@currentscanmode,
                                                @currentverticalresolution,@description,@deviceid,@devicespecificpens,@driverdate,
                                                @driverversion,@ICMintent,@ICMMethod,@inffilename,@infsection,@installdate,
                                                @installdisplaydrivers,@maxmemorysupported,@maxnumcontrolled,@maxrefreshrate,
                                                @minrefreshrate,@name,@numberofcolorplanes,@numberofvideopages,@status,@systemname,
                                                @systempaletteentries,@timeoflastreset,@videoarchitecture,@videomemorytype,
                                                @videomode,@videomodedescription,@videoprocessor,@updatedate)";

                                // Every row of this batch gets the same time value as updatedate,
                                // which groups the rows as one snapshot for the max(updatedate)
                                // lookup.
                                System.Data.SqlClient.SqlParameter[] parame3 = new System.Data.SqlClient.SqlParameter[]
                                {
                                    new System.Data.SqlClient.SqlParameter("@id",id),
                                    new System.Data.SqlClient.SqlParameter("@adaptercompatible",adaptercompatible.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@adapterdactype",adapterdactype.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@adapterram",adapterram.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@caption",caption.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@colortableentries",colortableentries),
                                    new System.Data.SqlClient.SqlParameter("@currentbitsperpixel",currentbitsperpixel),
                                    new System.Data.SqlClient.SqlParameter("@currenthorizontalresolution",currenthorizontalresolution),
                                    new System.Data.SqlClient.SqlParameter("@currentnumberofcolors",currentnumberofcolors1),
                                    new System.Data.SqlClient.SqlParameter("@currentnumberofcolumns",currentnumberofcolumns),
                                    new System.Data.SqlClient.SqlParameter("@currentnumberofrows",currentnumberofrows),
                                    new System.Data.SqlClient.SqlParameter("@currentrefreshrate",currentrefreshrate),
                                    new System.Data.SqlClient.SqlParameter("@currentscanmode",currentscanmode.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@currentverticalresolution", currentverticalresolution),
                                    new System.Data.SqlClient.SqlParameter("@description",description.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@deviceid",deviceid.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@devicespecificpens",devicespecificpens),
                                    new System.Data.SqlClient.SqlParameter("@driverdate",driverdate.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@driverversion",driverversion.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@ICMintent",icmintent.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@ICMMethod",icmmethod.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@inffilename",inffilename.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@infsection",infsection.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@installdate",installdate.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@installdisplaydrivers",installdisplaydrivers.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@maxmemorysupported",maxmemorysupported),
                                    new System.Data.SqlClient.SqlParameter("@maxnumcontrolled",maxnumcontrolled),
                                    new System.Data.SqlClient.SqlParameter("@maxrefreshrate",maxrefreshrate),
                                    new System.Data.SqlClient.SqlParameter("@minrefreshrate",minrefreshrate),
                                    new System.Data.SqlClient.SqlParameter("@name",name.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@numberofcolorplanes",numberofcolorplanes),
                                    new System.Data.SqlClient.SqlParameter("@numberofvideopages",numberofvideopages),
                                    new System.Data.SqlClient.SqlParameter("@status",status.ToString()),
                                    new System.Data.SqlClient.SqlParameter("@systemname",systemname.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@systempaletteentries",systempaletteentries),
                                    new System.Data.SqlClient.SqlParameter("@timeoflastreset",timeoflastreset),
                                    new System.Data.SqlClient.SqlParameter("@videoarchitecture",videoarchitecture.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@videomemorytype",videomemorytype.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@videomode",videomode.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@videomodedescription",videomodedescription.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@videoprocessor",videoprocessor.ToString().Trim()),
                                    new System.Data.SqlClient.SqlParameter("@updatedate",time)

                                };
                                conn.ExecuteNonQuery(strSql3, parame3);
                            }
                            catch
                            {
                                // The log records the section dump, not the exception message.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoVideoController.msg2", typeof(FrmInforMessage)) + str);
                            }
                        }

                    }//for循环结束
                }


                // sign is set only inside the sum > 0 branches, so the table name is returned
                // exactly when the report was judged changed, even if inserts failed or sections
                // were skipped. For example, SUM 2 with all ten fields unchanged returns "".
                if (sum > 0 && sign == true)
                    return ",DMO_videocontrollerinfo";
                else
                    return "";
               
            }
            catch (Exception error)
            {
                // Errors raised while reading, comparing or parsing end up here, and rows inserted
                // before the error remain in the table.
                logger.Write(ResourceLib.GetString("Com.ReadDmoVideoController.msg3", typeof(FrmInforMessage)) + error.Message);
                return "";
            }
            finally
            {

                // This runs after every path that got past Open, including the returns inside the
                // try.
                conn.Close();
                
            }
        }//ReadDmoVideoController end
        //转储电脑数据到DMO库
        private static void ReadDmoComputer(string id, string filename)
        {
            // Overwrites one DMO_computer row, matched by id, with identity fields from the
            // report. If no row has that id, the update changes nothing and raises no error.
            SqlServerConnection conn = new SqlServerConnection();
            try
            {
                conn.Open();
            }
            catch (Exception error)
            {
                // Returns before the try/finally, so Close is not called on this path.
                logger.Write(ResourceLib.GetString("Com.ReadDmoComputer.msg1", typeof(FrmInforMessage)) + error.Message);
                return;
            }
            try
            {


            StringBuilder sbCompName = new StringBuilder(255); //电脑名称
            StringBuilder sbCaption = new StringBuilder(255);  //系统类型
            StringBuilder sbDomain = new StringBuilder(255);   //组
            StringBuilder sbManufacturer = new StringBuilder(255);  //制造商
            // The Model key is read into this buffer and is written to the HWLastScanDate column.
            // The agent version below goes to VALastScanDate.
            StringBuilder sbModel = new StringBuilder(255);       //硬盘最近检测时间
            StringBuilder sbVersion = new StringBuilder(255);   //软件最近检测时间

          

            // Name, Domain, Manufacturer and Model come from the first computer-system section
            // only. The OS caption comes from the first operating-system section and the version
            // from [Agent_Info]. Each missing key gives "".
            GetPrivateProfileString("win32_computersystem0", "Name", "", sbCompName, 255, filename);
            GetPrivateProfileString("win32_operatingsystem0", "Caption", "", sbCaption, 255, filename);
            GetPrivateProfileString("win32_computersystem0", "Domain", "", sbDomain, 255, filename);
            GetPrivateProfileString("win32_computersystem0", "Manufacturer", "", sbManufacturer, 255, filename);
            GetPrivateProfileString("win32_computersystem0", "Model", "", sbModel, 255, filename);
            GetPrivateProfileString("Agent_Info", "version", "", sbVersion, 255, filename);
            string sInfo = "";

            // This string is used only in the failure log below, and its labels follow the target
            // column names.
            sInfo = id + " computerid; " + sbCompName + " computerfactname; " + sbCaption + " ostype; " + sbDomain + " cgroup; " + sbManufacturer + " Manufacturer; "
                + sbModel + " HWLastScanDate; " + sbVersion + " VALastScanDate; ";

            try
            {
                string strSql2 =
                                    @"update DMO_computer 
                                set computerfactname=@computerfactname,ostype=@ostype,cgroup=@cgroup,
                                    manufacturer=@manu,HWLastScanDate=@model,VALastScanDate=@version 
                                where id=@id";

                // Report values are trimmed before writing, and @id takes the method's id argument
                // unchanged.
                System.Data.SqlClient.SqlParameter[] parame2 = new System.Data.SqlClient.SqlParameter[]
                {
                    new System.Data.SqlClient.SqlParameter("@computerfactname",sbCompName.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@ostype",sbCaption.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@cgroup",sbDomain.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@manu",sbManufacturer.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@model",sbModel.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@version",sbVersion.ToString().Trim()),
                    new System.Data.SqlClient.SqlParameter("@id",id)
                };
                conn.ExecuteNonQuery(strSql2, parame2);
            }
            catch
            {
                // A failed update is logged with the field dump and swallowed. The method returns
                // nothing, so the caller gets no signal of it.
                logger.Write(ResourceLib.GetString("Com.ReadDmoComputer.msg2", typeof(FrmInforMessage)) + sInfo);
            }
            
            }
            catch (Exception error)
            {
                // This catches errors from reading the file or building the dump, outside the
                // update itself.
                logger.Write(ResourceLib.GetString("Com.ReadDmoComputer.msg3", typeof(FrmInforMessage)) + error.Message);
            }
            finally
            {
                // Closes the connection on every path that got past Open.
                conn.Close();
            }
        }//ReadDmoComputer end

    }
}
