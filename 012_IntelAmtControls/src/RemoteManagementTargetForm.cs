/*
 * Builds a fixed-size modal dialog in code, with a caption and a text box for each of five
 * settings laid out in rows, and exposes what was typed through read-only properties. OK and
 * Cancel carry DialogResult values, so ShowDialog returns the button that was pressed, and the
 * properties then read their values straight from the text boxes.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// Asks where a computer behind a switchbox should open its remote management connection:
    /// the management server's host, port, account and the identity the computer gives.
    /// </summary>
    public class RemoteManagementTargetForm : Form
    {
        private TextBox hostTextBox = new TextBox(), portTextBox = new TextBox(), userTextBox = new TextBox(), passTextBox = new TextBox(), identityTextBox = new TextBox();

        public string Host { get { return hostTextBox.Text.Trim(); } }
        /// <summary>
        /// Falls back to 16992, the value the box starts with, when the text does not parse as an
        /// int; for example, an empty box or "abc" gives 16992.
        /// </summary>
        public int Port { get { int p; return int.TryParse(portTextBox.Text, out p) ? p : 16992; } }
        public string Username { get { return userTextBox.Text; } }
        public string Password { get { return passTextBox.Text; } }
        public string HostIdentity { get { return identityTextBox.Text; } }

        public RemoteManagementTargetForm(AmtSystem system)
        {
            Text = "Remote Management Connection - " + system.HostName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(330, 190);
            portTextBox.Text = "16992";
            identityTextBox.Text = system.HostName;
            passTextBox.UseSystemPasswordChar = true;
            int y = 12;
            // Each row is a caption and its box; y starts at 12 and grows by 28, so the fifth row
            // sits at 124 and ends at 144, above the buttons at 158.
            foreach (object[] row in new object[][] { new object[] { "Server", hostTextBox }, new object[] { "Port", portTextBox }, new object[] { "Username", userTextBox }, new object[] { "Password", passTextBox }, new object[] { "Host identity", identityTextBox } })
            {
                Label l = new Label();
                l.Text = (string)row[0];
                l.SetBounds(12, y + 3, 90, 20);
                ((TextBox)row[1]).SetBounds(108, y, 210, 20);
                Controls.Add(l);
                Controls.Add((TextBox)row[1]);
                y += 28;
            }
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(162, 158, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(243, 158, 75, 24);
            Controls.Add(ok); Controls.Add(cancel);
            AcceptButton = ok; CancelButton = cancel;
        }
    }
}
