namespace ManageabilityStack.Properties
{
    /// <summary>
    /// User settings of the stack: HttpTimeout is the timeout of every SOAP and WS-Man call, in
    /// seconds (AmtSystem.HttpTimeout sets and saves it).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int HttpTimeout
        {
            get { return ((int)(this["HttpTimeout"])); }
            set { this["HttpTimeout"] = value; }
        }
    }
}
