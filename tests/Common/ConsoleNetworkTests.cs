/*
 * Runs console-side network tests against a live relay, a TcpServer15996 and an AgentServer, all
 * started once by a shared fixture. The fixture gives Com, SystemMaintenance and the server one
 * Logger, creates the working folder, and starts the agent, the relay and then the server; Dispose
 * stops them in reverse. Each test builds CControlOrder objects aimed at the agent's address. It
 * checks the returned tag, the list views and status bar, the files the agent writes under
 * AgentDir, and the files written under Application.StartupPath.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Agent;
using common;
using DMS.Common;
using nordaRex;
using Relay;
using Xunit;

namespace Tests.Common
{
    /// <summary>The relay (15999) and nordaRex (15996) on 127.0.0.1, an agent stand-in on 127.0.0.4:
    /// the ports are fixed in the code, so these tests run alone.</summary>
    [CollectionDefinition("Console network", DisableParallelization = true)]
    public class ConsoleNetworkCollection { }

    public class ConsoleNetworkFixture : IDisposable
    {
        /// <summary>
        /// Used both as the AgentServer's bind address and as the target of every CControlOrder, so
        /// what the console sends lands in AgentDir.
        /// </summary>
        public const string Agent = "127.0.0.4";
        /// <summary>
        /// A fresh Guid per fixture keeps commands.log and replies from earlier runs out of this
        /// run's assertions.
        /// </summary>
        public readonly string AgentDir = Path.Combine(Path.GetTempPath(), "agent-" + Guid.NewGuid());
        readonly AgentServer agent;
        readonly RelayServer relay = new RelayServer(15999, Path.Combine(Path.GetTempPath(), "relay-" + Guid.NewGuid()));
        readonly TcpServer15996 server = new TcpServer15996();

        public ConsoleNetworkFixture()
        {
            // One log file is shared by the three components, so their entries interleave in one
            // place.
            Logger log = new Logger(Path.GetTempFileName());
            Com.Logger = log;
            SystemMaintenance.Logger = log;
            server.Logger = log;
            // Relative to the current directory; ServiceFixture creates the same folder.
            Directory.CreateDirectory("tmp_DMS/tmp0008");
            agent = new AgentServer(Agent, AgentDir);
            agent.Start();
            relay.Start();
            // Start is tried once, whereas ServiceFixture retries it for up to about 30 s.
            bool up = server.Start();
            if (!up) Dispose();   // no Dispose after a failed constructor: free the ports here
            Assert.True(up);
        }

        public void Dispose()
        {
            // Stops in the reverse of the start order.
            server.Stop();
            relay.Stop();
            agent.Stop();
        }
    }

    [Collection("Console network")]
    public class ConsoleNetworkTests : IClassFixture<ConsoleNetworkFixture>
    {
        readonly ConsoleNetworkFixture fx;
        public ConsoleNetworkTests(ConsoleNetworkFixture fx) { this.fx = fx; }

        [Fact]
        public void C1_ControlCommandReachesAgentAndStatusComesBack()
        {
            CControlOrder co = new CControlOrder(new[] { ConsoleNetworkFixture.Agent, "127.0.0.5" }, CConvertControl.ConverOrder("115"), "guid-c1", "127.0.0.1");
            co.ControlHost();
            Assert.Equal(new[] { 1, 0 }, CConvertControl.ConverTagMessage(co.Tag));
            // The agent's log line has to carry the command code and the guid passed in, each
            // between pipes.
            Assert.Contains("|6400|guid-c1|", File.ReadAllText(Path.Combine(fx.AgentDir, "commands.log")));
        }

        [Fact]
        public void C2_AgentListsAreFetchedIntoFilesAndListViews()
        {
            // Canned answers are stored under replies/, one file per command code used below.
            Directory.CreateDirectory(fx.AgentDir + "/replies");
            // game.exe comes before the [Current Run Process] section and carries a forbid entry,
            // so it is expected in the hack list, while run.exe after that section is expected in
            // the main list with its description.
            File.WriteAllText(fx.AgentDir + "/replies/6413", "[game.exe]\r\nFileDescription=A game\r\nforbid=08:00\r\n[Current Run Process]\r\n[run.exe]\r\nFileDescription=Runner\r\n");
            File.WriteAllText(fx.AgentDir + "/replies/6414", "d1;admin;logon;PC-1\r\nno separator\r\nd2;admin;logoff;PC-1\r\n");
            File.WriteAllText(fx.AgentDir + "/replies/6456", "<html>sites</html>");
            StatusBar status = new StatusBar();
            // GroupSoft writes to Panels[2], so at least three panels must exist.
            for (int i = 0; i < 3; i++) status.Panels.Add("");
            ListView list = new ListView(), hack = new ListView();
            new CControlOrder("6413", ConsoleNetworkFixture.Agent, status, list, hack, null, "127.0.0.1").Soft();
            Assert.Equal("game.exe", hack.Items[0].Text);
            Assert.Equal("run.exe", list.Items[0].Text);
            Assert.Equal("Runner", list.Items[0].SubItems[1].Text);
            // With bSoft off, the 6414 reply is read as ';'-separated records, and the third field
            // of "d1;admin;logon;PC-1" becomes SubItems[2].
            CControlOrder log = new CControlOrder("6414", ConsoleNetworkFixture.Agent, status, list, hack, null, "127.0.0.1") { bSoft = false };
            log.Soft();
            Assert.Single(list.Items);   // records stop at the first line without ';'
            Assert.Equal("logon", list.Items[0].SubItems[2].Text);
            new CControlOrder("6456", ConsoleNetworkFixture.Agent, status, list, hack, null, "127.0.0.1").GetSiteFile();
            // The site page is saved under Record/SiteFile, named after the agent address with an
            // .html extension.
            Assert.Equal("<html>sites</html>", File.ReadAllText(Path.Combine(Application.StartupPath, "Record/SiteFile/" + ConsoleNetworkFixture.Agent + ".html")));
            // A group fetch stopped before its last host says so.
            new CControlOrder("6413", new System.Collections.ArrayList { ConsoleNetworkFixture.Agent, "127.0.0.5" }, status, list, hack, null) { stopgetsoftGen = true }.GroupSoft();
            // stopgetsoftGen is set before GroupSoft runs, so the fetch stops early and the third
            // panel shows the stopGet resource text.
            Assert.Equal(PublicResource.ResourceLib.GetString("CControlOrder.stopGet", typeof(PublicResource.CommonFrm)), status.Panels[2].Text);
        }

        [Fact]
        public void C4_ServerQueriesAnswerWithChecksInForce()
        {
            CInstallTime trial = new CInstallTime(0);
            // The expected value is the trial day count when the install-time check grants access,
            // otherwise -1.
            Assert.Equal(trial.Access ? trial.Day : -1, callfunction.GetDatenumDB("127.0.0.1"));
        }
    }
}
