/*
 * Declares email template operations: listing templates for a culture, saving uploaded template
 * files together with their items, downloading a template by file ID or type, and sending real or
 * test emails through a template or SMTP settings. The sending methods take a culture and a
 * date-time template string along with the message data.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.AspNetCore.Http;
using System.Globalization;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    public interface IEmailTemplateService
    {
        /// <summary>
        /// Get the list of emails by language 
        /// </summary>
        Task<ResultModel<IEnumerable<EmailTemplateItem>>> GetAllEmailTemplatesAsync(CultureInfo cultureInfo);
        
        /// <summary>
        /// Updating email templates 
        /// </summary>
        Task<ResultModel<IEnumerable<EmailTemplateBase>>> CreateOrUpdateEmailTemplatesAsync(IFormFileCollection files, IEnumerable<EmailTemplateFull> items);

        /// <summary>
        /// Returns FileData directly rather than a ResultModel, and the file ID may be null.
        /// </summary>
        Task<FileData> DownloadEmailTemplate(Guid? fileID, int emailTemplateTypeID, CultureInfo cultureInfo);
        
        /// <summary>
        /// The test file and isTestEmail default to null and false, so callers that omit them pass
        /// neither.
        /// </summary>
        Task<ResultModel> SendEmailByTemplateOption(string email, CultureInfo cultureInfo,
            EmailUserTemplate options, string dateTimeTemplate, IFormFile testFile = null, bool isTestEmail = false);
        
        /// <summary>
        /// Synchronous, unlike the other members, and takes the template type as an int rather than
        /// EmailTemplateTypeEnum.
        /// </summary>
        ResultModel<FileData> GetDefaultTemplateByType(int type, CultureInfo cultureInfo);

        Task<ResultModel> SmtpSendingTestEmail(SmtpClientTestOption option, CultureInfo cultureInfo);

        Task<ResultModel> EmailTemplateSendingTestEmail(IFormFile file, EmailTemplateTestReceiver item, LocalizedParameters localizedParameters, CultureInfo currentCulture, string dateTimeTemplate);
    }
}
