/*
 * Read-only dialog showing a computer's audit log status. The constructor calls GetAuditLogStatus
 * once, synchronously, and writes the counts and free percentage into a label, or the returned
 * call status when no status came back.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// The audit log's state on a computer: record count, capacity and how much of it is free.
    /// </summary>
    public class AuditLogPolicyForm : Form
    {
        public AuditLogPolicyForm(AmtSystem computer)
        {
            Text = "Audit Log Policy - " + computer.HostName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 110);
            Label info = new Label();
            info.SetBounds(12, 12, 276, 60);
            AmtGeneralInfo.AmtAuditLogStatus status;
            AmtCallStatus r = computer.Info.GetAuditLogStatus(out status);
            // The out status, not the call result, decides which text is shown, so a non-null
            // status is displayed whatever r says.
            if (status != null) info.Text = string.Format("Records: {0}\r\nTotal records: {1}\r\nFree: {2} %", status.RecordCount, status.TotalCount, status.PercentageFree);
            else info.Text = "The audit log status could not be read (" + r + ").";
            Button ok = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(213, 78, 75, 24);
            Controls.AddRange(new Control[] { info, ok });
            // OK serves as both the accept and the cancel button, so Enter and Escape both close
            // the dialog with OK.
            AcceptButton = ok; CancelButton = ok;
        }
    }
}
