/*
 * Keeps one terminal window per computer in a static table, filled through ShowRemotingForm, and
 * opens a serial session when the window loads. Bytes and escape codes from the session are posted
 * to the UI thread and drawn on the terminal control, and keys typed in the window go back to the
 * session. Closing the window drops it from the table and disposes the session, so the next
 * ShowRemotingForm builds both afresh.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// The Serial-over-LAN terminal of a computer: one window per computer, hosting the terminal
    /// control and driving it from a serial session on the computer's redirection port.
    /// </summary>
    public class TerminalForm : Form
    {
        private static Hashtable forms = new Hashtable();
        private AmtSystem system;
        private SerialHighDriver driver;
        private TerminalAutoSizeControl terminal = new TerminalAutoSizeControl();
        private StatusStrip statusStrip = new StatusStrip();
        private ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();

        /// <summary>
        /// Shows the computer's terminal window, opening it (and its session) the first time.
        /// </summary>
        public static void ShowRemotingForm(AmtSystem system, Form owner, bool simplified)
        {
            TerminalForm f = (TerminalForm)forms[system];
            // A window left in the table after disposal is replaced, not activated.
            if (f == null || f.IsDisposed)
            {
                f = new TerminalForm(system);
                forms[system] = f;
                f.Show(owner);
            }
            else f.Activate();
        }

        /// <summary>
        /// Closes the computer's terminal window and session, if open.
        /// </summary>
        public static void DisposeRemotingForm(AmtSystem system)
        {
            TerminalForm f = (TerminalForm)forms[system];
            forms.Remove(system);
            if (f != null && !f.IsDisposed) f.Close();
        }

        public TerminalForm(AmtSystem system)
        {
            this.system = system;
            Text = "Remote Terminal - " + system.HostName;
            terminal.Dock = DockStyle.Fill;
            statusStrip.Items.Add(statusLabel);
            // The filled terminal is added before the status strip, so it is docked last and takes
            // only the space the strip leaves.
            Controls.Add(terminal);
            Controls.Add(statusStrip);
            ClientSize = new System.Drawing.Size(660, 440);
            // The keys typed anywhere in the window go to the session.
            KeyPreview = true;
            KeyPress += new KeyPressEventHandler(TerminalKeyPress);
            KeyDown += new KeyEventHandler(TerminalKeyDown);
            // The session starts on Load, once the window handle exists, which UI needs before it
            // can post.
            Load += delegate { Open(); };
            FormClosed += delegate { forms.Remove(system); if (driver != null) driver.Dispose(); driver = null; };
        }

        private void Open()
        {
            driver = new SerialHighDriver(system.RedirectorWrapper);
            // Both handlers go through UI, so the terminal is touched only on the UI thread; each
            // byte becomes the char with the same code, 0 to 255.
            driver.ProcessCharEvent += delegate(SerialHighDriver s, byte c) { UI(delegate { terminal.Terminal.WriteChar((char)c); terminal.Terminal.InvalidateTerminal(); }); };
            driver.ProcessEscapeEvent += delegate(SerialHighDriver s, SerialHighDriver.EscCode code, int[] args) { UI(delegate { terminal.Terminal.ProcessEscapeCode(code, args); terminal.Terminal.InvalidateTerminal(); }); };
            AmtRedirectorWrapper.IMRResult r = driver.Start();
            statusLabel.Text = (r == AmtRedirectorWrapper.IMRResult.IMR_RES_OK) ? "Connected to " + system.HostName : "Serial-over-LAN failed: " + r;
            terminal.Terminal.Focus();
        }

        private void UI(MethodInvoker m)
        {
            // BeginInvoke would throw without a handle or after disposal, so such calls are
            // dropped; it returns without waiting for the delegate to run.
            if (IsHandleCreated && !IsDisposed) BeginInvoke(m);
        }

        private void TerminalKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as '\r' and goes out as byte 13; marking the event handled keeps the
            // key from also reaching the focused terminal control.
            if (driver != null) driver.Write((byte)e.KeyChar);
            e.Handled = true;
        }

        private void TerminalKeyDown(object sender, KeyEventArgs e)
        {
            if (driver == null) return;
            // These keys raise no KeyPress, so they are sent here; any other key is left to
            // TerminalKeyPress.
            switch (e.KeyCode)
            {
                case Keys.Up: driver.WriteKeyUp(); break;
                case Keys.Down: driver.WriteKeyDown(); break;
                case Keys.Left: driver.WriteKeyLeft(); break;
                case Keys.Right: driver.WriteKeyRight(); break;
                case Keys.Home: driver.WriteKeyHome(); break;
                case Keys.End: driver.WriteKeyEnd(); break;
                case Keys.Delete: driver.WriteKeyDelete(); break;
            }
        }
    }
}
