// 004 Depth.Web.Component: W1 web-form helpers on a page, W3 MemoryCompiler, W4 ProcessKiller,
// W5 SoftTimesChecker, W6 SqlCreater.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Depth.String;
using Depth.Web.Component;
using Depth.Web.Component.InterOffice;
using Depth.Web.Component.SqlCreater;
using Web.DataObjects;

namespace DataWeb
{
    public static class DepthWebComponentExample
    {
        public class W1Page : Page
        {
            /// <summary>
            /// Three panels give PanelCover calls something to leave hidden. Only pnl holds the
            /// input controls that PanelSaver saves and restores.
            /// </summary>
            Panel pnl = new Panel { ID = "pnl" }, pnl2 = new Panel { ID = "pnl2" }, pnl3 = new Panel { ID = "pnl3" };
            /// <summary>
            /// These IDs equal the METAOBJECTS property names that are printed after
            /// AutoGetValueFromPage.
            /// </summary>
            TextBox name = new TextBox { ID = "OBJECTNAME", Text = "Computer" };
            TextBox type = new TextBox { ID = "OBJTYPE", Text = "3" };
            DropDownList ddl = new DropDownList { ID = "ddl" };
            CheckBoxList flags = new CheckBoxList { ID = "flags" };
            CheckBox check = new CheckBox { ID = "check", Text = "scan", Checked = true };

            /// <summary>
            /// The form and controls are added before base.OnInit, so they are in the page's tree
            /// before the load phase. ddl gets three items so SelectedIndex 2 is valid.
            /// </summary>
            protected override void OnInit(EventArgs e)
            {
                HtmlForm form = new HtmlForm { ID = "form1" };
                Controls.Add(form);
                form.Controls.Add(pnl);
                form.Controls.Add(pnl2);
                form.Controls.Add(pnl3);
                foreach (Control c in new Control[] { name, type, ddl, flags, check }) pnl.Controls.Add(c);
                ddl.Items.Add("a"); ddl.Items.Add("b"); ddl.Items.Add("c");
                base.OnInit(e);
            }

            protected override void OnLoad(EventArgs e)
            {
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // BuildControls fills flags from the TreViewNodeType type, and it must yield at
                // least three items for Items[2] to exist.
                Tester.BuildControls(flags, typeof(SysBasic.TreViewNodeType));
                flags.Items[1].Selected = flags.Items[2].Selected = true;
                ddl.SelectedIndex = 2;
                Response.Write("flags sum=" + Tester.GetSelectSumNum(flags) + "\n");

                // The panel's values are saved as text and every control is reset. The text is
                // then loaded back, so the restored line can be compared with the values before
                // the reset.
                string saved = new PanelSaver { ThePanel = pnl }.GetAsText();
                Response.Write("saved: " + saved + "\n");
                name.Text = ""; ddl.SelectedIndex = 0; check.Checked = false; flags.ClearSelection();
                new PanelSaver { ThePanel = pnl }.LoadDataFromText(saved);
                Response.Write("restored: name=" + name.Text + " ddl=" + ddl.SelectedValue + " check=" + check.Checked + " flags=" + Tester.GetSelectSumNum(flags) + "\n");

                // All three panels are registered with the cover. After ShowPanels and again after
                // ShowPanel, the Visible state of each panel is printed, so each call's effect can
                // be read off.
                PanelCover cover = new PanelCover();
                cover.Add(pnl); cover.Add(pnl2); cover.Add(pnl3);
                cover.ShowPanels(new Panel[] { pnl, pnl2 });
                Response.Write("cover ShowPanels(pnl, pnl2): pnl=" + pnl.Visible + " pnl2=" + pnl2.Visible + " pnl3=" + pnl3.Visible + "\n");
                cover.ShowPanel(pnl2);
                Response.Write("cover ShowPanel(pnl2): pnl=" + pnl.Visible + " pnl2=" + pnl2.Visible + " pnl3=" + pnl3.Visible + "\n");

                METAOBJECTS record = new METAOBJECTS();
                DataComponent.AutoGetValueFromPage(this, record);
                Response.Write("bound: OBJECTNAME=" + record.OBJECTNAME + " OBJTYPE=" + record.OBJTYPE + "\n");

                // The Configer folder is created under the application root before the connection
                // string is saved through Server and read back by a fresh writer.
                Directory.CreateDirectory(Server.MapPath("Configer"));
                LinkDataStringWriter link = new LinkDataStringWriter { LinkString = "Data Source=127.0.0.1,1433;Initial Catalog=SVDesktopManager" };
                link.SaveStringToIDE(Server);
                Response.Write("\nread back: " + new LinkDataStringWriter().GetConntionString(Server) + "\n");

                // The HTML file is written by StringIO and then read back through
                // Server.MapPath("W1.html") to show what was stored.
                StringIO.WriteHtmlFile("W1.html", new System.Text.StringBuilder("<html><body>" + StringIO.SubStringActualLength("static 页面", 9) + "</body></html>"));
                Response.Write("W1.html: " + File.ReadAllText(Server.MapPath("W1.html")) + "\n");
                // HideAllPanels runs after all output is written, so it does not change the
                // Visible values printed above.
                cover.HideAllPanels(true);
            }

