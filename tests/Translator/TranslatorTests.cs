/*
 * Builds a small .resx tree in a fresh temp folder for each test instance, then drives the
 * translator's MainForm through its private menu handlers by reflection. Menu handlers open file
 * or folder dialogs modally. A WinForms timer started before each call fills in the dialog's path
 * and answers it on the UI thread while the dialog's loop runs. Results are read from the form's
 * tables: strdic maps each default text to a table of language code to translation, with "#" for
 * the comment. keydic maps keys of the form "folder%file%name" to those same tables. Dispose frees
 * every form made by New and deletes the folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ResourceTranslator;
using Xunit;

namespace Tests.Translator
{
    /// <summary>R1-R5: the Resource Translator's MainForm on a .resx tree made in a temp folder.</summary>
    public class TranslatorTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// The Guid in "N" format gives each test instance its own folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "rt-" + Guid.NewGuid().ToString("N"));
        readonly System.Collections.Generic.List<Form> forms = new System.Collections.Generic.List<Form>();

        public TranslatorTests()
        {
            // Of these six entries, R1 expects only $this.Text, button1.Text and Message:
            // button1.Size has a type, label1.AccessibleName has a suffix, and Port's value 8080
            // is a number.
            Resx("App/Form1.resx",
                "<data name=\"$this.Text\"><value>Main window</value></data>",
                "<data name=\"button1.Text\"><value>Open</value><comment>Verb</comment></data>",
                "<data name=\"button1.Size\" type=\"System.Drawing.Size, System.Drawing\"><value>75, 23</value></data>",
                "<data name=\"label1.AccessibleName\"><value>Label</value></data>",
                "<data name=\"Message\"><value>Line one\nLine two</value></data>",
                "<data name=\"Port\"><value>8080</value></data>");
            // The French $this.Text equals its default, which R1 checks is not taken as a
            // translation; button1.Text has a real one.
            Resx("App/Form1.fr.resx",
                "<data name=\"$this.Text\"><value>Main window</value></data>",
                "<data name=\"button1.Text\"><value>Ouvrir</value></data>");
            // Same text as button1.Text, so both keys share one table. That makes four keys but
            // three strings in strdic.
            Resx("Lib/Strings.resx", "<data name=\"Greeting\"><value>Open</value></data>");
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            Directory.Delete(root, true);
        }

        MainForm New()
        {
            var form = new MainForm();
            forms.Add(form);
            return form;
        }

        void Resx(string name, params string[] data)
        {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Only the data entries, wrapped in a root element.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>" + string.Concat(data) + "</root>");
        }

        string Value(string name, string dataName)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(root, name));
            // The XPath is built by concatenation, so dataName must not contain an apostrophe. The
            // first matching entry's value text is returned.
            return doc.SelectSingleNode("//data[@name='" + dataName + "']/value").InnerText;
        }

        static T Get<T>(object o, string field) { return (T)Field(o.GetType(), field).GetValue(o); }
        /// <summary>
        /// Walks up the base types until the field is found, since fields such as fileNameComboBox
        /// are declared on a base of the concrete dialog.
        /// </summary>
        static FieldInfo Field(Type t, string name) { return t.GetField(name, Any) ?? Field(t.BaseType, name); }
        static object Call(object o, string method, params object[] args) { return Method(o.GetType(), method).Invoke(o, args); }
        /// <summary>
        /// DeclaredOnly searches each level on its own before moving to the base type.
        /// </summary>
        static MethodInfo Method(Type t, string name) { return t.GetMethod(name, Any | BindingFlags.DeclaredOnly) ?? Method(t.BaseType, name); }

        /// <summary>Runs a menu handler whose dialog is answered OK with the path (Mono's own dialog forms).</summary>
        static void Menu(MainForm form, string handler, string dialog, string path)
        {
            var d = Get<CommonDialog>(form, dialog);
            // This timer ticks on the UI thread's message loop, which the modal dialog keeps
            // pumping. Stopping it on the first tick makes it fire once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                if (d is FileDialog)
                {
                    // For file dialogs, the path is typed into the name box and the Open/Save
                    // button's handler is run.
                    Get<ComboBox>(d, "fileNameComboBox").Text = path;
                    Call(d, "OnClickOpenSaveButton", null, EventArgs.Empty);
                    return;
                }
                // For the folder dialog, the chosen path is set and then its inner form is
                // answered OK.
                Field(typeof(FolderBrowserDialog), "selectedPath").SetValue(d, path);
                Get<Form>(d, "form").DialogResult = DialogResult.OK;
            };
            timer.Start();
            // Called after the timer starts, because the handler blocks until the dialog closes.
            // The form itself is passed as the sender.
            Call(form, handler, form, EventArgs.Empty);
        }

        MainForm Harvested()
        {
            var form = New();
            Menu(form, "fromSolutionRESXFilesToolStripMenuItem_Click", "solutionFolderBrowserDialog", root);
            return form;
        }

        static Hashtable Str(MainForm form, string s) { return (Hashtable)Get<Hashtable>(form, "strdic")[s]; }

        [Fact]
        public void R1_HarvestsDefaultStringsAndTranslations()
        {
            var form = Harvested();
            var keydic = Get<Hashtable>(form, "keydic");
            // The three strings are "Main window", "Open" and "Line one\nLine two".
            Assert.Equal(3, Get<Hashtable>(form, "strdic").Count);
            // only untyped text, or unsuffixed entries that are not numbers
            Assert.Equal(new[] { "App%Form1.resx%$this.Text", "App%Form1.resx%Message", "App%Form1.resx%button1.Text", "Lib%Strings.resx%Greeting" },
                keydic.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal));
            Assert.Same(Str(form, "Open"), keydic["App%Form1.resx%button1.Text"]);
            Assert.Equal("Ouvrir", Str(form, "Open")["fr"]);
            Assert.Equal("Verb", Str(form, "Open")["#"]);
            Assert.False(Str(form, "Main window").ContainsKey("fr"));   // a translation equal to the default text is not one
        }

        [Fact]
        public void R2_DictionarySavedAndOpenedAgain()
        {
            string dic = Path.Combine(root, "t.dic");
            Menu(Harvested(), "saveAsToolStripMenuItem_Click", "saveDicFileDialog", dic);
            var form = New();
            Menu(form, "openToolStripMenuItem_Click", "openDicFileDialog", dic);
            Assert.Equal("Ouvrir", Str(form, "Open")["fr"]);
            Assert.Same(Str(form, "Open"), Get<Hashtable>(form, "keydic")["Lib%Strings.resx%Greeting"]);
            Assert.Equal(3, Get<ListView>(form, "mainListView").Items.Count);
        }

        [Fact]
        public void R3_TranslateInALanguageAndFilterByLocation()
        {
            var form = Harvested();
            form.Show(); // Load picks ja-JP; a shown list keeps its selection
            Call(form, "languageToolStripMenuItem_Click", Get<ToolStripMenuItem>(form, "germandeToolStripMenuItem"), null);
            var list = Get<ListView>(form, "mainListView");
            list.Items.Cast<ListViewItem>().First(i => i.Text == "Line one\nLine two").Selected = true;
            Call(form, "mainListView_SelectedIndexChanged", form, null);
            // The text box shows a newline as the two characters backslash and n.
            Assert.Equal(@"Line one\nLine two", Get<TextBox>(form, "defaultTextBox").Text);
            Get<TextBox>(form, "translatedTextBox").Text = @"Zeile eins\nZeile zwei";
            // Escaped text typed into the translation box is stored with a real newline.
            Assert.Equal("Zeile eins\nZeile zwei", Str(form, "Line one\nLine two")["de"]);

            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                var f = Application.OpenForms.OfType<FilterForm>().Single();
                var box = f.Controls.OfType<ListBox>().Single();
                box.SelectedItem = "Lib";
                f.DialogResult = DialogResult.OK;
            };
            timer.Start();
            Call(form, "filterLocationsToolStripMenuItem_Click", form, EventArgs.Empty);
            // Filtering to Lib leaves only Greeting, which is listed by its text "Open".
            Assert.Equal(new[] { "Open" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void R4_TranslationsWrittenBackIntoLanguageFiles()
        {
            var form = Harvested();
            // One German entry in the shared "Open" table reaches both files that use that text.
            Str(form, "Open")["de"] = "Öffnen";
            Str(form, "Main window")["fr"] = "Fenêtre principale";
            Menu(form, "toSolutionRESXFilesToolStripMenuItem_Click", "solutionFolderBrowserDialog", root);
            Assert.Equal("Öffnen", Value("App/Form1.de.resx", "button1.Text"));
            Assert.Equal("Öffnen", Value("Lib/Strings.de.resx", "Greeting"));
            // Message has no German text, so the German file gets the default.
            Assert.Equal("Line one\nLine two", Value("App/Form1.de.resx", "Message"));
            Assert.Equal("Fenêtre principale", Value("App/Form1.fr.resx", "$this.Text"));
            Assert.Equal("Open", Value("App/Form1.resx", "button1.Text"));
        }

        [Fact]
        public void R5_TmxExportThenImport()
        {
            var form = Harvested();
            Str(form, "Open")["ja-JP"] = "開く";
            // The angle brackets and ampersand in this comment must survive the trip through the
            // TMX file.
            Str(form, "Main window")["#"] = "Title <main> & more";
            string tmx = Path.Combine(root, "t.tmx");
            Menu(form, "saveAsTMXFileToolStripMenuItem_Click", "saveFileDialog", tmx);
            var other = Harvested();
            Menu(other, "mergeFromTMXFileToolStripMenuItem_Click", "openFileDialog", tmx);
            Assert.Equal("開く", Str(other, "Open")["ja-JP"]);
            Assert.Equal("Title <main> & more", Str(other, "Main window")["#"]);
        }

        [Fact]
        public void R5_TextExportThenImport()
        {
            var form = Harvested();
            form.Show(); // Load picks ja-JP; a shown list keeps its selection
            Call(form, "languageToolStripMenuItem_Click", Get<ToolStripMenuItem>(form, "frenchFrToolStripMenuItem"), null);
            var list = Get<ListView>(form, "mainListView");
            list.Items.Cast<ListViewItem>().First(i => i.Text == "Main window").Selected = true;
            Call(form, "mainListView_SelectedIndexChanged", form, null);
            Get<TextBox>(form, "translatedTextBox").Text = @"Fenêtre\r\nprincipale";
            string txt = Path.Combine(root, "fr.txt");
            Menu(form, "saveTranslatedToTextFileToolStripMenuItem_Click", "saveTextFileDialog", txt);
            // The text file keeps the escaped form, and loading it back gives a real CRLF.
            Assert.Contains(@"Fenêtre\r\nprincipale", File.ReadAllText(txt));

            var other = Harvested();
            other.Show();
            Call(other, "languageToolStripMenuItem_Click", Get<ToolStripMenuItem>(other, "frenchFrToolStripMenuItem"), null);
            Menu(other, "loadTranslatedTextFileToolStripMenuItem_Click", "openTextFileDialog", txt);
            Assert.Equal("Fenêtre\r\nprincipale", Str(other, "Main window")["fr"]);
            // The French text from the harvest is still there after the text file is loaded.
            Assert.Equal("Ouvrir", Str(other, "Open")["fr"]);
        }
    }
}
