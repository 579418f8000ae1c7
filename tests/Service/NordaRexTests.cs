using System;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Agent;
using common;
using DMS.Common;
using Microsoft.Win32;
using nordaRex;
using Xunit;

namespace Tests.Service
{
    /// <summary>The service binds 127.0.0.1:15996 and uses the working folder: its tests run alone.</summary>
    [CollectionDefinition("Service", DisableParallelization = true)]
    public class ServiceCollection : ICollectionFixture<ServiceSettings> { }

    /// <summary>The service's database settings, pointing at the SQL Server stand-in.</summary>
    public class ServiceSettings
    {
        public ServiceSettings()
        {
            // CreateSubKey opens the key or creates it; the service and the Scalar helper both
            // read these values.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DorbeBex\information");
            key.SetValue("DBServer", "127.0.0.1");
            key.SetValue("Name", "sa");
            key.SetValue("PassWord", "sa");
            key.Close();
        }
    }

    /// <summary>The 15996 listener, an agent stand-in on 127.0.0.2 and the folders the service keeps.</summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Every component and timer that the fixture wires up writes to this one log file.
        /// </summary>
        public readonly Logger Log = new Logger(Path.GetTempFileName());
        public readonly TcpServer15996 Server = new TcpServer15996();
        public readonly string AgentDir = Path.Combine(Path.GetTempPath(), "agent-" + Guid.NewGuid());
        readonly AgentServer agent;

        public ServiceFixture()
        {
            Com.Logger = Log;
            SystemMaintenance.Logger = Log;
            Server.Logger = Log;
            // The folders that the tests poll or fill: tmp0009 receives uploaded inventory files
            // and tmp0008 the IP/MAC files.
            foreach (string dir in new[] { "tmp_DMS/tmp0007", "tmp_DMS/tmp0008", "tmp_DMS/tmp0009" }) Directory.CreateDirectory(dir);
            agent = new AgentServer("127.0.0.2", AgentDir);
            agent.Start();
            bool up = false;
            // Up to 300 tries, 100 ms apart (about 30 s), because a server in another collection
            // may still hold port 15996.
            for (int i = 0; i < 300 && !(up = Server.Start()); i++) Thread.Sleep(100);
            if (!up) agent.Stop();   // no Dispose after a failed constructor: free the port here
            Assert.True(up);
        }

