// Example program for the data and web libraries, which have no caller in this repo: it calls
// them the way the console forms and the web pages would. Usage: mono DataWeb.exe JOB...
// (C9 C10 C11 C12 W1 W2 W3 W4 W5 W6; none = all). C9-C12 need the SQL Server stand-in; W2 an
// SMTP server on 127.0.0.1:25 (stubs/SmtpSink); W5 creates the use-count folder as the installer would.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;

namespace DataWeb
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            string[] jobs = args.Length > 0 ? args : new[] { "C9", "C10", "C11", "C12", "W1", "W2", "W3", "W4", "W5", "W6" };
            foreach (string job in jobs)
            {
                Console.WriteLine("== " + job);
                switch (job)
                {
                    case "C9": DataAccessExample.C9(); break;
                    case "C10": DataAccessExample.C10(); break;
                    case "C11": BusinessControlExample.C11(); break;
                    case "C12": WebExample.C12(); break;
                    case "W1": Console.WriteLine(RunPage("W1", typeof(DepthWebComponentExample.W1Page))); break;
                    case "W2": Console.WriteLine(RunPage("W2", typeof(DepthStringExample.W2Page))); break;
                    case "W3": DepthWebComponentExample.W3(); break;
                    case "W4": DepthWebComponentExample.W4(); break;
                    case "W5": DepthWebComponentExample.W5(); break;
                    case "W6": DepthWebComponentExample.W6(); break;
                    default: Console.WriteLine("unknown job"); return 1;
                }
            }
            return 0;
        }

        /// <summary>Runs a page class as ASP.NET would (in-process host over this program's folder) and returns its output.</summary>
        public static string RunPage(string name, Type page)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            foreach (string file in Directory.GetFiles(dir, "*.dll").Concat(new[] { typeof(Program).Assembly.Location }))
            {
                string copy = Path.Combine(dir, "bin", Path.GetFileName(file));
                if (File.GetLastWriteTimeUtc(copy) < File.GetLastWriteTimeUtc(file)) File.Copy(file, copy, true);
            }
            File.WriteAllText(Path.Combine(dir, name + ".aspx"), "<%@ Page Language=\"C#\" Inherits=\"" + page.FullName + "\" %>");
            PageHost host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", dir);
            return host.Run(name + ".aspx");
        }
    }

    public class PageHost : MarshalByRefObject
    {
        public string Run(string page)
        {
            StringWriter output = new StringWriter();
            HttpRuntime.ProcessRequest(new Utf8WorkerRequest(page, output));
            return output.ToString();
        }

        class Utf8WorkerRequest : SimpleWorkerRequest
        {
            readonly TextWriter output;
            public Utf8WorkerRequest(string page, TextWriter output) : base(page, "", output) { this.output = output; }
            public override void SendResponseFromMemory(byte[] data, int length) { output.Write(System.Text.Encoding.UTF8.GetString(data, 0, length)); }
        }
    }
}
