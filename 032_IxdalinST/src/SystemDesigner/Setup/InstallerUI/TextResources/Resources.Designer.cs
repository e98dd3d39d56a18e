namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ConfigExceptionMessageDetailed {
            get {
                return ResourceManager.GetString("ConfigExceptionMessageDetailed", resourceCulture);
            }
        }

        public static string EulaNotAcceptedExceptionMessage {
            get {
                return ResourceManager.GetString("EulaNotAcceptedExceptionMessage", resourceCulture);
            }
        }

        public static string InstallLocationNotSetExceptionMessage {
            get {
                return ResourceManager.GetString("InstallLocationNotSetExceptionMessage", resourceCulture);
            }
        }

        public static string LanguageNotSetExceptionMessage {
            get {
                return ResourceManager.GetString("LanguageNotSetExceptionMessage", resourceCulture);
            }
        }

        public static string SetupWizardActionNotSetExceptionMessage {
            get {
                return ResourceManager.GetString("SetupWizardActionNotSetExceptionMessage", resourceCulture);
            }
        }
    }
}
