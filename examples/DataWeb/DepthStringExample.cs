// 003 Depth.String: W2 mail, from a page as the web console sends it (Tester.CDOsendMail ends
// with a script alert). Mail goes to the SMTP server on 127.0.0.1 (stubs/SmtpSink).
using System;
using System.Web.UI;
using Depth.String;

namespace DataWeb
{
    public static class DepthStringExample
    {
        public class W2Page : Page
        {
            protected override void OnLoad(EventArgs e)
            {
                systemMail mail = new systemMail("127.0.0.1", "admin", "secret");
                Response.Write("systemMail.Send: " + mail.Send("ops@example.test", "dms@example.test", "Inventory done", "12 computers scanned") + "\n");
                Tester.CDOsendMail("127.0.0.1", "dms@example.test", "ops@example.test", "admin", "secret", "报告", "<b>2 computers offline</b>");
                Response.Write("\nTester.CDOsendMail: sent\n");
            }
        }
    }
}
