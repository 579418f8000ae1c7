using System;
using System.IO;
using Depth.String;
using Xunit;

namespace DataWeb.Tests
{
    // W2: both senders hand the mail to an SMTP server on 127.0.0.1:25 (the sink of stubs/SmtpSink).
    public class MailTests : IClassFixture<MailTests.SinkOn25>
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "dataweb-mail-" + Guid.NewGuid().ToString("N"));

        /// <summary>The sink holds port 25 for this class's tests only (another test run may hold it for a moment).</summary>
        public class SinkOn25 : IDisposable
        {
            readonly SmtpSink.Sink sink;

            public SinkOn25()
            {
                for (int i = 0; sink == null; i++)
                    try { sink = new SmtpSink.Sink(25, Dir); }
                    catch (System.Net.Sockets.SocketException) when (i < 120) { System.Threading.Thread.Sleep(500); }
            }

            public void Dispose() { sink.Stop(); }
        }

        static string Received(string subject)
        {
            foreach (string f in Directory.GetFiles(Dir))
                if (File.ReadAllText(f).Contains(subject)) return File.ReadAllText(f);
            return null;
        }

        [Fact]
        public void SystemMailSends()
        {
            Assert.True(new systemMail("127.0.0.1", null, null).Send("ops@example.test", "dms@example.test", "disk full", "PC-7: C: 99%"));
            Assert.Contains("PC-7: C: 99%", Received("disk full"));
            Assert.False(new systemMail("127.0.0.1", null, null).Send("ops@example.test", "dms@example.test", "s", "b", "/no/such/file"));
        }

        [Fact]
        public void CdoSendsWithLogin()
        {
            // Outside a page the closing alert has no response to write to (the example runs it on a page).
            Assert.Throws<NullReferenceException>(() => Tester.CDOsendMail("127.0.0.1", "dms@example.test", "ops@example.test", "admin", "pw", "cdo-report", "<b>ok</b>"));
            string mail = Received("cdo-report");
            Assert.Contains("X-Auth-User: admin", mail);
            Assert.Contains("charset=gb2312", mail);
        }
    }
}
