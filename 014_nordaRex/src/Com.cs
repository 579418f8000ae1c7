/*
 * Imports one computer's hardware and software inventory from an INI-format file into SQL Server
 * tables keyed by a computer id, and can send a single command message to a TCP agent on a given
 * host. ReadFileIntoDatabase takes the id from the end of the file name, confirms it in
 * DMO_computer, then calls one reader per inventory category, passing the timestamped readers one
 * shared time. The readers in this file each open their own connection and read a section count
 * plus numbered sections through the kernel32 profile functions. They compare those sections with
 * the computer's most recent stored snapshot and insert a new snapshot only when something
 * differs. All methods log through the static logger, which has to be assigned through Logger
 * before anything else runs.
 */
using DMS.Common;
using System;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Data.OleDb;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using System.Net.Sockets;

namespace nordaRex
{
    public sealed partial class Com
    {
        #region InI文件
        /// <summary>
        /// Win32 profile API entry points that read and write Windows INI files by section and key;
        /// the import methods pull every inventory value out of the file through these.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string Section, string key,
            string val, string filepath);
        /// <summary>
        /// Copies the key's value into retVal, at most size minus one characters plus a terminator,
        /// or def when the section or key is absent; with the 255 used below, longer values are cut
        /// to 254 characters.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string Section, string key, string def,
            System.Text.StringBuilder retVal, int size, string filepath);
        /// <summary>
        /// Fills returnstr with every key=value pair of one section, each pair ending in a null
        /// character.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSection(string AppName, System.Text.StringBuilder returnstr, int size, string filepath);
        /// <summary>
        /// Fills retstr with all section names of the file, separated by null characters.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSectionNames(System.Text.StringBuilder retstr, int size, string filepath);
        /// <summary>
        /// Returns the key's value as an integer, or def when it is missing; the readers call it
        /// with default 0 to read each table's sum, so a missing sum means no records.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(string section, string key, int def, string filePath);
        #endregion InI文件

        /// <summary>
        /// Write-only; stores the logger that every method in this file writes to without a null
        /// check, so it has to be set before any of them runs.
        /// </summary>
        public static ILogger Logger
        {
            set
            {
                logger = value;
            }
        }

        #region
        /// <summary>
        /// Sends one IPMACMessage with command 6437 to port 15994 on ip and returns true only when
        /// the reply echoes that command; any connection, write, read or conversion exception is
        /// logged with the ip and leaves the result false.
        /// </summary>
        public static bool CancelIpmacAgent(string ip)
        {

            bool b = false;
            try
            {
                // Connects synchronously, so an unreachable host throws here and goes straight to
                // the catch.
                TcpClient t = new TcpClient(ip, 15994);
                NetworkStream n = t.GetStream();

                IPMACMessage m = new IPMACMessage();
                m.szCommand = "6437";

                // Helper.StructToBytes turns the message struct into its byte form, which is then
                // written whole in one call.
                byte[] bytes = Helper.StructToBytes(m);
                n.Write(bytes, 0, bytes.Length);

                // Waits 10 ms before reading; the Read below still blocks until data arrives or
                // the peer closes the stream.
                Thread.Sleep(10);

                // The reply buffer is 132 bytes, the amount read and converted into an
                // IPMACReturn; one Read returns whatever has arrived, and any bytes it does not
                // fill stay zero.
                byte[] readbyes = new byte[132];
                n.Read(readbyes, 0, 132);

                IPMACReturn mr = (IPMACReturn)Helper.BytesToStruct(readbyes, typeof(IPMACReturn));

                // The command counts as accepted only if the agent sends the same command string
                // back.
                if (mr.szCommand == "6437")
                {
                    b = true;
                }

                n.Close();
                t.Close();

            }
            catch (Exception e)
            {
                // The resource message is formatted with the ip and the exception text; b is still
                // false at this point.
                logger.Write(ResourceLib.GetString("Com.CancelIpmacAgent.msg1", typeof(FrmInforMessage)), ip, e.Message);
            }

            return b;
        }

        /// <summary>
        /// Imports one inventory file for one computer and then deletes it. A file that cannot be
        /// tied to a computer is deleted as well, while a failed connection, a failed id lookup or
        /// an exception during import leaves the file on disk.
        /// </summary>
        public static void ReadFileIntoDatabase(string fullfilepath)
        {
            if (!File.Exists(fullfilepath))
            {
                return;
            }

            string s = Path.GetFileNameWithoutExtension(fullfilepath);
            // The id is the last 36 characters of the name without extension; for example, a
            // 40-character name yields characters 4 through 39, and any name shorter than 36 gives
            // an empty id.
            string id = s.Length >= 36 ? s.Substring(s.Length - 36, 36) : "";

            // A name too short to hold an id cannot be matched to any computer, so the file is
            // removed instead of being kept.
            if (id.Length == 0)
            {
                G.DeleteFile(fullfilepath);
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg1", typeof(FrmInforMessage)));
                return;
            }

            FileInfo f = new FileInfo(fullfilepath);
            // An empty file has no sections to import, so it is dropped before any database work.
            if (f.Length == 0)
            {
                G.DeleteFile(fullfilepath);
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg2", typeof(FrmInforMessage)));
                return;
            }


            // This connection serves only the id check below; each reader opens its own.
            SqlServerConnection conn = new SqlServerConnection();

            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                // Returns without deleting, so the file remains on disk; the finally below is
                // never reached because its try has not started.
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg3", typeof(FrmInforMessage)),e.Message);
                return;
            }

            try
            {
                #region 检查id是否存在

                // Single quotes in the id are doubled before it is placed in the SQL text, so a
                // quote cannot end the string literal early.
                string sql = "select computername,computerip from DMO_computer where id='" + id.Replace("'", "''") + "'";

                DataTable dt;

                try
                {
                    dt = conn.ReadDataTable(sql);
                    // No DMO_computer row has this id, so the file is logged and deleted; this
                    // return still passes through the outer finally, which closes the connection.
                    if (dt.Rows.Count <= 0)
                    {
                        logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg4", typeof(FrmInforMessage)),id);
                        G.DeleteFile(fullfilepath);
                        return;
                    }
                }
                catch
                {
                    // A failing lookup returns without a log entry; the file is kept, and the
                    // outer finally closes the connection.
                    return;
                }
                #endregion

                // One timestamp for the whole import, so every row this run writes shares the same
                // updatedate; on the next file, each reader's select max(updatedate) then reads
                // back exactly this run's rows as one snapshot.
                DateTime time = DateTime.Now;

                // Collects the ',table' markers returned by readers that decided to import; a
                // reader that found no change, no records or an error adds an empty string.
                string imported = "";
                imported += ReadDmoBios(id, fullfilepath, time);
                imported += ReadDmoBus(id, fullfilepath, time);
                imported += ReadDmoCDDVD(id, fullfilepath, time);
                imported += ReadDmoCodecs(id, fullfilepath, time);
                imported += ReadDmoDesktopMonitor(id, fullfilepath, time);
                imported += ReadDmoDiskDriver(id, fullfilepath, time);
                imported += ReadDmoIdeController(id, fullfilepath, time);
                // The kernel driver reader is given the file name without extension rather than
                // the full path.
                imported += ReadDmoKernelDriver(id, s, time);
                imported += ReadDmoKeyboard(id, fullfilepath, time);
                imported += ReadDmoMemoryDevice(id, fullfilepath, time);
                imported += ReadDmoMethodBoardDevice(id, fullfilepath, time);
                imported += ReadDmoMouse(id, fullfilepath, time);
                imported += ReadDmoNetAdapter(id, fullfilepath, time);
                imported += ReadDmoOdbcDrivers(id, fullfilepath, time);
                imported += ReadDmoOperatingSystem(id, fullfilepath, time);
                imported += ReadDmoParallelPort(id, fullfilepath, time);
                imported += ReadDmoPhysicalMemory(id, fullfilepath, time);
                imported += ReadDmoPrinter(id, fullfilepath, time);
                imported += ReadDmoProcessor(id, fullfilepath, time);
                imported += ReadDmoSerialPort(id, fullfilepath, time);
                imported += ReadDmoServices(id, fullfilepath, time);
                // Called only for its effect; nothing from this reader is added to imported.
                ReadDmoSoftwareSuiteAndSoftChangehis(id, fullfilepath, time);
                imported += ReadDmoSoundDevice(id, fullfilepath, time);
                imported += ReadDmoSystemSlot(id, fullfilepath, time);
                imported += ReadDmoUsbController(id, fullfilepath, time);
                imported += ReadDmoVideoController(id, fullfilepath, time);

                    // Runs after all category readers and is not given the shared timestamp.
                    ReadDmoComputer(id, fullfilepath);
                    logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg5", typeof(FrmInforMessage)) + id);
                    // Reached once every reader has returned. The readers in this file catch their
                    // own errors and return an empty string, so a failure inside one of them does
                    // not stop the file from being deleted.
                    G.DeleteFile(fullfilepath);

            }
            catch (Exception e)
            {
                // Reached only when something in the chain throws out of a call; the path and the
                // full exception text are logged, and the file stays on disk.
                logger.Write(ResourceLib.GetString("Com.ReadFileIntoDatabase.msg6", typeof(FrmInforMessage)), fullfilepath, e.ToString());
            }
            finally
            {
                // Closes the lookup connection on every path that got past Open, including the
                // early returns inside the try.
                conn.Close();
            }
        }

        /// <summary>
        /// Writes a new BIOS snapshot for the computer when the file's win32_bios sections differ
        /// from its latest DMO_biosinfo rows. Returns ',DMO_biosinfo' when it decides to import and
        /// an empty string otherwise; an error outside the per-row inserts is logged and also
        /// yields an empty string.
        /// </summary>
        private static string ReadDmoBios(string id, string filename, DateTime time)
        {
            // A failure to connect here skips only this table; the other readers still run with
            // their own connections.
            SqlServerConnection conn = new SqlServerConnection();

            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }

            try
            {
                bool bImported = false;

                #region 检查该计算机之前的信息是否相同
                string table = "win32_bios";
                // sum is the number of numbered sections win32_bios0, win32_bios1 and so on; when
                // it is 0 or missing, bImported stays false and nothing is written.
                int iSum = GetPrivateProfileInt(table, "sum", 0, filename);

                // Selects only the most recent snapshot, meaning the rows whose updatedate equals
                // the latest updatedate stored for this computer.
                string selectcmd = "select * from DMO_biosinfo " +
                                "where computerid='{0}' and updatedate=" +
                                "(select max(updatedate) from DMO_biosinfo where computerid='{0}')";
                selectcmd = string.Format(selectcmd, id.Replace("'", "''"));
                DataTable newdt = conn.ReadDataTable(selectcmd);

                // With equal counts, each file section is looked up among the stored rows, and the
                // first section with no exact match sets bImported and ends the scan. For example,
                // with sum 2 and stored rows A and B, if section 0 equals A and section 1 matches
                // neither, a new snapshot is written.
                if (iSum > 0 && iSum == newdt.Rows.Count)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string section = "win32_bios" + i;


                        StringBuilder caption = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);
                        StringBuilder serialnumber = new StringBuilder(255);

                        GetPrivateProfileString(section, "caption", "", caption, 255, filename);
                        GetPrivateProfileString(section, "Manufacturer", "", manufacturer, 255, filename);
                        GetPrivateProfileString(section, "SerialNumber", "", serialnumber, 255, filename);


                        // The section is treated as new until a stored row with the same three
                        // values turns up.
                        bImported = true;

                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            string col_caption = newdt.Rows[j]["name"].ToString();
                            string col_manufacturer = newdt.Rows[j]["manufacturer"].ToString();
                            string col_serialnumber = newdt.Rows[j]["serialnumber"].ToString();



                            // Only the file side is trimmed; stored values are compared as read.
                            // Because each section is matched on its own, two identical sections
                            // that both equal one stored row count as unchanged even if the other
                            // stored row differs.
                            if (caption.ToString().Trim() == col_caption
                                        && manufacturer.ToString().Trim() == col_manufacturer
                                        && serialnumber.ToString().Trim() == col_serialnumber)
                            {
                                bImported = false;
                                break;
                            }
                        }

                        if (bImported)
                        {
                            break;
                        }
                    }
                }
                else if (iSum > 0 && iSum != newdt.Rows.Count)
                {
                    // A different record count on its own means the list changed, so the field
                    // comparison is skipped and every section is imported.
                    bImported = true;
                }

                #endregion

                if (bImported)
                {
                    // Every section is written, not only the changed one, so the new snapshot is
                    // complete under the shared updatedate.
                    for (int i = 0; i < iSum; i++)
                    {
                        string command = "";
                        string section = "win32_bios" + i;


                        StringBuilder compid = new StringBuilder(255);

                        // Sections without a computerid key are skipped. The value read is only
                        // tested for emptiness; the id taken from the file name is what gets
                        // stored.
                        GetPrivateProfileString(section, "computerid", "", compid, 255, filename);

                        if (compid.ToString() != "")
                        {
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            StringBuilder currentlanguage = new StringBuilder(255);
                            StringBuilder serialnumber = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(section, "caption", "", caption, 255, filename);
                            GetPrivateProfileString(section, "Manufacturer", "", manufacturer, 255, filename);
                            GetPrivateProfileString(section, "CurrentLanguage", "", currentlanguage, 255, filename);
                            GetPrivateProfileString(section, "SerialNumber", "", serialnumber, 255, filename);
                            GetPrivateProfileString(section, "comment", "", comment, 255, filename);

                            // A readable copy of the row, used only by the failure log below.
                            command = "DMO_biosinfo！" + id + " computerid; " +
                                        caption + " name; " +
                                        manufacturer + " manu ; " +
                                        currentlanguage + " curlang; " +
                                        serialnumber + " sn;" + comment + " comment; ";

                            try
                            {
                                // A parameterised insert, so file values need no quoting; the
                                // stored values are trimmed, which matches the trimmed comparison
                                // above.
                                string sql = "insert into " +
                                    "DMO_biosinfo(computerid,name,manufacturer,currentlanguage,serialnumber,comment,updatedate) " +
                                    "values(@id,@name,@manu,@curlang,@sn,@comment,@updatedate)";

                                SqlParameter[] para ={new SqlParameter("@id",id),
                                          new SqlParameter("@name",caption.ToString().Trim()),
                                          new SqlParameter("@manu",manufacturer.ToString().Trim()),
                                         new SqlParameter("@curlang",currentlanguage.ToString().Trim()),
                                         new SqlParameter("@sn",serialnumber.ToString().Trim()),
                                         new SqlParameter("@comment",comment.ToString().Trim()),
                                        new SqlParameter("@updatedate",time)
                                     };

                                conn.ExecuteNonQuery(sql, para);

                            }
                            catch
                            {
                                // A failed row is logged and the loop carries on, so a snapshot
                                // can end up with fewer rows than sum; the count check will then
                                // force a full import on the next file.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg2", typeof(FrmInforMessage)) + command);
                            }



                        }
                    }
                }

                // The marker reflects the decision to import, not how many inserts succeeded.
                return (iSum > 0 && bImported) ? ",DMO_biosinfo" : "";

            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBios.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                // Runs after the return value is computed and closes this reader's connection on
                // every path past Open.
                conn.Close();
            }
        }

        /// <summary>
        /// Follows the BIOS reader's snapshot check and import for win32_bus sections and
        /// DMO_businfo, comparing only BusType and DeviceID.
        /// </summary>
        private static string ReadDmoBus(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();

            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }

            try
            {
                bool bImported = false;

                #region 检查该计算机之前的信息是否相同
                string table = "win32_bus";
                // Number of sections win32_bus0, win32_bus1 and so on; when it is 0 or missing,
                // nothing is compared or written.
                int iSum = GetPrivateProfileInt(table, "sum", 0, filename);

                string selectcmd = "select * " +
                    "from DMO_businfo " +
                    "where computerid='{0}' " +
                    "and updatedate=(select max(updatedate) from DMO_businfo where computerid='{0}')";
                selectcmd = string.Format(selectcmd, id.Replace("'", "''"));
                DataTable newdt = conn.ReadDataTable(selectcmd);


                #region 1重点

                // Equal counts: the first section whose BusType and DeviceID pair appears in no
                // stored row causes all sections to be imported.
                if (iSum > 0 && iSum == newdt.Rows.Count)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string section = "win32_bus" + i;


                        StringBuilder bustype = new StringBuilder(255);
                        StringBuilder deviceid = new StringBuilder(255);


                        GetPrivateProfileString(section, "BusType", "", bustype, 255, filename);
                        GetPrivateProfileString(section, "DeviceID", "", deviceid, 255, filename);


                        bImported = true;

                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            string col_bustype = newdt.Rows[j]["bustype"].ToString();
                            string col_deviceid = newdt.Rows[j]["deviceid"].ToString();

                            // Trimmed file values are compared with stored values; comment is not
                            // compared, so a changed comment alone does not create a snapshot.
                            if (bustype.ToString().Trim() == col_bustype
                                        && deviceid.ToString().Trim() == col_deviceid)
                            {
                                bImported = false;
                                break;
                            }
                        }

                        if (bImported)
                        {
                            break;
                        }
                    }
                }
                else if (iSum > 0 && iSum != newdt.Rows.Count)
                {
                    // The count differs, so every section is imported without comparing fields.
                    bImported = true;
                }

                #endregion


                #endregion

                if (bImported)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string command = "";
                        string section = "win32_bus" + i;


                        StringBuilder compid = new StringBuilder(255);

                        GetPrivateProfileString(section, "computerid", "", compid, 255, filename);
                        // Only sections that carry a non-empty computerid are inserted; the stored
                        // computerid is still the id from the file name.
                        if (compid.ToString() != "")
                        {
                            StringBuilder bustype = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(section, "BusType", "", bustype, 255, filename);
                            GetPrivateProfileString(section, "DeviceID", "", deviceid, 255, filename);
                            GetPrivateProfileString(section, "comment", "", comment, 255, filename);

                            // Text used only for the failure log.
                            command = "DMO_businfo！" + id + " computerid; " +
                                        bustype + " bustype; " +
                                        deviceid + " deviceid ; " +
                                        comment + " comment; ";

                            try
                            {
                                string sql = "insert into " +
                                    "DMO_businfo(computerid,bustype,deviceid,comment,updatedate) " +
                                    "values(@id,@bustype,@deviceid,@comment,@updatedate)";

                                SqlParameter[] para ={new SqlParameter("@id",id),
                                          new SqlParameter("@bustype",bustype.ToString().Trim()),
                                          new SqlParameter("@deviceid",deviceid.ToString().Trim()),
                                         new SqlParameter("@comment",comment.ToString().Trim()),
                                        new SqlParameter("@updatedate",time)
                                     };

                                conn.ExecuteNonQuery(sql, para);

                            }
                            catch
                            {
                                // The failed section is logged and skipped, and the remaining
                                // sections are still inserted.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg2", typeof(FrmInforMessage)) + command);
                            }


                        }
                    }
                }

                // Returns ',DMO_businfo' whenever an import was decided, even if some row inserts
                // failed.
                return (iSum > 0 && bImported) ? ",DMO_businfo" : "";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoBus.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Follows the BIOS pattern for optical drives, from win32_cdromdrive into
        /// DMO_CDAndDVDinfo, with one addition: a file that lists no drives is recorded as a single
        /// NODEVICE row, so the absence of drives is stored as its own snapshot.
        /// </summary>
        private static string ReadDmoCDDVD(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();

            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }

            try
            {
                bool bImported = false;

                #region 检查该计算机之前的信息是否相同
                string table = "win32_cdromdrive";
                // Number of sections win32_cdromdrive0, win32_cdromdrive1 and so on, or 0 when the
                // key is missing.
                int iSum = GetPrivateProfileInt(table, "sum", 0, filename);

                string selectcmd = "select * from DMO_CDAndDVDinfo " +
                                "where computerid='{0}' and updatedate=(select max(updatedate) " +
                                "from DMO_CDAndDVDinfo where computerid='{0}')";
                selectcmd = string.Format(selectcmd, id.Replace("'", "''"));
                DataTable newdt = conn.ReadDataTable(selectcmd);

                // When the file lists no drives, a NODEVICE row is added unless the latest
                // snapshot is already exactly that one row. For example, sum 0 with no stored
                // rows, or with a stored real drive, inserts it, while sum 0 after a NODEVICE
                // snapshot writes nothing.
                if (iSum == 0 && !(newdt.Rows.Count == 1 && newdt.Rows[0]["deviceid"].ToString() == "NODEVICE"))
                {
                    selectcmd = "insert into " +
                                "DMO_CDAndDVDinfo(computerid,deviceid,updatedate) " +
                                "values('{0}','NODEVICE','{1}')";
                    // Unlike the other inserts, this one builds literal SQL with the quote-escaped
                    // id and the time formatted into the text; the marker row fills only
                    // computerid, deviceid and updatedate.
                    conn.ExecuteNonQuery(string.Format(selectcmd, id.Replace("'", "''"), time));
                }

                // Counts match a NODEVICE snapshot only when sum is 1; that section is then
                // compared with the marker row like any other row.
                if (iSum > 0 && iSum == newdt.Rows.Count)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string section = "win32_cdromdrive" + i;


                        StringBuilder deviceid = new StringBuilder(255);
                        StringBuilder col_id = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder manufacturer = new StringBuilder(255);

                        GetPrivateProfileString(section, "DeviceID", "", deviceid, 255, filename);
                        // The section's Id key holds the drive's own id, which goes into the
                        // table's id column rather than the computer id.
                        GetPrivateProfileString(section, "Id", "", col_id, 255, filename);
                        GetPrivateProfileString(section, "Name", "", name, 255, filename);
                        GetPrivateProfileString(section, "Manufacturer", "", manufacturer, 255, filename);


                        bImported = true;

                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            string col_deviceid = newdt.Rows[j]["deviceid"].ToString();
                            string col_id_val = newdt.Rows[j]["id"].ToString();
                            string col_name = newdt.Rows[j]["name"].ToString();
                            string col_manufacturer = newdt.Rows[j]["manufacturer"].ToString();

                            // Four values must match, namely DeviceID, Id, Name and Manufacturer;
                            // Caption, MediaType and comment are not compared.
                            if (deviceid.ToString().Trim() == col_deviceid
                                        && col_id.ToString().Trim() == col_id_val
                                        && name.ToString().Trim() == col_name
                                        && manufacturer.ToString().Trim() == col_manufacturer)
                            {
                                bImported = false;
                                break;
                            }
                        }

                        if (bImported)
                        {
                            break;
                        }
                    }
                }
                else if (iSum > 0 && iSum != newdt.Rows.Count)
                {
                    // The count differs from the latest snapshot, which includes a lone NODEVICE
                    // row, so all sections are imported.
                    bImported = true;
                }

                #endregion

                if (bImported)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string command = "";
                        string section = "win32_cdromdrive" + i;

                        StringBuilder compid = new StringBuilder(255);

                        GetPrivateProfileString(section, "computerid", "", compid, 255, filename);
                        // Sections lacking a computerid key are left out of the new snapshot.
                        if (compid.ToString() != "")
                        {
                            StringBuilder caption = new StringBuilder(255);
                            StringBuilder deviceid = new StringBuilder(255);
                            StringBuilder col_id = new StringBuilder(255);
                            StringBuilder mediatype = new StringBuilder(255);
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder manufacturer = new StringBuilder(255);
                            StringBuilder comment = new StringBuilder(255);

                            GetPrivateProfileString(section, "Caption", "", caption, 255, filename);
                            GetPrivateProfileString(section, "DeviceID", "", deviceid, 255, filename);
                            GetPrivateProfileString(section, "Id", "", col_id, 255, filename);
                            GetPrivateProfileString(section, "MediaType", "", mediatype, 255, filename);
                            GetPrivateProfileString(section, "Name", "", name, 255, filename);
                            GetPrivateProfileString(section, "Manufacturer", "", manufacturer, 255, filename);
                            GetPrivateProfileString(section, "comment", "", comment, 255, filename);

                            command = "DMO_CDAndDVDinfo！" + id + " computerid; " +
                                        caption + " caption; " +
                                        deviceid + " deviceid ; " +
                                        col_id + " cdid; " +
                                        mediatype + " mediatype;" +
                                        name + " name; " +
                                        manufacturer + " manufacturer;" +
                                        comment + " comment;";

                            try
                            {
                                // @id carries the computer id into computerid, while @cdid carries
                                // the drive's Id into the id column.
                                string sql = "insert into " +
                                    "DMO_CDAndDVDinfo(computerid,caption,deviceid,id,mediatype,name,manufacturer,comment,updatedate) " +
                                    "values(@id,@caption,@deviceid,@cdid,@mediatype,@name,@manufacturer,@comment,@updatedate)";

                                SqlParameter[] paraE ={new SqlParameter("@id",id),
                                          new SqlParameter("@caption",caption.ToString().Trim()),
                                          new SqlParameter("@deviceid",deviceid.ToString().Trim()),
                                         new SqlParameter("@cdid",col_id.ToString().Trim()),
                                         new SqlParameter("@mediatype",mediatype.ToString().Trim()),
                                         new SqlParameter("@name",name.ToString().Trim()),
                                         new SqlParameter("@manufacturer",manufacturer.ToString().Trim()),
                                         new SqlParameter("@comment",comment.ToString().Trim()),
                                        new SqlParameter("@updatedate",time)
                                     };

                                conn.ExecuteNonQuery(sql, paraE);

                            }
                            catch
                            {
                                // The failed drive row is logged and the loop moves on to the next
                                // section.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg2", typeof(FrmInforMessage)) + command);
                            }



                        }
                    }
                }

                // Returns an empty string whenever sum is 0, even when the NODEVICE row was just
                // inserted.
                return (iSum > 0 && bImported) ? ",DMO_CDAndDVDinfo" : "";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCDDVD.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Handles codec files, from win32_codecfile into DMO_Codecs, using the same
        /// latest-snapshot check but comparing six fields.
        /// </summary>
        private static string ReadDmoCodecs(string id, string filename, DateTime time)
        {
            SqlServerConnection conn = new SqlServerConnection();

            try
            {
                conn.Open();
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg1", typeof(FrmInforMessage)) + e.Message);
                return "";
            }

            try
            {
                bool bImported = false;

                #region 检查该计算机之前的信息是否相同
                string table = "win32_codecfile";
                // Number of sections win32_codecfile0, win32_codecfile1 and so on; 0 or missing
                // leaves bImported false.
                int iSum = GetPrivateProfileInt(table, "sum", 0, filename);

                // Selects this computer's rows carrying its latest updatedate, which is the
                // previous import's snapshot.
                string selectcmd = "select * " +
                    "from DMO_Codecs " +
                    "where computerid='{0}' " +
                    "and updatedate=(select max(updatedate) " +
                    "from DMO_Codecs where computerid='{0}')";
                selectcmd = string.Format(selectcmd, id.Replace("'", "''"));
                DataTable newdt = conn.ReadDataTable(selectcmd);

                // Equal counts: sections are scanned until one has no stored row equal to it on
                // all six fields.
                if (iSum > 0 && iSum == newdt.Rows.Count)
                {
                    for (int i = 0; i < iSum; i++)
                    {
                        string section = "win32_codecfile" + i;


                        StringBuilder filesize = new StringBuilder(255);
                        StringBuilder filetype = new StringBuilder(255);
                        StringBuilder group = new StringBuilder(255);
                        StringBuilder name = new StringBuilder(255);
                        StringBuilder version = new StringBuilder(255);
                        StringBuilder col_filename = new StringBuilder(255);


                        GetPrivateProfileString(section, "FileSize", "", filesize, 255, filename);
                        GetPrivateProfileString(section, "FileType", "", filetype, 255, filename);
                        GetPrivateProfileString(section, "Group", "", group, 255, filename);
                        GetPrivateProfileString(section, "Name", "", name, 255, filename);
                        GetPrivateProfileString(section, "Version", "", version, 255, filename);
                        GetPrivateProfileString(section, "FileName", "", col_filename, 255, filename);


                        bImported = true;

                        for (int j = 0; j < newdt.Rows.Count; j++)
                        {
                            // The file keys Group and Name are compared with the stored columns
                            // CodecGroup and CodecName.
                            string col_filesize = newdt.Rows[j]["FileSize"].ToString();
                            string col_filetype = newdt.Rows[j]["FileType"].ToString();
                            string col_group = newdt.Rows[j]["CodecGroup"].ToString();
                            string col_name = newdt.Rows[j]["CodecName"].ToString();
                            string col_version = newdt.Rows[j]["Version"].ToString();
                            string col_filename_val = newdt.Rows[j]["FileName"].ToString();

                            // Description, manufacturer, Codes_ID and Extension are read only
                            // during import and play no part in the comparison.
                            if (filesize.ToString().Trim() == col_filesize
                                        && filetype.ToString().Trim() == col_filetype
                                        && group.ToString().Trim() == col_group
                                        && name.ToString().Trim() == col_name
                                        && version.ToString().Trim() == col_version
                                        && col_filename.ToString().Trim() == col_filename_val)
                            {
                                bImported = false;
                                break;
                            }
                        }

                        if (bImported)
                        {
                            break;
                        }
                    }
                }
                else if (iSum > 0 && iSum != newdt.Rows.Count)
                {
                    // A different codec count alone triggers an import of all sections.
                    bImported = true;
                }

                #endregion

                if (bImported)
                {
                    // All sections are inserted under the shared time so they form one new
                    // snapshot.
                    for (int i = 0; i < iSum; i++)
                    {
                        string command = "";
                        string section = "win32_codecfile" + i;

                        StringBuilder compid = new StringBuilder(255);

                        GetPrivateProfileString(section, "computerid", "", compid, 255, filename);
                        // A section without computerid is skipped even during an import.
                        if (compid.ToString() != "")
                        {
                            StringBuilder codeid = new StringBuilder(255);
                            StringBuilder desc = new StringBuilder(255);
                            StringBuilder filesize = new StringBuilder(255);
                            StringBuilder filetype = new StringBuilder(255);
                            StringBuilder group = new StringBuilder(255);
                            StringBuilder mannufacturer = new StringBuilder(255);
                            StringBuilder name = new StringBuilder(255);
                            StringBuilder version = new StringBuilder(255);
                            StringBuilder col_filename = new StringBuilder(255);
                            StringBuilder ext = new StringBuilder(255);

                            // Key names must match the file's keys exactly; an absent key reads as
                            // the empty default and is stored as an empty string.
                            GetPrivateProfileString(section, "Codes_ID", "", codeid, 255, filename);
                            GetPrivateProfileString(section, "Description", "", desc, 255, filename);
                            GetPrivateProfileString(section, "FileSize", "", filesize, 255, filename);
                            GetPrivateProfileString(section, "FileType", "", filetype, 255, filename);
                            GetPrivateProfileString(section, "Group", "", group, 255, filename);
                            GetPrivateProfileString(section, "Mannufacturer", "", mannufacturer, 255, filename);
                            GetPrivateProfileString(section, "Name", "", name, 255, filename);
                            GetPrivateProfileString(section, "Version", "", version, 255, filename);
                            GetPrivateProfileString(section, "FileName", "", col_filename, 255, filename);
                            GetPrivateProfileString(section, "Extension", "", ext, 255, filename);

                            // Log text only; it leaves out FileSize, FileType and the
                            // manufacturer.
                            command = "DMO_Codecs！" + id + " computerid; " +
                                        codeid + " codecs_id; " +
                                        desc + " description ; " +
                                        group + " codecgroup; " +
                                        name + " codecname;" +
                                        version + " version; " +
                                        col_filename + " filename;" +
                                        ext + " extension;";

                            try
                            {
                                // Twelve columns: every text value is trimmed, and updatedate gets
                                // the shared import time.
                                string sql = "insert into " +
                                    "DMO_Codecs(computerid,Codecs_Id,Description,FileSize,FileType,CodecGroup,"
                                    + "Manufacturer,CodecName,version,FileName,Extension,updatedate) " +
                                    "values(@id,@codecs_id,@description,@filesize,@filetype,@codecgroup,"
                                    + "@manufacturer,@codecname,@version,@filename,@extension,@updatedate)";

                                SqlParameter[] para ={new SqlParameter("@id",id),
                                          new SqlParameter("@codecs_id",codeid.ToString().Trim()),
                                          new SqlParameter("@description",desc.ToString().Trim()),
                                         new SqlParameter("@filesize",filesize.ToString().Trim()),
                                         new SqlParameter("@filetype",filetype.ToString().Trim()),
                                         new SqlParameter("@codecgroup",group.ToString().Trim()),
                                         new SqlParameter("@manufacturer",mannufacturer.ToString().Trim()),
                                         new SqlParameter("@codecname",name.ToString().Trim()),
                                         new SqlParameter("@version",version.ToString().Trim()),
                                         new SqlParameter("@filename",col_filename.ToString().Trim()),
                                         new SqlParameter("@extension",ext.ToString().Trim()),
                                        new SqlParameter("@updatedate",time)
                                     };

                                conn.ExecuteNonQuery(sql, para);

                            }
                            catch
                            {
                                // The failing codec row is logged, and the remaining sections
                                // still get inserted.
                                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg2", typeof(FrmInforMessage)) + command);
                            }



                        }
                    }
                }

                // Returns ',DMO_Codecs' when the comparison decided on an import, regardless of
                // failed row inserts.
                return (iSum > 0 && bImported) ? ",DMO_Codecs" : "";
            }
            catch (Exception e)
            {
                logger.Write(ResourceLib.GetString("Com.ReadDmoCodecs.msg3", typeof(FrmInforMessage)) + e.Message);
                return "";
            }
            finally
            {
                // Closes this reader's connection after either return above.
                conn.Close();
            }

        }
        #endregion
    }
}
