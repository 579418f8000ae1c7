/*
 * Drives the software distribution service end to end against the console network fixture, which
 * supplies an agent folder, and a SQL Server database whose login comes from the registry. Each
 * test inserts SV_TASK and PACKAGE_USERIP rows and writes a task XML file. It then starts the
 * service through its protected OnStart until the task files are gone, and checks the delivered
 * files, the agent's command log and the status columns. DistributionToolTests checks the
 * installer's service names and the uninstall dialog's choice without the network.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using common;
using Microsoft.Win32;
using SD.DistributeEngine;
using Tests.Common;
using uninstall;
using Xunit;
using ZaltaLin;

namespace Tests.Distribution
{
    /// <summary>nordaRex (15996), the relay (15999) and an agent stand-in of the console network fixture.</summary>
    [Collection("Console network")]
    public class DistributionTests : IClassFixture<ConsoleNetworkFixture>
    {
        readonly ConsoleNetworkFixture fx;
        public DistributionTests(ConsoleNetworkFixture fx) { this.fx = fx; }

        /// <summary>The service's database settings (as tools/seed-registry.sh writes them), pointing at the SQL Server stand-in.</summary>
        static DistributionTests()
        {
            SetValue(@"SOFTWARE\DorbeBex\DeskManager", "DBServer", "127.0.0.1");
            SetValue(@"SOFTWARE\DorbeBex\DeskManager", "Name", "sa");
            // The password is stored DES-encrypted with the same key that Scalar later uses to
            // decrypt it.
            SetValue(@"SOFTWARE\DorbeBex\DeskManager", "PassWord", CDrasavelManaged.EncryptDES("sa", "<DESKEY>"));
        }

        static object Scalar(string sql, params object[] values)
        {
            // Reads back the values the static constructor wrote, so the test queries the same
            // database the service writes to.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DorbeBex\DeskManager");
            string pw = CDrasavelManaged.DecryptDES((string)key.GetValue("PassWord"), "<DESKEY>");
            using (SqlConnection conn = new SqlConnection("user id=" + key.GetValue("Name") + ";password=" + pw + ";data source=" + key.GetValue("DBServer") + ";initial catalog=SVDesktopManager"))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                // Values bind by position as @p0, @p1 and so on, matching the names in the SQL
                // text.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>An SV_TASK row and a PACKAGE_USERIP row for one host, as the console leaves them.</summary>
        static string NewTask(string package, string user)
        {
            // Both rows start with status 0; the tests expect SetStatus 1 after the run, and D1
            // also checks LAST_STATUS.
            Scalar("insert into SV_TASK(PACKAGE_IDN,ConsoleUser_Idn,TASK_STATUS,LAST_STATUS) values(@p0,'admin',0,0)", package);
            Scalar("insert into PACKAGE_USERIP(PACKAGE_IDN,PACKAGE_USER_IDN,USERIP,SetStatus) values(@p0,@p1,@p2,0)", package, user, ConsoleNetworkFixture.Agent);
            // The task id is found by package, which is unique because each test uses a new Guid.
            return Scalar("select SV_TASK_IDN from SV_TASK where PACKAGE_IDN=@p0", package).ToString();
        }

        /// <summary>The task file &lt;svtaskidn&gt;.xml in the console's transmit layout; other hosts (no user) before the agent.</summary>
        static void WriteTask(string path, string user, string package, string command, string file, params string[] others)
        {
            // With a null encoding, XmlTextWriter writes UTF-8.
            XmlTextWriter w = new XmlTextWriter(path, null);
            w.WriteStartDocument();
            w.WriteStartElement("transmit");
            // ips and userids are parallel lists: each other host gets an empty userid, and the
            // agent gets the user.
            w.WriteStartElement("ips"); foreach (string ip in others) w.WriteElementString("ip", ip); w.WriteElementString("ip", ConsoleNetworkFixture.Agent); w.WriteEndElement();
            w.WriteStartElement("userids"); foreach (string ip in others) w.WriteElementString("userid", ""); w.WriteElementString("userid", user); w.WriteEndElement();
            w.WriteStartElement("destpaths"); w.WriteElementString("destpath", ""); w.WriteEndElement();
            // Without a file, no files element is written; D3 relies on this for the FTP notice.
            if (file != null)
            {
                w.WriteStartElement("files"); w.WriteStartElement("file");
                w.WriteElementString("filePath", file); w.WriteElementString("exec", "1");
                w.WriteEndElement(); w.WriteEndElement();
            }
            w.WriteElementString("packageidn", package);
            // The start time is a minute in the past and formatted for en-US, so it reads the same
            // whatever the machine's culture.
            w.WriteElementString("starttime", DateTime.Now.AddMinutes(-1).ToString(new System.Globalization.CultureInfo("en-US")));
            w.WriteElementString("datatype", "1");
            w.WriteElementString("Command", command);
            w.WriteEndElement();
            w.Close();
        }

        static string SetValue(string key, string name, string value)
        {
            // CreateSubKey opens or creates the key; the old value is returned for restoring, and
            // passing null deletes the name, which puts back a value that did not exist.
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                string old = (string)k.GetValue(name);
                if (value == null) k.DeleteValue(name, false); else k.SetValue(name, value);
                return old;
            }
        }

        /// <summary>Runs the service on the console folder app until its DistributePackage task files are done.</summary>
        static void RunService(string app)
        {
            string old = SetValue(@"SOFTWARE\DorbeBex\DeskManager", "Application", app);
            DMS_diapachSoftwareS service = new DMS_diapachSoftwareS();
            try
            {
                // OnStart and OnStop are protected on ServiceBase, so they are invoked by
                // reflection instead of through the service manager.
                typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
                // Polls every 100 ms for at most 300 rounds, about 30 seconds, until no .xml file
                // is left in DistributePackage.
                for (int i = 0; i < 300 && Directory.GetFiles(app + "/DistributePackage", "*.xml").Length > 0; i++) Thread.Sleep(100);
            }
            finally
            {
                // Stops the service and restores the Application value even if the wait ran out or
                // OnStart threw.
                typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                SetValue(@"SOFTWARE\DorbeBex\DeskManager", "Application", old);
            }
        }

        [Fact]
        public void D1_D2_ServicePushesTaskFilesThroughNordaRexAndRecordsRows()
        {
            string app = Path.Combine(Path.GetTempPath(), "console-" + Guid.NewGuid());
            Directory.CreateDirectory(app + "/DistributePackage");
            string package = Guid.NewGuid().ToString(), user = "u-" + package;
            string file = Path.Combine(app, "setup-" + package + ".bin");
            // 40000 zero bytes; the agent's copy must have exactly this length.
            File.WriteAllBytes(file, new byte[40000]);
            string id = NewTask(package, user);
            // Command 101 with one file marked exec, sent to an extra host listed before the
            // agent.
            WriteTask(app + "/DistributePackage/" + id + ".xml", user, package, "101", file, "192.168.1.300");
            RunService(app);
            Assert.Equal(40000, new FileInfo(Path.Combine(fx.AgentDir, "files", Path.GetFileName(file))).Length);
            // The delivered row is matched on task id, agent IP, file path and the comm text.
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from SV_TASK_DIS where SV_TASK_IDN=@p0 and IP=@p1 and FilePath=@p2 and comm=@p3", int.Parse(id), ConsoleNetworkFixture.Agent, file, "Delivered")));
            // The extra host still gets an SV_TASK_DIS row of its own.
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from SV_TASK_DIS where SV_TASK_IDN=@p0 and IP=@p1", int.Parse(id), "192.168.1.300")));
            Assert.Equal(1, Convert.ToInt32(Scalar("select SetStatus from PACKAGE_USERIP where PACKAGE_IDN=@p0", package)));
            Assert.Equal(3, Convert.ToInt32(Scalar("select LAST_STATUS from SV_TASK where SV_TASK_IDN=@p0", int.Parse(id))));   // one push failed
        }

        [Fact]
        public void D3_FtpNoticeGoesThroughTheRelayToTheAgent()
        {
            string ftp = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid());
            string package = Guid.NewGuid().ToString(), user = "u-" + package;
            // The package's files sit in a folder named after the package under the FTP physical
            // path.
            Directory.CreateDirectory(Path.Combine(ftp, package));
            File.WriteAllBytes(Path.Combine(ftp, package, "a.bin"), new byte[1234]);
            string id = NewTask(package, user);
            Directory.CreateDirectory(ftp + "/DistributePackage");
            // Command 127 with no file: instead of pushing bytes, the service sends the agent a
            // notice to download over FTP.
            WriteTask(ftp + "/DistributePackage/" + id + ".xml", user, package, "127", null);
            string[] names = { "FTPPath", "PhysicalPath", "ServerName" }, olds = new string[3];
            string[] values = { "ftp://127.0.0.1/dms", ftp, "127.0.0.1" };
            // Sets the FTP settings the service reads and keeps the old values, which are restored
            // even if the run throws.
            for (int i = 0; i < 3; i++) olds[i] = SetValue(@"SOFTWARE\DorbeBex\information", names[i], values[i]);
            try
            {
                RunService(ftp);
            }
            finally
            {
                for (int i = 0; i < 3; i++) SetValue(@"SOFTWARE\DorbeBex\information", names[i], olds[i]);
            }
            // The agent's log must hold command 6435 with the task id and the URL built from
            // FTPPath plus the package folder.
            Assert.Contains("|6435|" + id + "|ftp://127.0.0.1/dms/" + package + ";", File.ReadAllText(Path.Combine(fx.AgentDir, "commands.log")));
            // The same notice carries the total size, 1234, and the agent's download folder.
            Assert.Contains(";1234;C:\\DorbeBex\\DorbeBex_DM\\ftpdownload|", File.ReadAllText(Path.Combine(fx.AgentDir, "commands.log")));
            Assert.Equal(1, Convert.ToInt32(Scalar("select SetStatus from PACKAGE_USERIP where PACKAGE_IDN=@p0", package)));
        }
    }

    /// <summary>ServiceStart and uninstall up to the Windows service manager.</summary>
    public class DistributionToolTests
    {
        [Fact]
        public void D4_InstallerNamesTheServiceThatServiceStartLooksFor_ThenTheServiceManagerIsReached()
        {
            ServiceInstaller si = null;
            // Keeps the last ServiceInstaller among the installer's children.
            foreach (object o in new DispackeInstaller().Installers) si = o as ServiceInstaller ?? si;
            Assert.Equal("DMS_diapachSoftwareS", si.DisplayName);
            Assert.Equal(new DMS_diapachSoftwareS().ServiceName, si.ServiceName);
            // Main is private and static, so it is found by reflection; any exception it throws
            // arrives wrapped in TargetInvocationException.
            MethodInfo main = Assembly.Load("ServiceStart").GetType("ServiceStart.ServiceRegistrar").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Exception e = Assert.Throws<TargetInvocationException>(() => main.Invoke(null, new object[] { new string[0] }));
            Assert.IsType<NotImplementedException>(e.InnerException);   // ServiceController.GetServices under Mono
        }

        [Fact]
        public void D5_DialogChoiceWithAndWithoutDatabase()
        {
            foreach (bool db in new[] { true, false })
            {
                using (Frmuninstall f = new Frmuninstall())
                {
                    // bsqlconn tells the dialog whether a database connection exists; the Load
                    // handler runs before the OK click is simulated.
                    f.bsqlconn = db;
                    // Both handlers are private and are invoked directly with a null sender.
                    typeof(Frmuninstall).GetMethod("Frmuninstall_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                    typeof(Frmuninstall).GetMethod("btt_ok_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                    Assert.Equal(db ? 0 : 1, f.ireturn);   // 0: program and database, 1: program only
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, f.DialogResult);
                }
            }
        }
    }
}
