namespace ManageabilityStack.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ManageabilityStack.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string HW_BIOS_ToString {
            get { return ResourceManager.GetString("HW_BIOS_ToString", resourceCulture); }
        }
        
        internal static string HW_CS_ToString_0 {
            get { return ResourceManager.GetString("HW_CS_ToString_0", resourceCulture); }
        }
        
        internal static string HW_CS_ToString_1 {
            get { return ResourceManager.GetString("HW_CS_ToString_1", resourceCulture); }
        }
        
        internal static string HW_BB_ToString {
            get { return ResourceManager.GetString("HW_BB_ToString", resourceCulture); }
        }
        
        internal static string HW_Processor_ToString {
            get { return ResourceManager.GetString("HW_Processor_ToString", resourceCulture); }
        }
        
        internal static string EventManager_ANYENTITY {
            get { return ResourceManager.GetString("EventManager_ANYENTITY", resourceCulture); }
        }
        
        internal static string EventManager_ANYTYPE {
            get { return ResourceManager.GetString("EventManager_ANYTYPE", resourceCulture); }
        }
        
        internal static string EventManager_ANYSENSOR {
            get { return ResourceManager.GetString("EventManager_ANYSENSOR", resourceCulture); }
        }
        
        internal static string Deassert {
            get { return ResourceManager.GetString("Deassert", resourceCulture); }
        }
        
        internal static string EventManager_DISABLEDFLT {
            get { return ResourceManager.GetString("EventManager_DISABLEDFLT", resourceCulture); }
        }
        
        internal static string EventManager_DONOTHING {
            get { return ResourceManager.GetString("EventManager_DONOTHING", resourceCulture); }
        }
        
        internal static string EventManager_LOGEVT {
            get { return ResourceManager.GetString("EventManager_LOGEVT", resourceCulture); }
        }
        
        internal static string EventManager_ALTEVT {
            get { return ResourceManager.GetString("EventManager_ALTEVT", resourceCulture); }
        }
        
        internal static string EventManager_LOGALTEVT {
            get { return ResourceManager.GetString("EventManager_LOGALTEVT", resourceCulture); }
        }
        
        internal static string InvalidCertReturned {
            get { return ResourceManager.GetString("InvalidCertReturned", resourceCulture); }
        }
        
        internal static string IntelAmtOutpostWatchdogName {
            get { return ResourceManager.GetString("IntelAmtOutpostWatchdogName", resourceCulture); }
        }
        
        internal static string NotificationWatchdogName {
            get { return ResourceManager.GetString("NotificationWatchdogName", resourceCulture); }
        }
        
        internal static string CpuUsageWatchdogName {
            get { return ResourceManager.GetString("CpuUsageWatchdogName", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_0 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_0", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_1 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_1", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_2 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_2", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_3 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_3", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_4 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_4", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_5 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_5", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_6 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_6", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_7 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_7", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_8 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_8", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_9 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_9", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_10 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_10", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_11 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_11", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_12 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_12", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_13 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_13", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_14 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_14", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_15 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_15", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_16 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_16", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_17 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_17", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_18 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_18", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_19 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_19", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_20 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_20", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_21 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_21", resourceCulture); }
        }
        
        internal static string SecurityAdmin_PwrSavingOpt_22 {
            get { return ResourceManager.GetString("SecurityAdmin_PwrSavingOpt_22", resourceCulture); }
        }
    }
}
