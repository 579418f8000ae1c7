/*
 * A modal dialog that copies the two certificate paths and the password from the shared
 * Configuration instance into its text boxes when it is built, lets the user edit, clear or browse
 * for them, and copies them back only when OK is clicked. Clear and Browse change only the text
 * boxes, so closing with Cancel leaves the configuration as it was loaded.
 */
using System;
using System.Windows.Forms;

namespace KVMControlApplication
{
    /// <summary>
    /// The TLS certificate settings: the trusted root certificate and the personal (client)
    /// certificate in PEM files, and the personal certificate's password. OK writes them into
    /// Configuration.Certificate.
    /// </summary>
    public partial class TLSConnectionSettings : Form
    {
        public TLSConnectionSettings()
        {
            // InitializeComponent must run first, because LoadSettings writes into the text boxes
            // it creates.
            InitializeComponent();
            LoadSettings();
            this.innerPane1.SetTopLeftImage(Properties.Resources.inner_pane_top_left_kvm_purple);
        }

        private void LoadSettings()
        {
            textBoxRootCertificate.Text = Intel.Manageability.KVM.Configuration.GetInstance().Certificate.RootCertificate;
            textBoxPersonalCertificate.Text = Intel.Manageability.KVM.Configuration.GetInstance().Certificate.PersonalCertificate;
            textBoxPersonalCertificatePwd.Text = Intel.Manageability.KVM.Configuration.GetInstance().Certificate.PersonalCertificatePwd;
        }

        /// <summary>
        /// The OK button's DialogResult closes the form after this handler, so the values are
        /// stored before the dialog returns to its caller.
        /// </summary>
        private void amT_ButtonOK_Click(object sender, EventArgs e)
        {
            Intel.Manageability.KVM.Configuration.GetInstance().Certificate.RootCertificate = textBoxRootCertificate.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Certificate.PersonalCertificate = textBoxPersonalCertificate.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Certificate.PersonalCertificatePwd = textBoxPersonalCertificatePwd.Text;
        }

        /// <summary>
        /// Only the boxes are emptied; the empty strings reach the configuration only if OK
        /// follows.
        /// </summary>
        private void amT_ButtonClear_Click(object sender, EventArgs e)
        {
            textBoxRootCertificate.Text = string.Empty;
            textBoxPersonalCertificate.Text = string.Empty;
            textBoxPersonalCertificatePwd.Text = string.Empty;
        }

        /// <summary>
        /// Opens the file dialog at the box's current path and replaces the text only when the
        /// dialog returns OK, so cancelling keeps the old value.
        /// </summary>
        private void Browse(TextBox target)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Certificate files (*.pem;*.cer;*.crt)|*.pem;*.cer;*.crt|All files (*.*)|*.*";
                dialog.FileName = target.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void amT_InnerButtonRootCertificate_Click(object sender, EventArgs e)
        {
            Browse(textBoxRootCertificate);
        }

        private void amT_InnerButtonPersonalCertificate_Click(object sender, EventArgs e)
        {
            Browse(textBoxPersonalCertificate);
        }
    }
}
