/*
 * Runs the data layer against a live SQL Server database named in the test configuration. It
 * covers BaseOperator's parameter-list syntax and transactions, package and task saving through
 * the data access classes, a delete stored procedure, the object tree built from metadata tables,
 * and load, save and delete of meta records. Tests key their rows with fresh ids from NewId, so
 * repeated runs do not collide.
 */
using System;
using System.Data;
using BusinessControl;
using BusinessEntity;
using Package = BusinessEntity.Package;
using DataAccess;
using Infragistics.Win.UltraWinTree;
using Web.DataObjects;
using Xunit;

namespace DataWeb.Tests
{
    // C9-C12 on the SQL Server stand-in that run-tests.sh starts (SQLSERVER key: tests/App.config).
    public class DataTests
    {
        /// <summary>
        /// Yields a 14-character id: "T-" followed by the first 12 hex digits of a new Guid.
        /// </summary>
        static string NewId() { return "T-" + Guid.NewGuid().ToString("N").Substring(0, 12); }

        [Fact]
        public void OperatorRunsParameterisedSqlInTransactions()
        {
            string key = NewId();
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            try
            {
                // The rollback pass runs first, so the commit pass then finds exactly one row for
                // the key.
                foreach (bool commit in new[] { false, true })
                {
                    bo.BeginTransaction();
                    // The parameter list pairs each name with a SQL type, with pairs separated by
                    // ';'; the values follow in the same order.
                    bo.ExecuteNonQuery("insert DESKTOOLMENUS(DTM_BTNKEY,DTM_BTNTEXT)values(@k,@t)", "@k,varchar;@t,nvarchar", key, "菜单");
                    if (commit) bo.Commit(); else bo.Roback();
                    Assert.Equal(commit ? 1 : 0, bo.GetDataTable("select * from DESKTOOLMENUS where DTM_BTNKEY=@k", "@k,varchar", key).Rows.Count);
                }
                // DBCommon shows a MessageBox on a database error; the operator above has already reached the database.
                Assert.Equal("菜单", DBCommon.ExecuteScalar("select DTM_BTNTEXT from DESKTOOLMENUS where DTM_BTNKEY='" + key + "'"));
            }
            finally { bo.Close(); }
        }

        [Fact]
        public void OperatorRefusesBadParameterLists()
        {
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            try
            {
                // There are three malformed lists: a trailing ';' leaves an empty entry (msg1), a
                // space instead of a comma between name and type (msg2), and an unknown type name
                // (msg3, whose message carries more text after the key).
                Assert.Equal("SqlOperator.GetParameters.msg1", Assert.Throws<Exception>(() => bo.GetDataTable("select @a", "@a,int;", 1)).Message);
                Assert.Equal("SqlOperator.GetParameters.msg2", Assert.Throws<Exception>(() => bo.GetDataTable("select @a", "@a int", 1)).Message);
                Assert.StartsWith("SqlOperator.GetParameters.msg3", Assert.Throws<Exception>(() => bo.ExecuteNonQuery("select @a", "@a,number", 1)).Message);
            }
            finally { bo.Close(); }
        }

        [Fact]
        public void PackagesSaveThroughTheCommandBuilder()
        {
            string pkg = NewId(), user = NewId();
            PackageDataAccess pda = new PackageDataAccess();
            Package data = new Package();
            // Row values follow the table's column order; ConsoleUser_Idn is then set by column
            // name.
            data.PACKAGE.Rows.Add(pkg, 1, "Office");
            data.PACKAGE.Rows[0]["ConsoleUser_Idn"] = user;
            data.PACKAGE_USERIP.Rows.Add(null, pkg, "PC1", "PC1", "127.0.0.5", 0);
            // One call saves both the package row and its user-IP row.
            pda.UpdatePackage(data);
            Package one = pda.LoadPACKAGEDataByID(pkg);
            one.PACKAGE.Rows[0]["NAME"] = "Office 2";
            // Saves only the PACKAGE table of the reloaded set; the changed name then appears when
            // listing by type and user.
            pda.UpdatePackage_PACKAGE(one);
            Assert.Equal("Office 2", pda.LoadAllPACKAGEByType("2", user).PACKAGE.Rows[0]["NAME"]);
            Assert.Equal("127.0.0.5", pda.LoadPACKAGE_USERIPDataByPID(pkg).PACKAGE_USERIP.Rows[0]["USERIP"]);
            PlanTaskDataAccess ptd = new PlanTaskDataAccess();
            PlanTask tasks = new PlanTask();
            tasks.SV_TASK.Rows.Add(null, pkg, user, 0, 0);
            ptd.UpdateSV_TASK(tasks);
            // Here LoadSV_TASKByPID yields the number of task rows for the package, 1 after the
            // single insert.
            Assert.Equal(1, pda.LoadSV_TASKByPID(pkg));
        }

