// 002 DataAccess: C9 operator and DBCommon calls, C10 the *DataAccess classes on their typed
// DataSets, against the SQL Server stand-in named by the SQLSERVER key of DataWeb.exe.config.
using System;
using System.Data;
using BusinessEntity;
using DataAccess;

namespace DataWeb
{
    public static class DataAccessExample
    {
        /// <summary>
        /// Every row the job writes uses these fixed keys, so Prepare can remove an earlier run's
        /// rows before C10 inserts them again.
        /// </summary>
        const string User = "example-user", Pkg = "PKG-EXAMPLE", Pc = "PC-EXAMPLE", Ip = "127.0.0.77";

        public static void C9()
        {
            // Each call pairs a list of "@name,type" entries, separated by semicolons, with the
            // values after it, in the same order.
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            // Deleting btnScan before inserting it keeps a single row for that key across runs, so
            // Rows[0] below reads this run's texts. Both statements are committed together before
            // the read.
            bo.BeginTransaction();
            bo.ExecuteNonQuery("delete DESKTOOLMENUS where DTM_BTNKEY=@key", "@key,varchar", "btnScan");
            bo.ExecuteNonQuery("insert DESKTOOLMENUS(DTM_BTNKEY,DTM_BTNTEXT,DTM_BTNTEXTENU)values(@key,@text,@enu)", "@key,varchar;@text,nvarchar;@enu,varchar", "btnScan", "扫描", "Scan");
            bo.Commit();
            DataTable t = bo.GetDataTable("select DTM_BTNTEXT,DTM_BTNTEXTENU from DESKTOOLMENUS where DTM_BTNKEY=@key", "@key,varchar", "btnScan");
            Console.WriteLine("operator: " + t.Rows[0][0] + " / " + t.Rows[0][1]);
            bo.Close();
            // The DBCommon calls that follow are static and take no operator, so they still run
            // after Close.
            Console.WriteLine("DBCommon.ExecuteScalar: " + DBCommon.ExecuteScalar("select count(*) from DESKTOOLMENUS") + " menus");
            SVData sv = DataFactory.GetSVDataObj();
            // The text returned by GetIsnullStr is spliced into the select list and named enu,
            // which the loop prints as r[1].
            DataTable menus = DBCommon.GetTable("select DTM_BTNKEY, " + sv.GetIsnullStr("DTM_BTNTEXTENU", "-") + " as enu from DESKTOOLMENUS order by DTM_BTNKEY");
            foreach (DataRow r in menus.Rows) Console.WriteLine("DBCommon.GetTable: " + r[0] + " = " + r[1]);
        }

