using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace IntelAmtControls
{
    /// <summary>
    /// The About box of the tools (ResourceTranslator, SwitchboxPanel, Manageability Commander), with the
    /// version string, the web links of their Help menus and the branding images they show.
    /// </summary>
    public class AboutForm : Form
    {
        // The code names no page of its own for news, downloads or forums: each link opens the maker's site.
        private const string NewsLink = "https://www.intel.com/";
        private const string DownloadsLink = "https://www.intel.com/";
        private const string ForumsLink = "https://www.intel.com/";

        private Label productLabel;
        private Label subLabel;
        private Label versionLabel;
        private Button okButton;

        /// <summary>
        /// Major.minor version of the running program, e.g. "1.02".
        /// </summary>
        public static string VersionString
        {
            get
            {
                Assembly a = Assembly.GetEntryAssembly();
                if (a == null) a = typeof(AboutForm).Assembly;
                Version v = a.GetName().Version;
                return String.Format("{0}.{1:00}", v.Major, v.Minor);
            }
        }

        public static void GotoNews() { OpenLink(NewsLink); }
        public static void GotoDownloads() { OpenLink(DownloadsLink); }
        public static void GotoForums() { OpenLink(ForumsLink); }

        private static void OpenLink(string link)
        {
            try
            {
                Process.Start(link);
            }
            catch (Win32Exception)
            {
                // no web browser on this machine: show the link instead
                MessageBox.Show(link, "Link", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Shows Branding\file of the program's folder in the picture box, when that file is there.
        /// </summary>
        public static void RebrandImage(PictureBox box, string file)
        {
            string path = Path.Combine(Path.Combine(Application.StartupPath, "Branding"), file);
            if (File.Exists(path)) box.Image = Image.FromFile(path);
        }

        public AboutForm(string product, string sub)
        {
            this.productLabel = new Label();
            this.productLabel.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.productLabel.Text = product;
            this.productLabel.SetBounds(16, 16, 360, 28);
            this.subLabel = new Label();
            this.subLabel.Text = sub;
            this.subLabel.SetBounds(16, 48, 360, 20);
            this.versionLabel = new Label();
            this.versionLabel.Text = "Version " + VersionString;
            this.versionLabel.SetBounds(16, 72, 360, 20);
            this.okButton = new Button();
            this.okButton.Text = "OK";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.SetBounds(300, 104, 76, 24);

            this.ClientSize = new Size(392, 140);
            this.Controls.AddRange(new Control[] { productLabel, subLabel, versionLabel, okButton });
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = product;
        }
    }
}
