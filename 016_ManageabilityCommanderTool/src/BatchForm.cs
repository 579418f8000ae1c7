/*
 * Non-modal window for sending one power command to many computers. The constructor lists every
 * computer found under the main form's root node and pre-checks those connected at that moment.
 * The Send handler maps the chosen entry to a command byte and calls SendRemoteControl on each
 * checked computer in turn, appending one result line per computer.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Batch remote control: sends one power command to each checked computer of the list.
    /// </summary>
    public class BatchForm : Form
    {
        private CheckedListBox systemsListBox = new CheckedListBox();
        private ComboBox commandComboBox = new ComboBox();
        private ListBox resultListBox = new ListBox();
        // The remote control commands: reset, power up, power down, power cycle.
        private static readonly byte[] commands = { 0x11, 0x12, 0x10, 0x13 };

        public BatchForm(MainForm mainform)
        {
            Text = "Batch Remote Control";
            ClientSize = new System.Drawing.Size(420, 330);
            systemsListBox.SetBounds(12, 12, 396, 150);
            systemsListBox.CheckOnClick = true;
            // In single-host mode the main form has no root node, so the list stays empty.
            if (mainform.rootNode != null)
                foreach (AmtSystem s in Utils.GetNodeTagsofType(mainform.rootNode, typeof(AmtSystem)))
                    systemsListBox.Items.Add(new DropDownItem(s.HostName, 0, s), s.State == AmtSystemObjState.Connected);
            commandComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            commandComboBox.Items.AddRange(new object[] { "Power up", "Power down", "Reset", "Power cycle" });
            commandComboBox.SelectedIndex = 0;
            commandComboBox.SetBounds(12, 170, 200, 20);
            Button send = new Button();
            send.Text = "Send";
            send.SetBounds(220, 169, 75, 24);
            send.Click += new EventHandler(sendButton_Click);
            resultListBox.SetBounds(12, 200, 396, 118);
            Controls.AddRange(new Control[] { systemsListBox, commandComboBox, send, resultListBox });
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // The command byte is taken from commands at the chosen entry's index, so both lists
            // must keep the same length and order.
            byte command = commands[commandComboBox.SelectedIndex];
            foreach (DropDownItem item in systemsListBox.CheckedItems)
            {
                AmtSystem s = (AmtSystem)item.Tag;
                // A computer without a remote control service is not called and reports
                // CALL_SKIPPED. Calls run one after another on the UI thread, and results
                // accumulate across clicks.
                AmtCallStatus r = (s.Remote == null) ? AmtCallStatus.CALL_SKIPPED : s.Remote.SendRemoteControl(command, 0, 0, 0, 0, 0);
                resultListBox.Items.Add(s.HostName + ": " + commandComboBox.Text + ", " + r);
            }
        }
    }
}
