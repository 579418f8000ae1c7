/*
 * Dialog that collects a new circuit breaker filter for one computer. The constructor lays out a
 * name box, a two-entry direction list and a profile check box, and GetFilter reads them back into
 * a CircuitBreakerFilterType. The computer is used only for its host name in the title. Read
 * GetFilter after ShowDialog returns OK; the dialog itself does not send the filter anywhere.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;
using common.amt.CircuitBreaker;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Builds a new circuit breaker filter: its name, direction and profile.
    /// </summary>
    public class AddFilterForm : Form
    {
        private TextBox nameTextBox = new TextBox();
        private ComboBox directionComboBox = new ComboBox();
        private CheckBox profileCheckBox = new CheckBox();

        public AddFilterForm(AmtSystem computer)
        {
            Text = "Add Filter - " + computer.HostName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 132);
            Label l1 = new Label(), l2 = new Label();
            l1.Text = "Name"; l1.SetBounds(12, 15, 90, 20);
            l2.Text = "Direction"; l2.SetBounds(12, 43, 90, 20);
            nameTextBox.SetBounds(108, 12, 200, 20);
            directionComboBox.SetBounds(108, 40, 120, 20);
            // DropDownList keeps the user from typing, so once the first entry is selected below,
            // SelectedIndex stays 0 or 1 and the uint cast in GetFilter never sees -1.
            directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The index is the filter direction: 0 transmit, 1 receive.
            directionComboBox.Items.AddRange(new object[] { "Transmit", "Receive" });
            directionComboBox.SelectedIndex = 0;
            profileCheckBox.Text = "Profile"; profileCheckBox.SetBounds(108, 68, 200, 20);
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(152, 100, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(233, 100, 75, 24);
            Controls.AddRange(new Control[] { l1, l2, nameTextBox, directionComboBox, profileCheckBox, ok, cancel });
            AcceptButton = ok; CancelButton = cancel;
        }

        /// <summary>
        /// Builds a fresh filter from the controls on each call. The name is taken as typed, empty
        /// included, and the direction is the list index, so Receive gives FilterDirection 1.
        /// </summary>
        public CircuitBreakerFilterType GetFilter()
        {
            CircuitBreakerFilterType filter = new CircuitBreakerFilterType();
            filter.FilterName = nameTextBox.Text;
            filter.FilterDirection = (uint)directionComboBox.SelectedIndex;
            filter.FilterProfile = profileCheckBox.Checked;
            return filter;
        }
    }
}
