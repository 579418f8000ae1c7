/*
 * Provides an About dialog that fills its labels from the running assembly's metadata, and a
 * background worker that decides which side holds a wireless link while a KVM session is open. The
 * dialog reads each assembly attribute through reflection in its constructor and picks Chinese or
 * English captions from the UI culture. WirelessControlFlow runs one thread that first waits for a
 * KVM session, then loops on auto-reset events that timer callbacks and SetLinkPreference set from
 * other threads. Link preference is read and written through a port-settings reference found while
 * the session is inspected, and results reach subscribers through events raised on pool threads.
 * StartWirelessControlFlow must run before any change is reported, and StopWirelessControlFlow
 * ends the loop through a shared close event.
 */
using System;

namespace KVMControlApplication
{
    /// <summary>
    /// Modal-style About dialog with a fixed border and no maximize box; its OK button closes it by
    /// returning DialogResult.OK.
    /// </summary>
    public class AboutBoxKVM : System.Windows.Forms.Form
    {
        public AboutBoxKVM()
        {
            InitializeComponent();
            // Runs after InitializeComponent because innerPane1 does not exist until the designer
            // code creates it.
            this.innerPane1.SetTopLeftImage(KVMControlApplication.Properties.Resources.inner_pane_top_left_kvm_purple);
            // Exact string match on the culture name, so only "zh-CN" gets the Chinese captions;
            // "zh-TW" or a neutral "zh" fall through to English.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "zh-CN")
            {
                this.Text = String.Format("关于 {0}", AssemblyTitle);
                this.amT_labelProductName.Text = AssemblyProduct;
                this.amT_labelVersion.Text = String.Format("版本 {0}", AssemblyVersion);
                this.amT_labelCopyright.Text = AssemblyCopyright;
                this.amT_labelCompanyName.Text = AssemblyCompany;
                this.textBoxDescription.Text = AssemblyDescription;
            }
            else
            {
                this.Text = String.Format("About {0}", AssemblyTitle);
                this.amT_labelProductName.Text = AssemblyProduct;
                this.amT_labelVersion.Text = String.Format("Version {0}", AssemblyVersion);
                this.amT_labelCopyright.Text = AssemblyCopyright;
                this.amT_labelCompanyName.Text = AssemblyCompany;
                this.textBoxDescription.Text = AssemblyDescription;
            }
        }

        #region 程序集特性访问器

