namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Bom detailed template name.
        /// </summary>
        internal static string BomDetailedTemplateName {
            get {
                return ResourceManager.GetString("BomDetailedTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bom documents template name.
        /// </summary>
        internal static string BomDocumentsTemplateName {
            get {
                return ResourceManager.GetString("BomDocumentsTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bom not available prefix.
        /// </summary>
        internal static string BomNotAvailablePrefix {
            get {
                return ResourceManager.GetString("BomNotAvailablePrefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bom template name.
        /// </summary>
        internal static string BomTemplateName {
            get {
                return ResourceManager.GetString("BomTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bom tender template name.
        /// </summary>
        internal static string BomTenderTemplateName {
            get {
                return ResourceManager.GetString("BomTenderTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disabled line by country with products configured: {0}, {1}.
        /// </summary>
        internal static string DisabledLineByCountryWithProductsConfigured {
            get {
                return ResourceManager.GetString("DisabledLineByCountryWithProductsConfigured", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meters suffix in bom: {0}.
        /// </summary>
        internal static string MetersSuffixInBom {
            get {
                return ResourceManager.GetString("MetersSuffixInBom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Norms header.
        /// </summary>
        internal static string NormsHeader {
            get {
                return ResourceManager.GetString("NormsHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Portfolio error: {0}, {1}.
        /// </summary>
        internal static string PortfolioError {
            get {
                return ResourceManager.GetString("PortfolioError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print preview.
        /// </summary>
        internal static string PrintPreview {
            get {
                return ResourceManager.GetString("PrintPreview", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Printable pdf option.
        /// </summary>
        internal static string PrintablePdfOption {
            get {
                return ResourceManager.GetString("PrintablePdfOption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to String too long warning message: {0}.
        /// </summary>
        internal static string StringTooLongWarningMessage {
            get {
                return ResourceManager.GetString("StringTooLongWarningMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tender text template name.
        /// </summary>
        internal static string TenderTextTemplateName {
            get {
                return ResourceManager.GetString("TenderTextTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown calculation error.
        /// </summary>
        internal static string UnknownCalculationError {
            get {
                return ResourceManager.GetString("UnknownCalculationError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project countries options header.
        /// </summary>
        internal static string ProjectCountriesOptionsHeader {
            get {
                return ResourceManager.GetString("ProjectCountriesOptionsHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project default country.
        /// </summary>
        internal static string ProjectDefaultCountry {
            get {
                return ResourceManager.GetString("ProjectDefaultCountry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Redundancy according to EN54.
        /// </summary>
        internal static string RedundancyAccordingToEN54 {
            get {
                return ResourceManager.GetString("RedundancyAccordingToEN54", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Requirements for germany.
        /// </summary>
        internal static string RequirementsForGermany {
            get {
                return ResourceManager.GetString("RequirementsForGermany", resourceCulture);
            }
        }
    }
}
