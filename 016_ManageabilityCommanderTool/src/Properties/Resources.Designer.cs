namespace ManageabilityCommanderTool.Properties {
    // The strongly-typed access to Resources.resx (strings, and blank placeholder images for the missing art).
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        internal static global::System.Globalization.CultureInfo Culture;
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) resourceMan = new global::System.Resources.ResourceManager("ManageabilityCommanderTool.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
        internal static string SlashSeperator { get { return ResourceManager.GetString("SlashSeperator", Culture); } }
        internal static string TreeNode_Network { get { return ResourceManager.GetString("TreeNode_Network", Culture); } }
        internal static string TreeNode_Networking { get { return ResourceManager.GetString("TreeNode_Networking", Culture); } }
        internal static string TreeNode_Filters { get { return ResourceManager.GetString("TreeNode_Filters", Culture); } }
        internal static string TreeNode_Policies { get { return ResourceManager.GetString("TreeNode_Policies", Culture); } }
        internal static string TreeNode_Watchdogs { get { return ResourceManager.GetString("TreeNode_Watchdogs", Culture); } }
        internal static string TreeNode_Hardware_Asset { get { return ResourceManager.GetString("TreeNode_Hardware_Asset", Culture); } }
        internal static string TreeNode_Audit_Log { get { return ResourceManager.GetString("TreeNode_Audit_Log", Culture); } }
        internal static string TreeNode_Storage { get { return ResourceManager.GetString("TreeNode_Storage", Culture); } }
        internal static string No_Act_Policy { get { return ResourceManager.GetString("No_Act_Policy", Culture); } }
        internal static string Null { get { return ResourceManager.GetString("Null", Culture); } }
        internal static string NotSpecified { get { return ResourceManager.GetString("NotSpecified", Culture); } }
        internal static string Loading { get { return ResourceManager.GetString("Loading", Culture); } }
        internal static string KerberosLocalUser { get { return ResourceManager.GetString("KerberosLocalUser", Culture); } }
        internal static string LanguagesChanging { get { return ResourceManager.GetString("LanguagesChanging", Culture); } }
        internal static string LanguagesTitle { get { return ResourceManager.GetString("LanguagesTitle", Culture); } }
        internal static string ConfirmRemoveAllComputers { get { return ResourceManager.GetString("ConfirmRemoveAllComputers", Culture); } }
        internal static string ConfirmRemoveAllEntires { get { return ResourceManager.GetString("ConfirmRemoveAllEntires", Culture); } }
        internal static string ClearAuditLog { get { return ResourceManager.GetString("ClearAuditLog", Culture); } }
        internal static string AuditLogTitle { get { return ResourceManager.GetString("AuditLogTitle", Culture); } }
        internal static string MainForm_Alert_Rec { get { return ResourceManager.GetString("MainForm_Alert_Rec", Culture); } }
        internal static string MainForm_DiscoveryBtn_Start { get { return ResourceManager.GetString("MainForm_DiscoveryBtn_Start", Culture); } }
        internal static string MainForm_DiscoveryBtn_Stop { get { return ResourceManager.GetString("MainForm_DiscoveryBtn_Stop", Culture); } }
        internal static string MainForm_FD_SaveML { get { return ResourceManager.GetString("MainForm_FD_SaveML", Culture); } }
        internal static string MainForm_Gen_Cert_ErrStr { get { return ResourceManager.GetString("MainForm_Gen_Cert_ErrStr", Culture); } }
        internal static string MainForm_PortDisable_ErrStr { get { return ResourceManager.GetString("MainForm_PortDisable_ErrStr", Culture); } }
        internal static string MainForm_RegSetting { get { return ResourceManager.GetString("MainForm_RegSetting", Culture); } }
        internal static string MainForm_Reg_ErrStr { get { return ResourceManager.GetString("MainForm_Reg_ErrStr", Culture); } }
        internal static string MainForm_SNMP_ErrStr { get { return ResourceManager.GetString("MainForm_SNMP_ErrStr", Culture); } }
        internal static string MainForm_Save_Asset { get { return ResourceManager.GetString("MainForm_Save_Asset", Culture); } }
        internal static string MainForm_SwitchMenu_0 { get { return ResourceManager.GetString("MainForm_SwitchMenu_0", Culture); } }
        internal static string MainForm_SwitchMenu_1 { get { return ResourceManager.GetString("MainForm_SwitchMenu_1", Culture); } }
        internal static string MainForm_Terminal { get { return ResourceManager.GetString("MainForm_Terminal", Culture); } }
        internal static string MainForm_Trust_Cert { get { return ResourceManager.GetString("MainForm_Trust_Cert", Culture); } }
        internal static string MainForm_FD_Computers { get { return ResourceManager.GetString("MainForm_FD_Computers", Culture); } }
        internal static string MainForm_ConfirmRemove { get { return ResourceManager.GetString("MainForm_ConfirmRemove", Culture); } }
        internal static string MainForm_Computer_Info { get { return ResourceManager.GetString("MainForm_Computer_Info", Culture); } }
        internal static global::System.Drawing.Bitmap ImageLab { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageLab", Culture); } }
        internal static global::System.Drawing.Bitmap ImageNetworkPlug { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageNetworkPlug", Culture); } }
        internal static global::System.Drawing.Bitmap ImageComputers { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageComputers", Culture); } }
        internal static global::System.Drawing.Bitmap AuditLog { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AuditLog", Culture); } }
    }
}
