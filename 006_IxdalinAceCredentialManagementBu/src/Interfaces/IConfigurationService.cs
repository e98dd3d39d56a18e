using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Http;
using System.Globalization;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Reads and stores per-role configuration, texts, legal documents and settings, including the
    /// preview mode in which a person views another role.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Get configuration for specific role or role from preview mode
        /// </summary>
        Task<ResultModel<Dictionary<string, ConfigurationSystemByGroup>>> GetConfigurationSystemByRoleAsync(UserRoleEnum? role, string personID);
        
        /// <summary>
        /// Get configuration texts for specific role or role from preview mode
        /// </summary>
        Task<ResultModel<Dictionary<string, string>>> GetConfigurationTextByRoleAsync(CultureInfo culture, UserRoleEnum? role, string personID);
        
        /// <summary>
        /// Get configuration for specific group(page)
        /// </summary>
        Task<ResultModel<ConfigurationPage>> GetConfigurationSystemAsync(string group, Type resource, string personID);
        
        /// <summary>
        /// Save configuration for specific group(page)
        /// </summary>
        Task<ResultModel> SetConfigurationSystemAsync(string group, ConfigurationPage data, string personID);
        
        /// <summary>
        /// Reset configuration texts
        /// </summary>
        Task<ResultModel> ResetConfigurationTextAsync();
        
        /// <summary>
        /// Get data about preview mode
        /// </summary>
        Task<ResultModel<UserRoleEnum?>> GetPreviewConfigurationRoleAsync(string personID);
        
        /// <summary>
        /// Close preview mode
        /// </summary>
        Task<ResultModel> ClosePreviewModeAsync(string personID);
        
        /// <summary>
        /// Change role in preview mode
        /// </summary>
        Task<ResultModel> ChangeRolePreviewModeAsync(UserRoleEnum role, string personID);
        
        /// <summary>
        /// Get LegalDocument
        /// </summary>
        Task<ResultModel<FileData>> GetLegalDocumentAsync(LegalDocumentTypeEnum documentType, bool withFileValue = true);
        
        /// <summary>
        /// Save LegalDocument
        /// </summary>
        Task<ResultModel> SetLegalDocumentAsync(IFormFile file, string documentName, LegalDocumentTypeEnum documentTyp);
        
        /// <summary>
        /// Get setting
        /// </summary>
        Task<T> GetSettingAsync<T>(Guid settingID);
        
        /// <summary>
        /// Save setting
        /// </summary>
        Task<ResultModel> SetSettingAsync(Guid settingID, object value);

        /// <summary>
        /// Get date and time template
        /// </summary>
        Task<string> GetDateTimeTemplate(UserRoleEnum? role, string personID, CultureInfo cultureInfo);

        /// <summary>
        /// Returns the date and time templates taken from the given field access configuration for
        /// the culture.
        /// </summary>
        Tuple<string, string> GetDateTimeTemplates(Dictionary<string, ConfigurationSystemByGroup> fieldAccess,
            CultureInfo cultureInfo);
    }
}