            protected override void Render(HtmlTextWriter writer) { }   // the text written above is the output
        }

        public static void W3()
        {
            // Both methods are added as source text before any Invoke. Invoke takes the method
            // name and its arguments, or null for none.
            MemoryCompiler compiler = new MemoryCompiler();
            compiler.AddMethodCode("public int Add(int a,int b){return a+b;}");
            compiler.AddMethodCode("public string Now(){return System.DateTime.Now.Year.ToString();}");
            Console.WriteLine("Add(2,3) = " + compiler.Invoke("Add", new object[] { 2, 3 }));
            Console.WriteLine("Now() = " + compiler.Invoke("Now", null));
        }

        public static void W4()
        {
            // A copy of sleep under a name of its own, so that only the process started here has that name.
            string name = "dwk" + Guid.NewGuid().ToString("N").Substring(0, 8), exe = Path.Combine(Path.GetTempPath(), name);
            // The copy needs /bin/sleep to exist. Its argument of 300 seconds keeps the process
            // alive until it is killed.
            File.Copy("/bin/sleep", exe);
            Process sleeper = Process.Start(exe, "300");
            new ProcessKiller { ProcessName = name }.KillProcess();
            // WaitForExit(5000) returns true only if the process ended within five seconds after
            // KillProcess.
            Console.WriteLine(name + " killed by name: " + sleeper.WaitForExit(5000));
            // The copy is deleted once the process has exited or the wait has timed out.
            File.Delete(exe);
            // With ProcessWindowText set, ProcessKiller walks p.Threads; Mono on Linux gives null
            // ProcessThread entries there, so that path stops at its first thd.Id (caught inside).
        }

        public static void W5()
        {
            SoftTimesChecker checker = new SoftTimesChecker();
            // FilePath uses backslashes, so they are turned into '/' before the folder name is
            // taken.
            Directory.CreateDirectory(Path.GetDirectoryName(checker.FilePath.Replace('\\', '/')));   // as the installer does
            int answer = checker.CheckTimes();
            // The printed legend gives the meaning of each return value, followed by the use-count
            // file's trimmed text.
            Console.WriteLine("CheckTimes() = " + answer + " (0 in use, 1 clock set back, 2 expired); " + checker.FilePath + ": " + File.ReadAllText(checker.FilePath).Trim());
        }

        public static void W6()
        {
            SqlCreater sql = new SqlCreater();
            // Each clause is filled through its collection cast to IList, and GetSql then
            // assembles the whole statement.
            sql.Select.TopCount = 10;
            AddColumn(sql.Select.Columns, "computername", "name");
            AddColumn(sql.Select.Columns, "count(*)", "n");
            sql.From.TableNames = "DMO_computer";
            ((IList)sql.Where.Conditions).Add(new Sql_Like { FiledName = "computername", Value = "PC" });
            ((IList)sql.Where.Conditions).Add(new Sql_Mathematic { FiledName = "QueryStatus", Operator = ">=", Value = "1", DataType = System.Data.SqlDbType.Int });
            ((IList)sql.Where.Conditions).Add(new Sql_In { FiledName = "ostype", Value = "XP,Win7", IsNot = true });
            // The query groups on computername and filters count(*) in Having, which matches the
            // two columns selected above.
            AddColumn(sql.GroupBy.Columns, "computername", null);
            ((IList)sql.Having.Conditions).Add(new Sql_Mathematic { FiledName = "count(*)", Operator = ">", Value = "1", DataType = System.Data.SqlDbType.Int });
            AddColumn(sql.OrderBy.Columns, "computername", null);
            Console.WriteLine(sql.GetSql());
        }

        /// <summary>
        /// Adds a column with an optional alias, and the GroupBy and OrderBy calls pass null for
        /// none.
        /// </summary>
        static void AddColumn(DataColumnCollection columns, string name, string asName)
        {
            ((IList)columns).Add(new Depth.Web.Component.SqlCreater.DataColumn { ColumnName = name, AsName = asName });
        }
    }
}
