/*
 * Declares one asynchronous operation that sends an email built from a message option through the
 * given SMTP client settings, and returns a result model.
 */
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using MimeKit;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    public  interface ISmtpService
    {
        /// <summary>
        /// The cancellation token defaults to none, so callers may leave it out.
        /// </summary>
        Task<ResultModel> SentEmail(EmailMessageOption messageOption, SmtpClientOption smtpClientOption, CancellationToken cancellationToken = default);
    }
}
