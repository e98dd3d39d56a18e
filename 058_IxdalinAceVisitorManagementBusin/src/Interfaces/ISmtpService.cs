/*
 * Sends one email, with SMTP client settings passed on each call alongside the message; the
 * cancellation token defaults to none.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface ISmtpService
    {
        Task<ResultModel> SentEmail(EmailMessageOption messageOption, SmtpClientOption smtpClientOption, CancellationToken cancellationToken = default);
    }
}
