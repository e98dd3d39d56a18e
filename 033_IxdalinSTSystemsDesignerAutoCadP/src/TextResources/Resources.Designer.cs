namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.TextResources
{
    /// <summary>
    ///   The plug-in's texts (menu items, ribbon titles, dialogs, alerts).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
            => resourceMan ??= new global::System.Resources.ResourceManager("Ixdalin.ST.SystemsDesigner.AutoCadPlugin.TextResources.Resources", typeof(Resources).Assembly);

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        /// <summary>Looks up a localized string similar to About.</summary>
        public static string AboutTitle => ResourceManager.GetString("AboutTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Application title.</summary>
        public static string ApplicationTitle => ResourceManager.GetString("ApplicationTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Assign to panel and loop option.</summary>
        public static string AssignToPanelAndLoopOption => ResourceManager.GetString("AssignToPanelAndLoopOption", resourceCulture);

        /// <summary>Looks up a localized string similar to Unassign from panel and loop option.</summary>
        public static string UnassignFromPanelAndLoopOption => ResourceManager.GetString("UnassignFromPanelAndLoopOption", resourceCulture);

        /// <summary>Looks up a localized string similar to Cancel current command.</summary>
        public static string CancelCurrentCommand => ResourceManager.GetString("CancelCurrentCommand", resourceCulture);

        /// <summary>Looks up a localized string similar to Configure.</summary>
        public static string ConfigureTitle => ResourceManager.GetString("ConfigureTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to General error.</summary>
        public static string GeneralError => ResourceManager.GetString("GeneralError", resourceCulture);

        /// <summary>Looks up a localized string similar to Help.</summary>
        public static string HelpTitle => ResourceManager.GetString("HelpTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Options.</summary>
        public static string OptionsTitle => ResourceManager.GetString("OptionsTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Project view.</summary>
        public static string ProjectViewTitle => ResourceManager.GetString("ProjectViewTitle", resourceCulture);

        /// <summary>Looks up a localized string similar to Panel.</summary>
        public static string PanelLabel => ResourceManager.GetString("PanelLabel", resourceCulture);

        /// <summary>Looks up a localized string similar to Loop.</summary>
        public static string LoopLabel => ResourceManager.GetString("LoopLabel", resourceCulture);

        /// <summary>Looks up a localized string similar to OK.</summary>
        public static string OkButton => ResourceManager.GetString("OkButton", resourceCulture);

        /// <summary>Looks up a localized string similar to Cancel.</summary>
        public static string CancelButton => ResourceManager.GetString("CancelButton", resourceCulture);

        /// <summary>Looks up a localized string similar to Assign.</summary>
        public static string AssignButton => ResourceManager.GetString("AssignButton", resourceCulture);

        /// <summary>Looks up a localized string similar to Remove.</summary>
        public static string RemoveButton => ResourceManager.GetString("RemoveButton", resourceCulture);

        /// <summary>Looks up a localized string similar to Close.</summary>
        public static string CloseButton => ResourceManager.GetString("CloseButton", resourceCulture);
    }
}
