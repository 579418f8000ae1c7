/*
 * Builds a location filter dialog from the keys of a dictionary. It collects every distinct prefix
 * that ends just before a '%' and lists them sorted behind a fixed first entry. The constructor
 * does all the work in order: it gathers the prefixes, fills the list box, then lays out the
 * buttons and the form. After the dialog closes, the caller reads Filter. OK, Enter or a double
 * click closes the dialog with DialogResult.OK, while Cancel or Escape closes it with Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ResourceTranslator
{
    /// <summary>
    /// View, Filter locations: picks a location prefix (folder, sub folder or file of the
    /// "folder%file.resx%name" keys) that MainForm's list is limited to; the first entry shows all.
    /// </summary>
    public class FilterForm : Form
    {
        private ListBox prefixListBox;
        private Button okButton;
        private Button cancelButton;

        /// <summary>
        /// The chosen location prefix, or null for no filter.
        /// </summary>
        public string Filter
        {
            // Index 0 is the fixed first entry, so only index 1 and up yield a prefix; index -1
            // (nothing selected) also yields null.
            get { return prefixListBox.SelectedIndex > 0 ? (string)prefixListBox.SelectedItem : null; }
        }

        public FilterForm(Hashtable keydic)
        {
            ArrayList prefixes = new ArrayList();
            // Keys are cast to String as they are enumerated, so a key of any other type throws
            // InvalidCastException here.
            foreach (String key in keydic.Keys)
            {
                // every part of the location but the resource name is a prefix
                for (int n = key.IndexOf('%'); n >= 0; n = key.IndexOf('%', n + 1))
                {
                    // The prefix stops before the '%', so the key "a%b.resx%c" gives "a" and
                    // "a%b.resx", and a key without '%' adds nothing; the Contains check keeps
                    // prefixes shared by many keys to one entry.
                    String prefix = key.Substring(0, n);
                    if (!prefixes.Contains(prefix))
                        prefixes.Add(prefix);
                }
            }
            prefixes.Sort();

            this.prefixListBox = new ListBox();
            this.prefixListBox.Dock = DockStyle.Fill;
            this.prefixListBox.IntegralHeight = false;
            // The first entry is added before the sorted prefixes, so it keeps index 0 whatever
            // the sort order.
            this.prefixListBox.Items.Add("(all locations)");
            this.prefixListBox.Items.AddRange(prefixes.ToArray());
            // Preselecting the first entry means that closing the dialog unchanged gives a null
            // Filter.
            this.prefixListBox.SelectedIndex = 0;
            this.prefixListBox.DoubleClick += new EventHandler(this.prefixListBox_DoubleClick);

            this.okButton = new Button();
            this.okButton.Text = "OK";
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Dock = DockStyle.Right;
            this.cancelButton = new Button();
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Dock = DockStyle.Right;
            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 28;
            buttonPanel.Controls.Add(this.okButton);
            buttonPanel.Controls.Add(this.cancelButton);

            this.ClientSize = new Size(420, 300);
            // The fill-docked list is added before the bottom-docked panel, so the panel takes its
            // 28 pixel strip and the list takes what remains.
            this.Controls.Add(this.prefixListBox);
            this.Controls.Add(buttonPanel);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Filter locations";
        }

        private void prefixListBox_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal form, so a double click accepts the clicked
            // entry like OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
