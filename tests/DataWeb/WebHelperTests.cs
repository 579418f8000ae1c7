/*
 * Exercises the Depth web-form helpers on controls built in memory, with no request behind them.
 * The tests cover PanelSaver round trips, PanelCover visibility, DataComponent filling a record
 * from same-named controls, Tester flag sums, MemoryCompiler, ProcessKiller and the SQL text
 * produced by SqlCreater. Add gives each control its ID before attaching it, so the saver and
 * DataComponent can find controls by ID. The SqlCreater tests start from Model, set clause parts
 * and compare the exact string from GetSql.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.WebControls;
using Depth.String;
using Depth.Web.Component;
using Depth.Web.Component.InterOffice;
using Depth.Web.Component.SqlCreater;
using Web.DataObjects;
using Xunit;

namespace DataWeb.Tests
{
    // W1, W3, W4, W6: the web-form helpers on page controls, the in-memory compiler, the process
    // killer and the SQL builder.
    public class WebHelperTests
    {
        /// <summary>
        /// Sets the ID before attaching the control and returns it typed, so a test can declare,
        /// name and attach a control in one expression.
        /// </summary>
        static T Add<T>(Control parent, T c, string id) where T : Control
        {
            c.ID = id;
            parent.Controls.Add(c);
            return c;
        }

        [Fact]
        public void PanelSaverRestoresEveryControlKind()
        {
            Page page = new Page();
            Panel pnl = Add(page, new Panel(), "pnl");
            TextBox tb = Add(pnl, new TextBox { Text = "a b" }, "tb");
            ListBox lb = Add(pnl, new ListBox(), "lb");
            DropDownList ddl = Add(pnl, new DropDownList(), "ddl");
            RadioButton rb = Add(pnl, new RadioButton { Text = "r", Checked = true }, "rb");
            // blank has no Text, so it checks that a checkbox without a caption is still saved and
            // restored.
            CheckBox cb = Add(pnl, new CheckBox { Text = "c" }, "cb"), blank = Add(pnl, new CheckBox(), "blank");
            RadioButtonList rbl = Add(pnl, new RadioButtonList(), "rbl");
            CheckBoxList cbl = Add(pnl, new CheckBoxList(), "cbl");
            Label l = Add(pnl, new Label { Text = "lab" }, "l");
            // The literal has no ID; GetAsText still succeeds, unlike with the Button in
            // PanelSaverRefusesOtherControls.
            pnl.Controls.Add(new LiteralControl("<br/>"));
            foreach (ListControl list in new ListControl[] { lb, ddl, rbl, cbl })
                foreach (string v in new[] { "x", "y", "z" }) list.Items.Add(v);
            // These selections all differ from the reset values set after saving, so every one of
            // them has to come back from the text.
            lb.SelectedIndex = 1; ddl.SelectedIndex = 2; rbl.SelectedIndex = 1; cbl.Items[0].Selected = cbl.Items[2].Selected = true;

            // The snapshot is taken before any control changes.
            string text = new PanelSaver { ThePanel = pnl }.GetAsText();
            // Each control is moved away from its saved state, for example lb from 1 to 0 and
            // blank from false to true, so a restore that skipped any kind would fail the
            // assertions.
            tb.Text = l.Text = ""; lb.SelectedIndex = ddl.SelectedIndex = rbl.SelectedIndex = 0; rb.Checked = false; cb.Checked = blank.Checked = true; cbl.ClearSelection();
            new PanelSaver { ThePanel = pnl }.LoadDataFromText(text);

            // Items added as plain strings have value equal to text, so the radio list's restored
            // selection shows up as SelectedValue "y".
            Assert.Equal(new object[] { "a b", 1, 2, true, false, false, "y", "lab" }, new object[] { tb.Text, lb.SelectedIndex, ddl.SelectedIndex, rb.Checked, cb.Checked, blank.Checked, rbl.SelectedValue, l.Text });
            Assert.Equal(new[] { true, false, true }, new[] { cbl.Items[0].Selected, cbl.Items[1].Selected, cbl.Items[2].Selected });
        }

        [Fact]
        public void PanelSaverMatchesARadioListByItemTextAndSavesAgain()
        {
            Panel pnl = Add(new Page(), new Panel(), "pnl");
            RadioButtonList rbl = Add(pnl, new RadioButtonList(), "rbl");
            // Text and value differ ("No" against "0"), so the restore has to map the saved entry
            // back to index 1 rather than rely on equal text and value.
            rbl.Items.Add(new ListItem("Yes", "1"));
            rbl.Items.Add(new ListItem("No", "0"));
            rbl.SelectedIndex = 1;
            PanelSaver saver = new PanelSaver { ThePanel = pnl };
            string text = saver.GetAsText();
            rbl.SelectedIndex = 0;
            saver.LoadDataFromText(text);
            Assert.Equal(1, rbl.SelectedIndex);
            // Saving after a restore gives the same text, so save and load are stable over a round
            // trip.
            Assert.Equal(text, saver.GetAsText());
            new PanelSaver { ThePanel = pnl }.LoadDataFromText(new PanelSaver { ThePanel = new Panel() }.GetAsText());   // an empty panel's text reads back
        }

        [Fact]
        public void PanelSaverRefusesOtherControls()
        {
            // The panel needs no page here, because the exception is expected before anything
            // page-related happens.
            Panel pnl = new Panel();
            Add(pnl, new Button(), "b");
            // Assert.Throws requires exactly System.Exception; a derived exception type would fail
            // the test.
            Assert.Throws<Exception>(() => new PanelSaver { ThePanel = pnl }.GetAsText());
        }

        [Fact]
        public void PanelCoverShowsOnlyTheGivenPanels()
        {
            PanelCover cover = new PanelCover();
            Panel a = new Panel(), b = new Panel(), c = new Panel();
            cover.Add(a); cover.Add(b); cover.Add(c);
            // ShowPanels hides every registered panel that is not listed: c turns invisible.
            cover.ShowPanels(new[] { a, b });
            Assert.Equal(new[] { true, true, false }, new[] { a.Visible, b.Visible, c.Visible });
            // ShowPanel leaves only b visible, which also hides a again.
            cover.ShowPanel(b);
            Assert.Equal(new[] { false, true, false }, new[] { a.Visible, b.Visible, c.Visible });
        }

        [Fact]
        public void DataComponentTakesValuesFromControlsOfTheSameName()
        {
            Page page = new Page();
            // The control ID matches the record member name; the SafeTextBox text is expected
            // HTML-encoded in the record.
            Add(page, new Depth.Web.Controls.SafeTextBox { Text = "<b>PC</b>" }, "OBJECTNAME");
            // The text "3" has to reach the int member OBJTYPE as the number 3.
            Add(page, new TextBox { Text = "3" }, "OBJTYPE");
            METAOBJECTS record = new METAOBJECTS();
            DataComponent.AutoGetValueFromPage(page, record);
            Assert.Equal("&lt;b&gt;PC&lt;/b&gt;", record.OBJECTNAME);
            Assert.Equal(3, record.OBJTYPE);
            // An empty box leaves a number as it is; a control that is not a text box is passed by.
            record.INVDATA = 7;
            Add(page, new TextBox(), "INVDATA");
            Add(page, new DropDownList(), "DEF");
            DataComponent.AutoGetValueFromPage(page, record);
            Assert.Equal(7, record.INVDATA);
        }

        [Fact]
        public void TesterSumsSelectedFlags()
        {
            CheckBoxList cbl = new CheckBoxList();
            // BuildControls fills the list with one item per member of the enum type.
            Tester.BuildControls(cbl, typeof(SysBasic.TreViewNodeType));
            cbl.Items[2].Selected = cbl.Items[3].Selected = true;
            // The result is the sum of the selected items' values, returned as a string.
            Assert.Equal("6", Tester.GetSelectSumNum(cbl));
        }

        [Fact]
        public void MemoryCompilerRunsAMethod()
        {
            MemoryCompiler mc = new MemoryCompiler();
            // Invoke compiles the methods added so far and calls one by name; the boxed int result
            // is compared with 5.
            mc.AddMethodCode("public int Add(int a,int b){return a+b;}");
            Assert.Equal(5, mc.Invoke("Add", new object[] { 2, 3 }));
            // Once a method that does not compile is added, even the earlier Add fails, so all
            // added code is compiled as one unit.
            mc.AddMethodCode("public int Bad(){return x;}");
            // The message has to begin with the compiler-error prefix.
            Assert.StartsWith("错误 编译异常", Assert.Throws<Exception>(() => mc.Invoke("Add", new object[] { 2, 3 })).Message);
        }

        [Fact]
        public void ProcessKillerKillsByName()
        {
            // A copy of sleep under a name of its own, so that only this process has that name.
            string name = "dwk" + Guid.NewGuid().ToString("N").Substring(0, 8), exe = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
            // Copies /bin/sleep under a random name, so the killer matches only this process.
            System.IO.File.Copy("/bin/sleep", exe);
            // 300 seconds keeps the process alive well past the kill.
            Process p = Process.Start(exe, "300");
            new ProcessKiller { ProcessName = name }.KillProcess();
            System.IO.File.Delete(exe);
            // WaitForExit returns true only if the process ended within 5 s, which sleep 300 would
            // not do unless killed.
            Assert.True(p.WaitForExit(5000));
        }

        static SqlCreater Model()
        {
            // Only the table is set, so GetSql shows the defaults of every other clause.
            SqlCreater sql = new SqlCreater();
            sql.From.TableNames = "DMO_computer";
            return sql;
        }

        static void Column(Depth.Web.Component.SqlCreater.DataColumnCollection columns, string name, string asName = null)
        {
            ((IList)columns).Add(new Depth.Web.Component.SqlCreater.DataColumn { ColumnName = name, AsName = asName });
        }

        [Fact]
        public void SqlCreaterSelectAndFrom()
        {
            SqlCreater sql = Model();
            // By default the select part adds top 500 and, with no columns, uses *.
            Assert.Equal("select top 500 * from DMO_computer", sql.GetSql());
            sql.Select.EnableTop = false;
            // IsDistinct is set on From, yet distinct appears right after select.
            sql.From.IsDistinct = true;
            Column(sql.Select.Columns, "computername", "name");
            Column(sql.Select.Columns, "computerip");
            // A column with AsName renders "name as alias", one without renders the bare name, and
            // columns are joined by ", ".
            Assert.Equal("select distinct computername as name, computerip from DMO_computer", sql.GetSql());
        }

        [Fact]
        public void SqlCreaterWhereConditions()
        {
            SqlCreater sql = Model();
            // With Select disabled, the text begins at " from".
            sql.Select.Enabled = false;
            IList where = sql.Where.Conditions;
            where.Add(new Sql_Mathematic { FiledName = "QueryStatus", Operator = ">", Value = "0", DataType = SqlDbType.Int });
            where.Add(new Sql_Mathematic { FiledName = "id", Operator = "=", Value = "1 or 1=1", DataType = SqlDbType.Int });
            where.Add(new Sql_Like { FiledName = "computername", Mode = SelectMode.Control, Control = new TextBox { Text = "O'Neil" } });
            where.Add(new Sql_In { FiledName = "ostype", Value = "XP, 7", IsNot = true, DataType = SqlDbType.VarChar });
            where.Add(new Sql_Demo { FiledName = "comment", Value = "例如: 财务部", Demo = "例如: 财务部" });
            where.Add(new Sql_Mathematic { FiledName = "MacAddr", Value = "", Operator = "=" });
            where.Add(new Sql_Snippet { Expression = "Querydate is not null" });
            // Each condition renders in its own way. The Int value "1 or 1=1" is quoted whole. The
            // Like value from the TextBox has its quote doubled and is wrapped in %. The In list
            // is split on commas, trimmed, quoted and wrapped in not(...). The Sql_Demo whose
            // Value equals its Demo adds nothing, and so does the empty MacAddr value. The snippet
            // is parenthesised. The parts are joined by and.
            Assert.Equal(" from DMO_computer where QueryStatus > 0 and id = '1 or 1=1' and computername like '%O''Neil%' and not (ostype in ('XP','7')) and (Querydate is not null)", sql.GetSql());
            sql.Where.Relation = EnumRelation.or;
            // Disabling Where drops every condition regardless of the or relation set just above.
            sql.Where.Enabled = false;
            Assert.Equal(" from DMO_computer", sql.GetSql());
        }

        [Fact]
        public void SqlCreaterGroupHavingOrder()
        {
            SqlCreater sql = Model();
            sql.Select.EnableTop = false;
            Column(sql.Select.Columns, "ostype");
            Column(sql.GroupBy.Columns, "ostype");
            ((IList)sql.Having.Conditions).Add(new Sql_Mathematic { FiledName = "count(*)", Operator = ">=", Value = "2", DataType = SqlDbType.Int });
            ((IList)sql.Having.Conditions).Add(new Sql_Mathematic { FiledName = "max(QueryStatus)", Operator = "=", Value = "1", DataType = SqlDbType.Int });
            // or now joins the two having conditions.
            sql.Having.Relation = EnumRelation.or;
            // ORDER BY ignores AsName: the expected text has no "ignored".
            Column(sql.OrderBy.Columns, "ostype", "ignored");
            // The clauses come out in the order select, from, group by, having, order by.
            Assert.Equal("select ostype from DMO_computer group by ostype having count(*) >= 2 or max(QueryStatus) = 1 order by ostype", sql.GetSql());
        }
    }
}
