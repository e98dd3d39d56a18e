namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Properties
{
    /// <summary>
    ///     Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Ixdalin.MAP.OPC.Server.StartParametersEditor.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DemoModeText
        {
            get { return ResourceManager.GetString("DemoModeText", resourceCulture); }
        }

        internal static string DoubleNameMessageBoxText
        {
            get { return ResourceManager.GetString("DoubleNameMessageBoxText", resourceCulture); }
        }

        internal static string FileDialogFilter
        {
            get { return ResourceManager.GetString("FileDialogFilter", resourceCulture); }
        }

        internal static string FileModifiedSaveQuestion
        {
            get { return ResourceManager.GetString("FileModifiedSaveQuestion", resourceCulture); }
        }

        internal static string LoadingErrorString
        {
            get { return ResourceManager.GetString("LoadingErrorString", resourceCulture); }
        }

        internal static string MessageBoxCaptionQuestion
        {
            get { return ResourceManager.GetString("MessageBoxCaptionQuestion", resourceCulture); }
        }

        internal static string MessageBoxErrorCaption
        {
            get { return ResourceManager.GetString("MessageBoxErrorCaption", resourceCulture); }
        }

        internal static string MessageBoxInformationCaption
        {
            get { return ResourceManager.GetString("MessageBoxInformationCaption", resourceCulture); }
        }

        internal static string MessageboxAttentionCaption
        {
            get { return ResourceManager.GetString("MessageboxAttentionCaption", resourceCulture); }
        }

        internal static string MissingCommandsInXml
        {
            get { return ResourceManager.GetString("MissingCommandsInXml", resourceCulture); }
        }

        internal static string MissingConfigDirsMessageBoxTest
        {
            get { return ResourceManager.GetString("MissingConfigDirsMessageBoxTest", resourceCulture); }
        }

        internal static string NoPanels2Save
        {
            get { return ResourceManager.GetString("NoPanels2Save", resourceCulture); }
        }

        internal static string SavingErrorString
        {
            get { return ResourceManager.GetString("SavingErrorString", resourceCulture); }
        }

        internal static string StatusMessage
        {
            get { return ResourceManager.GetString("StatusMessage", resourceCulture); }
        }
    }
}
