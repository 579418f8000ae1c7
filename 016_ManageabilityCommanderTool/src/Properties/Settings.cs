/*
 * Exposes one user-scoped boolean setting, WsmanSupport, through a single shared settings
 * instance. The setting defaults to true and is read and written by name through the base class
 * indexer.
 */
namespace ManageabilityCommanderTool.Properties {
    // The console's user settings (user.config): whether connections try WS-Management first.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the instance so that every caller of Default goes through one
        /// thread-safe settings object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool WsmanSupport {
            get { return ((bool)(this["WsmanSupport"])); }
            set { this["WsmanSupport"] = value; }
        }
    }
}
