/*
 * Lets the user edit the HTTP and SOCKS proxy settings held by the shared configuration object
 * that GetInstance returns. The constructor fills the text boxes from that object and OK writes
 * them back. Clear only resets the boxes, so the configuration keeps its values until OK is
 * pressed. Port boxes take only text that parses as an unsigned 16-bit number: other text is
 * reverted when the box is validated and skipped when saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AMT_SW_GUI;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Resources;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;

namespace KVMControlApplication
{
    public partial class CIRAConnectionSettings : Form
    {
        public CIRAConnectionSettings()
        {
            InitializeComponent();
            // LoadSettings must run after InitializeComponent, because the text boxes it fills are
            // created there.
            LoadSettings();
            this.innerPane1.SetTopLeftImage(Properties.Resources.inner_pane_top_left_kvm_purple);
        }

        private void LoadSettings()
        {
            textBoxHostHttp.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyHostHttp;
            textBoxUsernameHttp.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyUsernameHttp;
            textBoxPasswordHttp.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPasswordHttp;
            textBoxPortHttp.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortHttp.ToString();

            textBoxHostSocks.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyHostSocks;
            textBoxUsernameSocks.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyUsernameSocks;
            textBoxPasswordSocks.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPasswordSocks;
            textBoxPortSocks.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortSocks.ToString();
        }

        /// <summary>
        /// Runs as the dialog closes with DialogResult.OK, which the designer sets on this button.
        /// Host, username and password are copied exactly as typed, empty text included.
        /// </summary>
        private void amT_ButtonOK_Click(object sender, EventArgs e)
        {
            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyHostHttp = textBoxHostHttp.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyUsernameHttp = textBoxUsernameHttp.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPasswordHttp = textBoxPasswordHttp.Text;
            
            ushort proxyPortHttp;
            // A port is stored only if it parses. "8080" is saved, while "", "abc" or "70000"
            // (above 65535) leave the stored port unchanged.
            if (ushort.TryParse(textBoxPortHttp.Text, out proxyPortHttp))
                Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortHttp = proxyPortHttp;

            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyHostSocks = textBoxHostSocks.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyUsernameSocks = textBoxUsernameSocks.Text;
            Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPasswordSocks = textBoxPasswordSocks.Text;

            ushort proxyPortSocks;
            if (ushort.TryParse(textBoxPortSocks.Text, out proxyPortSocks))
                Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortSocks = proxyPortSocks;
        }

        /// <summary>
        /// The port boxes get the ProxySettings default ports, and the other boxes are emptied.
        /// None of this reaches the configuration unless OK is clicked afterwards.
        /// </summary>
        private void amT_ButtonClear_Click(object sender, EventArgs e)
        {
            textBoxHostHttp.Text = System.String.Empty;
            textBoxPortHttp.Text = Intel.Manageability.KVM.Configuration.ProxySettings.DEFAULT_PROXY_HTTP_PORT.ToString();
            textBoxUsernameHttp.Text = System.String.Empty;
            textBoxPasswordHttp.Text = System.String.Empty;

            textBoxHostSocks.Text = System.String.Empty;
            textBoxPortSocks.Text = Intel.Manageability.KVM.Configuration.ProxySettings.DEFAULT_PROXY_SOCKS_PORT.ToString();
            textBoxUsernameSocks.Text = System.String.Empty;
            textBoxPasswordSocks.Text = System.String.Empty;
        }

        /// <summary>
        /// The button's DialogResult.Cancel closes the dialog, so no settings are written.
        /// </summary>
        private void amT_ButtonCancel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// e.Cancel is never set, so focus always moves on. Text that does not parse is replaced by
        /// the stored port, so "abc" becomes the port last saved.
        /// </summary>
        private void textBoxPortHttp_Validating(object sender, CancelEventArgs e)
        {
            ushort proxyPortHttp;
            if (!ushort.TryParse(textBoxPortHttp.Text, out proxyPortHttp))
            {
                textBoxPortHttp.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortHttp.ToString();
            }
        }
        
        /// <summary>
        /// Same rule as the HTTP port box, applied to the SOCKS port.
        /// </summary>
        private void textBoxPortSocks_Validating(object sender, CancelEventArgs e)
        {
            ushort proxyPortSocks;
            if (!ushort.TryParse(textBoxPortSocks.Text, out proxyPortSocks))
            {
                textBoxPortSocks.Text = Intel.Manageability.KVM.Configuration.GetInstance().Proxy.ProxyPortSocks.ToString();
            }
        }


    }
}
