/*
 * Entry point that reads an optional host, user, password and help type from the command line and
 * shows the console form with them. It runs a remote session form only if the console form closed
 * with DialogResult.OK. Any exception shows its message in a box and ends the process with exit
 * code 1.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace KVMControlApplication
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                string host = "";
                string user = "";
                string password = "";
                string help_type = "0";

                // Prefixes match case-insensitively and need at least one character after them. A
                // later argument with the same prefix overrides an earlier one, so -U:admin sets
                // user to admin.
                foreach (string cmd in args)
                {
                    if ((cmd.Length > 3) && (String.Compare(cmd.Substring(0, 3), "-h:", true) == 0)) host = cmd.Substring(3);
                    if ((cmd.Length > 3) && (String.Compare(cmd.Substring(0, 3), "-u:", true) == 0)) user = cmd.Substring(3);
                    if ((cmd.Length > 3) && (String.Compare(cmd.Substring(0, 3), "-p:", true) == 0)) password = cmd.Substring(3);
                    if ((cmd.Length > 10) && (String.Compare(cmd.Substring(0, 10), "-helptype:", true) == 0)) help_type = cmd.Substring(10);
                }
                KVMConsoleForm consoleForm = new KVMConsoleForm(KVMConsoleForm.FormStartType.MainScreen, host, user, password, help_type);
                Application.Run(consoleForm);
                if (DialogResult.OK == consoleForm.DialogResult)
                {
                    // Start the KVM session
                    RemoteSessionForm sessionForm = new RemoteSessionForm(help_type);
                    Application.Run(sessionForm);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                System.Environment.Exit(1);
            }
        }
    }
}
