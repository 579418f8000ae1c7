/*
 * Fills a dialog, when it loads, from the keydic of the MainForm that owns it, with one row per
 * file location. Each row shows the number of strings in that location and how many carry each
 * language. It has to be shown with a MainForm as Owner; otherwise, or while keydic is null, the
 * list stays empty. Keys are grouped by everything before their last '%', and the inner table's
 * language keys are counted per group.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ResourceTranslator
{
    public partial class MainForm
    {
        /// <summary>
        /// File, Resource manager: the .resx files of the loaded dictionary, each with its number of
        /// strings and, per language, how many of them are translated.
        /// </summary>
        private class ResourceManager : Form
        {
            /// <summary>
            /// There are three columns: the location, the count for the "" language, and the other
            /// languages with their counts.
            /// </summary>
            private ListView fileListView;

            public ResourceManager()
            {
                this.fileListView = new ListView();
                this.fileListView.Dock = DockStyle.Fill;
                this.fileListView.View = View.Details;
                this.fileListView.FullRowSelect = true;
                this.fileListView.GridLines = true;
                this.fileListView.Sorting = SortOrder.Ascending;
                this.fileListView.Columns.Add("File", 260);
                this.fileListView.Columns.Add("Strings", 60);
                this.fileListView.Columns.Add("Translated", 300);
                Button closeButton = new Button();
                closeButton.Text = "Close";
                closeButton.DialogResult = DialogResult.Cancel;
                closeButton.Dock = DockStyle.Bottom;
                this.ClientSize = new Size(640, 360);
                this.Controls.Add(this.fileListView);
                this.Controls.Add(closeButton);
                this.CancelButton = closeButton;
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Text = "Resource manager";
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                // Owner is set by ShowDialog(owner) or by assigning it, and keydic is a MainForm
                // member that this nested class can read.
                MainForm main = this.Owner as MainForm;
                if (main == null || main.keydic == null)
                    return;
                // location "folder%file.resx%name": group by everything before the name
                SortedList files = new SortedList();
                foreach (String key in main.keydic.Keys)
                {
                    // For example, "a%b.resx%c" becomes "a - b.resx"; a key with no '%' makes
                    // LastIndexOf return -1, and Substring then throws
                    // ArgumentOutOfRangeException.
                    String file = key.Substring(0, key.LastIndexOf('%')).Replace("%", " - ");
                    SortedList counts = (SortedList)files[file];
                    if (counts == null)
                        files[file] = counts = new SortedList();
                    // Each value is a Hashtable keyed by language; keys starting with "#" are
                    // skipped, and every other key, "" included, adds one to that language's count
                    // for this location.
                    Hashtable h = (Hashtable)main.keydic[key];
                    foreach (String lang in h.Keys)
                        if (!lang.StartsWith("#"))
                            counts[lang] = (counts.Contains(lang) ? (int)counts[lang] : 0) + 1;
                }
                // BeginUpdate holds off repainting until EndUpdate, so the list is not redrawn
                // once per added row.
                this.fileListView.BeginUpdate();
                foreach (DictionaryEntry file in files)
                {
                    SortedList counts = (SortedList)file.Value;
                    String translated = "";
                    // The "" count goes to the Strings column and is left out here, so counts
                    // {"":3, "de":2, "fr":1} give Strings 3 and Translated "de 2, fr 1".
                    foreach (DictionaryEntry c in counts)
                        if (((String)c.Key).Length > 0)
                            translated += (translated.Length > 0 ? ", " : "") + c.Key + " " + c.Value;
                    // A location with no "" entry gives a null lookup, which Convert.ToString
                    // turns into an empty cell.
                    this.fileListView.Items.Add(new ListViewItem(new string[] { (String)file.Key, Convert.ToString(counts[""]), translated }));
                }
                this.fileListView.EndUpdate();
            }
        }
    }
}