        public static void C10()
        {
            // Prepare runs first so the fixed keys are free and the console user, computer, group
            // member and reports exist before anything is loaded.
            Prepare();
            PackageDataAccess pda = new PackageDataAccess();
            Package data = new Package();
            // Rows.Add takes values in the typed table's column order. ConsoleUser_Idn is then set
            // by name on the same row.
            data.PACKAGE.Rows.Add(Pkg, 1, "Office", "setup package");
            data.PACKAGE.Rows[0]["ConsoleUser_Idn"] = User;
            data.PACKAGE_FILE.Rows.Add(null, Pkg);
            data.PACKAGE_USERIP.Rows.Add(null, Pkg, Pc, Pc, Ip, 0);
            // One UpdatePackage call is given the package together with its PACKAGE_FILE and
            // PACKAGE_USERIP rows from the same DataSet.
            pda.UpdatePackage(data);
            Console.WriteLine("packages of type <= 2: " + pda.LoadAllPACKAGEByType("1", User).PACKAGE.Rows.Count + ", of type 1 (FTP): " + pda.LoadAllPACKAGEByTypeFTP("1", User).PACKAGE.Rows.Count);
            // The package is loaded by key, renamed in the DataSet and written back with
            // UpdatePackage_PACKAGE. The load by id that follows shows whether NAME is now "Office
            // 2".
            Package one = pda.LoadPACKAGEDataByID(Pkg);
            one.PACKAGE.Rows[0]["NAME"] = "Office 2";
            pda.UpdatePackage_PACKAGE(one);
            Console.WriteLine("renamed: " + pda.LoadPACKAGEDataByID(Pkg).PACKAGE.Rows[0]["NAME"] + "; files " + pda.LoadPACKAGE_FILEDataByPID(Pkg).PACKAGE_FILE.Rows.Count
                + ", target IPs " + pda.LoadPACKAGE_USERIPDataByPID(Pkg).PACKAGE_USERIP.Rows[0]["USERIP"] + ", console users " + pda.LoadAllConsoleUserData().ConsoleUser.Rows.Count);
            // The group filter is raw SQL text on the alias B1, and Prepare put the computer in
            // group G1.
            Console.WriteLine("user's computers: " + Names(pda.LoadAllDMO_computer(User).DMO_computer) + "; group G1: " + Names(pda.LoadCustomGroupDMO_computer("B1.CustomGroup_Idn = 'G1'").DMO_computer));

            PlanTaskDataAccess ptd = new PlanTaskDataAccess();
            // The new task is appended to the user's existing tasks, and the whole table is handed
            // to UpdateSV_TASK.
            PlanTask tasks = ptd.LoadAllSV_TASKByuserid(User);
            tasks.SV_TASK.Rows.Add(null, Pkg, User, 0, 0);
            ptd.UpdateSV_TASK(tasks);
            PlanTask saved = ptd.LoadAllSV_TASKByuserid(User);
            // Rows[0] of the reloaded tasks supplies an SV_TASK_IDN for the load by id, so at
            // least one task must exist, which the add above provides.
            Console.WriteLine("tasks of user: " + saved.SV_TASK.Rows.Count + ", by id: " + ptd.LoadAllSV_TASKByid(saved.SV_TASK.Rows[0]["SV_TASK_IDN"].ToString()).SV_TASK.Rows.Count
                + ", using the package: " + pda.LoadSV_TASKByPID(Pkg) + ", packages of type 1: " + ptd.LoadAllPACKAGEByType("1").PACKAGE.Rows.Count);

            SoftwareGenDataAccess sga = new SoftwareGenDataAccess();
            // Both lists are loaded, extended by one row of executable name and display name, and
            // saved. Prepare removes game.exe and office.exe first, so the adds do not repeat an
            // earlier run's rows.
            SoftwareGen black = sga.LoadAllSoftwareGeneral();
            black.SoftwareGeneral.Rows.Add("game.exe", "Game");
            sga.Update_SoftwareGeneral(black);
            SoftwareGen white = sga.LoadAllSoftwareGeneralWhite();
            white.SoftwareGeneralWhite.Rows.Add("office.exe", "Office");
            sga.Update_SoftwareGeneralWhite(white);
            // For the white list only Rows[0]'s SoftwareName is printed, which is whichever row
            // the load returns first.
            Console.WriteLine("black list: " + sga.LoadAllSoftwareGeneral().SoftwareGeneral.Rows.Count + ", white list: " + sga.LoadAllSoftwareGeneralWhite().SoftwareGeneralWhite.Rows[0]["SoftwareName"]);

            FloatFormDataAccess ffa = new FloatFormDataAccess();
            DataTable changes = ffa.LoadAllClientChangeInfo();
            // The change row is stamped with DateTime.Now. The query below runs from today's date
            // to the next day's, both in yyyy-MM-dd form, for the user, and Rows[0] needs at least
            // one row back.
            changes.Rows.Add("CHG-EXAMPLE", Ip, "memory 2G -> 4G", DateTime.Now, null, DateTime.Now);
            ffa.Update_ClientChangeInfo(changes);
            DataTable today = ffa.GetClientChangeInfoByDateTime(DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), User);
            Console.WriteLine("changes today on the user's computers: " + today.Rows.Count + " (" + today.Rows[0]["ChangeInfo"] + ")");

            NetworkCallManagerDataAccess nca = new NetworkCallManagerDataAccess();
            // The table is built by hand with the nine columns the IP/MAC rows use. Each value is
            // added as a string, and autoid is left null.
            DataTable ipmac = new DataTable("ComputerIPMAC");
            foreach (string c in new[] { "autoid", "dlid", "computerid", "computername", "computerip", "MacAddr", "datatype", "client", "timezone" }) ipmac.Columns.Add(c);
            ipmac.Rows.Add(null, "DL-EXAMPLE", Pc, "pc-example", Ip, "00-11-22-33-44-55", "1", "1", "+8");
            // The rows are saved under dlid "DL-EXAMPLE", the same value IpMacRows counts by.
            nca.UpdateComputerIPMAC(ipmac, "DL-EXAMPLE");
            // DataTable.Select finds the computer by its IP in the loaded table, and [0] needs
            // that row to exist, which Prepare inserted.
            Console.WriteLine("computer IP/MAC: " + nca.LoadAllDMO_computer().Select("computerip='" + Ip + "'")[0]["MacAddr"] + ", IP/MAC rows saved: " + IpMacRows(ptd));

