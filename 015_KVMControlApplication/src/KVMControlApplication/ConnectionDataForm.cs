/*
 * Shows a read-only dialog of the current KVM connection settings. Scaling and both encodings come
 * from the caller. Host, color level, authentication and encryption are read from the
 * Configuration singleton. The authentication and encryption text is picked by UI culture.
 */
using System.Windows.Forms;
using System.Threading;
using Intel.Manageability.KVM;

namespace KVMControlApplication
{
    public partial class ConnectionDataForm : Form
    {
        /// <summary>
        /// The three strings are shown exactly as passed.
        /// </summary>
        public ConnectionDataForm(string scaling, string lastUseEncoding, string requestedEncoding)
        {
            InitializeComponent();
            
            // Has to run after InitializeComponent, because innerPane1 and the labels are created
            // there.
            innerPane1.SetTopLeftImage(global::KVMControlApplication.Properties.Resources.inner_pane_top_left_kvm_purple);

            amT_LableScalingValue.Text      = scaling;
            amT_LableLastUseEncodingValue.Text = lastUseEncoding;
            amT_LableRequestedEncodingValue.Text=requestedEncoding;
            amT_LableRemoteMachineValue.Text = Configuration.GetInstance().Basic.AmtHost;
            EnumObject<Configuration.COLOR_LEVEL> objColorLevel = new EnumObject<Configuration.COLOR_LEVEL>(Configuration.GetInstance().RFB.ColorLevel);
            amT_LableColorLevelValue.Text = objColorLevel.ToString();

            // Only the exact culture name "zh-CN" selects these strings; every other culture gets
            // the English branch.
            if (Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                string strRFB = "RFB 密码";
                if (Configuration.GetInstance().Basic.PortMode == Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION)
                    strRFB = "重定向";

                amT_LableAuthenticationValue.Text = strRFB;

                string strEncry = "没有加密";
                // TLS is shown only in redirection port mode with TlsEnable true. For example, RFB
                // password mode with TlsEnable true still shows the no-encryption text.
                if (Configuration.GetInstance().Basic.PortMode == Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION && Configuration.GetInstance().Basic.TlsEnable == true)
                    strEncry = "TLS";
                amT_LableEncryptionValue.Text = strEncry;
            }
            else
            {
                string strRFB = "RFB Password";
                if (Configuration.GetInstance().Basic.PortMode == Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION)
                    strRFB = "Redirection";

                amT_LableAuthenticationValue.Text = strRFB;

                string strEncry = "No Encryption";
                if (Configuration.GetInstance().Basic.PortMode == Configuration.KVM_PORT_MODE.KVM_PORT_MODE_REDIRECTION && Configuration.GetInstance().Basic.TlsEnable == true)
                    strEncry = "TLS";
                amT_LableEncryptionValue.Text = strEncry;
            }
        }
    }
}
