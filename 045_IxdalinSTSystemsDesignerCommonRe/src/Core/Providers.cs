using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Legal texts are files beside the program, one per language: "..\Licenses\EULA_EN.rtf",
    /// "..\DataProtectionNotices\DataProtectionNotice_EN.rtf" (the path form PrivacyStatementResourceProvider uses).
    /// A country-specific file is named with the country after the language (EULA_EN_DE.rtf) and is not
    /// looked for here: the country is passed on but the language file serves every country.
    /// </summary>
    public abstract class LanguageFileResourceMapping : IFileResourceMapping
    {
        private readonly string _pathFormat;

        protected LanguageFileResourceMapping(FileResourceType type, string pathFormat)
        {
            Type = type;
            _pathFormat = pathFormat;
        }

        public FileResourceType Type { get; }

        public string GetFileResource(string cultureCode, string country)
        {
            var language = string.IsNullOrEmpty(cultureCode) ? "EN" : cultureCode.Split('-')[0].ToUpperInvariant();
            return string.Format(_pathFormat, language);
        }
    }

    public class LicenseResourceMapping : LanguageFileResourceMapping
    {
        public LicenseResourceMapping() : base(FileResourceType.Eula, @"..\Licenses\EULA_{0}.rtf")
        {
        }
    }

    public class DataProtectionNoticeResourceMapping : LanguageFileResourceMapping
    {
        public DataProtectionNoticeResourceMapping()
            : base(FileResourceType.DataProtectionNotice, @"..\DataProtectionNotices\DataProtectionNotice_{0}.rtf")
        {
        }
    }

    /// <summary>Gives the mapping of a kind of legal text; the privacy statement is the data protection notice.</summary>
    public class FileResourceMappingFactory : IFileResourceMappingFactory
    {
        private readonly List<LanguageFileResourceMapping> _mappings;

        public FileResourceMappingFactory(IEnumerable<IFileResourceMapping> mappings)
        {
            _mappings = mappings.OfType<LanguageFileResourceMapping>().ToList();
        }

        public IFileResourceMapping Create(FileResourceType type)
        {
            if (type == FileResourceType.PrivacyStatement)
            {
                type = FileResourceType.DataProtectionNotice;
            }
            return _mappings.FirstOrDefault(m => m.Type == type)
                ?? throw new ArgumentOutOfRangeException(nameof(type), type, "No file resource mapping is registered.");
        }
    }

    public interface IRegistrationTermsProvider
    {
        /// <summary>File of the privacy statement the user agrees to when registering.</summary>
        string PrivacyStatementResourceName { get; }
    }

    public class RegistrationTermsProvider : IRegistrationTermsProvider
    {
        private readonly IFileResourceMappingFactory _factory;

        public RegistrationTermsProvider(IFileResourceMappingFactory factory)
        {
            _factory = factory;
        }

        public string PrivacyStatementResourceName =>
            _factory.Create(FileResourceType.PrivacyStatement).GetFileResource(CultureHelper.GetCultureCode(), null);
    }

    /// <summary>The user's registration country, from the application settings.</summary>
    public class UserDataProvider : IUsersDataProvider
    {
        private readonly IApplicationDataProvider _applicationData;

        public UserDataProvider(IApplicationDataProvider applicationData)
        {
            _applicationData = applicationData;
        }

        public string Country => _applicationData.ReadApplicationSettings()?.CountryId;
    }
}