        public void Dispose()
        {
            // Stops in the reverse of the start order.
            Server.Stop();
            agent.Stop();
        }
    }

    [Collection("Service")]
    public class NordaRexTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture fx;
        public NordaRexTests(ServiceFixture fx) { this.fx = fx; }

        // ---- helpers: the database through the service's own settings, the wire, the timers ----

        static object Scalar(string sql, params object[] values)
        {
            // Reads the same registry values the service uses, so the tests see the same database
            // as the service.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\DorbeBex\information");
            // Assigning to string relies on an implicit conversion from SqlServerInfo to a
            // connection string.
            string cs = new SqlServerInfo((string)key.GetValue("DBServer"), "SVDesktopManager", (string)key.GetValue("Name"), (string)key.GetValue("PassWord"));
            using (SqlConnection conn = new SqlConnection(cs))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                // Parameters are named by position, @p0, @p1 and so on, matching the SQL texts in
                // the tests.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                object o = cmd.ExecuteScalar();
                // DBNull becomes null so that callers can use Equals and Convert directly;
                // ExecuteScalar already gives null when no row comes back.
                return o == DBNull.Value ? null : o;
            }
        }

        static string NewComputer(string ip)
        {
            string id = Guid.NewGuid().ToString();
            // @p2 fills both name columns; the name is "PC-" plus the first 8 characters of the
            // id.
            Scalar("insert into DMO_computer(id,computerip,computername,computerfactname) values(@p0,@p1,@p2,@p2)", id, ip, "PC-" + id.Substring(0, 8));
            return id;
        }

        /// <summary>
        /// Opens a new connection for each message and takes the reply from a single Read.
        /// </summary>
        static byte[] Ask(byte[] message, int replyLength = 1024)
        {
            using (TcpClient c = new TcpClient("127.0.0.1", 15996))
            {
                c.ReceiveTimeout = 20000;
                NetworkStream ns = c.GetStream();
                ns.Write(message, 0, message.Length);
                byte[] reply = new byte[replyLength];
                // The buffer is cut to the number of bytes actually read; a replyLength of 0 skips
                // reading, for messages that get no answer.
                Array.Resize(ref reply, replyLength == 0 ? 0 : ns.Read(reply, 0, replyLength));
                Assert.Equal(0, ns.Read(new byte[1], 0, 1));   // the server closes the connection once it has answered
                return reply;
            }
        }

        static byte[] Padded(string text, int length)
        {
            // The server routes on message length, so each message is padded with spaces to the
            // size its handler expects, for example 256 for the console IP query and 800 for the
            // FTP report.
            return Encoding.Default.GetBytes(text.PadRight(length, ' '));
        }

        static void Run(BaseTimer timer)
        {
            // OnTimer is non-public; invoking it runs one tick on the test thread, and any
            // exception arrives wrapped in TargetInvocationException.
            timer.GetType().GetMethod("OnTimer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, null);
        }

        static void WaitFor(Func<bool> done)
        {
            // Polls up to 100 times at 100 ms (about 10 s), then asserts the condition once more
            // so that a timeout fails the test.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>
        /// {0} is the computer id and {1} the BIOS serial; string.Format fills both.
        /// </summary>
        const string Ini = "[win32_bios]\r\nSUM=1\r\n[WIN32_BIOS0]\r\ncomputerid = {0}\r\ncaption=Default System BIOS\r\nManufacturer=\"Phoenix\"\r\nSerialNumber={1}\r\n" +
            "[win32_computersystem0]\r\nName=PC-INI\r\nDomain=WORKGROUP\r\nManufacturer=Acme\r\nModel=M1\r\n[Agent_Info]\r\nversion=3.0\r\n";

        // ---- S2 agent status poll ----

        [Fact]
        public void S2_AgentStatusPollWritesQueryStatus()
        {
            string online = NewComputer("127.0.0.2"), offline = NewComputer("127.0.0.3");
            Run(new InitializeAgentStatusTimer(1500) { Logger = fx.Log });
            WaitFor(() => "1".Equals(Convert.ToString(Scalar("select QueryStatus from DMO_computer where id=@p0", online)))
                && "0".Equals(Convert.ToString(Scalar("select QueryStatus from DMO_computer where id=@p0", offline))));
            // The poll sent command 6400 tagged with the online computer's id.
            Assert.Contains("|6400|" + online + "|", File.ReadAllText(Path.Combine(fx.AgentDir, "commands.log")));
        }

        // ---- S3 inventory import, and the snapshot rule the readers rest on ----

        [Fact]
        public void S3_UploadedInventoryIsImportedIntoSnapshotTables()
        {
            string id = NewComputer("127.0.0.2"), ini = Path.GetTempFileName();
            File.WriteAllText(ini, string.Format(Ini, id, "SN1"));
            // The uploaded name ends in "_" plus the id, which is how the next line finds it in
            // tmp0009.
            Uploads.Ini("127.0.0.1", ini, "PC-INI_" + id + ".ini");
            WaitFor(() => Directory.GetFiles("tmp_DMS/tmp0009", "*_" + id + ".ini").Length == 1);
            // One tick of the import timer loads the file into the BIOS table and updates
            // computerfactname from the Name entry.
            Run(new ReadDbFileTimer(40) { Logger = fx.Log });
            Assert.Equal("SN1", Scalar("select serialnumber from DMO_biosinfo where computerid=@p0", id));
            Assert.Equal("Phoenix", Scalar("select manufacturer from DMO_biosinfo where computerid=@p0", id));
            Assert.Equal("PC-INI", Scalar("select computerfactname from DMO_computer where id=@p0", id));
            // No file for this id may be left in tmp0007 after the import.
            Assert.Empty(Directory.GetFiles("tmp_DMS/tmp0007", "*_" + id + ".ini"));
        }

        [Fact]
        public void S3_SameInventoryAddsNoSnapshotAChangedOneDoes()
        {
            string id = NewComputer("127.0.0.2");
            // SN1 twice and then SN2: the repeated inventory must add no row and the changed one
            // must add one, giving 2.
            foreach (string serial in new[] { "SN1", "SN1", "SN2" })
            {
                string path = Path.Combine(Path.GetTempPath(), "PC_" + id + ".ini");
                File.WriteAllText(path, string.Format(Ini, id, serial));
                Com.ReadFileIntoDatabase(path);
                Thread.Sleep(20);
            }
            Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from DMO_biosinfo where computerid=@p0", id)));
        }

        [Fact]
        public void S3_MemoryModuleWithoutCapacityIsLeftOutAndTheOthersStored()
        {
            string id = NewComputer("127.0.0.2"), path = Path.Combine(Path.GetTempPath(), "PC_" + id + ".ini");
            // DIMM1 has an empty capacity and is expected to be left out, while DIMM0 and DIMM2
            // are stored.
            File.WriteAllText(path, "[win32_physicalmemory]\r\nSUM=3\r\n" +
                "[win32_physicalmemory0]\r\ncomputerid=1\r\ntag=DIMM0\r\ncapacity=536870912\r\n" +
                "[win32_physicalmemory1]\r\ncomputerid=1\r\ntag=DIMM1\r\ncapacity=\r\n" +
                "[win32_physicalmemory2]\r\ncomputerid=1\r\ntag=DIMM2\r\ncapacity=1073741824\r\n[win32_computersystem0]\r\nName=PC-MEM\r\n");
            Com.ReadFileIntoDatabase(path);
            // Capacity is stored in megabytes: 1073741824 / 1048576 = 1024, and DIMM0's 536870912
            // becomes 512.
            Assert.Equal("DIMM2", Scalar("select tag from DMO_physicalmemoryinfo where computerid=@p0 and capacity='1024'", id));
            Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from DMO_physicalmemoryinfo where computerid=@p0", id)));
        }

        // ---- S4 IP/MAC binding ----

        [Fact]
        public void S4_IpmacFileIsStoredThenSentToTheAgent()
        {
            // A random dlid keeps this upload apart from rows left by earlier runs.
            string dlid = "dl" + Guid.NewGuid().ToString("N").Substring(0, 8), file = Path.GetTempFileName();
            File.WriteAllText(file, "[ipmac]\r\n127.0.0.2=00-11-22-33-44-55\r\n");
            // DBinfor starts at 0; after the timer tick it is expected to be 2.
            Scalar("insert into ComputerIPMACDL(dlid,DBinfor,dlStatus) values(@p0,0,0)", dlid);
            FileReadWrite.FilePaths fp = new FileReadWrite.FilePaths(file, new FileInfo(file).Length, "", "", "");
            // The file is uploaded under the name 127.0.0.2.ini, tagged with the dlid.
            Assert.True(new FileReadWrite().FileWrite("127.0.0.1", fp, "127.0.0.2.ini", dlid));
            // The server keeps the upload in tmp0008, with "IP-", the dlid and "_ID_" in its name.
            string kept = Directory.GetFiles("tmp_DMS/tmp0008", "*IP-" + dlid + "_ID_*")[0];
            WaitFor(() => { try { File.Open(kept, FileMode.Open, FileAccess.Read, FileShare.None).Close(); return true; } catch (IOException) { return false; } });   // the server has closed it
            IpmacFileTimer timer = new IpmacFileTimer(15) { Logger = fx.Log };
            Run(timer);
            timer.Stop();
            // The agent must receive the same content that was uploaded.
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(fx.AgentDir, "files/127.0.0.2.ini")));
            Assert.Equal(2, Convert.ToInt32(Scalar("select DBinfor from ComputerIPMACDL where dlid=@p0", dlid)));
        }

        [Fact]
        public void S4_AgentBindingQueryIsAnsweredAndCancelReachesTheAgent()
        {
            string id = NewComputer("127.0.0.2");
            // Query 7404 for the computer is answered with command 6437, and IPDL is then set to
            // NO.
            Reply reply = Uploads.IpMac("127.0.0.1", "7404", id, "127.0.0.2");
            Assert.Equal("6437", reply.szCommand);
            WaitFor(() => "NO".Equals(Scalar("select IPDL from DMO_computer where id=@p0", id)));
            // Sending the cancel must reach the agent, whose log then holds 6437.
            Assert.True(new FileReadWrite().SendColseIPMAC("127.0.0.1", "6437", "127.0.0.2"));
            Assert.Contains("|6437|", File.ReadAllText(Path.Combine(fx.AgentDir, "commands.log")));
        }

        [Fact]
        public void S4_AutomaticBindingGoesOnPastComputersWithoutScanDates()
        {
            NewComputer("127.0.0.5");
            string dated = NewComputer("127.0.0.4"), log = Path.GetTempFileName();
            Scalar("update DMO_computer set SecurityLastScanDate=@p0, UpdateLastScanDate=@p0, QueryStatus='1', IPDLWinpcap='YES' where id=@p0", dated);
            Scalar("delete from ComputerIPMACDL where dlid='AllCLIENT'");
            // The AllCLIENT row is reset with DBinfor 2 before the run.
            Scalar("insert into ComputerIPMACDL(dlid,DBinfor,dlStatus) values('AllCLIENT',2,0)");
            // An empty file named for AllCLIENT in tmp0008 makes the tick take the all-clients
            // path.
            string file = "tmp_DMS/tmp0008/" + Guid.NewGuid().ToString("N") + "IP-AllCLIENT_ID_AllCLIENT.ini";
            File.WriteAllText(file, "");
            // A separate log lets the test search only this run's entries.
            Logger logger = new Logger(log);
            IpmacFileTimer timer = new IpmacFileTimer(15) { Logger = logger };
            try { Run(timer); }
            finally { timer.Stop(); logger.Close(); File.Delete(file); Scalar("delete from ComputerIPMACDL where dlid='AllCLIENT'"); }
            Assert.Equal("YES", Scalar("select IPDL from DMO_computer where id=@p0", dated));
            Assert.DoesNotContain("OnAutoAgent", File.ReadAllText(log));
        }

        // ---- S5 heartbeat ----

        [Fact]
        public void S5_HeartbeatIsEchoedAndSetsTheComputerAddress()
        {
            string id = NewComputer("127.0.0.9");
            // The reply echoes the id between the computerid markers.
            Assert.Equal("<computerid>" + id + "<computerid-END>", Uploads.Heartbeat("127.0.0.1", id));
            WaitFor(() => "127.0.0.1".Equals(Scalar("select computerip from DMO_computer where id=@p0", id)));
        }

        // ---- S6 console queries ----

        [Fact]
        public void S6_ConsoleIpDirectorySizeAndFtpReportAreAnswered()
        {
            string user = "cu-" + Guid.NewGuid();
            // Old rows are cleared first so the lookup finds only this binding.
            Scalar("delete from ConsoleUserIPBound where IP='127.0.0.1'; delete from ConsoleIP where ConsoleIP='192.0.2.7'");
            Scalar("insert into ConsoleUserIPBound(ConsoleUser_Idn,IP) values(@p0,'127.0.0.1'); insert into ConsoleIP(ConsoleIP,ConsoleUser_Idn) values('192.0.2.7',@p0)", user);
            Assert.Equal("<EOF>192.0.2.7<EOF>", Encoding.Default.GetString(Ask(Padded("<EOF>IPConsole<EOF>", 256))));
            string dir = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllBytes(Path.Combine(dir, "sub/a.bin"), new byte[1234]);
            // The file is nested in sub/, so the reported size includes files in subfolders.
            Assert.Equal("1234", callfunction.GetVDirinformationFilesSize("127.0.0.1", dir));
            // A random task id avoids clashing with rows from earlier runs.
            int task = new Random().Next(1000000, int.MaxValue);
            // No answer is read; Ask only checks that the server closes the connection.
            Ask(Padded("<taskid>" + task + "<taskid-END><STATUS>1<STATUS-END><filepath>a.zip<filepath-END><filedest>C:\\d<filedest-END>", 800), 0);
            WaitFor(() => "a.zip".Equals(Scalar("select FilePath from SV_TASK_DIS where SV_TASK_IDN=@p0", task)));
        }

        // ---- S7 file dispatch relay ----

        [Fact]
        public void S7_DispatchIsRelayedWithItsBodyToTheAgent()
        {
            byte[] body = Encoding.ASCII.GetBytes("package body " + Guid.NewGuid());
            CTranscation.IPANDFilePaths df = new CTranscation.IPANDFilePaths();
            df.clientip = "127.0.0.2";
            // The arguments give the source path, offset 0, the body length and the target folder;
            // the agent stores the file under the source file's name.
            df.filePaths = new CTranscation.FilePaths("C:\\pkg\\setup.txt", 0, body.Length, "C:\\DorbeBex\\DorbeBex_DM\\download", "", "", "");
            using (TcpClient c = new TcpClient("127.0.0.1", 15996))
            {
                NetworkStream ns = c.GetStream();
                byte[] head = Helper.StructToBytes(df);
                // The header struct has to serialise to 944 bytes, the length the server routes
                // on.
                Assert.Equal(944, head.Length);
                ns.Write(head, 0, head.Length);
                byte[] reply = new byte[1024];
                int got = 0, n;
                while (got < 132 && (n = ns.Read(reply, got, reply.Length - got)) > 0) got += n;
                Assert.Equal(1, BitConverter.ToInt32(reply, 128));
                ns.Write(body, 0, body.Length);
            }
            string kept = Path.Combine(fx.AgentDir, "files/setup.txt");
            // Waits until the whole body has arrived, not just until the file exists.
            WaitFor(() => File.Exists(kept) && File.ReadAllBytes(kept).Length == body.Length);
            Assert.Equal(body, File.ReadAllBytes(kept));
        }

        // ---- S8 licence and dongle: the checks stay in force (trial days: tests/Common C4) ----

        [Fact]
        public void S8_LicenceAndDongleAreRefused()
        {
            // The licence query must come back as "-2;-1;0".
            Assert.Equal("-2;-1;0", callfunction.GetLicenseInfo("127.0.0.1"));
            // The dongle count must come back as -1.
            Assert.Equal(-1, callfunction.GetDogNumDB("127.0.0.1"));
        }

        // ---- the length routing every message rests on ----

        [Fact]
        public void UnknownMessageLengthClosesTheConnection()
        {
            // Five bytes match no known length, so the server sends nothing and closes.
            Assert.Empty(Ask(Encoding.ASCII.GetBytes("hello"), 10));
        }
    }

    [Collection("Service")]
    public class ServiceHostTests
    {
        static void Call(object o, string method, params object[] args)
        {
            // Calls a non-public instance method by name.
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        [Fact]
        public void S1_StartCreatesFoldersAndListensStopStops()
        {
            Service1 service = new Service1();
            // OnStart runs with an empty argument array, as the service manager would pass.
            Call(service, "OnStart", new object[] { new string[0] });
            try
            {
                foreach (string dir in new[] { "tmp_DMS_log", "tmp_DMS/tmp0007", "tmp_DMS/tmp0008", "tmp_DMS/tmp0009" })
                    Assert.True(Directory.Exists(dir), dir);
                // The connection only succeeds if the service is listening on 15996.
                using (new TcpClient("127.0.0.1", 15996)) { }
            }
            finally
            {
                Call(service, "OnStop");
            }
            // The service logs to nordaRex_log.txt in the working directory; the test looks for
            // the message keys of start, stop and the SQL check.
            string log = File.ReadAllText("nordaRex_log.txt");
            Assert.Contains("G.TestSqlConnection.msg1", log);
            Assert.Contains("Service1.OnStart.msg3", log);
            Assert.Contains("TcpServer15996.Stop.msg1", log);
            // The OnStop entry must be the last thing in the log.
            Assert.EndsWith("Service1.OnStop.msg2  ********************************", log.TrimEnd());
        }

        [Fact]
        public void S9_ControlServiceWatchdogRunsUpToTheServiceManager()
        {
            TargetInvocationException e = Assert.Throws<TargetInvocationException>(() =>
                typeof(ControlServiceTimer).GetMethod("OnTimer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ControlServiceTimer(90), null));
            Assert.IsType<NotImplementedException>(e.InnerException);
            // The inner exception is a NotImplementedException thrown from GetServices.
            Assert.Equal("GetServices", e.InnerException.TargetSite.Name);
        }
    }
}
