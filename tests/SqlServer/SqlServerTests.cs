using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using BusinessEntity;
using DataAccess;
using DMS.Common;
using Microsoft.Win32;
using Xunit;

namespace Tests.SqlServer
{
    /// <summary>
    /// The project's own database classes against the SQL Server stand-in that run-tests.sh starts on
    /// 127.0.0.1:1433 (PostgreSQL role sa), database SVDesktopManager from 009_nordaRex/sql.
    /// </summary>
    public class SqlServerTests
    {
        static SqlServerTests()
        {
            // 005 reads the registry, 002 the SQLSERVER key of the program's configuration file.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DorbeBex\information");
            key.SetValue("DBServer", "127.0.0.1");
            key.SetValue("Name", "sa");
            key.SetValue("PassWord", "sa");
            key.Close();
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings["SQLSERVER"] == null)
            {
                config.AppSettings.Settings.Add("SQLSERVER", "Data Source=127.0.0.1;Initial Catalog=SVDesktopManager;User ID=sa;Password=sa;Persist Security Info=True");
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        static string NewId() { return Guid.NewGuid().ToString(); }

        [Fact]
        public void SqlServerConnection_WritesAndReadsRows()
        {
            string id = NewId();
            SqlServerConnection conn = new SqlServerConnection();
            conn.Open();
            try
            {
                // The service's own forms: no column list types, string codes compared with numbers.
                Assert.Equal(1, conn.ExecuteNonQuery("insert into DMO_computer(id,computerip,computername,QueryStatus) values('" + id + "','127.0.0.9','PC9','0')"));
                Assert.Equal(1, conn.ExecuteNonQuery("update DMO_computer set QueryStatus = '1',Querydate='" + DateTime.Now + "' where id = '" + id + "'"));
                DataTable dt = conn.ReadDataTable("select computerip,id from DMO_computer where id='" + id + "' and QueryStatus != 0");
                Assert.Equal("127.0.0.9", dt.Rows[0]["computerip"]);
                Assert.Equal("id", dt.Columns[1].ColumnName);
            }
            finally
            {
                conn.Close();
            }
        }

        [Fact]
        public void SqlServerConnection_ParametersKeepTheSnapshotTime()
        {
            string id = NewId();
            DateTime first = DateTime.Now, second = first.AddSeconds(1);
            SqlServerConnection conn = new SqlServerConnection();
            conn.Open();
            try
            {
                foreach (DateTime time in new[] { first, second })
                    conn.ExecuteNonQuery("insert into DMO_biosinfo(computerid,name,updatedate) values(@id,@name,@updatedate)",
                        new[] { new SqlParameter("@id", id), new SqlParameter("@name", "BIOS " + time.Second), new SqlParameter("@updatedate", time) });
                DataTable dt = conn.ReadDataTable(string.Format("select * from DMO_biosinfo where computerid='{0}' and updatedate=(select max(updatedate) from DMO_biosinfo where computerid='{0}')", id));
                Assert.Equal(1, dt.Rows.Count);
                Assert.Equal("BIOS " + second.Second, dt.Rows[0]["name"]);
            }
            finally
            {
                conn.Close();
            }
        }

        [Fact]
        public void DBCommon_ExecutesAndReads()
        {
            string key = "K" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DBCommon.ExecuteNonQuery("insert DESKTOOLMENUS values('" + key + "', '菜单', 'Menu')");
            Assert.Equal("菜单", DBCommon.GetTable("select DTM_BTNTEXT from DESKTOOLMENUS where DTM_BTNKEY='" + key + "'").Rows[0][0]);
            Assert.Equal("Menu", DBCommon.ExecuteScalar("select DTM_BTNTEXTENU from DESKTOOLMENUS where DTM_BTNKEY='" + key + "'"));
        }

        [Fact]
        public void SoftwareGenDataAccess_SavesThroughTheCommandBuilder()
        {
            string exe = Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe";
            SoftwareGenDataAccess access = new SoftwareGenDataAccess();
            SoftwareGen data = access.LoadAllSoftwareGeneral();
            DataRow row = data.SoftwareGeneral.NewRow();
            row["SoftwareEXEName"] = exe;
            row["SoftwareName"] = "Test";
            data.SoftwareGeneral.Rows.Add(row);
            access.Update_SoftwareGeneral(data);

            data = access.LoadAllSoftwareGeneral();
            data.SoftwareGeneral.Select("SoftwareEXEName='" + exe + "'")[0]["SoftwareName"] = "Renamed";
            access.Update_SoftwareGeneral(data);
            data = access.LoadAllSoftwareGeneral();
            Assert.Equal("Renamed", data.SoftwareGeneral.Select("SoftwareEXEName='" + exe + "'")[0]["SoftwareName"]);

            data.SoftwareGeneral.Select("SoftwareEXEName='" + exe + "'")[0].Delete();
            access.Update_SoftwareGeneral(data);
            Assert.Empty(access.LoadAllSoftwareGeneral().SoftwareGeneral.Select("SoftwareEXEName='" + exe + "'"));
        }

        [Fact]
        public void NetworkCallManagerDataAccess_SavesThroughAParameterisedSelect()
        {
            string dlid = NewId();
            DataTable dt = new DataTable();
            foreach (string c in new[] { "dlid", "computerid", "computername", "computerip", "MacAddr", "datatype", "client", "timezone" }) dt.Columns.Add(c);
            dt.Rows.Add(dlid, "c1", "PC1", "127.0.0.7", "00-11", "2", "1", "8");
            new NetworkCallManagerDataAccess().UpdateComputerIPMAC(dt, dlid);
            Assert.Equal("127.0.0.7", DBCommon.ExecuteScalar("SELECT computerip FROM ComputerIPMAC WHERE (dlid = '" + dlid + "') AND (client = 1) AND (datatype = 2)"));
        }

        [Fact]
        public void SqlOperator_RollbackUndoesTheTransaction()
        {
            string key = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            try
            {
                bo.BeginTransaction();
                bo.ExecuteNonQuery("insert DESKTOOLMENUS(DTM_BTNKEY) values('" + key + "')");
                Assert.Equal(1, Convert.ToInt32(bo.ExecuteScalar("select count(*) from DESKTOOLMENUS where DTM_BTNKEY='" + key + "'")));
                bo.Roback();
                Assert.Equal(0, Convert.ToInt32(bo.ExecuteScalar("select count(*) from DESKTOOLMENUS where DTM_BTNKEY='" + key + "'")));
            }
            finally
            {
                bo.Close();
            }
        }

        [Fact]
        public void PlanTaskDataAccess_DeleteListingDataRemovesTheComputer()
        {
            string id = NewId();
            DBCommon.ExecuteNonQuery("insert into DMO_computer(id,computerip) values('" + id + "','127.0.0.8')");
            DBCommon.ExecuteNonQuery("insert into DMO_biosinfo(computerid,name) values('" + id + "','BIOS')");
            Assert.True(new PlanTaskDataAccess().DeleteListingData(id));
            Assert.Equal(0, Convert.ToInt32(DBCommon.ExecuteScalar("select count(*) from DMO_computer where id='" + id + "'")));
            Assert.Equal(0, Convert.ToInt32(DBCommon.ExecuteScalar("select count(*) from DMO_biosinfo where computerid='" + id + "'")));
        }
    }
}
