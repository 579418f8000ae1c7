/*
 * Starts the controller UI: it reads command-line switches for UI language and debug logging, and
 * installs handlers that write uncaught exceptions to a file. It then runs the main form in a
 * loop, and starts a fresh form whenever the UI culture changed during the previous run.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

using IntelAmtControls;
using ManageabilityStack;

namespace SwitchboxPanel
{
	static class Program
	{
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
		{
            // Look for language and debug command
            foreach (String a in args)
            {
                // The prefix test ignores case, so "-L:fr-FR" sets the culture to "fr-FR". An
                // unknown culture name is ignored and the default culture stays.
                if ((a.Length > 3) && (String.Compare(a.Substring(0, 3), "-l:", true) == 0))
                {
                    // User wants us to be in a non-default language.
                    try { Thread.CurrentThread.CurrentUICulture = new CultureInfo(a.Substring(3)); }
                    catch (ArgumentException) { }
                }
                if (String.Compare(a, "-debug", true) == 0) AmtDebugForm.StartDebugLog("DebugLog-Controller.txt");
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Fail safe exception handlers
            Application.ThreadException += new ThreadExceptionEventHandler(ExceptionSink);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionEventSink);
            // This routes UI-thread exceptions to ExceptionSink instead of ending the process. It
            // has to be set before any form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException, true);

            CultureInfo OrigCul;
            do
            {
                // The culture is saved before each run, so a language change made inside MainForm
                // causes a new MainForm to start with the same arguments.
                OrigCul = Thread.CurrentThread.CurrentUICulture;
                Application.Run(new MainForm(args));  // Master form can recurse us until we're happy
            } while (!OrigCul.Equals(Thread.CurrentThread.CurrentUICulture));
        }


        public static void ExceptionSink(Object sender, ThreadExceptionEventArgs args)
        {
            AmtDebugForm.GenerateExceptionFile("Exceptions-Controller.txt", args.Exception.ToString(), AboutForm.VersionString);
        }

        public static void UnhandledExceptionEventSink(Object sender, UnhandledExceptionEventArgs args)
        {
            Exception E = (Exception)args.ExceptionObject;
            AmtDebugForm.GenerateExceptionFile("Exceptions-Controller.txt", E.ToString(), AboutForm.VersionString);
        }
    }
}
