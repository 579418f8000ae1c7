/*
 * Edits translations of the string resources in a folder tree of .resx files from a single Windows
 * Forms window. Import walks the chosen folder twice. The first pass reads neutral files into
 * strdic, which maps default text to a per-string table of language codes, and into keydic, which
 * maps each location to that same table. The second pass fills in translations from culture files.
 * The list view, the text boxes and the location window all read and write those shared tables
 * under the language held in lang. Export walks the tree twice again, first copying culture files
 * that are missing and then writing translated values into them; the tables can also be saved as a
 * binary dictionary, as TMX or as one-string-per-line text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Xml;
using IntelAmtControls;

namespace ResourceTranslator
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : Form
    {
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.SplitContainer mainSsplitContainer;
        private System.Windows.Forms.ListView mainListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox defaultTextBox;
        private System.Windows.Forms.TextBox translatedTextBox;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frenchFrToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hebrueheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resourceManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem polishplToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germandeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italianitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spanishesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem russianruToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arabicarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreankoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hindihiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greekelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDefaultTextToFileToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveTextFileDialog;
        private System.Windows.Forms.ToolStripMenuItem saveTranslatedToTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTranslatedTextFileToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openTextFileDialog;
        private System.Windows.Forms.ToolStripMenuItem fromSolutionRESXFilesToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog solutionFolderBrowserDialog;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stringLocationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel mainToolStripStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem showLocationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterLocationsToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label topLabel;
        private System.Windows.Forms.ToolStripMenuItem toSolutionRESXFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsTMXFileToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolStripMenuItem mergeFromTMXFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intelAMTDTKLatestNewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intelAMTDTKDownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intelAMTDTKSupportForumsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem aboutIntelIntelAmtOutpostToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portugueseprToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSolutionRESXFilesSelectedLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreanToolStripMenuItem;
        private OpenFileDialog openDicFileDialog;
        private SaveFileDialog saveDicFileDialog;
        /// <summary>
        /// Window caption taken from the designer text after FilterStrEx; Open and Save As append
        /// the dictionary file name to it.
        /// </summary>
        private string Title;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainSsplitContainer = new System.Windows.Forms.SplitContainer();
            this.mainListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.topLabel = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.defaultTextBox = new System.Windows.Forms.TextBox();
            this.translatedTextBox = new System.Windows.Forms.TextBox();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromSolutionRESXFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTranslatedTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeFromTMXFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toSolutionRESXFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsTMXFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDefaultTextToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTranslatedToTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resourceManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stringLocationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLocationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterLocationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arabicarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frenchFrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germandeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greekelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hebrueheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hindihiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italianitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.koreankoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polishplToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.portugueseprToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.russianruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spanishesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intelAMTDTKLatestNewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intelAMTDTKDownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intelAMTDTKSupportForumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.koreanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutIntelIntelAmtOutpostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mainToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveTextFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openTextFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.solutionFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openDicFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveDicFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainSsplitContainer.Panel1.SuspendLayout();
            this.mainSsplitContainer.Panel2.SuspendLayout();
            this.mainSsplitContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSsplitContainer
            // 
            resources.ApplyResources(this.mainSsplitContainer, "mainSsplitContainer");
            this.mainSsplitContainer.Name = "mainSsplitContainer";
            // 
            // mainSsplitContainer.Panel1
            // 
            this.mainSsplitContainer.Panel1.Controls.Add(this.mainListView);
            this.mainSsplitContainer.Panel1.Controls.Add(this.panel1);
            // 
            // mainSsplitContainer.Panel2
            // 
            this.mainSsplitContainer.Panel2.Controls.Add(this.splitContainer1);
            // 
            // mainListView
            // 
            this.mainListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            resources.ApplyResources(this.mainListView, "mainListView");
            this.mainListView.FullRowSelect = true;
            this.mainListView.GridLines = true;
            this.mainListView.Name = "mainListView";
            this.mainListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.mainListView.UseCompatibleStateImageBehavior = false;
            this.mainListView.View = System.Windows.Forms.View.Details;
            this.mainListView.SelectedIndexChanged += new System.EventHandler(this.mainListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.topLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // topLabel
            // 
            resources.ApplyResources(this.topLabel, "topLabel");
            this.topLabel.Name = "topLabel";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.defaultTextBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.translatedTextBox);
            // 
            // defaultTextBox
            // 
            resources.ApplyResources(this.defaultTextBox, "defaultTextBox");
            this.defaultTextBox.Name = "defaultTextBox";
            this.defaultTextBox.ReadOnly = true;
            this.defaultTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.defaultTextBox_KeyDown);
            // 
            // translatedTextBox
            // 
            resources.ApplyResources(this.translatedTextBox, "translatedTextBox");
            this.translatedTextBox.Name = "translatedTextBox";
            this.translatedTextBox.TextChanged += new System.EventHandler(this.translatedTextBox_TextChanged);
            this.translatedTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.translatedTextBox_KeyDown);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.resourceManagerToolStripMenuItem,
            this.toolStripMenuItem2,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromSolutionRESXFilesToolStripMenuItem,
            this.loadTranslatedTextFileToolStripMenuItem,
            this.mergeFromTMXFileToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
            // 
            // fromSolutionRESXFilesToolStripMenuItem
            // 
            resources.ApplyResources(this.fromSolutionRESXFilesToolStripMenuItem, "fromSolutionRESXFilesToolStripMenuItem");
            this.fromSolutionRESXFilesToolStripMenuItem.Name = "fromSolutionRESXFilesToolStripMenuItem";
            this.fromSolutionRESXFilesToolStripMenuItem.Click += new System.EventHandler(this.fromSolutionRESXFilesToolStripMenuItem_Click);
            // 
            // loadTranslatedTextFileToolStripMenuItem
            // 
            resources.ApplyResources(this.loadTranslatedTextFileToolStripMenuItem, "loadTranslatedTextFileToolStripMenuItem");
            this.loadTranslatedTextFileToolStripMenuItem.Name = "loadTranslatedTextFileToolStripMenuItem";
            this.loadTranslatedTextFileToolStripMenuItem.Click += new System.EventHandler(this.loadTranslatedTextFileToolStripMenuItem_Click);
            // 
            // mergeFromTMXFileToolStripMenuItem
            // 
            resources.ApplyResources(this.mergeFromTMXFileToolStripMenuItem, "mergeFromTMXFileToolStripMenuItem");
            this.mergeFromTMXFileToolStripMenuItem.Name = "mergeFromTMXFileToolStripMenuItem";
            this.mergeFromTMXFileToolStripMenuItem.Click += new System.EventHandler(this.mergeFromTMXFileToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toSolutionRESXFilesToolStripMenuItem,
            this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem,
            this.saveAsTMXFileToolStripMenuItem,
            this.saveDefaultTextToFileToolStripMenuItem,
            this.saveTranslatedToTextFileToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // toSolutionRESXFilesToolStripMenuItem
            // 
            resources.ApplyResources(this.toSolutionRESXFilesToolStripMenuItem, "toSolutionRESXFilesToolStripMenuItem");
            this.toSolutionRESXFilesToolStripMenuItem.Name = "toSolutionRESXFilesToolStripMenuItem";
            this.toSolutionRESXFilesToolStripMenuItem.Click += new System.EventHandler(this.toSolutionRESXFilesToolStripMenuItem_Click);
            // 
            // saveSolutionRESXFilesSelectedLanguageToolStripMenuItem
            // 
            resources.ApplyResources(this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem, "saveSolutionRESXFilesSelectedLanguageToolStripMenuItem");
            this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem.Name = "saveSolutionRESXFilesSelectedLanguageToolStripMenuItem";
            this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem.Click += new System.EventHandler(this.saveSolutionRESXFilesSelectedLanguageToolStripMenuItem_Click);
            // 
            // saveAsTMXFileToolStripMenuItem
            // 
            resources.ApplyResources(this.saveAsTMXFileToolStripMenuItem, "saveAsTMXFileToolStripMenuItem");
            this.saveAsTMXFileToolStripMenuItem.Name = "saveAsTMXFileToolStripMenuItem";
            this.saveAsTMXFileToolStripMenuItem.Click += new System.EventHandler(this.saveAsTMXFileToolStripMenuItem_Click);
            // 
            // saveDefaultTextToFileToolStripMenuItem
            // 
            resources.ApplyResources(this.saveDefaultTextToFileToolStripMenuItem, "saveDefaultTextToFileToolStripMenuItem");
            this.saveDefaultTextToFileToolStripMenuItem.Name = "saveDefaultTextToFileToolStripMenuItem";
            this.saveDefaultTextToFileToolStripMenuItem.Click += new System.EventHandler(this.saveDefaultTextToFileToolStripMenuItem_Click);
            // 
            // saveTranslatedToTextFileToolStripMenuItem
            // 
            resources.ApplyResources(this.saveTranslatedToTextFileToolStripMenuItem, "saveTranslatedToTextFileToolStripMenuItem");
            this.saveTranslatedToTextFileToolStripMenuItem.Name = "saveTranslatedToTextFileToolStripMenuItem";
            this.saveTranslatedToTextFileToolStripMenuItem.Click += new System.EventHandler(this.saveTranslatedToTextFileToolStripMenuItem_Click);
            // 
            // resourceManagerToolStripMenuItem
            // 
            resources.ApplyResources(this.resourceManagerToolStripMenuItem, "resourceManagerToolStripMenuItem");
            this.resourceManagerToolStripMenuItem.Name = "resourceManagerToolStripMenuItem";
            this.resourceManagerToolStripMenuItem.Click += new System.EventHandler(this.resourceManagerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stringLocationsToolStripMenuItem,
            this.showLocationsToolStripMenuItem,
            this.filterLocationsToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // stringLocationsToolStripMenuItem
            // 
            this.stringLocationsToolStripMenuItem.Name = "stringLocationsToolStripMenuItem";
            resources.ApplyResources(this.stringLocationsToolStripMenuItem, "stringLocationsToolStripMenuItem");
            this.stringLocationsToolStripMenuItem.Click += new System.EventHandler(this.stringLocationsToolStripMenuItem_Click);
            // 
            // showLocationsToolStripMenuItem
            // 
            this.showLocationsToolStripMenuItem.CheckOnClick = true;
            this.showLocationsToolStripMenuItem.Name = "showLocationsToolStripMenuItem";
            resources.ApplyResources(this.showLocationsToolStripMenuItem, "showLocationsToolStripMenuItem");
            this.showLocationsToolStripMenuItem.Click += new System.EventHandler(this.showLocationsToolStripMenuItem_Click);
            // 
            // filterLocationsToolStripMenuItem
            // 
            this.filterLocationsToolStripMenuItem.Name = "filterLocationsToolStripMenuItem";
            resources.ApplyResources(this.filterLocationsToolStripMenuItem, "filterLocationsToolStripMenuItem");
            this.filterLocationsToolStripMenuItem.Click += new System.EventHandler(this.filterLocationsToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arabicarToolStripMenuItem,
            this.frenchFrToolStripMenuItem,
            this.germandeToolStripMenuItem,
            this.greekelToolStripMenuItem,
            this.hebrueheToolStripMenuItem,
            this.hindihiToolStripMenuItem,
            this.italianitToolStripMenuItem,
            this.japaneseToolStripMenuItem,
            this.koreankoToolStripMenuItem,
            this.polishplToolStripMenuItem,
            this.portugueseprToolStripMenuItem,
            this.russianruToolStripMenuItem,
            this.simplifiedChineseToolStripMenuItem,
            this.spanishesToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.DropDownOpening += new System.EventHandler(this.languageToolStripMenuItem_DropDownOpening);
            // 
            // arabicarToolStripMenuItem
            // 
            this.arabicarToolStripMenuItem.Name = "arabicarToolStripMenuItem";
            resources.ApplyResources(this.arabicarToolStripMenuItem, "arabicarToolStripMenuItem");
            this.arabicarToolStripMenuItem.Tag = "ar";
            this.arabicarToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // frenchFrToolStripMenuItem
            // 
            this.frenchFrToolStripMenuItem.Name = "frenchFrToolStripMenuItem";
            resources.ApplyResources(this.frenchFrToolStripMenuItem, "frenchFrToolStripMenuItem");
            this.frenchFrToolStripMenuItem.Tag = "fr";
            this.frenchFrToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // germandeToolStripMenuItem
            // 
            this.germandeToolStripMenuItem.Name = "germandeToolStripMenuItem";
            resources.ApplyResources(this.germandeToolStripMenuItem, "germandeToolStripMenuItem");
            this.germandeToolStripMenuItem.Tag = "de";
            this.germandeToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // greekelToolStripMenuItem
            // 
            this.greekelToolStripMenuItem.Name = "greekelToolStripMenuItem";
            resources.ApplyResources(this.greekelToolStripMenuItem, "greekelToolStripMenuItem");
            this.greekelToolStripMenuItem.Tag = "el";
            this.greekelToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // hebrueheToolStripMenuItem
            // 
            this.hebrueheToolStripMenuItem.Name = "hebrueheToolStripMenuItem";
            resources.ApplyResources(this.hebrueheToolStripMenuItem, "hebrueheToolStripMenuItem");
            this.hebrueheToolStripMenuItem.Tag = "he";
            this.hebrueheToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // hindihiToolStripMenuItem
            // 
            this.hindihiToolStripMenuItem.Name = "hindihiToolStripMenuItem";
            resources.ApplyResources(this.hindihiToolStripMenuItem, "hindihiToolStripMenuItem");
            this.hindihiToolStripMenuItem.Tag = "hi";
            this.hindihiToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // italianitToolStripMenuItem
            // 
            this.italianitToolStripMenuItem.Name = "italianitToolStripMenuItem";
            resources.ApplyResources(this.italianitToolStripMenuItem, "italianitToolStripMenuItem");
            this.italianitToolStripMenuItem.Tag = "it";
            this.italianitToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            resources.ApplyResources(this.japaneseToolStripMenuItem, "japaneseToolStripMenuItem");
            this.japaneseToolStripMenuItem.Tag = "ja-JP";
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // koreankoToolStripMenuItem
            // 
            this.koreankoToolStripMenuItem.Name = "koreankoToolStripMenuItem";
            resources.ApplyResources(this.koreankoToolStripMenuItem, "koreankoToolStripMenuItem");
            this.koreankoToolStripMenuItem.Tag = "ko";
            this.koreankoToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // polishplToolStripMenuItem
            // 
            this.polishplToolStripMenuItem.Name = "polishplToolStripMenuItem";
            resources.ApplyResources(this.polishplToolStripMenuItem, "polishplToolStripMenuItem");
            this.polishplToolStripMenuItem.Tag = "pl";
            this.polishplToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // portugueseprToolStripMenuItem
            // 
            this.portugueseprToolStripMenuItem.Name = "portugueseprToolStripMenuItem";
            resources.ApplyResources(this.portugueseprToolStripMenuItem, "portugueseprToolStripMenuItem");
            this.portugueseprToolStripMenuItem.Tag = "pt";
            this.portugueseprToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // russianruToolStripMenuItem
            // 
            this.russianruToolStripMenuItem.Name = "russianruToolStripMenuItem";
            resources.ApplyResources(this.russianruToolStripMenuItem, "russianruToolStripMenuItem");
            this.russianruToolStripMenuItem.Tag = "ru";
            this.russianruToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Tag = "zh-CHS";
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // spanishesToolStripMenuItem
            // 
            this.spanishesToolStripMenuItem.Name = "spanishesToolStripMenuItem";
            resources.ApplyResources(this.spanishesToolStripMenuItem, "spanishesToolStripMenuItem");
            this.spanishesToolStripMenuItem.Tag = "es";
            this.spanishesToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.intelAMTDTKLatestNewsToolStripMenuItem,
            this.intelAMTDTKDownloadToolStripMenuItem,
            this.intelAMTDTKSupportForumsToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItem3,
            this.aboutIntelIntelAmtOutpostToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // intelAMTDTKLatestNewsToolStripMenuItem
            // 
            this.intelAMTDTKLatestNewsToolStripMenuItem.Name = "intelAMTDTKLatestNewsToolStripMenuItem";
            resources.ApplyResources(this.intelAMTDTKLatestNewsToolStripMenuItem, "intelAMTDTKLatestNewsToolStripMenuItem");
            this.intelAMTDTKLatestNewsToolStripMenuItem.Click += new System.EventHandler(this.intelAMTDTKLatestNewsToolStripMenuItem_Click);
            // 
            // intelAMTDTKDownloadToolStripMenuItem
            // 
            this.intelAMTDTKDownloadToolStripMenuItem.Name = "intelAMTDTKDownloadToolStripMenuItem";
            resources.ApplyResources(this.intelAMTDTKDownloadToolStripMenuItem, "intelAMTDTKDownloadToolStripMenuItem");
            this.intelAMTDTKDownloadToolStripMenuItem.Click += new System.EventHandler(this.intelAMTDTKDownloadToolStripMenuItem_Click);
            // 
            // intelAMTDTKSupportForumsToolStripMenuItem
            // 
            this.intelAMTDTKSupportForumsToolStripMenuItem.Name = "intelAMTDTKSupportForumsToolStripMenuItem";
            resources.ApplyResources(this.intelAMTDTKSupportForumsToolStripMenuItem, "intelAMTDTKSupportForumsToolStripMenuItem");
            this.intelAMTDTKSupportForumsToolStripMenuItem.Click += new System.EventHandler(this.intelAMTDTKSupportForumsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.toolStripMenuItem5,
            this.koreanToolStripMenuItem});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
            // 
            // koreanToolStripMenuItem
            // 
            this.koreanToolStripMenuItem.Name = "koreanToolStripMenuItem";
            resources.ApplyResources(this.koreanToolStripMenuItem, "koreanToolStripMenuItem");
            this.koreanToolStripMenuItem.Click += new System.EventHandler(this.koreanToolStripMenuItem_Click);
            // 
            // aboutIntelIntelAmtOutpostToolStripMenuItem
            // 
            this.aboutIntelIntelAmtOutpostToolStripMenuItem.Name = "aboutIntelIntelAmtOutpostToolStripMenuItem";
            resources.ApplyResources(this.aboutIntelIntelAmtOutpostToolStripMenuItem, "aboutIntelIntelAmtOutpostToolStripMenuItem");
            this.aboutIntelIntelAmtOutpostToolStripMenuItem.Click += new System.EventHandler(this.aboutIntelIntelAmtOutpostToolStripMenuItem_Click);
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainToolStripStatusLabel});
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // mainToolStripStatusLabel
            // 
            this.mainToolStripStatusLabel.Name = "mainToolStripStatusLabel";
            resources.ApplyResources(this.mainToolStripStatusLabel, "mainToolStripStatusLabel");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // saveTextFileDialog
            // 
            this.saveTextFileDialog.DefaultExt = "txt";
            resources.ApplyResources(this.saveTextFileDialog, "saveTextFileDialog");
            // 
            // openTextFileDialog
            // 
            this.openTextFileDialog.DefaultExt = "txt";
            resources.ApplyResources(this.openTextFileDialog, "openTextFileDialog");
            // 
            // solutionFolderBrowserDialog
            // 
            resources.ApplyResources(this.solutionFolderBrowserDialog, "solutionFolderBrowserDialog");
            this.solutionFolderBrowserDialog.ShowNewFolderButton = false;
            // 
            // openDicFileDialog
            // 
            this.openDicFileDialog.DefaultExt = "dic";
            resources.ApplyResources(this.openDicFileDialog, "openDicFileDialog");
            // 
            // saveDicFileDialog
            // 
            this.saveDicFileDialog.DefaultExt = "dic";
            resources.ApplyResources(this.saveDicFileDialog, "saveDicFileDialog");
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSsplitContainer);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.mainSsplitContainer.Panel1.ResumeLayout(false);
            this.mainSsplitContainer.Panel2.ResumeLayout(false);
            this.mainSsplitContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Maps each location, built as folder%file.resx%resource name with '%' between path parts,
        /// to a per-string table. Several locations share one table when their default text is
        /// equal. It stays null until a dictionary is opened or a folder is imported, and UpdateUI
        /// lists nothing while it is null.
        /// </summary>
        Hashtable keydic = null;
        /// <summary>
        /// Maps each default text to its per-string table. In that table a language code holds a
        /// translation, "" holds the default text, "#" plus a language code holds a comment from
        /// that culture's file, and "#" alone holds the default comment.
        /// </summary>
        Hashtable strdic = null;
        /// <summary>
        /// Language code whose translations are shown and edited. It comes from the Tag of the
        /// chosen Language menu item and is the key written into each per-string table; Load
        /// switches it to the Japanese item's tag.
        /// </summary>
        string lang = "ja-JP";
        /// <summary>
        /// Dictionary file that Save writes to. Open and Save As set it, and while it is null the
        /// File menu keeps Save disabled.
        /// </summary>
        System.IO.FileInfo OpenFile = null;
        /// <summary>
        /// Window that lists the locations of the selected string; it is recreated when it has been
        /// disposed.
        /// </summary>
        StringLocationForm locationForm = new StringLocationForm();

        /// <summary>
        /// Filter for the listview
        ///     null: nofilter
        ///     else: prefix of the string location
        /// </summary>
        private string Filter = null;

        /// <summary>
        /// Builds the designer controls and derives Title from the designer caption through
        /// FilterStrEx.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.Title = MainForm.FilterStrEx(this.Text);
        }

        /// <summary>
        /// Checks the UI-language entry whose two-letter code matches the start of the thread's UI
        /// culture name; for example "ko-KR" checks the Korean entry. It then shows the empty state
        /// and picks the Japanese translation language by calling the language click handler with
        /// that menu item as sender.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text = Title;
            this.englishToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("en"));
            this.toolStripMenuItem5.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("ja"));
            this.koreanToolStripMenuItem.Checked = (Thread.CurrentThread.CurrentUICulture.ToString().Substring(0, 2).Equals("ko"));
            // No tables are loaded yet, so UpdateUI only sets the label text.
            UpdateUI();
            this.languageToolStripMenuItem_Click(this.japaneseToolStripMenuItem, null);
        }

        /// <summary>
        /// Only lets the dictionary types through when reading a dictionary file.
        /// </summary>
        private sealed class DictionaryBinder : SerializationBinder
        {
            /// <summary>
            /// Full type names the formatter may resolve, and only from an assembly whose name
            /// starts with mscorlib.
            /// </summary>
            private static readonly string[] allowedTypes = {
                "System.Collections.Hashtable", "System.Collections.Hashtable[]",
                "System.String", "System.String[]", "System.Object", "System.Object[]",
                "System.Collections.IComparer", "System.Collections.IHashCodeProvider",
                "System.Collections.IEqualityComparer" };

            /// <summary>
            /// For an allowed name this returns null, which leaves type resolution to the
            /// formatter's default lookup. Any other name or assembly aborts deserialization with a
            /// SerializationException that carries the type name, and UnserializeBinary turns that
            /// into a null result.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (assemblyName != null && assemblyName.StartsWith("mscorlib") && Array.IndexOf(allowedTypes, typeName) >= 0)
                    return null;
                throw new SerializationException(typeName);
            }
        }

        /// <summary>
        /// Serializes the whole object graph into memory and returns its bytes. Save passes both
        /// tables in one array, so per-string tables that both tables refer to are written once and
        /// stay shared when read back.
        /// </summary>
        public static Byte[] SerializeBinary(Object o)
        {
            BinaryFormatter f = new BinaryFormatter();
            MemoryStream m = new MemoryStream();
            f.Serialize(m, o);
            return m.ToArray();
        }

        /// <summary>
        /// Copies the bytes into a memory stream and rewinds it so the formatter starts at the
        /// first byte, then deserializes through DictionaryBinder.
        /// </summary>
        public static object UnserializeBinary(Byte[] buf)
        {
            try
            {
                MemoryStream m = new MemoryStream();
                m.Write(buf, 0, buf.Length);
                m.Seek(0, SeekOrigin.Begin);
                BinaryFormatter f = new BinaryFormatter();
                f.Binder = new DictionaryBinder();
                return f.Deserialize(m);
            }
            catch (Exception)
            {
                // Any failure, including a type refused by the binder, gives null instead of an
                // exception, so callers must test the result.
                return null;
            }
        }

        /// <summary>
        /// Reads the chosen file whole and expects a two-element Hashtable array in the order Save
        /// writes it, keydic first and strdic second. On success it replaces both tables and drops
        /// any location filter.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult rslt = openDicFileDialog.ShowDialog(this);
            if (rslt == DialogResult.OK)
            {
                FileStream stream;
                try
                {
                    stream = new FileStream(openDicFileDialog.FileName, System.IO.FileMode.Open);
                }
                catch (Exception ex)
                {
                    // Only opening the stream is guarded; on failure the error is shown and
                    // nothing changes.
                    MainForm.FileErrorMessageBox(this, ex);
                    return;
                }
                Byte[] buf = new byte[stream.Length];
                stream.Read(buf, 0, buf.Length);
                stream.Close();

                Hashtable[] tempdic = UnserializeBinary(buf) as Hashtable[];
                // A file that does not deserialize to a Hashtable array leaves the current tables
                // and caption untouched, and no message is shown.
                if (tempdic == null)
                    return;
                keydic = tempdic[0];
                strdic = tempdic[1];
                // The old filter prefix may match no location in the new tables, so it is cleared
                // before the list is rebuilt.
                Filter = null;
                UpdateUI();
                // OpenFile is set only after a successful load, and that is what enables Save.
                this.OpenFile = new System.IO.FileInfo(openDicFileDialog.FileName);
                this.Text = Title + " - " + OpenFile.Name;
            }
        }

        /// <summary>
        /// Used by the file handlers to show an exception's message in a modal error box over the
        /// given owner window.
        /// </summary>
        public static void FileErrorMessageBox(IWin32Window parent, Exception ex)
        {
            MessageBox.Show(parent, ex.Message, ResourceTranslator.Properties.Resources.FileCallErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Rebuilds the list from strdic with one row per default text. Column one holds the
        /// default text, column two the translation for lang (or empty), and column three the
        /// default comment stored under "#". Each row's Tag is the per-string table itself, so
        /// edits made through a row change the shared tables directly.
        /// </summary>
        private void UpdateUI()
        {
            if (strdic == null || keydic == null)
            {
                topLabel.Text = ResourceTranslator.Properties.Resources.NoTranslationStringsLoaded;
                return;
            }
            // Hebrew and Arabic translations are edited right to left; only the translation box
            // changes direction.
            if (lang.Equals("he") || lang.Equals("ar"))
            {
                this.translatedTextBox.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                this.translatedTextBox.RightToLeft = RightToLeft.No;
            }

            // BeginUpdate and EndUpdate stop repainting while the list is cleared and refilled,
            // and the rows are gathered first so they can be added in one AddRange call.
            this.mainListView.BeginUpdate();
            this.mainListView.Items.Clear();
            ArrayList list = new ArrayList();
            foreach (String str in strdic.Keys)
            {
                Hashtable h = (Hashtable)this.strdic[str];
                // With a filter set, a string is listed only if at least one of its locations
                // starts with the filter prefix.
                if (Filter != null && !IsLocation(h, Filter))
                    continue;
                String translatedStr = "";
                if (h[lang] != null)
                    translatedStr = (string)h[lang];
                String commentStr = "";
                if (h["#"] != null)
                    commentStr = (string)h["#"];
                ListViewItem lvi = new ListViewItem(new string[] { str, translatedStr, commentStr });
                lvi.Tag = h;
                list.Add(lvi);
            }
            this.mainListView.Items.AddRange((ListViewItem[])list.ToArray(typeof(ListViewItem)));
            this.mainListView.EndUpdate();
            // The count covers all strings in strdic, not just the rows that remain after
            // filtering.
            topLabel.Text = String.Format(ResourceTranslator.Properties.Resources.NumStrings, strdic.Keys.Count.ToString());
            if (Filter == null)
            {
                topLabel.Text += ResourceTranslator.Properties.Resources.NoStringFilter;
            }
            else
            {
                topLabel.Text += String.Format(ResourceTranslator.Properties.Resources.StringFilter, Filter);
            }
        }

        /// <summary>
        /// Fills the detail boxes from the single selected row. With zero or several rows selected
        /// it clears both boxes and the location window and makes the translation box read-only, so
        /// an edit never lacks a row to go into.
        /// </summary>
        private void mainListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainListView.SelectedItems.Count != 1) // only when one string is selected
            {
                this.defaultTextBox.Text = "";
                this.translatedTextBox.Text = "";
                this.translatedTextBox.ReadOnly = true;
                this.locationForm.SetText("");
                return;
            }
            ListViewItem lvi = this.mainListView.SelectedItems[0];
            Hashtable h = (Hashtable)lvi.Tag;
            // Locations are found by scanning keydic for entries whose value is this row's table.
            String[] locations = this.GetLocations(h);
            String sLocation = "";
            foreach (String str in locations)
                sLocation += str + "\r\n";
            // Each '%' path separator is shown as " - ", so App%Form1.resx%button1.Text is
            // displayed as App - Form1.resx - button1.Text.
            sLocation = sLocation.Replace("%", " - ");
            this.locationForm.SetText(sLocation);
            sLocation = "\r\n\r\n" + sLocation;
            String sComment = "";
            if (h.ContainsKey("#"))
            {
                sComment = "\r\n\r\n" + h["#"];
            }
            if (showLocationsToolStripMenuItem.Checked)
            {
                // Both boxes show escaped text, so line breaks, tabs and backslashes appear as
                // two-character sequences and can be edited on one line.
                this.defaultTextBox.Text = toRex((string)h[""]) + sComment + sLocation;
            }
            else
            {
                this.defaultTextBox.Text = toRex((string)h[""]) + sComment;
            }
            // Setting this text raises translatedTextBox_TextChanged, which writes fromRex of the
            // same text back. toRex and fromRex undo each other, so the stored value does not
            // change. A missing translation gives empty text, and removing the key it stands for
            // changes nothing.
            this.translatedTextBox.Text = toRex((string)h[lang]);
            this.translatedTextBox.ReadOnly = false;
        }

        /// <summary>
        /// Returns every keydic key whose value equals the given table. Hashtable keeps reference
        /// equality, so this only works because keydic and strdic hold the very same table objects.
        /// Each call scans every location.
        /// </summary>
        private String[] GetLocations(Hashtable h)
        {
            ArrayList a = new ArrayList();
            foreach (String key in keydic.Keys)
                if (this.keydic[key].Equals(h))
                    a.Add(key);
            return (String[])a.ToArray(typeof(String));
        }

        /// <summary>
        /// Uses the same reference match as GetLocations but stops at the first location that
        /// starts with the prefix; an empty prefix matches any string that has at least one
        /// location.
        /// </summary>
        private bool IsLocation(Hashtable h, String filter)
        {
            foreach (String key in keydic.Keys)
                if (this.keydic[key].Equals(h) && key.StartsWith(filter))
                    return true;
            return false;
        }

        /// <summary>
        /// Escapes carriage return, line feed, tab and backslash as \r, \n, \t and \\ so a value
        /// fits on one line; for example a, tab, b becomes the five characters a\tb. Backslash is
        /// escaped too, so fromRex can tell a literal backslash before r from an escaped line
        /// break. Null stays null.
        /// </summary>
        private String toRex(String a)
        {
            if (a == null)
                return null;
            StringBuilder s = new StringBuilder();
            foreach (char c in a)
            {
                if (c == '\r')
                    s.Append(@"\r");
                else if (c == '\n')
                    s.Append(@"\n");
                else if (c == '\t')
                    s.Append(@"\t");
                else if (c == '\\')
                    s.Append(@"\\");
                else
                    s.Append(c);
            }
            return s.ToString();
        }

        /// <summary>
        /// Reverses toRex: a backslash followed by a backslash, r, n or t becomes that single
        /// character, and both input characters are used up. A backslash before any other character
        /// is dropped and that character is copied on the next step, so \q gives q. A backslash at
        /// the very end is dropped.
        /// </summary>
        private String fromRex(String a)
        {
            if (a == null)
                return null;
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < a.Length; i++) {
                if (a[i] == '\\') {
                    if (i + 1 != a.Length) {
                        if (a[i + 1] == '\\') {
                            s.Append('\\');
                            i++;
                        } else if (a[i + 1] == 'r') {
                            s.Append('\r');
                            i++;
                        } else if (a[i + 1] == 'n') {
                            s.Append('\n');
                            i++;
                        } else if (a[i + 1] == 't') {
                            s.Append('\t');
                            i++;
                        }
                    }
                } else {
                    s.Append(a[i]);
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// Checks the entry whose Tag equals lang, so the check mark follows lang however it was
        /// set.
        /// </summary>
        private void languageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem mi in this.languageToolStripMenuItem.DropDownItems)
                mi.Checked = mi.Tag.Equals(this.lang);
        }

        /// <summary>
        /// Switches the edited language to the item's Tag, rebuilds the list so column two shows
        /// that language, and refreshes the detail boxes. The rebuild empties the list, so the
        /// boxes end up cleared and read-only.
        /// </summary>
        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            this.lang = (string)mi.Tag;
            this.UpdateUI();
            this.mainListView_SelectedIndexChanged(this, null);
        }

        /// <summary>
        /// Writes each edit of the translation box straight into the selected row's table and into
        /// column two. Empty text removes the language key, so the string counts as untranslated.
        /// Any other text is unescaped first, so typing Line1\nLine2 stores a real line break.
        /// </summary>
        private void translatedTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.mainListView.SelectedItems.Count != 1) // only when one string is selected
                return;
            ListViewItem lvi = this.mainListView.SelectedItems[0];
            Hashtable h = (Hashtable)lvi.Tag;
            if (this.translatedTextBox.Text.Length == 0)
            {
                h.Remove(this.lang);
                lvi.SubItems[1].Text = "";
            }
            else
            {
                String s = fromRex(this.translatedTextBox.Text);
                h[this.lang] = s;
                lvi.SubItems[1].Text = s;
            }
        }

        /// <summary>
        /// Writes keydic and strdic as one two-element array, in the order Open expects, to the
        /// file at OpenFile. Serializing both tables in one graph brings the shared per-string
        /// tables back as shared objects, which GetLocations and IsLocation depend on.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Hashtable[] strlist = new Hashtable[2] { keydic, strdic };
            Byte[] buf = SerializeBinary(strlist);
            FileStream stream;
            try
            {
                // FileMode.Create truncates an existing file; only opening the stream is guarded.
                stream = new FileStream(OpenFile.FullName, System.IO.FileMode.Create);
            }
            catch (Exception ex)
            {
                MainForm.FileErrorMessageBox(this, ex);
                return;
            }
            stream.Write(buf, 0, buf.Length);
            stream.Close();
        }

        /// <summary>
        /// Points OpenFile and the caption at the chosen name, then reuses the Save handler;
        /// cancelling the dialog changes neither.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult rslt = saveDicFileDialog.ShowDialog(this);
            if (rslt == DialogResult.OK)
            {
                this.OpenFile = new System.IO.FileInfo(saveDicFileDialog.FileName);
                this.Text = Title + " - " + OpenFile.Name;
                saveToolStripMenuItem_Click(this, null);
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the program's ResourceManager window modally over this form.
        /// </summary>
        private void resourceManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResourceManager m = new ResourceManager();
            m.ShowDialog(this);
        }

        /// <summary>
        /// Writes the first column of every listed row as one UTF-8 line, in the list's current
        /// sorted and filtered order. Embedded CRLF pairs become the literal text \r\n so each
        /// string stays on one line.
        /// </summary>
        private void saveDefaultTextToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.saveTextFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                StringBuilder s = new StringBuilder();
                foreach (ListViewItem lvi in this.mainListView.Items)
                    s.Append(lvi.Text.Replace("\r\n", @"\r\n")).Append("\r\n");
                Byte[] buf = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                FileStream stream;
                try
                {
                    stream = new FileStream(this.saveTextFileDialog.FileName, System.IO.FileMode.Create);
                }
                catch (Exception ex)
                {
                    MainForm.FileErrorMessageBox(this, ex);
                    return;
                }
                stream.Write(buf, 0, buf.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// Uses the same layout as the default-text export but takes column two. With the same
        /// filter and language, its lines line up with the default export and can be translated
        /// line for line.
        /// </summary>
        private void saveTranslatedToTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.saveTextFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                StringBuilder s = new StringBuilder();
                foreach (ListViewItem lvi in this.mainListView.Items)
                    s.Append(lvi.SubItems[1].Text.Replace("\r\n", @"\r\n")).Append("\r\n");
                Byte[] buf = System.Text.Encoding.UTF8.GetBytes(s.ToString());
                FileStream stream;
                try
                {
                    stream = new FileStream(this.saveTextFileDialog.FileName, System.IO.FileMode.Create);
                }
                catch (Exception ex)
                {
                    MainForm.FileErrorMessageBox(this, ex);
                    return;
                }
                stream.Write(buf, 0, buf.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// Reads a UTF-8 text file and assigns its lines, in order, to the rows as they are listed
        /// now, storing each line as the translation for lang. Lines are matched by position only,
        /// so the list must be in the same order and under the same filter as when the file was
        /// exported.
        /// </summary>
        private void loadTranslatedTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openTextFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                FileStream stream;
                try
                {
                    stream = new FileStream(this.openTextFileDialog.FileName, FileMode.Open);
                }
                catch (Exception ex)
                {
                    MainForm.FileErrorMessageBox(this, ex);
                    return;
                }
                Byte[] buf = new byte[stream.Length];
                stream.Read(buf, 0, (int)stream.Length);
                stream.Close();
                String s = System.Text.Encoding.UTF8.GetString(buf);
                // CRLF pairs are folded to CR before splitting on CR, so both Windows and old Mac
                // line ends separate lines; a lone LF does not.
                s = s.Replace("\r\n", "\r");
                String[] chars = s.Split(new char[1] { '\r' });

                int i = 0;
                foreach (ListViewItem lvi in this.mainListView.Items)
                {
                    // Lines beyond the row count are ignored, and rows past the last line keep
                    // their values. A trailing line end produces one final empty element.
                    if (i >= chars.Length)
                        break;
                    // Literal \r\n from the export turns back into a line break. An empty line
                    // stores an empty string instead of removing the key as the text box does.
                    lvi.SubItems[1].Text = chars[i].Replace(@"\r\n", "\r\n");
                    Hashtable h = (Hashtable)lvi.Tag;
                    h[this.lang] = lvi.SubItems[1].Text;
                    i++;
                }
            }
        }

        /// <summary>
        /// Replaces both tables with empty ones and rebuilds them from the chosen folder tree.
        /// </summary>
        private void fromSolutionRESXFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.solutionFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                DirectoryInfo sFolder = new DirectoryInfo(this.solutionFolderBrowserDialog.SelectedPath);
                this.keydic = new Hashtable();
                this.strdic = new Hashtable();
                // The caption drops any file name because the new tables come from a folder.
                this.Text = Title;
                // Showing the empty tables clears the list before an import that may take long.
                UpdateUI();
                // The first pass must cover the whole tree before the second starts, because a
                // culture file finds its table only through a location the neutral file added in
                // the first pass.
                this.MergeRec(sFolder, "", true);
                this.MergeRec(sFolder, "", false);

                // DoEvents lets the status label repaint before the list is rebuilt.
                this.mainToolStripStatusLabel.Text = "Done";
                Application.DoEvents();
                UpdateUI();
            }
        }

        /// <summary>
        /// Visits a folder and then each subfolder depth-first, adding the subfolder name to the
        /// location prefix with '%' between parts. The chosen root has an empty prefix, so its
        /// subfolder App gives App, and App's subfolder Forms gives App%Forms.
        /// </summary>
        private void MergeRec(DirectoryInfo sFolder, String prefix, bool firstpass)
        {
            MergeOneDirectory(sFolder, prefix, firstpass);
            String pf = prefix;
            if (pf.Length != 0)
                pf += "%";
            foreach (DirectoryInfo d in sFolder.GetDirectories())
                MergeRec(d, pf + d.Name, firstpass);
        }

        /// <summary>
        /// Sorts each .resx file by its dot-separated parts. Form1.resx has two parts and is read
        /// only in the first pass, under location name Form1.resx. Form1.fr.resx has three parts
        /// and is read only in the second pass, with lang fr and the same location name Form1.resx.
        /// Names with more parts are skipped.
        /// </summary>
        private void MergeOneDirectory(DirectoryInfo sFolder, String prefix, bool firstpass)
        {
            foreach (FileInfo f in sFolder.GetFiles("*.resx"))
            {
                String[] n = f.Name.Split(new char[1] { '.' });
                String pf = prefix;
                if (pf.Length != 0)
                    pf += "%";
                if (n.Length == 2)
                {
                    if (firstpass)
                        AddResxToDictionary(f, pf + f.Name, "");
                }
                else if (n.Length == 3)
                {
                    String lang = n[1];
                    if (!firstpass)
                        AddResxToDictionary(f, pf + n[0] + "." + n[2], lang);
                }
            }
        }

        /// <summary>
        /// Loads one .resx as XML and records the value of each data element that has no type
        /// attribute and whose name has no dot or ends in .Text after its first dot. A neutral file
        /// (empty lang) creates or reuses the table keyed by the value text and binds the location
        /// to it. A culture file only updates a table whose location already exists.
        /// </summary>
        private void AddResxToDictionary(FileInfo f, String fname, String lang)
        {
            this.mainToolStripStatusLabel.Text = String.Format(ResourceTranslator.Properties.Resources.ProcessingFile, f.Name);
            Application.DoEvents();
            XmlDocument docmod = new XmlDocument();
            // With a null XmlResolver the loader fetches no external entities or DTDs.
            docmod.XmlResolver = null;
            docmod.Load(f.FullName);
            foreach (XmlNode xmldata in docmod.GetElementsByTagName("data"))
            {
                String name = xmldata.Attributes["name"].InnerText;
                String sLocation = fname + "%" + name;
                String suffix = "";
                String str = xmldata["value"].InnerText;
                String comment = null;
                if (xmldata["comment"] != null)
                    comment = xmldata["comment"].InnerText;
                // The suffix is everything after the first dot, so button1.Text gives Text while
                // a.b.Text gives b.Text, which is not accepted.
                int n = name.IndexOf(".");
                if (n >= 0)
                    suffix = name.Substring(n + 1);
                if (xmldata.Attributes["type"] == null && ((suffix == "Text") || (n == -1)))
                {
                    // this xml data has no type attribute (a plain string)
                    //  and is a Text property (like Button1.Text) or has no property suffix.
                    // values that convert to both an integer and an ipaddress are skipped,
                    //  anything else is taken as a string.
                    bool isString = true;
                    // isString ends true only when the value parses both as an Int64 and as an IP
                    // address, and only values where it ends false are recorded. For example 12
                    // parses as both and is skipped, while OK fails the first test and is kept.
                    try
                    {
                        long s;
                        if (!Int64.TryParse(str, out s)) isString = false;
                        else
                        {
                            IPAddress addr;
                            if (!IPAddress.TryParse(str, out addr)) isString = false;
                        }
                    }
                    catch (Exception)
                    {
                        isString = false;
                    }

                    if (!isString)
                    {
                        Hashtable h = null;
                        if (lang.Equals("")) // case this is a default language file
                        {
                            // Equal default texts from different locations share one table, so
                            // translating it once covers all of them.
                            if (this.strdic.Contains(str)) // if this string is already exist.
                                h = (Hashtable)this.strdic[str]; // set the Hashtable object to the strdic.
                            else // otherwize
                            {
                                h = new Hashtable();
                                this.strdic[str] = h; // add a new Hashtable object [string hash code : string itself]
                            }
                        }
                        else
                        {
                            if (this.keydic.ContainsKey(sLocation)) // if this sLocation is already exist.
                                h = (Hashtable)this.keydic[sLocation]; // then set the Hashtable object to the strdic.
                        }
                        // A culture-file entry with no matching neutral location is ignored.
                        if (h != null)
                        {
                            // Comments go under "#" plus the language code. For the neutral file
                            // that key is "#" alone, the key the list's comment column reads.
                            if (!(comment == null || comment.Length < 0))
                                h["#" + lang] = comment;
                            // A culture value equal to the default text is not stored, so
                            // unchanged copies of the neutral file add nothing. For neutral files
                            // this step also sets the default text and binds the location.
                            if (lang.Equals("") || (h.ContainsKey("") && !h[""].Equals(str)))
                            {
                                h[lang] = str;
                                this.keydic[sLocation] = h;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the location window owned by this form. If that window has been disposed, Show
        /// throws ObjectDisposedException, so a new window is created, shown without an owner and
        /// refilled from the current selection.
        /// </summary>
        private void stringLocationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.locationForm.Show(this);
            }
            catch (ObjectDisposedException)
            {
                this.locationForm = new StringLocationForm();
                this.locationForm.Show();
                this.mainListView_SelectedIndexChanged(this, null);
            }
        }

        /// <summary>
        /// Recomputes enabled states each time the menu opens: Save needs a file from Open or Save
        /// As, and Save As needs loaded tables.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            this.saveToolStripMenuItem.Enabled = !(this.OpenFile == null);
            this.saveAsToolStripMenuItem.Enabled = keydic != null && strdic != null;
        }

        /// <summary>
        /// CheckOnClick has already flipped the check mark, so rerunning the selection handler adds
        /// or drops the location lines in the default text box.
        /// </summary>
        private void showLocationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mainListView_SelectedIndexChanged(this, null);
        }

        /// <summary>
        /// Does nothing before tables are loaded. Otherwise FilterForm is built from keydic, and on
        /// OK its Filter value replaces the current filter and the list is rebuilt.
        /// </summary>
        private void filterLocationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (keydic == null)
                return;
            FilterForm f = new FilterForm(keydic);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                Filter = f.Filter;
                this.UpdateUI();
            }
        }

        /// <summary>
        /// Writes every translated language back into the chosen tree. Locations are built relative
        /// to the chosen root, so they match only when the same root is picked as on import.
        /// </summary>
        private void toSolutionRESXFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.solutionFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                DirectoryInfo sFolder = new DirectoryInfo(this.solutionFolderBrowserDialog.SelectedPath);
                if (!sFolder.Exists)
                    return;
                // The first pass copies each missing culture file from its neutral file. The
                // second pass lists the folders afresh, finds those copies and writes translations
                // into them.
                this.UnMergeRec(sFolder, "", true, null);
                this.UnMergeRec(sFolder, "", false, null);
                this.mainToolStripStatusLabel.Text = ResourceTranslator.Properties.Resources.Done;
            }
        }

        /// <summary>
        /// Runs the same two passes limited to lang: only culture files for that code are created,
        /// and only files named with that code are written.
        /// </summary>
        private void saveSolutionRESXFilesSelectedLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.solutionFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                DirectoryInfo sFolder = new DirectoryInfo(this.solutionFolderBrowserDialog.SelectedPath);
                if (!sFolder.Exists)
                    return;
                this.UnMergeRec(sFolder, "", true, this.lang);
                this.UnMergeRec(sFolder, "", false, this.lang);
                this.mainToolStripStatusLabel.Text = ResourceTranslator.Properties.Resources.Done;
            }
        }

        /// <summary>
        /// Walks the tree with the same prefix rules as MergeRec, so the locations built here match
        /// the keys stored on import.
        /// </summary>
        private void UnMergeRec(DirectoryInfo sFolder, String prefix, bool firstpass, String langfilter)
        {
            UnMergeOneDirectory(sFolder, prefix, firstpass, langfilter);
            String pf = prefix;
            if (pf.Length != 0)
                pf += "%";
            foreach (DirectoryInfo d in sFolder.GetDirectories())
                UnMergeRec(d, pf + d.Name, firstpass, langfilter);
        }

        /// <summary>
        /// Neutral files are handled only in the first pass and culture files only in the second.
        /// When langfilter is given, a culture file whose code differs from it is skipped.
        /// </summary>
        private void UnMergeOneDirectory(DirectoryInfo sFolder, String prefix, bool firstpass, String langfilter)
        {
            foreach (FileInfo f in sFolder.GetFiles("*.resx"))
            {
                String[] n = f.Name.Split(new char[1] { '.' });
                String pf = prefix;
                if (pf.Length != 0)
                    pf += "%";
                if (n.Length == 2)
                {
                    if (firstpass)
                    {
                        this.UnAddResxToDictionary(f, pf + f.Name, "", firstpass, langfilter);
                    }
                }
                else if (n.Length == 3)
                {
                    if (!firstpass)
                    {
                        String lang = n[1];
                        if (langfilter == null || langfilter.Equals(lang))
                            this.UnAddResxToDictionary(f, pf + n[0] + "." + n[2], lang, firstpass, langfilter);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the import's selection rules to each data element. In the first pass it copies
        /// the neutral file to a culture file for each translated language of its strings; in the
        /// second pass it overwrites the element's value with the stored translation.
        /// </summary>
        private void UnAddResxToDictionary(FileInfo f, String fname, String lang, bool firstpass, String langfilter)
        {
            this.mainToolStripStatusLabel.Text = String.Format(ResourceTranslator.Properties.Resources.ProcessingFile, f.Name);
            Application.DoEvents();
            XmlDocument docmod = new XmlDocument();
            docmod.XmlResolver = null;
            docmod.Load(f.FullName);
            // Set when any value changes, so a file with nothing to write is not saved again.
            bool mod = false;
            foreach (XmlNode xmldata in docmod.GetElementsByTagName("data"))
            {
                String name = xmldata.Attributes["name"].InnerText;
                String sLocation = fname + "%" + name;
                String suffix = "";
                String str = xmldata["value"].InnerText;
                int n = name.IndexOf(".");
                if (n >= 0)
                    suffix = name.Substring(n + 1);
                bool isString = false;
                if (xmldata.Attributes["type"] == null && ((suffix == "Text") || (n == -1)))
                {
                    // this xml data has no type attribute (a plain string)
                    //  and is a Text property (like Button1.Text) or has no property suffix.
                    // values that convert to both an integer and an ipaddress are skipped,
                    //  anything else is taken as a string.

                    isString = true;
                    try
                    {
                        long s;
                        if (!Int64.TryParse(str, out s)) isString = false;
                        else
                        {
                            IPAddress addr;
                            if (!IPAddress.TryParse(str, out addr)) isString = false;
                        }
                    }
                    catch (Exception)
                    {
                        isString = false;
                    }

                    if (!isString)
                    {
                        if (firstpass)
                        {
                            Hashtable h = null;
                            if (this.keydic.ContainsKey(sLocation)) // if this sLocation is already exist.
                                h = (Hashtable)this.keydic[sLocation]; // then set the Hashtable object to the strdic.
                            if (h != null)
                            {
                                // Every key of the table is a translated language except "" (the
                                // default text) and keys starting with "#" (comments).
                                foreach (String k in h.Keys)
                                {
                                    if (langfilter == null || langfilter.Equals(k))
                                    {
                                        if (k.Length > 0 && !k.StartsWith("#")) // if key is not default
                                        {
                                            // Builds the culture file path beside the neutral
                                            // file, so Form1.resx with key fr gives Form1.fr.resx
                                            // in the same folder. An existing file is never
                                            // replaced by the copy.
                                            String[] a = { f.DirectoryName, @"\", f.Name.Substring(0, f.Name.Length - f.Extension.Length), ".", k, f.Extension };
                                            String fstr = String.Concat(a);
                                            FileInfo f2 = new FileInfo(fstr);
                                            if (!f2.Exists)
                                            {
                                                f.CopyTo(f2.FullName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Hashtable h = null;
                            if (this.keydic.ContainsKey(sLocation)) // if this sLocation is already exist.
                            {
                                h = (Hashtable)this.keydic[sLocation]; // then set the Hashtable object to the strdic.
                                if (h.ContainsKey(lang))
                                {
                                    String s = (String)h[lang];
                                    // An empty translation leaves the value already in the file.
                                    if (s.Length > 0)
                                    {
                                        xmldata["value"].InnerText = s;
                                        mod = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (mod)
                docmod.Save(f.FullName);
        }

        /// <summary>
        /// Writes a TMX 1.4 document by hand: a fixed header, then one translation unit per strdic
        /// entry numbered from 1. Each unit's usagecount is its number of locations, followed by a
        /// note from the default comment when one exists and a tuv for each language key.
        /// </summary>
        private void saveAsTMXFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.saveFileDialog.DefaultExt = "tmx";
            this.saveFileDialog.Filter = ResourceTranslator.Properties.Resources.TMXFileFilter;
            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                FileStream stream;
                try
                {
                    stream = new FileStream(this.saveFileDialog.FileName, System.IO.FileMode.Create);
                }
                catch (Exception ex)
                {
                    MainForm.FileErrorMessageBox(this, ex);
                    return;
                }
                int tuid = 1;
                byte[] buf = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n"
                    + "<!DOCTYPE tmx SYSTEM \"tmx14.dtd\">\r\n"
                    + "<tmx version=\"1.4\">\r\n"
                    + "<header creationtool=\"Intel Resource Translator\" creationtoolversion=\"0.0.0.1\" segtype=\"sentence\" o-tmf=\"TXT\" srclang=\"EN-US\" adminlang=\"en-us\" datatype=\"winres\"></header>\r\n"
                    + "<body>\r\n");
                stream.Write(buf, 0, buf.Length);
                foreach (String haccel in this.strdic.Keys)
                {
                    StringBuilder sb = new StringBuilder();
                    Hashtable lh = (Hashtable)this.strdic[haccel];

                    sb.Append("<tu tuid = \"" + tuid + "\" creationid = \"default\" usagecount = \"" + this.GetLocations(lh).Length + "\">\r\n");
                    if (lh["#"] != null)
                    {
                        sb.Append("   <note>" + System.Security.SecurityElement.Escape((String)lh["#"]) + "</note>\r\n");
                    }
                    tuid++;
                    foreach (String k in lh.Keys)
                    {
                        if (k.StartsWith("#")) continue;
                        String lang = k;
                        // Maps internal codes to the TMX names the merge handler maps back: ""
                        // becomes en-US and zh-CHS becomes zh-CN, and other codes are written
                        // unchanged.
                        if (lang.Equals(""))
                            lang = "en-US";
                        if (lang.Equals("zh-CHS"))
                            lang = "zh-CN";
                        sb.Append("   <tuv xml:lang=\"").Append(lang).Append("\">");
                        sb.Append("<seg>");
                        // SecurityElement.Escape turns XML special characters such as < and & into
                        // entities, so the hand-built document stays well formed.
                        sb.Append(System.Security.SecurityElement.Escape((String)lh[k]));
                        sb.Append("</seg>");
                        sb.Append("</tuv>\r\n");
                    }
                    sb.Append("</tu>\r\n");
                    buf = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                    stream.Write(buf, 0, buf.Length);
                }
                buf = System.Text.Encoding.UTF8.GetBytes("</body>\r\n</tmx>\r\n");
                stream.Write(buf, 0, buf.Length);
                stream.Close();
            }
        }

        /// <summary>
        /// Filter Char '\0'.
        /// Filter (R) with "®".
        /// Filter (C) with "©".
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static String FilterStrEx(String s)
        {
            if (s == null)
                return null;
            if (s.IndexOf('\0') >= 0)
                s = s.Substring(0, s.IndexOf('\0'));
            s = s.Replace("(R)", ""+'®').Replace("(C)", ""+'©').Trim();
            return s;
        }

        /// <summary>
        /// Merges translations from one or more TMX files into strings that already exist. A unit
        /// is matched by its en-us text against the keys of strdic, and its languages and note are
        /// copied into the matching table, overwriting values already there.
        /// </summary>
        private void mergeFromTMXFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int mergecount = 0;
            this.openFileDialog.DefaultExt = "tmx";
            this.openFileDialog.Filter = ResourceTranslator.Properties.Resources.TMXFileFilter;
            this.openFileDialog.Multiselect = true;
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (String fulltmxfilename in this.openFileDialog.FileNames)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(fulltmxfilename);
                    XmlNodeList xnl = doc.GetElementsByTagName("tu");
                    foreach (XmlNode nodetu in xnl)
                    {
                        Hashtable h = new Hashtable();
                        foreach (XmlNode node in nodetu.ChildNodes)
                        {
                            if (String.Compare(node.Name, "tuv", true) == 0)
                            {
                                // The language attribute is lower-cased before the mapping below,
                                // so EN-US and en-us are treated alike. For example zh-CN becomes
                                // zh-cn and then zh-CHS, fr-FR becomes fr, and a code with no
                                // mapping, such as de, is kept lower-cased.
                                String lang = node.Attributes["xml:lang"].InnerText.ToLower();
                                // The first child node of the tuv is taken as its segment.
                                String str = node.ChildNodes[0].InnerText;
                                // tricky case
                                if (lang.Equals("zh-cn")) lang = "zh-CHS";
                                if (lang.Equals("ZH-CN")) lang = "zh-CHS";
                                if (lang.Equals("ja-jp")) lang = "ja-JP";
                                if (lang.Equals("it-it")) lang = "it";
                                if (lang.Equals("it-IT")) lang = "it";
                                if (lang.Equals("ru-RU")) lang = "ru";
                                if (lang.Equals("ru-ru")) lang = "ru";
                                if (lang.Equals("es-ES")) lang = "es";
                                if (lang.Equals("es-es")) lang = "es";
                                if (lang.Equals("es-ar")) lang = "es";
                                if (lang.Equals("fr-FR")) lang = "fr";
                                if (lang.Equals("fr-fr")) lang = "fr";
                                if (lang.Equals("en-us")) lang = "";

                                h[lang] = str;
                            }
                            if (String.Compare(node.Name, "note", true) == 0)
                            {
                                h["#"] = node.InnerText;
                            }
                        }
                        // Units without an en-us variant, or whose default text is not in strdic,
                        // are skipped, so no new strings are added.
                        if (h[""] != null)
                        {
                            String orgstr = (String)h[""];
                            if (this.strdic != null && this.strdic[orgstr] != null)
                            {
                                Hashtable h2 = (Hashtable)this.strdic[orgstr];
                                // mergecount grows once for each copied key, including the default
                                // text and the note, so a unit with en-us, fr and a note counts 3.
                                foreach (String la in h.Keys)
                                {
                                    h2[la] = h[la];
                                    this.strdic[orgstr] = h2;
                                    mergecount++;
                                }
                            }
                        }
                    }
                }
                this.UpdateUI();
                this.mainToolStripStatusLabel.Text = mergecount.ToString() + " Matche(s).";
            }
        }

        /// <summary>
        /// The three help entries call static helpers of IntelAmtControls.AboutForm.
        /// </summary>
        private void intelAMTDTKLatestNewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntelAmtControls.AboutForm.GotoNews();
        }

        private void intelAMTDTKDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntelAmtControls.AboutForm.GotoDownloads();
        }

        private void intelAMTDTKSupportForumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntelAmtControls.AboutForm.GotoForums();
        }

        private void aboutIntelIntelAmtOutpostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm(ResourceTranslator.Properties.Resources.ProductName, ResourceTranslator.Properties.Resources.ProductSubName);
            aboutForm.ShowDialog(this);
        }

        /// <summary>
        /// After a Yes answer, sets the thread's UI culture and closes this form; resources looked
        /// up later on this thread use the new culture.
        /// </summary>
        private void ChangeLanguage(String lang)
        {
            if (Thread.CurrentThread.CurrentUICulture == new CultureInfo(lang))
                return;
            if (MessageBox.Show(this, ResourceTranslator.Properties.Resources.LanguagesChanging, ResourceTranslator.Properties.Resources.LanguagesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                Close();
            }
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("en");
        }

        /// <summary>
        /// Wired to the UI-language entry toolStripMenuItem5; the Japanese translation-language
        /// entry uses the shared language handler instead.
        /// </summary>
        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("ja-JP");
        }

        private void koreanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeLanguage("ko");
        }

        /// <summary>
        /// Ctrl+A selects the whole default text. Marking the event handled and suppressing the key
        /// press keeps the key from reaching the box.
        /// </summary>
        private void defaultTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
            {
                defaultTextBox.SelectAll();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Same Ctrl+A handling for the translation box, so the key press is not typed into the
        /// text and does not raise another edit.
        /// </summary>
        private void translatedTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.A))
            {
                translatedTextBox.SelectAll();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }
}
