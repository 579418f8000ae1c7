/*
 * Keeps a list of Intel AMT computers and runs one serial-over-LAN terminal session at a time.
 * Connecting resolves the name and calls Connect on a worker thread. When the stack reports
 * Connected, SessionStart runs on another worker: it checks the certificate and the redirection
 * channels, then hands a SerialHighDriver to the form thread. The fields connecting, session,
 * reconnect and serial are shared by the form, the stack and the driver threads. Callbacks are
 * marshalled with Post or Invoke, and any callback whose driver is no longer serial is dropped.
 * EndSession tears down the driver and the key handlers and disconnects, and the timer connects
 * again to the last chosen computer while periodic attempts are on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

using IntelAmtControls;
using ManageabilityStack;
using SwitchboxPanel.Properties;

namespace SwitchboxPanel
{
    /// <summary>
    /// The terminal panel: a list of Intel AMT computers, and the serial-over-LAN terminal of the one
    /// connected. A computer given a certificate hash is only accepted over TLS with that certificate
    /// and its own name. The form closes itself to switch the UI language; Main then opens it again.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The computers of the list. Static, so the list outlives a language switch (Main builds a
        /// new form then).
        /// </summary>
        private static ArrayList computers = new ArrayList();

        /// <summary>
        /// StartConnect sets this. It is cleared when the stack reports Connected or Disconnected
        /// for it, on a failed lookup, and by disconnect, remove and close. The connect loop in
        /// StartConnect stops as soon as it no longer holds its computer.
        /// </summary>
        private AmtSystem connecting = null;    // Computer whose connection is under way
        private AmtSystem session = null;       // Computer shown in the terminal
        private AmtSystem reconnect = null;     // Computer the reconnect attempts go to
        /// <summary>
        /// The driver of the current session, or null when there is none. The event sinks compare
        /// their sender with it, so events from a driver that has already ended are dropped.
        /// </summary>
        private SerialHighDriver serial = null;

        /// <summary>
        /// Main has already applied the arguments (-l: and -debug).
        /// </summary>
        public MainForm(string[] args)
        {
            InitializeComponent();
            // The texts are read from Resources after Main has set the UI culture, so a form built
            // after ChangeLanguage shows the new language.
            this.Text = Resources.IntelAmtTerminalTitle;
            configurationToolStripMenuItem.Text = Resources.Configuration;
            configurationGroupBox.Text = Resources.Configuration;
            periodicToolStripMenuItem.Text = Resources.Periodic;
            languageToolStripMenuItem.Text = Resources.LanguagesTitle;
            saveCertificateToolStripMenuItem.Text = Resources.SaveCertificateTitle + "...";
            // The order of adding gives the indexes UpdateComputerList uses: 0 for a plain
            // computer, 1 for the session's computer, 2 for a computer with a certificate hash.
            computerImageList.Images.Add(Resources.ComputersArrow);
            computerImageList.Images.Add(Resources.ConnectedWorld1);
            computerImageList.Images.Add(Resources.Padlock);
            messageLabel.Image = Resources.WarningIcon;

            // The server certificates are kept per host for the certificate checks; a certificate
            // is accepted here and checked against the computer's hash once connected.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallbackSink);

            // Computers kept from a form closed for a language switch were unhooked in
            // MainForm_FormClosed, so they are hooked to this form again.
            foreach (AmtSystem system in computers) system.OnStateChanged += new AmtSystem.ObjectStateHandler(SystemStateChangedSink);
            UpdateComputerList();
        }

        /// <summary>
        /// Only an HttpWebRequest with a chain has its chain stored. The result is true for every
        /// certificate, so the decision rests on the thumbprint compare in SessionStart.
        /// </summary>
        private static bool RemoteCertificateValidationCallbackSink(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            HttpWebRequest request = sender as HttpWebRequest;
            if ((request != null) && (chain != null))
            {
                // The chain elements are copied in chain order, so element 0 is the server's own
                // certificate, which SessionStart compares and the save command writes.
                X509Certificate2[] certs = new X509Certificate2[chain.ChainElements.Count];
                for (int i = 0; i < certs.Length; i++) certs[i] = chain.ChainElements[i].Certificate;
                AmtSystem.AddTlsCertificateCache(request.RequestUri.Host, certs);
            }
            return true;
        }

        /// <summary>
        /// The computer of the first selected item, or null with nothing selected. Each item
        /// carries its AmtSystem in Tag.
        /// </summary>
        private AmtSystem SelectedComputer
        {
            get
            {
                if (computerListView.SelectedItems.Count == 0) return null;
                return (AmtSystem)computerListView.SelectedItems[0].Tag;
            }
        }

        private void UpdateComputerList()
        {
            // The items are rebuilt from computers, so the earlier selection is kept by object
            // identity and selected again on the new item.
            AmtSystem selected = SelectedComputer;
            computerListView.BeginUpdate();
            computerListView.Items.Clear();
            foreach (AmtSystem system in computers)
            {
                ListViewItem item = new ListViewItem(system.HostName);
                item.Tag = system;
                // Icon 1 wins over icon 2: the session's computer shows as connected even when it
                // has a hash.
                if (system == session) item.ImageIndex = 1;
                else if (system.TlsCertThumbprint != null) item.ImageIndex = 2;
                else item.ImageIndex = 0;
                computerListView.Items.Add(item);
                if (system == selected) item.Selected = true;
            }
            computerListView.EndUpdate();
        }

        /// <summary>
        /// Runs m on the form's thread; from the stack's and the driver's threads, which may still
        /// report after the form has closed.
        /// </summary>
        private void Post(MethodInvoker m)
        {
            // A form whose handle is not yet created, or one already disposed, drops m.
            // BeginInvoke can still throw if the handle goes away between the test and the call,
            // and that exception is swallowed.
            try { if (IsHandleCreated && !IsDisposed) BeginInvoke(m); }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Shows a message in place of the terminal (the resource texts break lines with "<br>").
        /// </summary>
        private void ShowMessage(string message)
        {
            // From another thread the call is posted again, so it may be lost once the form has
            // closed.
            if (InvokeRequired) { Post(delegate { ShowMessage(message); }); return; }
            messageLabel.Text = message.Replace("<br>", "\n").Trim();
            messageLabel.Visible = true;
            // The status line is cleared because the message takes the session's place.
            statusLabel.Text = "";
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            string host = hostTextBox.Text.Trim();
            if (host.Length == 0) return;
            // Only a non-empty host is added; the user name is kept in its box for the next entry.
            AmtSystem system = new AmtSystem(host, 16992, userTextBox.Text, passwordTextBox.Text, false, false);
            system.AutoFetchCache = false;
            // Spaces and colons are removed and letters upper-cased, so a hash typed as "ab:cd ef"
            // is stored as "ABCDEF".
            string hash = hashTextBox.Text.Replace(" ", "").Replace(":", "").ToUpper();
            if (hash.Length > 0)
            {
                // A computer with a certificate hash is tried over TLS first.
                system.TlsCertThumbprint = hash;
                system.UseTls = true;
            }
            system.OnStateChanged += new AmtSystem.ObjectStateHandler(SystemStateChangedSink);
            computers.Add(system);
            UpdateComputerList();
            // The new computer is last in computers, so after the rebuild it is the last item.
            computerListView.Items[computerListView.Items.Count - 1].Selected = true;
            hostTextBox.Text = "";
            passwordTextBox.Text = "";
            hashTextBox.Text = "";
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            AmtSystem system = SelectedComputer;
            if (system == null) return;
            if (MessageBox.Show(this, Resources.ConfirmRemoveComputer.Replace("%s", system.HostName), Resources.ConfirmRemoveComputerTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // The session ends before the computer is disposed. reconnect and connecting are
            // cleared so that neither the timer nor the connect loop uses it again.
            if (system == session) EndSession();
            if (system == reconnect) reconnect = null;
            if (system == connecting) connecting = null;
            // A new delegate for the same target and method removes the one added earlier, because
            // delegate equality compares target and method.
            system.OnStateChanged -= new AmtSystem.ObjectStateHandler(SystemStateChangedSink);
            system.Dispose();
            computers.Remove(system);
            UpdateComputerList();
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = SelectedComputer;
            if (system == null) return;
            // The trigger is set before connecting because it is shown in the session's status
            // line.
            system.SwitchTrigger = AmtSwitchBox.RemoteManagementTriggerReason.UserInitiated;
            // Recorded so the reconnect timer retries this computer while periodic attempts are
            // on.
            reconnect = system;
            StartConnect(system);
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing connecting stops the connect loop. A later Connected from that computer is
            // then disconnected by SystemStateChangedSink instead of starting a session.
            reconnect = null;
            connecting = null;
            EndSession();
        }

        /// <summary>
        /// Resolves the name, then connects through the stack; the session starts when the computer
        /// reports Connected (SystemStateChangedSink).
        /// </summary>
        private void StartConnect(AmtSystem system)
        {
            // Any running session is ended first, so the terminal never shows two computers.
            EndSession();
            connecting = system;
            messageLabel.Visible = false;
            statusLabel.Text = system.HostName + "...";
            // The lookup and the connect retries run on a background thread, so the form stays
            // responsive and the thread does not keep the process alive.
            new Thread(delegate()
            {
                // Only a SocketException counts as a failed lookup; the returned addresses are not
                // used.
                try { Dns.GetHostAddresses(system.HostName); }
                catch (SocketException)
                {
                    connecting = null;
                    ShowMessage(Resources.DnsLookupFailedExitingTerminal.Replace("%s", Resources.Configuration));
                    return;
                }
                // Connect is ignored while an earlier disconnect of the same computer is under way.
                int i = 0;
                // Connect is repeated every 100 ms while this computer is still the one being
                // connected and is still Disconnected. With i running from 0 to 99 this gives at
                // most 100 tries, about ten seconds.
                while ((connecting == system) && (system.State == AmtSystemObjState.Disconnected) && (i++ < 100))
                {
                    system.Connect();
                    Thread.Sleep(100);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Called on the stack's threads.
        /// </summary>
        private void SystemStateChangedSink(AmtSystem system)
        {
            // Only the computer being connected decides the outcome: Connected starts the session,
            // and Disconnected means the attempt failed.
            if (system == connecting)
            {
                if (system.State == AmtSystemObjState.Connected)
                {
                    connecting = null;
                    // SessionStart calls the computer and can wait on WebException-throwing
                    // services, so it runs off the stack's thread.
                    new Thread(new ParameterizedThreadStart(SessionStart)) { IsBackground = true }.Start(system);
                }
                else if (system.State == AmtSystemObjState.Disconnected)
                {
                    connecting = null;
                    ShowMessage(Resources.ConnectionFailedExitingTerminal);
                }
            }
            else if ((system.State == AmtSystemObjState.Connected) && (system != session)) system.Disconnect(); // An attempt given up for another computer
            // The list is refreshed on the form thread after every state change, so the icons
            // follow the session.
            Post(UpdateComputerList);
        }

        /// <summary>
        /// The certificate checks, then the serial-over-LAN session (on a worker thread).
        /// </summary>
        private void SessionStart(object parameter)
        {
            AmtSystem system = (AmtSystem)parameter;
            string error = null;
            // The checks apply only to a computer given a hash. TLS must still be on, the first
            // cached certificate's thumbprint must equal the hash (compared ignoring case), and
            // the stack must report no name mismatch.
            if (system.TlsCertThumbprint != null)
            {
                X509Certificate2[] certs = system.GetTlsCertificates();
                if (system.UseTls == false) error = Resources.NoCertificate;
                else if ((certs == null) || (certs.Length == 0) || (String.Compare(certs[0].Thumbprint, system.TlsCertThumbprint, true) != 0)) error = Resources.CertificateError;
                else if ((system.Warnings & AmtSystem.AmtConnectWarnings.NameMismatch) != 0) error = Resources.ConnectionNameMismatch;
            }
            if (error == null)
            {
                bool sol = false, ider;
                try
                {
                    // The redirection library check failing, a missing Redirection service, or a
                    // failed state call all count as no serial-over-LAN channel.
                    if ((AmtRedirectorWrapper.CheckRedirectionWrapper() == false) || (system.Redirection == null) || (system.Redirection.GetSolIderState(out sol, out ider) != AmtCallStatus.SUCCESS)) sol = false;
                }
                catch (WebException) { sol = false; }
                if (sol == false) error = Resources.NoRemoteChannels;
            }
            if (error != null)
            {
                // connecting was already cleared, so the Disconnected state change that follows
                // shows no second message over this one.
                system.Disconnect();
                ShowMessage(error);
                return;
            }

            // The terminal takes the session before it starts, since the host's first text comes at once.
            SerialHighDriver driver = new SerialHighDriver(system.RedirectorWrapper);
            driver.ProcessCharEvent += new SerialHighDriver.ProcessCharHandler(ProcessCharSink);
            driver.ProcessEscapeEvent += new SerialHighDriver.ProcessEscapeHandler(ProcessEscapeSink);
            driver.ProcessSpecialEvent += new SerialHighDriver.ProcessSpecialHandler(ProcessSpecialSink);
            try
            {
                // Invoke, not Post, so session and serial are set before Start runs. EndSession
                // here ends any other session that began in the meantime.
                Invoke(new MethodInvoker(delegate
                {
                    EndSession();
                    session = system;
                    serial = driver;
                    terminalControl.Terminal.ResetScreen();
                }));
            }
            catch (InvalidOperationException) { driver.Dispose(); system.Disconnect(); return; } // The form has closed
            // A failed start ends the session only if this driver is still the current one, so a
            // session that replaced it is left alone.
            if (driver.Start() != AmtRedirectorWrapper.IMRResult.IMR_RES_OK)
            {
                Post(delegate { if (serial == driver) EndSession(); });
                ShowMessage(Resources.ConnectionFailedExitingTerminal);
                return;
            }

            // Status line: version / provisioning mode / what opened the session.
            string mode = Resources.Unknown;
            bool eac = false, eacKnown = false;
            // Each part of the status is optional: a WebException leaves the mode as Unknown and
            // the EAC state unknown.
            try
            {
                if (system.SecurityAdmin != null)
                {
                    AmtSecurityAdmin.ProvisioningMode m = system.SecurityAdmin.GetProvisioningMode();
                    if (m != AmtSecurityAdmin.ProvisioningMode.Unknown) mode = m.ToString();
                }
                if (system.NetworkAccessControlAdmin != null) eacKnown = (system.NetworkAccessControlAdmin.GetEACStatus(out eac) == AmtCallStatus.SUCCESS);
            }
            catch (WebException) { }
            // CoreVersion is formatted as "0.0", that is with one decimal place.
            string status = system.HostName + "  " + Resources.ProductName + " " + system.CoreVersion.ToString("0.0") + " " + Resources.SlashSeperator + " " + Resources.Provisioning + ": " + mode + " " + Resources.SlashSeperator + " " + TriggerText(system.SwitchTrigger);
            // Posted, so a closed form drops the call, and SessionStarted itself drops it if
            // another session has replaced this driver.
            Post(delegate { SessionStarted(system, driver, status, eacKnown, eac); });
        }

        private static string TriggerText(AmtSwitchBox.RemoteManagementTriggerReason trigger)
        {
            switch (trigger)
            {
                case AmtSwitchBox.RemoteManagementTriggerReason.UserInitiated: return Resources.UserInitiated;
                case AmtSwitchBox.RemoteManagementTriggerReason.Alert: return Resources.Alert;
                case AmtSwitchBox.RemoteManagementTriggerReason.Periodic: return Resources.Periodic;
            }
            // Any trigger not listed above is shown as Unknown.
            return Resources.Unknown;
        }

        private void SessionStarted(AmtSystem system, SerialHighDriver driver, string status, bool eacKnown, bool eac)
        {
            // A call for a driver that has ended since SessionStart is ignored.
            if (serial != driver) return;
            messageLabel.Visible = false;
            statusLabel.Text = status;
            // The padlock appears only for a session over TLS on a computer pinned by a hash.
            statusLabel.Image = (system.UseTls && (system.TlsCertThumbprint != null)) ? Resources.Padlock2 : null;
            // The menu can only be used when the EAC status was read.
            networkSecurityToolStripMenuItem.Enabled = eacKnown;
            networkSecurityToolStripMenuItem.Checked = eac;
            terminalControl.Enabled = true;
            terminalControl.Terminal.Enabled = true;
            // Each session adds these handlers once and EndSession removes them, so every key is
            // sent once.
            terminalControl.Terminal.KeyPress += new KeyPressEventHandler(Terminal_KeyPress);
            terminalControl.Terminal.KeyDown += new KeyEventHandler(Terminal_KeyDown);
            terminalControl.Terminal.MouseDown += new MouseEventHandler(Terminal_MouseDown);
            terminalControl.Terminal.Focus();
            UpdateComputerList();
        }

        /// <summary>
        /// Closes the terminal's session and disconnects its computer.
        /// </summary>
        private void EndSession()
        {
            // EndSession touches controls, so callers on other threads reach it through Invoke or
            // Post. The driver's handlers are removed before Dispose so no late event reaches the
            // sinks. Removing key handlers that SessionStarted has not yet added does nothing.
            if (serial != null)
            {
                serial.ProcessCharEvent -= new SerialHighDriver.ProcessCharHandler(ProcessCharSink);
                serial.ProcessEscapeEvent -= new SerialHighDriver.ProcessEscapeHandler(ProcessEscapeSink);
                serial.ProcessSpecialEvent -= new SerialHighDriver.ProcessSpecialHandler(ProcessSpecialSink);
                serial.Dispose();
                serial = null;
                terminalControl.Terminal.KeyPress -= new KeyPressEventHandler(Terminal_KeyPress);
                terminalControl.Terminal.KeyDown -= new KeyEventHandler(Terminal_KeyDown);
                terminalControl.Terminal.MouseDown -= new MouseEventHandler(Terminal_MouseDown);
            }
            // The computer is disconnected even when no driver was started, such as after a failed
            // Start.
            if (session != null) session.Disconnect();
            session = null;
            terminalControl.Enabled = false;
            terminalControl.Terminal.Enabled = false;
            networkSecurityToolStripMenuItem.Enabled = false;
            statusLabel.Text = "";
            statusLabel.Image = null;
            UpdateComputerList();
        }

        // The serial driver's events come on its receive thread.
        private void ProcessCharSink(SerialHighDriver sender, byte c)
        {
            // Each byte becomes one character by a plain cast, so byte value n is drawn as char
            // code n.
            Post(delegate { if (sender != serial) return; terminalControl.Terminal.WriteChar((char)c); terminalControl.Terminal.InvalidateTerminal(); });
        }

        private void ProcessEscapeSink(SerialHighDriver sender, SerialHighDriver.EscCode code, int[] args)
        {
            Post(delegate { if (sender != serial) return; terminalControl.Terminal.ProcessEscapeCode(code, args); terminalControl.Terminal.InvalidateTerminal(); });
        }

        private void ProcessSpecialSink(SerialHighDriver sender, SerialHighDriver.SpecialCommand command)
        {
            // Only DISCONNECT is handled; other special commands are ignored.
            if (command == SerialHighDriver.SpecialCommand.DISCONNECT) Post(delegate { if (sender == serial) EndSession(); });
        }

        private void Terminal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every typed character is sent as its low byte. Handled is set even with no session,
            // so the control never handles the key itself.
            if (serial != null) serial.Write((byte)e.KeyChar);
            e.Handled = true;
        }

        /// <summary>
        /// Typed letters go to the terminal, not to the buttons' and menus' mnemonics.
        /// </summary>
        protected override bool ProcessDialogChar(char charCode)
        {
            // Only while a session runs and the terminal has focus; otherwise mnemonics work as
            // usual.
            if ((serial != null) && terminalControl.Terminal.Focused) return false;
            return base.ProcessDialogChar(charCode);
        }

        private void Terminal_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking gives the terminal focus so the key handlers and ProcessDialogChar see the
            // keys.
            terminalControl.Terminal.Focus();
        }

        private void Terminal_KeyDown(object sender, KeyEventArgs e)
        {
            if (serial == null) return;
            switch (e.KeyCode)
            {
                case Keys.Up: serial.WriteKeyUp(); break;
                case Keys.Down: serial.WriteKeyDown(); break;
                case Keys.Right: serial.WriteKeyRight(); break;
                case Keys.Left: serial.WriteKeyLeft(); break;
                // Other keys are left unhandled, so typed characters reach Terminal_KeyPress.
                default: return;
            }
            e.Handled = true;
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The command needs a session whose Remote service exists, the same test that enables
            // the menu item.
            if ((session == null) || (session.Remote == null)) return;
            if (MessageBox.Show(this, Resources.ResetConfirmation.Replace("<br>", "\n"), Resources.IntelAmtTerminalTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            AmtCallStatus status = session.Remote.SendRemoteControl(0x10, 343, 0, 0, 0, 0); // Reset
            // The session ends whatever the result. The status is written after EndSession because
            // EndSession clears the status line.
            EndSession();
            if (status != AmtCallStatus.SUCCESS) statusLabel.Text = status.ToString();
        }

        private void networkSecurityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((session == null) || (session.NetworkAccessControlAdmin == null)) return;
            bool enable = !networkSecurityToolStripMenuItem.Checked;
            // The menu check changes only when the call succeeds, so it keeps showing the
            // computer's last known state.
            if (session.NetworkAccessControlAdmin.EnableEAC(enable) != AmtCallStatus.SUCCESS) return;
            networkSecurityToolStripMenuItem.Checked = enable;
            MessageBox.Show(this, enable ? Resources.NetworkSecurityEnabled : Resources.NetworkSecurityDisabled, Resources.IntelAmtTerminalTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void terminalToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            AmtSystem system = SelectedComputer;
            connectToolStripMenuItem.Enabled = (system != null);
            // The menu items are enabled each time the menu opens, from the current selection and
            // session.
            disconnectToolStripMenuItem.Enabled = (session != null) || (connecting != null);
            resetToolStripMenuItem.Enabled = (session != null) && (session.Remote != null);
            // The certificates are only there once a TLS connection has cached this computer's
            // chain.
            saveCertificateToolStripMenuItem.Enabled = (system != null) && (system.GetTlsCertificates() != null);
        }

        private void saveCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AmtSystem system = SelectedComputer;
            if ((system == null) || (system.GetTlsCertificates() == null)) return;
            saveCertificateDialog.Title = Resources.SaveCertificateTitle;
            saveCertificateDialog.Filter = Resources.CertificateFileFilter;
            saveCertificateDialog.DefaultExt = Resources.CertificateExtension;
            saveCertificateDialog.FileName = system.HostName + Resources.CertificateExtension;
            // A cancelled dialog or an empty file name shows a warning and writes nothing.
            if ((saveCertificateDialog.ShowDialog(this) != DialogResult.OK) || (saveCertificateDialog.FileName.Length == 0))
            {
                MessageBox.Show(this, Resources.NoCertificate2, Resources.Alert, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only the first certificate, the server's own, is written, in DER form as
            // X509ContentType.Cert gives it.
            File.WriteAllBytes(saveCertificateDialog.FileName, system.GetTlsCertificates()[0].Export(X509ContentType.Cert));
        }

        private void periodicToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            reconnectTimer.Enabled = periodicToolStripMenuItem.Checked;
        }

        /// <summary>
        /// With the reconnect attempts on, the last computer connected to is connected again while
        /// it is not.
        /// </summary>
        private void reconnectTimer_Tick(object sender, EventArgs e)
        {
            // Nothing is done without a computer to reconnect, while it is the session, while any
            // connect is under way, or until the stack reports it Disconnected.
            if ((reconnect == null) || (session == reconnect) || (connecting != null) || (reconnect.State != AmtSystemObjState.Disconnected)) return;
            // The status line of a session opened this way shows the periodic trigger.
            reconnect.SwitchTrigger = AmtSwitchBox.RemoteManagementTriggerReason.Periodic;
            StartConnect(reconnect);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutForm aboutForm = new AboutForm(Resources.ProductName, Resources.ProductSubName)) aboutForm.ShowDialog(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer and connecting are cleared before EndSession, so no new attempt starts. A
            // SessionStart still running then finds Invoke throwing and disconnects its computer.
            reconnectTimer.Enabled = false;
            connecting = null;
            EndSession();
            // computers is static and outlives the form, so the closed form's handler is removed
            // from each computer.
            foreach (AmtSystem system in computers) system.OnStateChanged -= new AmtSystem.ObjectStateHandler(SystemStateChangedSink);
        }

        #region In-place Language Selection
        private void ChangeLanguage(string lang)
        {
            // Choosing the language already in use does nothing and asks nothing.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(new System.Globalization.CultureInfo(lang))) return;
            // The culture changes only when the user agrees; otherwise the form stays open as it
            // is.
            if (MessageBox.Show(this, Resources.LanguagesChanging, Resources.LanguagesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Main opens the form again when it closes under another UI culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                Close();
            }
        }
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("en");
        }

        private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // zh-CHS is the .NET neutral culture name for Simplified Chinese.
            ChangeLanguage("zh-CHS");
        }

        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("ja-JP");
        }

        private void koreanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("ko");
        }
        #endregion
    }
}
