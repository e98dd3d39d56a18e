using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Reads and writes system settings, role texts, preview mode and legal documents; personID
    /// identifies the logged-on user.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Gets configuration system by role
        /// </summary>
        /// <param name="role">User role</param>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Configuration system by role</returns>
        Task<ResultModel<Dictionary<string, ConfigurationSystemByGroup>>> GetConfigurationSystemByRoleAsync(UserRoleEnum? role, string personID);

        /// <summary>
        /// Gets configuration text by role
        /// </summary>
        /// <param name="culture">Culture</param>
        /// <param name="role">User role</param>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Configuration text by role</returns>
        Task<ResultModel<Dictionary<string, string>>> GetConfigurationTextByRoleAsync(CultureInfo culture, UserRoleEnum? role, string personID);

        /// <summary>
        /// Gets configuration system
        /// </summary>
        /// <param name="group">Config group</param>
        /// <param name="resource">Resource type</param>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Configuration system by group</returns>
        Task<ResultModel<ConfigurationPage>> GetConfigurationSystemAsync(string group, Type resource, string personID);

        /// <summary>
        /// Sets configuration system
        /// </summary>
        /// <param name="group">Config group</param>
        /// <param name="data">Data</param>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Settings result</returns>
        Task<ResultModel> SetConfigurationSystemAsync(string group, ConfigurationPage data, string personID);

        /// <summary>
        /// Resets configuration text
        /// </summary>
        /// <returns>Reset result</returns>
        Task<ResultModel> ResetConfigurationTextAsync();

        /// <summary>
        /// Clears all bases data when change ACE access mode
        /// </summary>
        /// <param name="group">Config group</param>
        /// <returns>Clearing result</returns>
        Task<ResultModel> UnlockMenuHostAndVisitorAsync(string group);

        /// <summary>
        /// Gets preview configuration role
        /// </summary>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Preview configuration role</returns>
        Task<ResultModel<UserRoleEnum?>> GetPreviewConfigurationRoleAsync(string personID);

        /// <summary>
        /// Closes preview mode
        /// </summary>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Close result</returns>
        Task<ResultModel> ClosePreviewModeAsync(string personID);

        /// <summary>
        /// Changes role preview mode
        /// </summary>
        /// <param name="role">New user role</param>
        /// <param name="personID">Logon ID of user</param>
        /// <returns>Role change result</returns>
        Task<ResultModel> ChangeRolePreviewModeAsync(UserRoleEnum role, string personID);

        /// <summary>
        /// Gets legal document
        /// </summary>
        /// <param name="documentType">File type</param>
        /// <param name="withFileValue">Whether to return with a file</param>
        /// <returns>File</returns>
        Task<ResultModel<FileData>> GetLegalDocumentAsync(LegalDocumentTypeEnum documentType, bool withFileValue);

        /// <summary>
        /// Sets legal document
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="documentName">Document name</param>
        /// <param name="documentTyp">Document type</param>
        /// <returns>Setting result</returns>
        Task<ResultModel> SetLegalDocumentAsync(IFormFile file, string documentName, LegalDocumentTypeEnum documentTyp);

        /// <summary>
        /// Gets setting by ID
        /// </summary>
        /// <typeparam name="T">Returned value type</typeparam>
        /// <param name="settingID">Setting ID</param>
        /// <returns>Setting</returns>
        Task<T> GetSettingAsync<T>(Guid settingID);

        /// <summary>
        /// Sets setting
        /// </summary>
        /// <param name="settingID">Setting ID</param>
        /// <param name="value">Setting value</param>
        /// <returns>Setting result</returns>
        Task<ResultModel> SetSettingAsync(Guid settingID, object value);

        /// <summary>
        /// Gets date and time template
        /// </summary>
        /// <param name="role">User role</param>
        /// <param name="personID">Logon ID of user</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>Date and time template</returns>
        Task<string> GetDateTimeTemplate(UserRoleEnum? role, string personID, CultureInfo cultureInfo);

        /// <summary>
        /// Gets date and time template
        /// </summary>
        /// <param name="fieldAccess">Configuration of system parameters that regulate the priority of fields</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>Date and time template</returns>
        string GetDateTimeTemplate(Dictionary<string, ConfigurationSystemByGroup> fieldAccess, CultureInfo cultureInfo);
    }
}