        [Fact]
        public void DeleteListingDataRunsTheStoredProcedure()
        {
            string pc = NewId();
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            // The computer row and its ComputerIPMAC row share the same id, which is also used as
            // dlid.
            bo.ExecuteNonQuery("insert DMO_computer(id,computerip)values(@id,@ip)", "@id,varchar;@ip,varchar", pc, "127.0.0.6");
            bo.ExecuteNonQuery("insert ComputerIPMAC(computerid,dlid)values(@id,@id)", "@id,varchar", pc);
            try
            {
                // The stored procedure removes the computer from both tables, and the union query
                // below checks both at once.
                Assert.True(new PlanTaskDataAccess().DeleteListingData(pc));
                Assert.Equal(0, bo.GetDataTable("select id from DMO_computer where id=@id union all select computerid from ComputerIPMAC where computerid=@id", "@id,varchar", pc).Rows.Count);
            }
            finally { bo.Close(); }
        }

        [Fact]
        public void ObjectTreeShowsOneNodePerRelation()
        {
            METAOBJECTS obj = new METAOBJECTS { Connection = BaseOperator.GetDataAccessObjectInstance(), OBJECTNAME = NewId(), CHS = "打印机" };
            obj.Save(false);
            int id = Convert.ToInt32(obj.Connection.ExecuteScalar("select max(METAOBJECTS_IDN) from METAOBJECTS"));
            new METAOBJRELATIONS { Connection = obj.Connection, METAOBJECTS_IDN = id, BITMAP = "none.bmp" }.Save(false);
            try
            {
                UltraTreeNode root = new UltraTreeNode();
                // ShowObjectTree adds one child per relation, keyed by the object id, with CHS as
                // its text and the object name as the tag's tableName.
                TreeHelper.ShowObjectTree(root);
                UltraTreeNode node = root.Nodes.Find(n => n.Key == id.ToString());
                Assert.Equal("打印机", node.Text);
                Assert.Equal(obj.OBJECTNAME, ((DetailNodeTag)node.Tag).tableName);
            }
            finally
            {
                // The relation is deleted before the object it points at.
                obj.Connection.ExecuteNonQuery("delete METAOBJRELATIONS where METAOBJECTS_IDN=@id", "@id,int", id);
                obj.Delete(id.ToString(), false);
                obj.Connection.Close();
            }
        }

        [Fact]
        public void MetaRecordsLoadAndUpdate()
        {
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            try
            {
                new METAATTRIBUTES { Connection = bo, ATTRNAME = "memsize", LENGTH = 4 }.Save(false);
                // Loads the record just saved by its id, then Save(true) updates it with the new
                // LENGTH.
                METAATTRIBUTES attr = new METAATTRIBUTES { Connection = bo, METAATTRIBUTES_IDN = Convert.ToInt32(bo.ExecuteScalar("select max(METAATTRIBUTES_IDN) from METAATTRIBUTES")) };
                attr.LoadData();
                attr.LENGTH = 8;
                attr.Save(true);
                attr.LoadData();
                // CHS was never set and loads back as an empty string.
                Assert.Equal(new object[] { "memsize", 8, "" }, new object[] { attr.ATTRNAME, attr.LENGTH, attr.CHS });
                attr.Delete(attr.METAATTRIBUTES_IDN.ToString(), false);
                // LoadData on a deleted id throws with the NoObject message key.
                Assert.Equal("METAOBJRELATIONS.NoObject", Assert.Throws<Exception>(() => attr.LoadData()).Message);
            }
            finally { bo.Close(); }
        }
    }
}
