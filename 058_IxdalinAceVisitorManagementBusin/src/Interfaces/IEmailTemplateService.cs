using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Manages e-mail templates by type and culture and sends mail from them.
    /// </summary>
    public interface IEmailTemplateService
    {
        /// <summary>
        /// Gets all email templates
        /// </summary>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>All email templates</returns>
        Task<ResultModel<IEnumerable<EmailTemplateItem>>> GetAllEmailTemplatesAsync(CultureInfo cultureInfo);

        /// <summary>
        /// Creates or update e-mail templates.
        /// </summary>
        /// <param name="files">Templates files.</param>
        /// <param name="items">Items.</param>
        Task<ResultModel> CreateOrUpdateEmailTemplatesAsync(IFormFileCollection files, IEnumerable<EmailTemplateFull> items);

        /// <summary>
        /// Download the e-mail template by type.
        /// </summary>
        /// <param name="fileID">File ID.</param>
        /// <param name="emailTemplateTypeID">E-mail template type.</param>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>File.</returns>
        Task<FileData> DownloadEmailTemplate(Guid? fileID, int emailTemplateTypeID, CultureInfo cultureInfo);

        /// <summary>
        /// Sends email by template option
        /// </summary>
        /// <param name="email">Email recepient address</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <param name="options">Options</param>
        /// <param name="dateTimeTemplate">Date/time template for replacement</param>
        /// <param name="testFile">Test file</param>
        /// <param name="isTestEmail">Wether to omit the check for file extension, otherwice - check that only .eml files are allowed</param>
        /// <returns>Result sending email</returns>
        Task<ResultModel> SendEmailByTemplateOption(string email, CultureInfo cultureInfo, EmailUserTemplate options, string dateTimeTemplate, IFormFile testFile = null, bool isTestEmail = false);

        /// <summary>
        /// Gets default template
        /// </summary>
        /// <param name="type">Template type</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>Default forms</returns>
        ResultModel<FileData> GetDefaultTemplateByType(int type, CultureInfo cultureInfo);
        
        /// <summary>
        /// Sends test email by smtp client
        /// </summary>
        /// <param name="option">Smtp client test option</param>
        /// <param name="cultureInfo">Culture info</param>
        /// <returns>Result sending email</returns>
        Task<ResultModel> SmtpSendingTestEmail(SmtpClientTestOption option, CultureInfo cultureInfo);

        /// <summary>
        /// Sends test email by email template
        /// </summary>
        /// <param name="file">File</param>
        /// <param name="item">Email template test receiver</param>
        /// <param name="localizedParameters">Localized parameters</param>
        /// <param name="currentCulture">Current culture</param>
        /// <param name="dateTimeTemplate">Date/time template for replacement</param>
        /// <returns>Result sending email</returns>
        Task<ResultModel> EmailTemplateSendingTestEmail(IFormFile file, EmailTemplateTestReceiver item, LocalizedParameters localizedParameters, CultureInfo currentCulture, string dateTimeTemplate);
    }
}
