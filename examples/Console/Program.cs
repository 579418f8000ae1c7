/*
 * Runs eight console jobs, C1 to C8, in fixed order against a server address and an agent address
 * taken from the command line, printing each result as "job what: result". One form, a three-panel
 * status bar and two list views are static and shared by every job. Commands write their messages
 * into the status bar's third panel and their entries into the two lists, so counts read after a
 * job include anything an earlier job left unless the lists are cleared first. Several jobs write
 * files under the startup directory or the temp directory. C7 also writes a row to the SQL
 * database named by DataAccess's connection string.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using common;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTree;

namespace ConsoleExample
{
    /// <summary>
    /// Calls 008 common the way the product's console does, job by job (C1-C8).
    /// Usage: ConsoleExample.exe [server-ip] [agent-ip]; the server runs nordaRex (15996) and the
    /// relay (15999), the agent listens on 15994. Run under Xvfb (list views and forms).
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Both addresses default to the local machine when the arguments are missing.
        /// </summary>
        static string server = "127.0.0.1", agent = "127.0.0.1";
        static Form form = new Form();
        static StatusBar status = new StatusBar();
        /// <summary>
        /// From the labels printed in C2, hack receives blocked entries and list receives running
        /// or allowed ones.
        /// </summary>
        static ListView list = new ListView(), hack = new ListView();

        static void Main(string[] args)
        {
            if (args.Length > 0) server = args[0];
            if (args.Length > 1) agent = args[1];
            // Three panels are needed because C1 reads status.Panels[2]; with fewer panels that
            // read throws ArgumentOutOfRangeException.
            for (int i = 0; i < 3; i++) status.Panels.Add("");
            form.Controls.Add(status);
            C1(); C2(); C3(); C4(); C5(); C6(); C7(); C8();
        }

        static void Print(string job, string what, object result) { Console.WriteLine("{0} {1}: {2}", job, what, result); }

        // C1: control commands through the relay; statuses come back into Tag[].
        static void C1()
        {
            string[] hosts = { agent };
            // Each command gets a new CControlOrder for the same single host. Results are read
            // from Tag[0], the entry for the only host in hosts.
            CControlOrder co = new CControlOrder(hosts, CConvertControl.ConverOrder("115"), "guid-1", server);
            co.ControlHost();
            Print("C1", "ControlHost 6400", co.Tag[0].iStatus);
            co = new CControlOrder(hosts, CConvertControl.ConverOrder("127"), "guid-1", server);
            co.HostIfoInform();
            Print("C1", "HostIfoInform 6435", co.Tag[0].iStatus);
            co = new CControlOrder(hosts, CConvertControl.ConverOrder("136"), "guid-1", server);
            co.ControlHostIPBindMAC();
            Print("C1", "IP-MAC bind 6452", co.Tag[0].iStatus);
            // This overload, with its final true argument, fills TagAddcomputer. ConverTagMessage
            // with index 0 to 3 then picks the four fields named in the label.
            co = new CControlOrder(hosts, "6457", "guid-1", server, true);
            co.ControlHostAddComputer();
            Print("C1", "AddComputer status;gateway;mask;MAC", CConvertControl.ConverTagMessage(co.TagAddcomputer)[0] + ";" + CConvertControl.ConverTagMessage(co.TagAddcomputer, 1)[0]
                + ";" + CConvertControl.ConverTagMessage(co.TagAddcomputer, 2)[0] + ";" + CConvertControl.ConverTagMessage(co.TagAddcomputer, 3)[0]);
            Print("C1", "local MAC (WMI)", callfunction.GetMacAddress());
            // Both MAC lookups are wrapped so that a failure prints its message and C1 goes on.
            try { Print("C1", "agent MAC (ARP)", callfunction.GetNetCardAddress(agent)); }
            catch (Exception e) { Print("C1", "agent MAC (ARP)", e.Message); }
            try { Print("C1", "agent MAC (nbtstat)", callfunction.GetNetCardAddress2(agent)); }
            catch (Exception e) { Print("C1", "agent MAC (nbtstat)", e.Message); }
            // This overload takes the status bar and form. The command's text result is read back
            // from the third panel alongside the tag status.
            co = new CControlOrder(hosts, "6418", "notepad.exe", "Notepad", status, form, null, server);
            co.ControlHostSoftware();
            Print("C1", "black list 6418", co.Tag[0].iStatus + " / " + status.Panels[2].Text);
            co = new CControlOrder(hosts, CConvertControl.ConverOrder("128"), "", "", status, form, null, server);
            co.ControlHostSoftwareWhite();
            Print("C1", "white list 6458", co.Tag[0].iStatus + " / " + status.Panels[2].Text);
        }

        // C2: an agent's process list, log, white list and site page into files and list views
        // (the agent stand-in answers them from its replies/6413, 6414, 6455, 6456 files).
        static void C2()
        {
            CControlOrder co = new CControlOrder("6413", agent, status, list, hack, form, server);
            co.Soft();
            Print("C2", "process list (blocked / running)", hack.Items.Count + " / " + list.Items.Count);
            // The same command object type is used with bSoft cleared, and its result is printed
            // as a count of log records.
            co = new CControlOrder("6414", agent, status, list, hack, form, server);
            co.bSoft = false;
            co.Soft();
            Print("C2", "log records", list.Items.Count);
            // Both lists are cleared so that the white-list counts reflect only the 6455 reply.
            hack.Items.Clear(); list.Items.Clear();
            co = new CControlOrder("6455", agent, status, list, hack, form, server);
            co.SoftWhite();
            Print("C2", "white list", hack.Items.Count + " / " + list.Items.Count);
            // The group overloads take an ArrayList of addresses, here just the agent, plus a
            // progress bar, and leave their result in list.Tag.
            ArrayList group = new ArrayList(); group.Add(agent);
            co = new CControlOrder("6413", group, status, list, hack, form, new ProgressBar(), server);
            co.GroupSoft();
            Print("C2", "group process list, list tag", list.Tag);
            co = new CControlOrder("6455", group, status, list, hack, form, new ProgressBar(), server);
            co.GroupSoftWhite();
            Print("C2", "group white list, list tag", list.Tag);
            co = new CControlOrder("6456", agent, status, list, hack, form, server);
            co.GetSiteFile();
            // The site page counts as fetched when a file named after the agent address exists
            // under Record/SiteFile.
            Print("C2", "site page", File.Exists(Path.Combine(Application.StartupPath, "Record/SiteFile/" + agent + ".html")));
        }

        // C3: black list written to the local file and read back; task file written and read by CTransXmlRead.
        static void C3()
        {
            ListView black = new ListView();
            // Each row holds the executable, a display name and the "forbid:" marker in its third
            // column.
            black.Items.Add(new ListViewItem(new string[] { "game.exe", "A game", "forbid:" }));
            Print("C3", "black list file", callfunction.SoftwareBlackWriterTXTFile(agent, black));
            hack.Items.Clear(); list.Items.Clear();
            new CControlOrder("6418", agent, status, list, hack, form, server).BanLocalizeSoft();
            Print("C3", "BanLocalizeSoft", hack.Items.Count > 0 ? hack.Items[0].Text : "");
            // BanSoft reads GeneralSoftwaredt, so the table must be set before the call. Its two
            // columns carry the executable and display names.
            DataTable general = new DataTable();
            general.Columns.Add("SoftwareEXEName"); general.Columns.Add("SoftwareName");
            general.Rows.Add("game.exe", "A game"); general.Rows.Add("word.exe", "Word");
            hack.Items.Clear(); list.Items.Clear();
            CControlOrder co = new CControlOrder("6418", agent, status, list, hack, form, server);
            co.GeneralSoftwaredt = general;
            co.BanSoft();
            // Item 0 of both lists is indexed, so this throws ArgumentOutOfRangeException if
            // BanSoft leaves either list empty.
            Print("C3", "BanSoft blocked / allowed", hack.Items[0].Text + " / " + list.Items[0].Text);
            ArrayList ips = new ArrayList(); ips.Add(agent);
            // Writes task file task1 under DistributePackage/softblack, the same path
            // CTransXmlRead reads back below.
            callfunction.SoftwareWriterXmlFile("6418", "task1", black, "2026-01-02 03:04:05", "1", ips);
            CTransXmlRead rd = new CTransXmlRead();
            rd.XmlPath = Path.Combine(Application.StartupPath, "DistributePackage/softblack/task1.xml");
            // Writes policy file p1 into DistributePackage\policy under the startup path; its
            // information node is read back next.
            callfunction.WriterXmlFilePolicy("6430", "p1", Application.StartupPath + "\\DistributePackage\\policy", ips, "no games", "2026-01-02 03:04:05", "1");
            rd.XmlPath = Path.Combine(Application.StartupPath, "DistributePackage/policy/p1.xml");
            Print("C3", "policy file information", rd.LayoutReadeOtherNodeValue("information"));
            rd.XmlPath = Path.Combine(Application.StartupPath, "DistributePackage/softblack/task1.xml");
            // The task file is read for its host addresses, its time and the first entry under the
            // softwares node.
            Print("C3", "task file ips / time / software", string.Join(",", rd.ViewHostIP()) + " / " + rd.ViewTime() + " / " + rd.LayoutReadeTreeNodeValue("softwares", "")[0]);
        }

        // C4: server queries on 15996 (trial, dongle, licence, FTP) and uploads.
        static void C4()
        {
            Print("C4", "trial days", callfunction.GetDatenumDB(server));
            Print("C4", "dongle clients", callfunction.GetDogNumDB(server));
            Print("C4", "licence", callfunction.GetLicenseInfo(server));
            Print("C4", "FTP settings", callfunction.GetVDirinformation(server));
            Print("C4", "directory size", callfunction.GetVDirinformationFilesSize(server, "."));
            // A minimal ini file in the temp directory serves as the payload for all three
            // uploads. FilePaths gets its path and its byte length.
            string ini = Path.Combine(Path.GetTempPath(), "ipmac.ini");
            File.WriteAllText(ini, "[IPMAC]\r\nSUM=0\r\n");
            FileReadWrite fw = new FileReadWrite();
            // The uploaded copy is named after the agent address; the cancel call just below
            // refers to the same agent.
            Print("C4", "IP-MAC file upload", fw.FileWrite(server, new FileReadWrite.FilePaths(ini, new FileInfo(ini).Length, "", "", ""), agent + ".ini", "1"));
            Print("C4", "IP-MAC cancel", fw.SendColseIPMAC(server, "6437", agent));
            // The upload and the removal both use the identifier s1, so the removal targets the
            // file just uploaded.
            Print("C4", "stakeout upload / removal (relay)", fw.FileWriteStakeout("6480", server, new FileReadWrite.FilePaths(ini, new FileInfo(ini).Length, "", "", ""), "s1.ini", "s1")
                + " / " + fw.SendColseStakeout(server, "6481", "s1"));
            Print("C4", "white list upload (relay)", fw.SendFileWhite(server, new FileReadWrite.FilePaths(ini, new FileInfo(ini).Length, "", "", ""), "white.ini"));
            Print("C4", "security analysis message (relay)", callfunction.SendiAMTMessage(server, "SendiAMTMessageC|||:usb"));
        }

        // C5: trial days of this machine (the trial check stays in force).
        static void C5()
        {
            CInstallTime t = new CInstallTime(0);
            Print("C5", "trial access / days", t.Access + " / " + t.Day);
        }

        // C6: config edits.
        static void C6()
        {
            string dir = Application.StartupPath, file = "\\example.config";
            // The starting document already holds appSettings and user nodes, so the XPath
            // expressions "//appSettings" and "//user" passed below both find a node.
            File.WriteAllText(dir + "/example.config", "<configuration><appSettings></appSettings><user>a</user></configuration>");
            CAppConfig.WriteSetting(dir, "SQLSERVER", "127.0.0.1", "//appSettings", file);
            CAppConfig.WriteSettingUser(dir, "user1", "admin", "//appSettings", file, "secret");
            CAppConfig.CleareUserPassword(dir, "admin", "//appSettings", file);
            CAppConfig.WriteSettingActiveUser(dir, "admin", "//user", file);
            // The whole file is printed so that the effect of all four edits shows at once.
            Print("C6", "config", File.ReadAllText(dir + "/example.config"));
        }

        // C7: UI helpers.
        static void C7()
        {
            ListView lv = new ListView();
            lv.Columns.Add("name");
            lv.Items.Add("b"); lv.Items.Add("a"); lv.Items.Add("c");
            // The sorter is set and the control created before the clicks. The same column is
            // clicked twice, and the label expects descending order, "cba".
            lv.ListViewItemSorter = new ListViewSort();
            lv.CreateControl();
            ListViewHelper.ListView_ColumnClick(lv, new ColumnClickEventArgs(0));
            ListViewHelper.ListView_ColumnClick(lv, new ColumnClickEventArgs(0));
            Print("C7", "sorted descending", lv.Items[0].Text + lv.Items[1].Text + lv.Items[2].Text);

            DataTable meta = new DataTable();
            foreach (string c in new string[] { "METAOBJRELATIONS_IDN", "PARENTREL_IDN", "METAOBJECTS_IDN", "BITMAP", "CHS", "Path", "OBJECTNAME", "lenpath" })
                meta.Columns.Add(c, c == "lenpath" ? typeof(int) : typeof(string));
            // The child row is added before the root row and points to it through PARENTREL_IDN
            // "1". The print then walks from the first top-level node to its first child.
            meta.Rows.Add("2", "1", "o2", "", "Computers", "1", "PC", 1);
            meta.Rows.Add("1", "", "o1", "", "Root", "", "ROOT", 0);
            UltraTree tree = new UltraTree();
            MetaBuildTree.BuildTree(meta, tree, true, Application.StartupPath);
            Print("C7", "meta tree", tree.Nodes[0].Text + " > " + tree.Nodes[0].Nodes[0].Text);

            UltraDockManager udm = new UltraDockManager();
            Form mdi = new Form(), child = new Form();
            mdi.IsMdiContainer = true;
            child.Name = "FrmSoftware"; child.Text = "Software";
            CDockWindowsManager.SetDockWindows(udm, child, mdi, 0, new DockAreaPane());
            // The same child form is docked twice. The pane count printed shows whether the second
            // call added another pane.
            CDockWindowsManager.SetDockWindows(udm, child, mdi, 0, new DockAreaPane());
            Print("C7", "dock panes", udm.ControlPanes.Count + " " + udm.ControlPanes[0].Key);

            Print("C7", "user power names", string.Join(",", (string[])CFindUserPower.GetPowerName("soft,hard").ToArray(typeof(string))));
            using (SqlConnection conn = new SqlConnection(DataAccess.DBCommon.GetDBConnectionString()))
            {
                // Deleting before inserting leaves exactly one row with key "soft", so repeated
                // runs do not pile up duplicates. The captions lookup below depends on that row.
                SqlCommand cmd = new SqlCommand("delete from DESKTOOLMENUS where DTM_BTNKEY=@k; insert into DESKTOOLMENUS(DTM_BTNKEY,DTM_BTNTEXT,DTM_BTNTEXTENU) values(@k,@t,@e)", conn);
                cmd.Parameters.AddWithValue("@k", "soft"); cmd.Parameters.AddWithValue("@t", "Software (local)"); cmd.Parameters.AddWithValue("@e", "Software");
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            Print("C7", "user power captions", string.Join(",", (string[])CFindUserPower.GetPowerColName(CFindUserPower.GetPowerName("soft,hard")).ToArray(typeof(string))));

            // Builds a source tree with one nested file, copies it to a sibling directory, checks
            // the nested file arrived, then deletes only the copy.
            string src = Path.Combine(Path.GetTempPath(), "cdir-src");
            Directory.CreateDirectory(src + "/sub");
            File.WriteAllText(src + "/sub/f.txt", "x");
            CDirectory.CopyDir(src, src + "-copy");
            Print("C7", "CDirectory copy", File.Exists(src + "-copy/sub/f.txt"));
            CDirectory.DeleteDir(src + "-copy");

            // Any exception is caught, and only its type name is printed.
            try { Print("C7", "DorbeBexServer", new DorbeBexServer().StartService()); }
            catch (Exception e) { Print("C7", "DorbeBexServer (Windows service manager)", e.GetType().Name); }
        }

        // C8: agent command parsing.
        static void C8()
        {
            // Splits the command string on '|' and prints the parts joined by commas.
            Print("C8", "ParserControlToList", string.Join(",", (string[])CParserControl.ParserControlToList("RESTART|SHOWFORM|LOGOFF", '|').ToArray(typeof(string))));
            ArrayList names = new ArrayList(), ips = new ArrayList(), paths = new ArrayList(), img = new ArrayList(), exec = new ArrayList(), len = new ArrayList(), ids = new ArrayList();
            string packIdn = "", work = "", nid = "", execid = "", packId = "", sender = "";
            // The parser fills the lists and strings passed by reference. The print reads img[0],
            // so it expects the parser to add at least one entry there.
            CParserControl.ParserControlString("x!3!setup.exe-APPLCATION-s?10-p?11-w?12-n?13-e?14-u?admin", ref names, ref ips, ref paths, ref img, ref exec, ref len, ref ids, ref packIdn, ref work, ref nid, ref execid, ref packId, ref sender);
            Print("C8", "ParserControlString", packIdn + "," + packId + "," + work + "," + nid + "," + execid + "," + sender + " img " + img[0]);
            // A non-numeric value is passed, and Timeout is printed to show what the value is
            // after bad input.
            CControlOrder.SetOverTime("x");
            Print("C8", "SetOverTime(bad)", CControlOrder.Timeout);
        }
    }
}
