using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class AboutViewModel : ISideContentItem
    {
        /// <summary>
        /// Base address that OpenCorporateLinkAction completes with a culture code and a trailing
        /// slash.
        /// </summary>
        private const string CorporateInformationLink = "https://www.corporate.example/xc/en/terms-of-use/corporate-information/lan/";
        /// <summary>
        /// Resolved against the folder of the executing assembly, not against the working
        /// directory.
        /// </summary>
        private const string OSSRelativeFilePath = "..\\Licenses\\FOSS-Licenses.txt";
        private const string CopyrightText = "© Northwind Devices Ltd. 2025, ";
        private readonly ILogger _logger;
        private readonly IRegistrationService _registrationService;
        private readonly IFileResourceMappingFactory _fileResourceFactory;
        /// <summary>
        /// Codes from CultureHelper that are swapped before the link is built. For example, "SQ"
        /// becomes "AL", while any code not listed is used unchanged.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> ExceptionalCultureMapping = new System.Collections.Generic.Dictionary<string, string>
        {
            { "SL", "SI" }, { "SQ", "AL" }
        };

        public AboutViewModel(ILogger logger, IRegistrationService registrationService, IFileResourceMappingFactory fileResourceFactory)
        {
            _logger = logger;
            _registrationService = registrationService;
            _fileResourceFactory = fileResourceFactory;

            OpenCorporateLink = new DelegateCommand(() => OpenCorporateLinkAction(), () => true);

            // Registration sets the country that GetResourceName uses, so the entries are rebuilt
            // when it completes.
            _registrationService.RegistrationCompleted += OnRegistrationCompleted;

            BuildAboutItems();
        }

        public string Header => TextResources.Resources.AboutTabHeader;

        public string Id => "AboutTabItem";

        public bool IsVisible => true;

        public bool SelectedByDefault => false;

        public ObservableCollection<AboutEntry> AboutItems { get; private set; }

        public DelegateCommand OpenCorporateLink { get; private set; }

        public static string CorporateInformationHeader => TextResources.Resources.CorporateInformationHeader;

        public static string CorporateInformationContent => $"{TextResources.Resources.CorporateInformationAddress}\n{TextResources.Resources.CorporateInformationLink}";

        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string Copyright => CopyrightText + TextResources.Resources.CopyrightRightsReserved;

        public static void OpenCorporateLinkAction()
        {
            string countryCode = CultureHelper.GetCultureCode();
            if (ExceptionalCultureMapping.TryGetValue(countryCode, out string newCultureCode))
            {
                countryCode = newCultureCode;
            }
            // With UseShellExecute the shell opens the address with its default handler instead of
            // treating it as an executable. The returned process is discarded.
            _ = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo($"{CorporateInformationLink}{countryCode}/") { UseShellExecute = true });
        }

        private async void BuildAboutItems()
        {
            // Each build, including rebuilds after registration, assigns a new collection instead
            // of clearing the previous one.
            AboutItems = new ObservableCollection<AboutEntry>();

            // Entries are added only after the license read completes, so the collection stays
            // empty until then.
            string licenseText = await ReadLicenseTextAsync();

            AboutItems.Add(new AboutEntry { Header = TextResources.Resources.VersionAboutEntry, Text = Version, IsExpandable = false });
            // Rft entries carry a file path in ResourceName instead of inline Text.
            AboutItems.Add(new AboutEntry { Header = TextResources.Resources.EulaAboutEntry, ResourceName = GetResourceName(FileResourceType.Eula), IsExpandable = true, IsRft = true });
            AboutItems.Add(new AboutEntry { Header = TextResources.Resources.PrivacyStatementAboutEntry, ResourceName = GetResourceName(FileResourceType.PrivacyStatement), IsExpandable = true, IsRft=true });
            AboutItems.Add(new AboutEntry { Header = TextResources.Resources.LicensingAboutEntry, Text = licenseText, IsExpandable = true });
            AboutItems.Add(new AboutEntry { Header = string.Empty, Text = Copyright, IsExpandable = false });
        }

        private async Task<string> ReadLicenseTextAsync()
        {
            // For example, an assembly in C:\App\bin gives
            // C:\App\bin\..\Licenses\FOSS-Licenses.txt, and the file system resolves the relative
            // segment.
            string licensesFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), OSSRelativeFilePath);
            try
            {
                using StreamReader streamReader = new StreamReader(licensesFilePath);
                return await streamReader.ReadToEndAsync();
            }
            catch (FileNotFoundException e)
            {
                // Only a missing file is caught. It is logged and replaced by a message text, so
                // the licensing entry still shows something.
                _logger.Error(e, e.Message);
                return "File '..\\Licenses\\FOSS-Licenses.txt' was not found.";
            }
        }

        private string GetResourceName(FileResourceType resourceType)
        {
            // The mapper for the given resource type turns the culture and registration country
            // into a file name, which is then rooted at the assembly folder.
            IFileResourceMapping fileResourceMapper = _fileResourceFactory.Create(resourceType);
            string cultureCode = CultureHelper.GetCultureCode();
            string regionCode = _registrationService.RegistrationCountry;
            string fileResource = fileResourceMapper.GetFileResource(cultureCode, regionCode);
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileResource);
        }

        private void OnRegistrationCompleted(object sender, EventArgs e)
        {
            BuildAboutItems();
        }
    }
}