        /// <summary>
        /// Uses the first AssemblyTitleAttribute when its title is non-empty; otherwise it falls
        /// back to the assembly's CodeBase file name without extension, so a CodeBase ending in
        /// "/Name.exe" yields "Name".
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string when the attribute is absent, so the description box is blank
        /// rather than throwing.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// Same pattern as the description: first attribute found, or an empty string when there is
        /// none.
        /// </summary>
        public string AssemblyProduct
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        private AMT_SW_GUI.InnerPane innerPane1;
        private System.Windows.Forms.PictureBox pictureBoxAppIdentifier;
        private AMT_SW_GUI.AMT_OuterButton amT_ButtonOK;
        private AMT_SW_GUI.AMT_Lable amT_labelProductName;
        private AMT_SW_GUI.AMT_Lable amT_labelVersion;
        private AMT_SW_GUI.AMT_Lable amT_labelCopyright;
        private AMT_SW_GUI.AMT_Lable amT_labelCompanyName;
        private System.Windows.Forms.TextBox textBoxDescription;
        /// <summary>
        /// Container that owns the components built with it (the OK button and the four labels), so
        /// disposing it releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container only on an explicit Dispose, not from a finalizer, and then lets
        /// the base form release its own handle and controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: creates every control, applies the sizes, positions and texts
        /// from the form's resources, then adds them to the form between SuspendLayout and
        /// ResumeLayout so no layout runs halfway through.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBoxKVM));
            this.innerPane1 = new AMT_SW_GUI.InnerPane();
            this.pictureBoxAppIdentifier = new System.Windows.Forms.PictureBox();
            this.amT_ButtonOK = new AMT_SW_GUI.AMT_OuterButton(this.components);
            this.amT_labelProductName = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_labelVersion = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_labelCopyright = new AMT_SW_GUI.AMT_Lable(this.components);
            this.amT_labelCompanyName = new AMT_SW_GUI.AMT_Lable(this.components);
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).BeginInit();
            this.SuspendLayout();
            // 
            // innerPane1
            // 
            this.innerPane1.AccessibleDescription = null;
            this.innerPane1.AccessibleName = null;
            resources.ApplyResources(this.innerPane1, "innerPane1");
            this.innerPane1.BackColor = System.Drawing.Color.Transparent;
            this.innerPane1.BackgroundImage = null;
            this.innerPane1.Font = null;
            this.innerPane1.Name = "innerPane1";
            // 
            // pictureBoxAppIdentifier
            // 
            this.pictureBoxAppIdentifier.AccessibleDescription = null;
            this.pictureBoxAppIdentifier.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxAppIdentifier, "pictureBoxAppIdentifier");
            this.pictureBoxAppIdentifier.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxAppIdentifier.BackgroundImage = null;
            this.pictureBoxAppIdentifier.Font = null;
            this.pictureBoxAppIdentifier.ImageLocation = null;
            this.pictureBoxAppIdentifier.Name = "pictureBoxAppIdentifier";
            this.pictureBoxAppIdentifier.TabStop = false;
            // 
            // amT_ButtonOK
            // 
            this.amT_ButtonOK.AccessibleDescription = null;
            this.amT_ButtonOK.AccessibleName = null;
            resources.ApplyResources(this.amT_ButtonOK, "amT_ButtonOK");
            this.amT_ButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.amT_ButtonOK.FlatAppearance.BorderSize = 0;
            this.amT_ButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.amT_ButtonOK.Font = null;
            this.amT_ButtonOK.ForeColor = System.Drawing.Color.FromArgb(0, 59, 108);
            this.amT_ButtonOK.Name = "amT_ButtonOK";
            this.amT_ButtonOK.UseVisualStyleBackColor = true;
            // 
            // amT_labelProductName
            // 
            this.amT_labelProductName.AccessibleDescription = null;
            this.amT_labelProductName.AccessibleName = null;
            resources.ApplyResources(this.amT_labelProductName, "amT_labelProductName");
            this.amT_labelProductName.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_labelProductName.Font = null;
            this.amT_labelProductName.Name = "amT_labelProductName";
            // 
            // amT_labelVersion
            // 
            this.amT_labelVersion.AccessibleDescription = null;
            this.amT_labelVersion.AccessibleName = null;
            resources.ApplyResources(this.amT_labelVersion, "amT_labelVersion");
            this.amT_labelVersion.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_labelVersion.Font = null;
            this.amT_labelVersion.Name = "amT_labelVersion";
            // 
            // amT_labelCopyright
            // 
            this.amT_labelCopyright.AccessibleDescription = null;
            this.amT_labelCopyright.AccessibleName = null;
            resources.ApplyResources(this.amT_labelCopyright, "amT_labelCopyright");
            this.amT_labelCopyright.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_labelCopyright.Font = null;
            this.amT_labelCopyright.Name = "amT_labelCopyright";
            // 
            // amT_labelCompanyName
            // 
            this.amT_labelCompanyName.AccessibleDescription = null;
            this.amT_labelCompanyName.AccessibleName = null;
            resources.ApplyResources(this.amT_labelCompanyName, "amT_labelCompanyName");
            this.amT_labelCompanyName.BackColor = System.Drawing.Color.FromArgb(250, 249, 249);
            this.amT_labelCompanyName.Font = null;
            this.amT_labelCompanyName.Name = "amT_labelCompanyName";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.AccessibleDescription = null;
            this.textBoxDescription.AccessibleName = null;
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.BackColor = System.Drawing.Color.White;
            this.textBoxDescription.BackgroundImage = null;
            this.textBoxDescription.Font = null;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.TabStop = false;
            // 
            // AboutBoxKVM
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = KVMControlApplication.Properties.Resources.background;
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.amT_labelCompanyName);
            this.Controls.Add(this.amT_labelCopyright);
            this.Controls.Add(this.amT_labelVersion);
            this.Controls.Add(this.amT_labelProductName);
            this.Controls.Add(this.amT_ButtonOK);
            this.Controls.Add(this.innerPane1);
            this.Controls.Add(this.pictureBoxAppIdentifier);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "AboutBoxKVM";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAppIdentifier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Watches a KVM session's network port and negotiates which side holds the wireless link,
    /// reporting connection state and preference changes through OnStateChange and
    /// OnPreferenceChange.
    /// </summary>
    public class WirelessControlFlow : IWirelessControlFlow
    {
        /// <summary>
        /// Numeric values are compared against LinkControl values cast straight from the port
        /// settings, so the numbers must match what that property reports.
        /// </summary>
        private enum LINK_CONTROL
        {
            None = 0,
            ME = 1,
            Host = 2
        }

        /// <summary>
        /// Outcome of inspecting the session's port; only Wireless lets the worker enter its
        /// preference loop.
        /// </summary>
        private enum LINK_INTERFACE
        {
            None = 0,
            Wired = 1,
            Wireless = 2
        }

        /// <summary>
        /// Signature used for BeginInvoke so that event handlers run on a pool thread instead of
        /// the worker.
        /// </summary>
        private delegate void Notify_D<T>(EventHandler<T> notifier, T t) where T : EventArgs;
        public event EventHandler<PreferenceChangeEventArgs> OnPreferenceChange;
        public event EventHandler<ConnectionStateEventArgs> OnStateChange;

        /// <summary>
        /// Each event below is auto-reset: one WaitAny that includes it consumes the signal, and a
        /// signal set while nobody waits stays set until the next wait that includes it.
        /// </summary>
        private System.Threading.AutoResetEvent _closeEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _pollLinkPreferenceEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _userLinkPreferenceEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _linkControlChangedToMEEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _linkControlTimeoutEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _linkPrefernceChangedToHostEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _linkPreferenceTimeoutEvent = new System.Threading.AutoResetEvent(false);
        private System.Threading.AutoResetEvent _startedSessionEvent = new System.Threading.AutoResetEvent(false);

        private System.Timers.Timer _extendLinkPreferenceTimeout;
        private Intel.Manageability.WSManagement.IWSManClient _wsmanClient;
        private System.Threading.Thread _mainWorker;
        /// <summary>
        /// Written from the worker, timer callbacks and the async completion callback; it holds the
        /// device's preference as last seen.
        /// </summary>
        private LINK_PREFERENCE _lastLinkPreference;
        /// <summary>
        /// Request set by the public SetLinkPreference and read by the worker after
        /// _userLinkPreferenceEvent fires.
        /// </summary>
        private LINK_PREFERENCE _userLinkPreference;
        private delegate void SetLinkPreference_D(LINK_PREFERENCE preference, uint timeout);
        /// <summary>
        /// Port-settings reference stored by GetLinkInterface; every later read or write of link
        /// control or preference uses it.
        /// </summary>
        private Intel.Manageability.Cim.CimReference _wirelessPortSettingsEPR;

        public WirelessControlFlow(Intel.Manageability.WSManagement.IWSManClient wsmanClient)
        {
            _wsmanClient = wsmanClient;
            _lastLinkPreference = LINK_PREFERENCE.None;
            _userLinkPreference = LINK_PREFERENCE.None;
            // 240000 ms is four minutes; the keep-alive timer repeats but is started only after
            // the user's request for ME is confirmed.
            _extendLinkPreferenceTimeout = new System.Timers.Timer(240000);
            _extendLinkPreferenceTimeout.AutoReset = true;
            _extendLinkPreferenceTimeout.Elapsed += new System.Timers.ElapsedEventHandler(_extendLinkPreferenceTimeout_Elapsed);
        }

        /// <summary>
        /// Finalizer signals close and waits up to one second for the worker, as
        /// StopWirelessControlFlow does.
        /// </summary>
        ~WirelessControlFlow()
        {
            StopWirelessControlFlow();
        }

        public LINK_PREFERENCE LastLinkPreference
        {
            get
            {
                return _lastLinkPreference;
            }

            set
            {
                _lastLinkPreference = value;
            }
        }

        /// <summary>
        /// Keep-alive: re-sends ME with timeout 300 only while the device still reports ME, so a
        /// preference changed elsewhere is not overwritten; errors are ignored and the timer keeps
        /// firing.
        /// </summary>
        private void _extendLinkPreferenceTimeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                LINK_PREFERENCE currentLinkPreference = GetLinkPreference();
                if (currentLinkPreference == LINK_PREFERENCE.ME)
                {
                    SetLinkPreference(LINK_PREFERENCE.ME, 300);
                }
            }
            catch (Exception)
            {
            }
        }

        public void StartWirelessControlFlow()
        {
            // Starts a worker only if none is alive; resetting the close event first keeps a close
            // signal left by an earlier stop from ending the new worker at once.
            if (false == (null != _mainWorker && true == _mainWorker.IsAlive))
            {
                _closeEvent.Reset();
                _mainWorker = new System.Threading.Thread(mainWorker);
                _mainWorker.Start();
            }
        }

        public void StopWirelessControlFlow()
        {
            // Close is set before joining so any WaitAny in the worker returns; if the thread has
            // not ended within 1000 ms it is aborted.
            _closeEvent.Set();
            if (null != _mainWorker && false == _mainWorker.Join(1000))
            {
                _mainWorker.Abort();
            }
            _mainWorker = null;
        }

        /// <summary>
        /// A request equal to the last seen preference is dropped. Only ME and Host are acted on;
        /// any other value reaches no branch of PreferenceChangedEvent, which then returns None and
        /// the worker reports the connection closed.
        /// </summary>
        public void SetLinkPreference(LINK_PREFERENCE preference)
        {
            if (false == (preference == _lastLinkPreference))
            {
                _userLinkPreference = preference;
                _userLinkPreferenceEvent.Set();
            }
        }

        /// <summary>
        /// The handler delegate is passed in as it stands at call time, and it runs on a pool
        /// thread so slow subscribers never block the worker; handlers are therefore not on the UI
        /// thread.
        /// </summary>
        private void BeginNotify<T>(EventHandler<T> notifier, T t) where T : EventArgs
        {
            Notify_D<T> notify = this.Notify<T>;
            notify.BeginInvoke(notifier, t, null, null);
        }

        private void Notify<T>(EventHandler<T> notifier, T t) where T : EventArgs
        {
            if (null != notifier)
            {
                notifier(this, t);
            }
        }

        /// <summary>
        /// Worker thread body: waits for a session, reports ConnectionEstablished only for a
        /// wireless port, then reports each preference change until PreferenceChangedEvent returns
        /// None.
        /// </summary>
        private void mainWorker()
        {
            try
            {
                // Wired, or None after a close signal, both end the worker with ConnectionClosed.
                if (LINK_INTERFACE.Wireless != WaitForLinkInterface())
                {
                    this.BeginNotify(OnStateChange, new ConnectionStateEventArgs(ConnectionStateEvents.ConnectionClosed, LINK_PREFERENCE.None));
                }
                else
                {
                    // Carries the preference that GetLinkInterface read from the session's port.
                    this.BeginNotify(OnStateChange, new ConnectionStateEventArgs(ConnectionStateEvents.ConnectionEstablished, _lastLinkPreference));
                    while (true)
                    {
                        PreferenceChangeEvents preferenceChangeEvents = PreferenceChangedEvent();
                        // None means close or an unhandled case; NoChange and the other values
                        // keep the loop running.
                        if (PreferenceChangeEvents.None == preferenceChangeEvents)
                        {
                            this.BeginNotify(OnStateChange, new ConnectionStateEventArgs(ConnectionStateEvents.ConnectionClosed, LINK_PREFERENCE.None));
                            break;
                        }
                        else
                        {
                            this.BeginNotify(OnPreferenceChange, new PreferenceChangeEventArgs(preferenceChangeEvents));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, for example from enumerating sessions, is reported as a closed
                // connection rather than killing the thread silently.
                this.BeginNotify(OnStateChange, new ConnectionStateEventArgs(ConnectionStateEvents.ConnectionClosed, LINK_PREFERENCE.None));
            }
        }

        /// <summary>
        /// Blocks until one of three things happens: a poll sees the device preference change, the
        /// user asks for a change, or close is signaled, then turns that into a
        /// PreferenceChangeEvents value.
        /// </summary>
        private PreferenceChangeEvents PreferenceChangedEvent()
        {
            PreferenceChangeEvents retValue = PreferenceChangeEvents.None;


            // A fresh 30-second poll timer per call; its callback compares the device preference
            // with _lastLinkPreference and signals on any difference.
            System.Timers.Timer pollLinkPreferenceTimer = new System.Timers.Timer(30000);

            pollLinkPreferenceTimer.AutoReset = true;
            pollLinkPreferenceTimer.Elapsed += new System.Timers.ElapsedEventHandler(pollLinkPreferenceTimer_Elapsed);
            pollLinkPreferenceTimer.Start();

            System.Threading.WaitHandle[] events = new System.Threading.WaitHandle[] { _pollLinkPreferenceEvent, _userLinkPreferenceEvent, _closeEvent };
            int signaledEvent = System.Threading.WaitHandle.WaitAny(events);
            pollLinkPreferenceTimer.Stop();

            if (events[signaledEvent] == _pollLinkPreferenceEvent)
            {
                // The poll callback has already stored the new value, so this branch reads the
                // device's current preference; a value other than ME or Host leaves None and ends
                // the loop.
                if (_lastLinkPreference == LINK_PREFERENCE.ME)
                {
                    retValue = PreferenceChangeEvents.PreferenceChangedToMEExternally;
                }
                else if (_lastLinkPreference == LINK_PREFERENCE.Host)
                {
                    // Stops re-asserting ME once the device has moved to Host.
                    _extendLinkPreferenceTimeout.Stop();
                    retValue = PreferenceChangeEvents.PreferenceChangedToHostExternally;
                }
            }
            else if (events[signaledEvent] == _userLinkPreferenceEvent)
            {
                if (_userLinkPreference == LINK_PREFERENCE.ME)
                {
                    // Requests ME with timeout 60 asynchronously, then waits at most 60 s for link
                    // control to report ME, checked every 10 s.
                    BeginSetLinkPreference(LINK_PREFERENCE.ME, 60);
                        
                    System.Timers.Timer linkControlTimeout = new System.Timers.Timer(60000);    // 60000 ms
                    linkControlTimeout.AutoReset = true;
                    linkControlTimeout.Elapsed += new System.Timers.ElapsedEventHandler(linkControlTimeout_Elapsed);
                    linkControlTimeout.Start();

                    System.Timers.Timer pollLinkControlTimer = new System.Timers.Timer(10000);
                    pollLinkControlTimer.AutoReset = true;
                    pollLinkControlTimer.Elapsed += new System.Timers.ElapsedEventHandler(pollLinkControlTimer_Elapsed);
                    pollLinkControlTimer.Start();

                    events = new System.Threading.WaitHandle[] { _linkControlChangedToMEEvent, _linkControlTimeoutEvent, _closeEvent };
                    signaledEvent = System.Threading.WaitHandle.WaitAny(events);
                    linkControlTimeout.Stop();
                    pollLinkControlTimer.Stop();

                    // Once control is confirmed, the preference is re-sent with timeout 300 and
                    // the four-minute keep-alive starts renewing it.
                    if (events[signaledEvent] == _linkControlChangedToMEEvent)
                    {
                        retValue = PreferenceChangeEvents.PreferenceChangedToMEByUser;
                        BeginSetLinkPreference(LINK_PREFERENCE.ME, 300);
                        _extendLinkPreferenceTimeout.Start();
                    }
                    else if (events[signaledEvent] == _linkControlTimeoutEvent)
                    {
                        // The timeout leaves the preference as it was; the worker loops and waits
                        // again.
                        retValue = PreferenceChangeEvents.NoChange;
                    }
                    else if (events[signaledEvent] == _closeEvent)
                    {
                        retValue = PreferenceChangeEvents.None;
                    }
                }
                else if (_userLinkPreference == LINK_PREFERENCE.Host)
                {
                    // Keep-alive is stopped first so it cannot put ME back while the Host request
                    // is pending.
                    _extendLinkPreferenceTimeout.Stop();
                    BeginSetLinkPreference(LINK_PREFERENCE.Host, 60);

                    System.Timers.Timer linkPreferenceTimeout = new System.Timers.Timer(60000); // One minute
                    linkPreferenceTimeout.AutoReset = true;
                    linkPreferenceTimeout.Elapsed += new System.Timers.ElapsedEventHandler(linkPreferenceTimeout_Elapsed);
                    linkPreferenceTimeout.Start();

                    System.Timers.Timer pollForHostLinkPreferenceTimer = new System.Timers.Timer(10000);
                    pollForHostLinkPreferenceTimer.AutoReset = true;
                    pollForHostLinkPreferenceTimer.Elapsed += new System.Timers.ElapsedEventHandler(pollForHostLinkPreferenceTimer_Elapsed);
                    pollForHostLinkPreferenceTimer.Start();

                    // Waits at most one minute for the device to report Host, polled every 10 s,
                    // or for close.
                    events = new System.Threading.WaitHandle[] { _linkPrefernceChangedToHostEvent, _linkPreferenceTimeoutEvent, _closeEvent };
                    signaledEvent = System.Threading.WaitHandle.WaitAny(events);
                    linkPreferenceTimeout.Stop();
                    pollForHostLinkPreferenceTimer.Stop();

                    if (events[signaledEvent] == _linkPrefernceChangedToHostEvent)
                    {
                        retValue = PreferenceChangeEvents.PreferenceChangedToHostByUser;
                    }
                    else if (events[signaledEvent] == _linkPreferenceTimeoutEvent)
                    {
                        retValue = PreferenceChangeEvents.NoChange;
                    }
                    else if (events[signaledEvent] == _closeEvent)
                    {
                        retValue = PreferenceChangeEvents.None;
                    }
                }
            }
            else if (events[signaledEvent] == _closeEvent)
            {
                // Keep-alive is stopped so no renewal runs after the worker ends.
                _extendLinkPreferenceTimeout.Stop();
                retValue = PreferenceChangeEvents.None;
            }
            return retValue;
        }

        /// <summary>
        /// Records Host before signaling so the next poll does not count it as a fresh change; read
        /// errors just wait for the next tick.
        /// </summary>
        private void pollForHostLinkPreferenceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (GetLinkPreference() == LINK_PREFERENCE.Host)
                {
                    _lastLinkPreference = LINK_PREFERENCE.Host;
                    _linkPrefernceChangedToHostEvent.Set();
                }
            }
            catch (Exception)
            {
            }
        }

        private void linkPreferenceTimeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _linkPreferenceTimeoutEvent.Set();
        }

        private void linkControlTimeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _linkControlTimeoutEvent.Set();
        }

        /// <summary>
        /// Signals only when link control reads ME; GetLinkControl returns None on error, so a
        /// failed read counts as not yet switched.
        /// </summary>
        private void pollLinkControlTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (GetLinkControl() == LINK_CONTROL.ME)
                {
                    _linkControlChangedToMEEvent.Set();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any difference, including None from a failed read, updates _lastLinkPreference and wakes
        /// the worker; for example ME followed by a failed read gives None, which
        /// PreferenceChangedEvent turns into a closed connection.
        /// </summary>
        private void pollLinkPreferenceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                LINK_PREFERENCE currentLinkPreference = GetLinkPreference();
                if (false == (currentLinkPreference == _lastLinkPreference))
                {
                    _lastLinkPreference = currentLinkPreference;
                    _pollLinkPreferenceEvent.Set();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the port at _wirelessPortSettingsEPR and casts its LinkControl number to
        /// LINK_CONTROL; any failure yields None.
        /// </summary>
        private LINK_CONTROL GetLinkControl()
        {
            LINK_CONTROL retControl = LINK_CONTROL.None;
            try
            {
                Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings wirelessInterface = new Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings(WsmanOperation.GetInstance().WsmanClient);
                wirelessInterface.Get(_wirelessPortSettingsEPR);
                retControl = (LINK_CONTROL)((int)wirelessInterface.LinkControl);
            }
            catch (Exception)
            {
            }
            return retControl;
        }

        /// <summary>
        /// Runs the write on a pool thread so the worker can start its timeout timers at once;
        /// endSetLinkPreference runs when the write finishes.
        /// </summary>
        private void BeginSetLinkPreference(LINK_PREFERENCE preference, uint timeout)
        {
            SetLinkPreference_D setLinkPreference = new SetLinkPreference_D(SetLinkPreference);
            setLinkPreference.BeginInvoke(preference, timeout, new AsyncCallback(endSetLinkPreference), null);
        }

        /// <summary>
        /// Completes the async call, then re-reads the device preference so _lastLinkPreference
        /// matches the device rather than the request.
        /// </summary>
        private void endSetLinkPreference(IAsyncResult result)
        {
            System.Runtime.Remoting.Messaging.AsyncResult res = (System.Runtime.Remoting.Messaging.AsyncResult)result;
            SetLinkPreference_D codeToCall = (SetLinkPreference_D)res.AsyncDelegate;
            // SetLinkPreference catches its own exceptions, so this EndInvoke does not rethrow a
            // failed write.
            codeToCall.EndInvoke(result);

            _lastLinkPreference = GetLinkPreference();
        }

        /// <summary>
        /// Fetches the port settings fresh, then sends the preference as its numeric enum value
        /// with the given timeout; failures are swallowed.
        /// </summary>
        private void SetLinkPreference(LINK_PREFERENCE preference, uint timeout)
        {
            try
            {
                Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings wirelessInterface = new Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings(WsmanOperation.GetInstance().WsmanClient);
                wirelessInterface.Get(_wirelessPortSettingsEPR);
                wirelessInterface.SetLinkPreference((uint)preference, timeout);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns None when the port cannot be read, which callers cannot tell apart from a device
        /// that reports None.
        /// </summary>
        public LINK_PREFERENCE GetLinkPreference()
        {
            LINK_PREFERENCE preference = LINK_PREFERENCE.None;
            try
            {
                Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings wirelessInterface = new Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings(WsmanOperation.GetInstance().WsmanClient);
                wirelessInterface.Get(_wirelessPortSettingsEPR);
                preference = (LINK_PREFERENCE)((int)wirelessInterface.LinkPreference);
            }
            catch (Exception)
            {
            }
            return preference;
        }

        /// <summary>
        /// Checks for a KVM session every five seconds and blocks until one appears or close is
        /// signaled; there is no other time limit.
        /// </summary>
        private LINK_INTERFACE WaitForLinkInterface()
        {
            System.Timers.Timer waitForSession = new System.Timers.Timer(5000); // five seconds
            waitForSession.AutoReset = true;
            waitForSession.Elapsed += new System.Timers.ElapsedEventHandler(waitForSession_Elapsed);
            waitForSession.Start();

            System.Threading.WaitHandle[] events = new System.Threading.WaitHandle[] { _startedSessionEvent, _closeEvent };
            int signaledEvent = System.Threading.WaitHandle.WaitAny(events);
            waitForSession.Stop();

            LINK_INTERFACE retValue = LINK_INTERFACE.None;
            if (_startedSessionEvent == events[signaledEvent])
            {
                retValue = GetLinkInterface();
            }
            else if (_closeEvent == events[signaledEvent])
            {
                retValue = LINK_INTERFACE.None;
            }
            return retValue;
        }

        /// <summary>
        /// Signals once any session exists; the enumeration is not wrapped in try/catch here.
        /// </summary>
        private void waitForSession_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            System.Collections.ObjectModel.Collection<Intel.Manageability.Cim.Typed.IPS_KvmSessionUsingPort> Sessions = Intel.Manageability.Cim.Typed.IPS_KvmSessionUsingPort.Enumerate(WsmanOperation.GetInstance().WsmanClient);
            if (Sessions.Count > 0) _startedSessionEvent.Set();
        }

        /// <summary>
        /// Inspects each session's port: an InstanceID containing "0" counts as wired, otherwise
        /// the port's preference and reference are stored for later reads and writes.
        /// </summary>
        private LINK_INTERFACE GetLinkInterface()
        {
            LINK_INTERFACE retValue = LINK_INTERFACE.None;

            System.Collections.ObjectModel.Collection<Intel.Manageability.Cim.Typed.IPS_KvmSessionUsingPort> Sessions = Intel.Manageability.Cim.Typed.IPS_KvmSessionUsingPort.Enumerate(WsmanOperation.GetInstance().WsmanClient);
            // The last session decides the result: for sessions [wired, wireless] it returns
            // Wireless, for [wireless, wired] it returns Wired though the wireless reference is
            // still stored.
            foreach (Intel.Manageability.Cim.Typed.IPS_KvmSessionUsingPort session in Sessions)
            {
                Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings portSettings = new Intel.Manageability.Cim.Typed.AMT_EthernetPortSettings(WsmanOperation.GetInstance().WsmanClient);
                portSettings.Get(session.Antecedent);
                if (portSettings.InstanceID.Contains("0"))
                {
                    retValue = LINK_INTERFACE.Wired;
                }
                else
                {
                    _lastLinkPreference = (LINK_PREFERENCE)(int)portSettings.LinkPreference;
                    _wirelessPortSettingsEPR = session.Antecedent;
                    retValue = LINK_INTERFACE.Wireless;
                }
            }
            return retValue;
        }
    }
}
