namespace Ixdalin.ST.SystemsDesigner.Common.UI.TextResources {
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
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ixdalin.ST.SystemsDesigner.Common.UI.TextResources.Resources", typeof(Resources).Assembly);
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

        internal static string LanguageSettingsChanged {
            get {
                return ResourceManager.GetString("LanguageSettingsChanged", resourceCulture);
            }
        }

        internal static string LessThanOneHourString {
            get {
                return ResourceManager.GetString("LessThanOneHourString", resourceCulture);
            }
        }

        internal static string HoursAgoStringFormatSingular {
            get {
                return ResourceManager.GetString("HoursAgoStringFormatSingular", resourceCulture);
            }
        }

        internal static string HoursAgoStringFormatPlural {
            get {
                return ResourceManager.GetString("HoursAgoStringFormatPlural", resourceCulture);
            }
        }

        internal static string DaysAgoStringFormatSingle {
            get {
                return ResourceManager.GetString("DaysAgoStringFormatSingle", resourceCulture);
            }
        }

        internal static string DaysAgoStringFormatPlural {
            get {
                return ResourceManager.GetString("DaysAgoStringFormatPlural", resourceCulture);
            }
        }

        internal static string EqualsConverterArgumentError {
            get {
                return ResourceManager.GetString("EqualsConverterArgumentError", resourceCulture);
            }
        }

        internal static string ProjectEmptyNameValidationError {
            get {
                return ResourceManager.GetString("ProjectEmptyNameValidationError", resourceCulture);
            }
        }

        internal static string ErrorReport {
            get {
                return ResourceManager.GetString("ErrorReport", resourceCulture);
            }
        }

        internal static string YesButton {
            get {
                return ResourceManager.GetString("YesButton", resourceCulture);
            }
        }

        internal static string NoButton {
            get {
                return ResourceManager.GetString("NoButton", resourceCulture);
            }
        }

        internal static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }

        internal static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }

        internal static string DontSaveButton {
            get {
                return ResourceManager.GetString("DontSaveButton", resourceCulture);
            }
        }

        internal static string OkButton {
            get {
                return ResourceManager.GetString("OkButton", resourceCulture);
            }
        }

        internal static string ContinueButton {
            get {
                return ResourceManager.GetString("ContinueButton", resourceCulture);
            }
        }

        internal static string CloseButton {
            get {
                return ResourceManager.GetString("CloseButton", resourceCulture);
            }
        }

        internal static string DontShowButton {
            get {
                return ResourceManager.GetString("DontShowButton", resourceCulture);
            }
        }

        public static string LoopLengthOverload {
            get {
                return ResourceManager.GetString("LoopLengthOverload", resourceCulture);
            }
        }
    }
}
