/*
 * Keeps received alerts in one static list shared by every viewer. AddAlert appends under a lock
 * and raises a static event. Each open viewer subscribes to that event when built and unsubscribes
 * when closed, and on each alert it rebuilds its whole list on its own UI thread.
 */
using System;
using System.Collections;
using System.Net;
using System.Windows.Forms;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// Lists the alerts (SNMP traps) the console has received: time, sender and data.
    /// </summary>
    public class AlertViewer : Form
    {
        /// <summary>
        /// Each entry is an object[] holding the receive time, the sender endpoint and the raw
        /// bytes.
        /// </summary>
        private static ArrayList alerts = new ArrayList();
        private static event EventHandler AlertAdded;
        private ListView listView = new ListView();

        /// <summary>
        /// Keeps an alert received from endpoint; open viewers show it at once.
        /// </summary>
        public static void AddAlert(IPEndPoint endpoint, byte[] data)
        {
            lock (alerts) alerts.Add(new object[] { DateTime.Now, endpoint, data });
            // The event is raised outside the lock and on the caller's thread, so handlers must
            // marshal to their own UI thread.
            if (AlertAdded != null) AlertAdded(null, EventArgs.Empty);
        }

        public AlertViewer()
        {
            Text = "Alert Viewer";
            ClientSize = new System.Drawing.Size(560, 300);
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Time", 140);
            listView.Columns.Add("Source", 120);
            listView.Columns.Add("Data", 280);
            Controls.Add(listView);
            AlertAdded += OnAlertAdded;
            // Unsubscribing on close keeps the static event from holding on to a closed form.
            FormClosed += delegate { AlertAdded -= OnAlertAdded; };
            // The list is filled once at construction, so alerts received before the viewer opened
            // are shown too.
            Fill();
        }

        private void OnAlertAdded(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle; it queues Fill on the UI thread and returns
            // without waiting.
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(Fill));
        }

        private void Fill()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            // The list is locked during the read so that AddAlert cannot change it mid-loop; a
            // null endpoint shows as an empty source.
            lock (alerts)
                foreach (object[] a in alerts)
                    listView.Items.Add(new ListViewItem(new string[] { ((DateTime)a[0]).ToString(), a[1] == null ? "" : ((IPEndPoint)a[1]).Address.ToString(), Utils.BytesToHex((byte[])a[2]) }));
            listView.EndUpdate();
        }
    }
}
