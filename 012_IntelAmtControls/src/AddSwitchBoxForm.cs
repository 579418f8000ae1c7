using System;
using System.Windows.Forms;

namespace IntelAmtControls
{
    /// <summary>
    /// Asks for a switchbox's address (host or host:port) and account.
    /// </summary>
    public class AddSwitchBoxForm : Form
    {
        private AddSystemForm fields = new AddSystemForm(false);

        public string Hostname { get { return fields.Hostname; } set { fields.Hostname = value; } }
        public string Username { get { return fields.Username; } set { fields.Username = value; } }
        public string Password { get { return fields.Password; } set { fields.Password = value; } }
        public bool RememberPassword { get { return fields.RememberPassword; } set { fields.RememberPassword = value; } }

        public AddSwitchBoxForm()
        {
            // The same fields as for a computer: move them over from the computer dialog.
            Text = "Add Switchbox";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = fields.ClientSize;
            while (fields.Controls.Count > 0) Controls.Add(fields.Controls[0]);
            foreach (Control c in Controls)
                if (c is Button && ((Button)c).DialogResult == DialogResult.OK) AcceptButton = (Button)c;
                else if (c is Button) CancelButton = (Button)c;
        }
    }
}
