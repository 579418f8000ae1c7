/*
 * Dialog that collects a new watchdog agent for a computer. The agent id box starts with a freshly
 * generated GUID, the timeout starts at 120 and the recovery at 0. A FormClosing check holds the
 * dialog open on OK until the id parses as a GUID. GetAgent then converts the fields into an
 * AmtWatchdogAgent, with the id as the GUID's 16-byte array.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Builds a new watchdog agent: its description, agent id (a GUID) and its timeout and
    /// recovery intervals in seconds.
    /// </summary>
    public class AddWatchdogForm : Form
    {
        private TextBox descriptionTextBox = new TextBox();
        private TextBox idTextBox = new TextBox();
        private NumericUpDown timeoutUpDown = new NumericUpDown();
        private NumericUpDown recoveryUpDown = new NumericUpDown();

        public AddWatchdogForm(AmtSystem computer)
        {
            Text = "Add Watchdog - " + computer.HostName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 152);
            Label l1 = new Label(), l2 = new Label(), l3 = new Label(), l4 = new Label();
            l1.Text = "Description"; l1.SetBounds(12, 15, 90, 20);
            l2.Text = "Agent ID"; l2.SetBounds(12, 43, 90, 20);
            l3.Text = "Timeout"; l3.SetBounds(12, 71, 90, 20);
            l4.Text = "Recovery"; l4.SetBounds(12, 99, 90, 20);
            descriptionTextBox.SetBounds(108, 12, 200, 20);
            idTextBox.SetBounds(108, 40, 200, 20);
            idTextBox.Text = Guid.NewGuid().ToString();
            timeoutUpDown.SetBounds(108, 68, 80, 20);
            recoveryUpDown.SetBounds(108, 96, 80, 20);
            // Both intervals are capped at 65535, so the ushort casts in GetAgent cannot overflow.
            timeoutUpDown.Maximum = recoveryUpDown.Maximum = 65535;
            timeoutUpDown.Value = 120;
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(152, 124, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(233, 124, 75, 24);
            Controls.AddRange(new Control[] { l1, l2, l3, l4, descriptionTextBox, idTextBox, timeoutUpDown, recoveryUpDown, ok, cancel });
            AcceptButton = ok; CancelButton = cancel;
            // OK with an agent id that is not a GUID keeps the form open.
            FormClosing += delegate(object s, FormClosingEventArgs e) { Guid id; e.Cancel = DialogResult == DialogResult.OK && !Guid.TryParse(idTextBox.Text, out id); };
        }

        /// <summary>
        /// Only valid after the dialog closed with OK, because the closing check guarantees a
        /// parsable id then; with other text the Guid constructor throws a FormatException. An id
        /// typed with surrounding braces still works, since TryParse and the constructor accept the
        /// same formats.
        /// </summary>
        public AmtWatchdogAgent GetAgent()
        {
            AmtWatchdogAgent agent = new AmtWatchdogAgent();
            agent.AgentDescription = descriptionTextBox.Text;
            agent.AgentID = new Guid(idTextBox.Text).ToByteArray();
            agent.TimeoutInterval = (ushort)timeoutUpDown.Value;
            agent.RecoveryInterval = (ushort)recoveryUpDown.Value;
            return agent;
        }
    }
}
