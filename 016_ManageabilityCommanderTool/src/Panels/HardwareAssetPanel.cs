/*
 * Shows the hardware asset view for a selected system. Setup stores the main form, its tree view
 * and the system passed as obj1, and hides the three buttons in simplified mode. Refresh clears
 * the system's asset cache and has the main form update the tree's asset nodes. Print and save
 * take the system from the selected node's parent Tag, not from the stored field, and write an
 * HTML summary through PrintExportClass.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ManageabilityStack;
using IntelAmtControls;
using System.IO;
using System.Diagnostics;

namespace ManageabilityCommanderTool.Panels {
  public partial class HardwareAssetPanel : UserControl, PanelInterface {
    private MainForm mainform;
    private TreeView mainTreeView;
    /// <summary>
    /// Stays null until Setup runs; Cleanup sets it back to null so a later refresh does nothing.
    /// </summary>
    private AmtSystem computer = null;

    public HardwareAssetPanel() {
      InitializeComponent();
      IntelAmtControls.AboutForm.RebrandImage(pictureBox11, "Image-Lab.jpg");
    }

    // Setup the panel to control a new system.
    public void Setup(MainForm mainform, object obj1, object obj2) {
      this.mainform = mainform;
      this.mainTreeView = mainform.GetTreeView();
      computer = (AmtSystem)obj1;

      printAssetSummaryButton.Visible = !mainform.Simplified;
      saveAssetSummaryButton.Visible = !mainform.Simplified;
      refreshHardwareButton.Visible = !mainform.Simplified;
    }

    // Cleanup the current panel control.
    public void Cleanup() {
      computer = null;
    }

    // Change panel control via function calls.
    public void PerformAction(string command, object[] args) {
    }

    // Update the panel
    public void UpdatePanel() {
    }

    // Update the panel
    public void ForceUpdatePanel() {
      // Reuses the click handler; the handler never reads its arguments, so a null EventArgs is
      // fine.
      refreshHardwareButton_Click(this, null);
    }

    private void refreshHardwareButton_Click(object sender, EventArgs e) {
      if (computer == null) return;
      if (mainTreeView.SelectedNode == null) return;
      // Command: Refresh Hardware Asset
      if (mainTreeView.SelectedNode.Tag == null && mainTreeView.SelectedNode.Text.CompareTo(Properties.Resources.TreeNode_Hardware_Asset) == 0) {
        // Runs only when the selected node has no Tag and its text matches the hardware asset
        // label; the cache is cleared before the tree is updated.
        computer.Assets.ClearCache();
        mainform.UpdateTreeAssets(computer);
      }
    }

    private void printAssetSummaryButton_Click(object sender, EventArgs e) {
      if (mainTreeView.SelectedNode == null || mainTreeView.SelectedNode.Parent == null) return;
      // A parent Tag that is not an AmtSystem makes this cast throw InvalidCastException.
      AmtSystem computer = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
      if (computer == null) return;

      PrintExportClass.SaveHardwareAssetToFile(computer, "HardwareAsset.htm", new FileInfo(Assembly.GetEntryAssembly().Location).Directory.ToString());
      // Asks the shell to print the file under the same relative name it was saved with.
      ProcessStartInfo info = new ProcessStartInfo("HardwareAsset.htm");
      info.Verb = "print";
      Process proc = Process.Start(info);
    }

    private void saveAssetSummaryButton_Click(object sender, EventArgs e) {
      if (mainTreeView.SelectedNode == null || mainTreeView.SelectedNode.Parent == null) return;
      AmtSystem computer = (AmtSystem)mainTreeView.SelectedNode.Parent.Tag;
      if (computer == null) return;

      saveFileDialog.Title = Properties.Resources.MainForm_Save_Asset;
      // The suggested name is the host name plus ".htm", so host "pc01" gives "pc01.htm".
      saveFileDialog.FileName = computer.HostName + ".htm";
      saveFileDialog.DefaultExt = ".htm";
      saveFileDialog.Filter = Properties.Resources.MainForm_FD_SaveML;
      if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;
      PrintExportClass.SaveHardwareAssetToFile(computer, saveFileDialog.FileName, new FileInfo(Assembly.GetEntryAssembly().Location).Directory.ToString());
    }

  }
}
