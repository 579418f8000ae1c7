/*
 * Shows the static AmtSystem.HttpTimeout in a spin box and writes the value back only when OK is
 * clicked.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// The stack's advanced settings: the HTTP timeout of the calls to the devices.
    /// </summary>
    public class AdvancedPropertiesForm : Form
    {
        private NumericUpDown timeoutUpDown = new NumericUpDown();

        public AdvancedPropertiesForm()
        {
            Text = "Advanced Properties";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 80);
            Label l = new Label();
            l.Text = "HTTP timeout (s)";
            l.SetBounds(12, 15, 130, 20);
            // Maximum is set before Value because a Value outside the range throws
            // ArgumentOutOfRangeException; the minimum stays at the default of 0.
            timeoutUpDown.Maximum = 600;
            // The stored timeout is clamped into the range, so 900 shows as 600 and -5 shows as 0.
            timeoutUpDown.Value = Math.Min(timeoutUpDown.Maximum, Math.Max(0, AmtSystem.HttpTimeout));
            timeoutUpDown.SetBounds(150, 12, 138, 20);
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(132, 48, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(213, 48, 75, 24);
            // The value is written on the OK click only, so Cancel or Escape leaves the shared
            // timeout unchanged.
            ok.Click += delegate { AmtSystem.HttpTimeout = (int)timeoutUpDown.Value; };
            Controls.AddRange(new Control[] { l, timeoutUpDown, ok, cancel });
            AcceptButton = ok; CancelButton = cancel;
        }
    }
}
