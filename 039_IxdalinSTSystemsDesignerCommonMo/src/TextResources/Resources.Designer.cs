namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI.TextResources {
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
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ixdalin.ST.SystemsDesigner.Common.Model.UI.TextResources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string BomViewTitle {
            get {
                return ResourceManager.GetString("BomViewTitle", resourceCulture);
            }
        }

        internal static string LinkToAllDocuments {
            get {
                return ResourceManager.GetString("LinkToAllDocuments", resourceCulture);
            }
        }

        internal static string LinkToBimFile {
            get {
                return ResourceManager.GetString("LinkToBimFile", resourceCulture);
            }
        }

        internal static string LinkToBrochure {
            get {
                return ResourceManager.GetString("LinkToBrochure", resourceCulture);
            }
        }

        internal static string LinkToDataSheet {
            get {
                return ResourceManager.GetString("LinkToDataSheet", resourceCulture);
            }
        }

        internal static string LinkToInstallationManual {
            get {
                return ResourceManager.GetString("LinkToInstallationManual", resourceCulture);
            }
        }

        internal static string LinkToInstallationNote {
            get {
                return ResourceManager.GetString("LinkToInstallationNote", resourceCulture);
            }
        }

        internal static string LinkToOperationManual {
            get {
                return ResourceManager.GetString("LinkToOperationManual", resourceCulture);
            }
        }

        internal static string LinkToQuickInstallationGuide {
            get {
                return ResourceManager.GetString("LinkToQuickInstallationGuide", resourceCulture);
            }
        }

        internal static string LinkToQuickUserGuide {
            get {
                return ResourceManager.GetString("LinkToQuickUserGuide", resourceCulture);
            }
        }
    }
}
