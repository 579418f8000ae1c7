/*
 * Dialog that collects a new circuit breaker policy. The constructor reads the computer's current
 * filters through its circuit breaker and lists them with check boxes, and GetPolicy turns the
 * name, precedence and checked filters into a CircuitBreakerPolicyType. The filters are read once,
 * when the form is built, so filters added later do not appear. Call GetPolicy after ShowDialog
 * returns OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ManageabilityStack;
using common.amt.CircuitBreaker;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Builds a new circuit breaker policy: its name, precedence and the computer's filters it uses.
    /// </summary>
    public class AddPolicyForm : Form
    {
        private TextBox nameTextBox = new TextBox();
        private NumericUpDown precedenceUpDown = new NumericUpDown();
        private CheckedListBox filtersListBox = new CheckedListBox();

        public AddPolicyForm(AmtSystem computer)
        {
            Text = "Add Policy - " + computer.HostName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 260);
            Label l1 = new Label(), l2 = new Label(), l3 = new Label();
            l1.Text = "Name"; l1.SetBounds(12, 15, 90, 20);
            l2.Text = "Precedence"; l2.SetBounds(12, 43, 90, 20);
            l3.Text = "Filters"; l3.SetBounds(12, 70, 90, 20);
            nameTextBox.SetBounds(108, 12, 200, 20);
            precedenceUpDown.SetBounds(108, 40, 80, 20);
            // Capping at 65535 keeps the ushort cast in GetPolicy in range; the lower bound stays
            // at the control's default of 0.
            precedenceUpDown.Maximum = 65535;
            filtersListBox.SetBounds(12, 90, 296, 130);
            filtersListBox.CheckOnClick = true;
            CircuitBreakerFilterInfoType[] filters = computer.CircuitBreaker.GetCircuitBreakerFilters();
            // A null filter list leaves the box empty. Each entry shows the filter name and
            // carries its creation handle as an int, which GetPolicy reads back as Handle and
            // casts to uint again.
            if (filters != null) foreach (CircuitBreakerFilterInfoType f in filters) filtersListBox.Items.Add(new DropDownItem(f.Filter.FilterName, (int)f.FilterCreationHandle, f));
            Button ok = new Button(), cancel = new Button();
            ok.Text = "OK"; ok.DialogResult = DialogResult.OK; ok.SetBounds(152, 228, 75, 24);
            cancel.Text = "Cancel"; cancel.DialogResult = DialogResult.Cancel; cancel.SetBounds(233, 228, 75, 24);
            Controls.AddRange(new Control[] { l1, l2, l3, nameTextBox, precedenceUpDown, filtersListBox, ok, cancel });
            AcceptButton = ok; CancelButton = cancel;
        }

        public CircuitBreakerPolicyType GetPolicy()
        {
            CircuitBreakerPolicyType policy = new CircuitBreakerPolicyType();
            policy.PolicyName = nameTextBox.Text;
            policy.PolicyPrecedence = (ushort)precedenceUpDown.Value;
            ArrayList handles = new ArrayList();
            // Handles follow the list order of the checked entries; with nothing checked the
            // policy gets an empty handle array, not null.
            foreach (DropDownItem item in filtersListBox.CheckedItems) handles.Add((uint)item.Handle);
            policy.FilterCreationHandles = (uint[])handles.ToArray(typeof(uint));
            return policy;
        }
    }
}