            // Prepare leaves exactly two Hardware reports, Memory and CPU, which Names lists from
            // the Name column.
            Console.WriteLine("hardware reports: " + Names(new AssetReportDataAccess().LoadAllRePortByType("Hardware").Report, "Name"));
            // DeleteListingData runs on the computer id. The user's computer count and the IP/MAC
            // row count are then read again, to set beside the figures printed before.
            Console.WriteLine("proc_deleteDMDQD: " + ptd.DeleteListingData(Pc) + "; user's computers now: " + pda.LoadAllDMO_computer(User).DMO_computer.Rows.Count
                + ", its IP/MAC rows: " + IpMacRows(ptd));
        }

        static object IpMacRows(PlanTaskDataAccess ptd)
        {
            // The count is the first cell of the first row of the table GetDataBySql returns.
            return ptd.GetDataBySql("select count(*) from ComputerIPMAC where dlid = 'DL-EXAMPLE'").Rows[0][0];
        }

        /// <summary>
        /// Joins one column of every row with ", ". For rows "a" and "b", the first pass adds "a"
        /// with no separator because s is still empty, and the second adds ", b", giving "a, b". An
        /// empty table gives "".
        /// </summary>
        static string Names(DataTable t, string column = "computername")
        {
            string s = "";
            foreach (DataRow r in t.Rows) s += (s == "" ? "" : ", ") + r[column];
            return s;
        }

        /// <summary>The input: a console user bound to one computer in group G1, two reports; earlier runs' rows removed.</summary>
        static void Prepare()
        {
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            // The package's child tables are cleared before PACKAGE, ConsoleUserIPBound before
            // ConsoleUser, and CustomGroupComputer before DMO_computer, so each parent row goes
            // after the rows that name it.
            foreach (string table in new[] { "PACKAGE_FILE", "PACKAGE_USERIP", "SV_TASK", "PACKAGE" })
                bo.ExecuteNonQuery("delete " + table + " where PACKAGE_IDN=@p", "@p,varchar", Pkg);
            bo.ExecuteNonQuery("delete ConsoleUserIPBound where ConsoleUser_Idn=@u", "@u,varchar", User);
            bo.ExecuteNonQuery("delete ConsoleUser where ConsoleUser_Idn=@u", "@u,varchar", User);
            bo.ExecuteNonQuery("delete CustomGroupComputer where Member_Idn=@c", "@c,varchar", Pc);
            bo.ExecuteNonQuery("delete DMO_computer where id=@c", "@c,varchar", Pc);
            bo.ExecuteNonQuery("delete SoftwareGeneral where SoftwareEXEName=@e", "@e,varchar", "game.exe");
            bo.ExecuteNonQuery("delete SoftwareGeneralWhite where SoftwareEXEName=@e", "@e,varchar", "office.exe");
            bo.ExecuteNonQuery("delete ClientChangeInfo where ID=@i", "@i,varchar", "CHG-EXAMPLE");
            // All Hardware reports are deleted, not only the two inserted below, so the list
            // printed in C10 holds just Memory and CPU.
            bo.ExecuteNonQuery("delete Report where Type=@t", "@t,varchar", "Hardware");
            // The same Ip is written to ConsoleUser, ConsoleUserIPBound and the computer's
            // computerip.
            bo.ExecuteNonQuery("insert ConsoleUser(ConsoleUser_Idn,IPBound)values(@u,@ip)", "@u,varchar;@ip,varchar", User, Ip);
            bo.ExecuteNonQuery("insert ConsoleUserIPBound(ConsoleUser_Idn,IP)values(@u,@ip)", "@u,varchar;@ip,varchar", User, Ip);
            bo.ExecuteNonQuery("insert DMO_computer(id,computername,computerip,ostype,QueryStatus,MacAddr)values(@c,@n,@ip,@os,@q,@mac)",
                "@c,varchar;@n,varchar;@ip,varchar;@os,varchar;@q,int;@mac,varchar", Pc, "pc-example", Ip, "Windows XP", 1, "00-11-22-33-44-55");
            // Group G1 is the group that C10's raw condition selects.
            bo.ExecuteNonQuery("insert CustomGroupComputer(CustomGroup_Idn,Member_Idn)values(@g,@c)", "@g,varchar;@c,varchar", "G1", Pc);
            foreach (string name in new[] { "Memory", "CPU" })
                bo.ExecuteNonQuery("insert Report(Type,Name)values(@t,@n)", "@t,varchar;@n,varchar", "Hardware", name);
            bo.Close();
        }
    }
}
