using System;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

using IntelAmtControls;
using ManageabilityStack;

namespace ManageabilityCommanderTool
{
	static class Program
	{
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
		{
            // MainForm reads the first two letters of the UI culture's name: give it a named culture.
            if (Thread.CurrentThread.CurrentUICulture.Name.Length < 2) Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            foreach (String a in args)
            {
                if ((a.Length > 3) && (String.Compare(a.Substring(0, 3), "-l:", true) == 0))
                {
                    try { Thread.CurrentThread.CurrentUICulture = new CultureInfo(a.Substring(3)); }
                    catch (ArgumentException) { }
                }
                if (String.Compare(a, "-debug", true) == 0) AmtDebugForm.StartDebugLog("DebugLog-Commander.txt");
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Fail safe exception handlers
            Application.ThreadException += new ThreadExceptionEventHandler(ExceptionSink);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionEventSink);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

            CultureInfo OrigCul;
            // MainForm closes itself to switch the UI language: run it again while the culture changed.
            do
            {
                OrigCul = Thread.CurrentThread.CurrentUICulture;
                Application.Run(new MainForm(args));
            } while (!OrigCul.Equals(Thread.CurrentThread.CurrentUICulture));
        }

        public static void ExceptionSink(Object sender, ThreadExceptionEventArgs args)
        {
            AmtDebugForm.GenerateExceptionFile("Exceptions-Commander.txt", args.Exception.ToString(), AboutForm.VersionString);
        }

        public static void UnhandledExceptionEventSink(Object sender, UnhandledExceptionEventArgs args)
        {
            AmtDebugForm.GenerateExceptionFile("Exceptions-Commander.txt", args.ExceptionObject.ToString(), AboutForm.VersionString);
        }
    }
}
