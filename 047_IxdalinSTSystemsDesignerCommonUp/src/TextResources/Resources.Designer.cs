namespace Ixdalin.ST.SystemsDesigner.Common.Updater.TextResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixdalin.ST.SystemsDesigner.Common.Updater.TextResources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update loading failed.
        /// </summary>
        internal static string UpdateLoadingFailed {
            get {
                return ResourceManager.GetString("UpdateLoadingFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update file corrupted.
        /// </summary>
        internal static string UpdateFileCorrupted {
            get {
                return ResourceManager.GetString("UpdateFileCorrupted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving file to disk fail: {0}.
        /// </summary>
        internal static string SavingFileToDiskFail {
            get {
                return ResourceManager.GetString("SavingFileToDiskFail", resourceCulture);
            }
        }
    }
}
