using System;

namespace ManageabilityCommanderTool
{
    /// <summary>
    /// A panel shown on the right of the main window for the selected tree node: Setup hands it
    /// the node's objects, UpdatePanel redraws it from the cached data, ForceUpdatePanel fetches
    /// again, PerformAction runs a menu command ("ADD", "ADDFILTER", "REMOVE") on it.
    /// </summary>
    public interface PanelInterface
    {
        void Setup(MainForm mainform, object obj1, object obj2);
        void Cleanup();
        void PerformAction(string command, object[] args);
        void UpdatePanel();
        void ForceUpdatePanel();
    }
}
