/*
 * Lists each network interface with the name of the circuit breaker policy the computer reports
 * active. The list is filled on load and on every 5000 ms timer tick, and the timer stops when the
 * form closes.
 */
using System;
using System.Windows.Forms;
using ManageabilityStack;
using common.amt.CircuitBreaker;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// Watches which circuit breaker policy is active on each network interface of a computer,
    /// read again every few seconds while the window is open.
    /// </summary>
    public class PolicyMonitorForm : Form
    {
        private AmtSystem computer;
        private ListView listView = new ListView();
        private Timer timer = new Timer();

        public PolicyMonitorForm(AmtSystem computer)
        {
            this.computer = computer;
            Text = "Policy Monitor - " + computer.HostName;
            ClientSize = new System.Drawing.Size(420, 160);
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.Columns.Add("Interface", 120);
            listView.Columns.Add("Active policy", 280);
            Controls.Add(listView);
            timer.Interval = 5000;
            timer.Tick += delegate { UpdateList(); };
            Load += delegate { UpdateList(); timer.Start(); };
            FormClosed += delegate { timer.Stop(); };
        }

        public void UpdateList()
        {
            // Without a circuit breaker service the list keeps its earlier rows.
            if (computer.CircuitBreaker == null) return;
            uint matched, active;
            CircuitBreakerCapabilitiesType[] nics = computer.CircuitBreaker.GetCircuitBreakerCapabilities(out matched, out active);
            // Clearing the cache makes each tick fetch the policies again.
            computer.CircuitBreaker.ClearPoliciesCache();
            CircuitBreakerPolicyInfoType[] policies = computer.CircuitBreaker.GetCircuitBreakerPolicies();
            listView.BeginUpdate();
            listView.Items.Clear();
            for (uint nic = 0; nic < nics.Length; nic++)
            {
                string name = Properties.Resources.No_Act_Policy;
                foreach (CircuitBreakerPolicyInfoType p in policies)
                    if (computer.CircuitBreaker.IsPolicyActive(p.PolicyCreationHandle, nic)) name = p.Policy.PolicyName;
                // Index 0 is labelled Wired and every other index Wireless, so three interfaces
                // show Wired, Wireless, Wireless.
                listView.Items.Add(new ListViewItem(new string[] { nic == 0 ? "Wired" : "Wireless", name }));
            }
            listView.EndUpdate();
        }
    }
}
