/*
 * Builds an address and account dialog entirely in code, with fixed positions. Its properties read
 * from and write to the text boxes and check boxes directly, so a caller can preset fields before
 * showing the dialog and read them back after OK. The switched flag only decides whether the TLS
 * box is visible. The second constructor chains to the first with false and then fills in the host
 * name.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace IntelAmtControls
{
    /// <summary>
    /// Asks for an Intel AMT computer's address and account. A computer behind a switchbox or MPS
    /// (switched) also picks TLS; a found computer comes with its address filled in.
    /// </summary>
    public class AddSystemForm : Form
    {
        private TextBox hostTextBox = new TextBox();
        private TextBox userTextBox = new TextBox();
        private TextBox passTextBox = new TextBox();
        private CheckBox rememberCheckBox = new CheckBox();
        private CheckBox tlsCheckBox = new CheckBox();
        public IPHostEntry DnsHostEntry = null;

        /// <summary>
        /// Only the host name is trimmed; the user name and password come back exactly as typed.
        /// </summary>
        public string Hostname { get { return hostTextBox.Text.Trim(); } set { hostTextBox.Text = value; } }
        public string Username { get { return userTextBox.Text; } set { userTextBox.Text = value; } }
        public string Password { get { return passTextBox.Text; } set { passTextBox.Text = value; } }
        public bool RememberPassword { get { return rememberCheckBox.Checked; } set { rememberCheckBox.Checked = value; } }
        public bool UseTls { get { return tlsCheckBox.Checked; } set { tlsCheckBox.Checked = value; } }

        public AddSystemForm(bool switched)
        {
            Text = "Add Intel(R) AMT Computer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(330, 180);
            // y grows by 28 per text row, giving rows at 12, 40 and 68, then the remember box at
            // 96 and the TLS box at 120; the buttons sit at a fixed 148 within the 180 pixel
            // height.
            int y = 12;
            foreach (object[] row in new object[][] { new object[] { "Hostname", hostTextBox }, new object[] { "Username", userTextBox }, new object[] { "Password", passTextBox } })
            {
                Label l = new Label();
                l.Text = (string)row[0];
                // The label sits 3 pixels lower than its text box so that the texts line up.
                l.SetBounds(12, y + 3, 90, 20);
                ((TextBox)row[1]).SetBounds(108, y, 210, 20);
                Controls.Add(l);
                Controls.Add((TextBox)row[1]);
                y += 28;
            }
            // The user name starts as "admin" and remember password starts checked, unless the
            // caller overwrites them through the properties.
            userTextBox.Text = "admin";
            passTextBox.UseSystemPasswordChar = true;
            rememberCheckBox.Text = "Remember password";
            rememberCheckBox.Checked = true;
            rememberCheckBox.SetBounds(108, y, 210, 20);
            Controls.Add(rememberCheckBox);
            y += 24;
            tlsCheckBox.Text = "Use TLS";
            tlsCheckBox.SetBounds(108, y, 210, 20);
            // When the box is hidden, UseTls still reads its Checked state, which stays false
            // unless it is set through the property.
            tlsCheckBox.Visible = switched;
            Controls.Add(tlsCheckBox);
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(162, 148, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(243, 148, 75, 24);
            Controls.Add(ok); Controls.Add(cancel);
            AcceptButton = ok; CancelButton = cancel;
        }

        /// <summary>
        /// This constructor chains to the one taking false, so the TLS box stays hidden.
        /// </summary>
        public AddSystemForm(string hostname) : this(false)
        {
            Hostname = hostname;
        }
    }
}
