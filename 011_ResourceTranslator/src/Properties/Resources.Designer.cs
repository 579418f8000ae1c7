namespace ResourceTranslator.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ResourceTranslator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File error.
        /// </summary>
        internal static string FileCallErrorTitle {
            get {
                return ResourceManager.GetString("FileCallErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No translation strings loaded. Use File, Import to read .resx files or File, Open to open a dictionary..
        /// </summary>
        internal static string NoTranslationStringsLoaded {
            get {
                return ResourceManager.GetString("NoTranslationStringsLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} strings.
        /// </summary>
        internal static string NumStrings {
            get {
                return ResourceManager.GetString("NumStrings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to , no filter..
        /// </summary>
        internal static string NoStringFilter {
            get {
                return ResourceManager.GetString("NoStringFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to , filter: {0}.
        /// </summary>
        internal static string StringFilter {
            get {
                return ResourceManager.GetString("StringFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing {0}....
        /// </summary>
        internal static string ProcessingFile {
            get {
                return ResourceManager.GetString("ProcessingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Done.
        /// </summary>
        internal static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TMX files (*.tmx)|*.tmx|All files (*.*)|*.*.
        /// </summary>
        internal static string TMXFileFilter {
            get {
                return ResourceManager.GetString("TMXFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource Translator.
        /// </summary>
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Translates the strings of .resx files.
        /// </summary>
        internal static string ProductSubName {
            get {
                return ResourceManager.GetString("ProductSubName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The program closes and opens again in the new language. Change the language now?.
        /// </summary>
        internal static string LanguagesChanging {
            get {
                return ResourceManager.GetString("LanguagesChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Languages.
        /// </summary>
        internal static string LanguagesTitle {
            get {
                return ResourceManager.GetString("LanguagesTitle", resourceCulture);
            }
        }
    }
}
