/*
 * Exercises the console's shared library. It covers the software blacklist written to a text file
 * and read back into a list view, and the task XML written for distribution and parsed by
 * CTransXmlRead. It also covers edits to an app config file, list view sorting, metadata tree
 * building and dock pane registration. Finally it parses agent command strings and the timeout
 * setting.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using common;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace Tests.Common
{
    /// <summary>Jobs C3, C6, C7, C8 of 008 common.</summary>
    public class ConsoleLibraryTests
    {
        /// <summary>
        /// CControlOrder takes a status bar; this one has three empty panels, so panel indexes 0 to
        /// 2 exist.
        /// </summary>
        static StatusBar NewStatusBar()
        {
            StatusBar status = new StatusBar();
            for (int i = 0; i < 3; i++) status.Panels.Add("");
            return status;
        }

        [Fact]
        public void C3_BlackListFileIsWrittenAndReadBack()
        {
            ListView black = new ListView();
            // The columns are program name, description and rule text; the last assert checks the
            // rule's time part.
            black.Items.Add(new ListViewItem(new[] { "game.exe", "A game", "forbid:08:00" }));
            // The blacklist file is tied to the host IP, and BanLocalizeSoft on a CControlOrder
            // for the same IP reads it back.
            Assert.True(callfunction.SoftwareBlackWriterTXTFile("10.9.8.7", black));
            ListView list = new ListView(), hack = new ListView();
            // Of the two list views passed in, only the second one receives the blacklist entries.
            new CControlOrder("6418", "10.9.8.7", NewStatusBar(), list, hack, null, "127.0.0.1").BanLocalizeSoft();
            Assert.Equal("game.exe", hack.Items[0].Text);
            Assert.Equal("A game", hack.Items[0].SubItems[1].Text);
            Assert.EndsWith("08:00", hack.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void C3_TaskFileIsReadByCTransXmlRead()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("exe"); dt.Columns.Add("name"); dt.Columns.Add("rule");
            // The row's three fields are executable, display name and rule.
            dt.Rows.Add("game.exe", "A game", "forbid:");
            ArrayList ips = new ArrayList { "10.0.0.1", "10.0.0.2" };
            // The file lands at DistributePackage/softblack/<task id>.xml under the startup
            // folder, which is the path the reader is given next.
            Assert.True(callfunction.SoftwareWriterXmlFile("6418", "t42", dt, "2026-01-02 03:04:05", "1", ips));
            CTransXmlRead rd = new CTransXmlRead { XmlPath = Path.Combine(Application.StartupPath, "DistributePackage/softblack/t42.xml") };
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, rd.ViewHostIP());
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), rd.ViewTime());
            // Each software row is flattened into one string whose fields are joined by <EOF>,
            // with "0;" put before the name.
            Assert.Equal("game.exe<EOF>0;A game<EOF>forbid:", rd.LayoutReadeTreeNodeValue("softwares", "")[0]);
            Assert.Equal("6418", rd.LayoutReadeOtherNodeValue("Command"));
        }

        [Fact]
        public void C6_ConfigEdits()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cfg_" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // The file starts with one appSettings key and an empty user element for the edits
            // below to change.
            File.WriteAllText(dir + "/a.config", "<configuration><appSettings><add key=\"SQLSERVER\" value=\"x\" /></appSettings><user /></configuration>");
            // The file name with its leading backslash is appended to the folder, and
            // "//appSettings" is the XPath of the section to edit.
            CAppConfig.WriteSetting(dir, "SQLSERVER", "127.0.0.1", "//appSettings", "\\a.config");
            CAppConfig.WriteSettingUser(dir, "u1", "admin", "//appSettings", "\\a.config", "pw");
            // Runs before WriteSettingActiveUser; the asserts only check that the u1 entry is
            // still there with value admin.
            CAppConfig.CleareUserPassword(dir, "admin", "//appSettings", "\\a.config");
            // Writes the name as the inner text of the element that the //user XPath selects.
            CAppConfig.WriteSettingActiveUser(dir, "admin", "//user", "\\a.config");
            string xml = File.ReadAllText(dir + "/a.config");
            Assert.Contains("key=\"SQLSERVER\" value=\"127.0.0.1\"", xml);
            Assert.Contains("<add key=\"u1\" value=\"admin\" />", xml);
            Assert.Contains("<user>admin</user>", xml);
            // When the section XPath matches nothing, WriteSetting throws
            // InvalidOperationException instead of adding the section.
            Assert.Throws<InvalidOperationException>(() => CAppConfig.WriteSetting(dir, "k", "v", "//missing", "\\a.config"));
        }

        [Fact]
        public void C7_SortTreeAndDock()
        {
            ListView lv = new ListView();
            lv.Columns.Add("name");
            lv.Items.Add("b"); lv.Items.Add("a"); lv.Items.Add("c");
            // Each click on the same column flips ListViewSort's direction: the first click sorts
            // ascending (a first), the second descending (c first).
            lv.ListViewItemSorter = new ListViewSort();
            lv.CreateControl(); // a shown list view has its window; Sort works on that
            ListViewHelper.ListView_ColumnClick(lv, new ColumnClickEventArgs(0));
            Assert.Equal("a", lv.Items[0].Text);
            ListViewHelper.ListView_ColumnClick(lv, new ColumnClickEventArgs(0));
            Assert.Equal("c", lv.Items[0].Text);

            DataTable meta = new DataTable();
            foreach (string c in new[] { "METAOBJRELATIONS_IDN", "PARENTREL_IDN", "METAOBJECTS_IDN", "BITMAP", "CHS", "Path", "OBJECTNAME" })
                meta.Columns.Add(c);
            meta.Columns.Add("lenpath", typeof(int));
            // The child row comes first; its PARENTREL_IDN 1 names the root row's
            // METAOBJRELATIONS_IDN, and it still ends up under Root with CHS as its text and
            // METAOBJECTS_IDN in its tag.
            meta.Rows.Add("2", "1", "o2", "", "Computers", "1", "PC", 1);
            meta.Rows.Add("1", "", "o1", "", "Root", "", "ROOT", 0);
            UltraTree tree = new UltraTree();
            MetaBuildTree.BuildTree(meta, tree, true, Path.GetTempPath());
            Assert.Equal("Computers", tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("o2", ((ObjTreeNodeTag)tree.Nodes[0].Nodes[0].Tag).METAOBJECTS_IDN);

            UltraDockManager udm = new UltraDockManager();
            Form mdi = new Form { IsMdiContainer = true }, child = new Form { Name = "FrmSoft" };
            // The second call with the same child form leaves one pane keyed by the form's Name,
            // so the pane is reused, not added again.
            CDockWindowsManager.SetDockWindows(udm, child, mdi, 0, new DockAreaPane());
            CDockWindowsManager.SetDockWindows(udm, child, mdi, 0, new DockAreaPane());
            Assert.Single(udm.ControlPanes);
            Assert.Equal("FrmSoft", udm.ControlPanes[0].Key);
        }

        [Fact]
        public void C8_ParseAgentCommands()
        {
            // Splitting keeps the empty field that follows the trailing separator.
            Assert.Equal(new object[] { "RESTART", "SHOWFORM", "" }, CParserControl.ParserControlToList("RESTART|SHOWFORM|", '|').ToArray());
            ArrayList a = new ArrayList(), b = new ArrayList(), c = new ArrayList(), img = new ArrayList(), e = new ArrayList(), f = new ArrayList(), g = new ArrayList();
            string packIdn = "", work = "", nid = "", execid = "", packId = "", sender = "";
            // The '!' parts put 3 into img as a number; the options -s?, -p?, -w?, -n?, -e? and
            // -u? fill packIdn, packId, work, nid, execid and sender.
            CParserControl.ParserControlString("x!3!setup.exe-APPLCATION-s?10-p?11-w?12-n?13-e?14-u?admin", ref a, ref b, ref c, ref img, ref e, ref f, ref g, ref packIdn, ref work, ref nid, ref execid, ref packId, ref sender);
            Assert.Equal("10,11,12,13,14,admin", string.Join(",", packIdn, packId, work, nid, execid, sender));
            Assert.Equal(3, img[0]);
            CControlOrder.SetOverTime("5000");
            Assert.Equal(5000, CControlOrder.Timeout);
            // A value that is not a number sets Timeout to 20000, not back to the previous 5000.
            CControlOrder.SetOverTime("bad");
            Assert.Equal(20000, CControlOrder.Timeout);
        }
    }
}
