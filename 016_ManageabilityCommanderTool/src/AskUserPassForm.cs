/*
 * Modal credential prompt: set Username and Password before ShowDialog to prefill the boxes, and
 * read them back after it returns OK. The properties go straight to the text boxes and hold no
 * copy of their own.
 */
using System;
using System.Windows.Forms;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Asks for the user name and password a switchbox uses for one of its computers.
    /// </summary>
    public class AskUserPassForm : Form
    {
        private TextBox userTextBox = new TextBox();
        private TextBox passTextBox = new TextBox();

        /// <summary>
        /// Getters return whatever the box holds, empty when nothing was typed; values are not
        /// trimmed.
        /// </summary>
        public string Username { get { return userTextBox.Text; } set { userTextBox.Text = value; } }
        public string Password { get { return passTextBox.Text; } set { passTextBox.Text = value; } }

        public AskUserPassForm()
        {
            Text = "Credentials";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 100);
            Label l1 = new Label(), l2 = new Label();
            l1.Text = "Username"; l1.SetBounds(12, 15, 80, 20);
            l2.Text = "Password"; l2.SetBounds(12, 43, 80, 20);
            userTextBox.SetBounds(96, 12, 192, 20);
            passTextBox.SetBounds(96, 40, 192, 20);
            // Masks the typed password on screen; the Password property still returns the plain
            // text.
            passTextBox.UseSystemPasswordChar = true;
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(132, 70, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(213, 70, 75, 24);
            Controls.AddRange(new Control[] { l1, l2, userTextBox, passTextBox, ok, cancel });
            AcceptButton = ok; CancelButton = cancel;
        }
    }
}
