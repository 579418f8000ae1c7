using System;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

namespace ResourceTranslator
{
	static class Program
	{
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
		{
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CultureInfo OrigCul;
            // MainForm closes itself to switch the UI language: run it again while the culture changed.
            do
            {
                OrigCul = Thread.CurrentThread.CurrentUICulture;
                Application.Run(new MainForm());
            } while (!OrigCul.Equals(Thread.CurrentThread.CurrentUICulture));
        }
    }
}
