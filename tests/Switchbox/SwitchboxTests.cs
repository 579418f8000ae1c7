using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IntelAmtControls;
using Xunit;

namespace Tests.Switchbox
{
    /// <summary>P1: the switchbox panel started through its Main (-l:, -debug), against the AMT device stand-in
    /// on 127.0.0.1 (ports 16992 and 16994: the redirection library always dials 16994).</summary>
    public class SwitchboxTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        readonly global::AmtDevice.Device device;
        readonly Thread main;
        readonly Form form;

        public SwitchboxTests()
        {
            device = new global::AmtDevice.Device(new Dictionary<string, string> { { "RfbPort", "0" }, { "DtPort", "0" } });
            device.Start();
            MethodInfo entry = typeof(SwitchboxPanel.MainForm).Assembly.EntryPoint;
            main = new Thread(() => entry.Invoke(null, new object[] { new[] { "-l:en-US", "-debug" } }));
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            form = Wait(() => { foreach (Form f in Application.OpenForms) if (f is SwitchboxPanel.MainForm) return f; return null; });
            if (form == null) device.Stop();   // no Dispose after a failed constructor: free the ports here
            Assert.NotNull(form);
        }

        public void Dispose()
        {
            if (form != null) form.Invoke(new MethodInvoker(form.Close));
            Assert.True(main.Join(30000));  // Main's loop ends: the culture did not change
            device.Stop();
        }

        static T Wait<T>(Func<T> f) where T : class
        {
            for (int i = 0; i < 600; i++) { T r = f(); if (r != null) return r; Thread.Sleep(100); }
            return null;
        }

        T Get<T>(string field) { return (T)form.GetType().GetField(field, Any).GetValue(form); }

        /// <summary>Adds a computer as the user does and connects to it.</summary>
        void AddAndConnect(string password, string hash)
        {
            form.Invoke(new MethodInvoker(() =>
            {
                Get<TextBox>("hostTextBox").Text = "127.0.0.1";
                Get<TextBox>("passwordTextBox").Text = password;
                Get<TextBox>("hashTextBox").Text = hash;
                Get<Button>("addButton").PerformClick();
                Get<ToolStripMenuItem>("connectToolStripMenuItem").PerformClick();
            }));
        }

        string OnForm(Func<string> f) { return (string)form.Invoke(f); }

        [Fact]
        public void P1_ConnectsAndTheTerminalShowsTheHostsConsole()
        {
            AddAndConnect("P@ssw0rd", "");
            TerminalAutoSizeControl terminal = Get<TerminalAutoSizeControl>("terminalControl");
            Assert.NotNull(Wait(() => OnForm(() => new string(terminal.Terminal.screen).Contains("host>") && Get<object>("session") != null ? "ok" : null)));
            Assert.Contains("Stand-in host serial console", OnForm(() => new string(terminal.Terminal.screen)));
        }

        [Fact]
        public void P1_CertificateHashNeedsTls()
        {
            // The stand-in has no TLS: a computer given a certificate hash is refused.
            AddAndConnect("P@ssw0rd", "AB:CD:EF");
            Assert.NotNull(Wait(() => OnForm(() => Get<Label>("messageLabel").Visible ? Get<Label>("messageLabel").Text : null)));
            Assert.StartsWith("No Certificate!", OnForm(() => Get<Label>("messageLabel").Text));
            Assert.Null(Get<object>("serial"));
        }
    }
}
