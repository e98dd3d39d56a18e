/*
 * Sends an email through MailKit and turns every failure into an error code in a result instead of
 * throwing. Connection settings come either from the caller or from "general" rows in
 * ConfigurationSystems, with the password decrypted by the cryptography service. The message is
 * then built as MIME, and inline base64 PNG images in the HTML are moved into linked resources
 * referenced by content id. One client runs connect, optional authenticate, send, then disconnect.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MimeKit;
using MimeKit.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MailKit.Security;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    public class SmtpService : BaseService<SmtpService>, ISmtpService
    {
        protected ICryptographyService _cryptographyService;

        public SmtpService(
            ICryptographyService cryptographyService,
            ILogger<SmtpService> logger,
            Data.CMContext dbContext)
            : base(logger, dbContext)
        {
            _cryptographyService = cryptographyService;
        }

        /// <summary>
        /// With no options, the whole set is read from the database; with caller options, only the
        /// password is taken from the database, unless IsPasswordExplicit is true. The sender
        /// becomes UserName when one is present, and a configured Sender overrides that; with
        /// neither, any Sender already on messageOption is kept.
        /// </summary>
        public async Task<ResultModel> SentEmail(EmailMessageOption messageOption, SmtpClientOption? smtpClientOption, CancellationToken cancellationToken = default)
        {
            try
            {
                using (var client = new MailKit.Net.Smtp.SmtpClient())
                {
                    // Get SMTP client option from DB if client option is null
                    if (smtpClientOption == null)
                    {
                        smtpClientOption = await GetSmtpClientOption();
                    }
                    else if (!smtpClientOption.IsPasswordExplicit)
                    {
                        smtpClientOption.Password = await GetSmtpPassword();
                    }

                    // GetSmtpPort returns 0 for a missing or invalid port, which MailKit takes as
                    // a request for the default port of the chosen socket option.
                    await client.ConnectAsync(smtpClientOption.Server, GetSmtpPort(smtpClientOption.Port), smtpClientOption.SecureSocketOption, cancellationToken);
                    
                    if (!String.IsNullOrEmpty(smtpClientOption.UserName))
                    {
                        await client.AuthenticateAsync(smtpClientOption.UserName, smtpClientOption.Password, cancellationToken);
                        messageOption.Sender = new MailboxAddress(smtpClientOption.UserName, smtpClientOption.UserName);
                    }

                    if (!String.IsNullOrWhiteSpace(smtpClientOption.Sender))
                    {
                        messageOption.Sender = MailboxAddress.Parse(smtpClientOption.Sender);
                    }

                    await client.SendAsync(CreateMimeMessageFromEmailMessage(messageOption), cancellationToken);
                    // Disconnecting with true sends QUIT before closing, and the using block
                    // disposes the client on every path out.
                    await client.DisconnectAsync(true, cancellationToken);

                    return ResultModel.SuccessResult(ErrorCode.NoError);
                }
            }
            catch (SmtpCommandException ex)
            {
                // Only a rejected message with status 550 is reported as a bad recipient; every
                // other SMTP command error becomes the generic exchange code.
                Logger.LogError(ex, "Invalid address.");

                if (ex.ErrorCode == SmtpErrorCode.MessageNotAccepted)
                {
                    if ((int)(ex.StatusCode) == 550)
                    {
                        return ResultModel.FailureResult(ErrorCode.InvalidRecipientEmail);
                    }
                }

                return ResultModel.FailureResult(ErrorCode.UnknowSmtpExchangeEx);

            }
            catch (AuthenticationException ex)
            {
                Logger.LogError(ex, "Username and Password not accepted.");
                return ResultModel.FailureResult(ErrorCode.NotAuthenticateUsernamePassword);
            }
            catch (SslHandshakeException ex)
            {
                Logger.LogError(ex, "An error occurred while attempting to establish an SSL or TLS connection.");
                return ResultModel.FailureResult(ErrorCode.NotSecureConnectError);
            }
            catch (SmtpProtocolException ex)
            {
                Logger.LogError(ex, "The SMTP server has unexpectedly disconnected.");
                return ResultModel.FailureResult(ErrorCode.SmtpServerDrop);
            }
            catch (SocketException sockEx)
            {
                var errorString = string.Empty;
                var errorCode = ErrorCode.General;
                // Only host-not-found and timeout get their own codes; any other socket error maps
                // to GeneralSocketException.
                switch (sockEx.SocketErrorCode)
                {
                    case SocketError.HostNotFound:
                        errorString = "No such host is known.";
                        errorCode = ErrorCode.HostNotFound;
                        break;

                    case SocketError.TimedOut:
                        errorString = "The connection attempt timed out, or the connected host has failed to respond.";
                        errorCode = ErrorCode.ConnectionTimedOut;

                        break;

                    default:
                        errorString = "General socket exception";
                        errorCode = ErrorCode.GeneralSocketException;

                        break;
                }
                
                Logger.LogError(sockEx, errorString);
                return ResultModel.FailureResult(errorCode);
            }
            catch (NotSupportedException ex)
            {
                Logger.LogError(ex, "The SMTP server does not support authentication.");
                return ResultModel.FailureResult(ErrorCode.ServerNotSupportAuthentication);
            }
            catch (Exception ex)
            {
                // Any other exception, including one from the database reads or from building the
                // message, is returned with its message text attached.
                Logger.LogError(ex, "Sent Email method has exception.");
                return ResultModel.FailureResult(ErrorCode.GeneralSentEmailException, ex.Message);
            }
        }

        /// <summary>
        /// Starts from an empty option and fills only the keys it finds, so a missing row leaves
        /// its property null. A row whose key is in SmtpClientOptions but not handled below is only
        /// logged.
        /// </summary>
        private async Task<SmtpClientOption> GetSmtpClientOption()
        {
            var clientOption = new SmtpClientOption();
            var smtpConfigurations = await dbContext.ConfigurationSystems
                                                    .Where(g => g.Group == "general" && ConfigurationHelper.SmtpClientOptions.Contains(g.Key))
                                                    .ToListAsync();

            foreach (var smtpItem in smtpConfigurations)
            {
                switch (smtpItem.Key)
                {
                    case "SmtpServer":
                        clientOption.Server = smtpItem.Value;
                        break;
                    case "SmtpPort":
                        clientOption.Port = smtpItem.Value;
                        break;
                    case "SmtpSecureConnectionType":
                        // A value that does not parse leaves the default enum value,
                        // SecureSocketOptions.None, so the connection then uses no TLS.
                        SecureSocketOptions secureSocketOptions;
                        Enum.TryParse(smtpItem.Value, out secureSocketOptions);
                        clientOption.SecureSocketOption = secureSocketOptions;
                        break;
                    case "SmtpUsername":
                        clientOption.UserName = smtpItem.Value;
                        break;
                    case "SmtpSender":
                        clientOption.Sender = smtpItem.Value;
                        break;
                    case "SmtpPassword":
                        // The stored value is encrypted, and it is decrypted here so the client
                        // can authenticate with it.
                        clientOption.Password = _cryptographyService.DecryptPassword(smtpItem.Value);
                        break;
                    default:
                        Logger.LogWarning($"Smtp key = {smtpItem.Key} value = {smtpItem.Value} is not found!");
                        break;
                }
            }

            return clientOption;
        }

        /// <summary>
        /// Used when the caller supplies settings but not the password. A missing row gives an
        /// empty string rather than null.
        /// </summary>
        private async Task<string> GetSmtpPassword()
        {
            var smtpPassword = await dbContext.ConfigurationSystems
                                              .FirstOrDefaultAsync(x => x.Group == "general" && x.Key == "SmtpPassword");

            if (smtpPassword == null)
            {
                return string.Empty;
            }

            return _cryptographyService.DecryptPassword(smtpPassword.Value);
        }

        /// <summary>
        /// In a test email only To is filled, so the Cc and Bcc lists are ignored.
        /// </summary>
        private MimeMessage CreateMimeMessageFromEmailMessage(EmailMessageOption messageOption)
        {
            var emailMessage = new MimeMessage();

            emailMessage.Subject = messageOption.Subject;

            // Sender is still null when neither UserName nor Sender is configured and the caller
            // set none, and From is then left empty.
            if (messageOption.Sender != null)
            {
                emailMessage.From.Add(messageOption.Sender);
            }

            emailMessage.To.AddRange(messageOption.Receivers);

            if (!messageOption.IsTestEmail)
            {
                if (messageOption.CarbonCopyRecepients.Count > 0)
                {
                    emailMessage.Cc.AddRange(messageOption.CarbonCopyRecepients);
                }

                if (messageOption.BindCarbonCopyRecepients.Count > 0)
                {
                    emailMessage.Bcc.AddRange(messageOption.BindCarbonCopyRecepients);
                }
            }

            var bodyBuilder = new BodyBuilder();

            // The attachment becomes a linked resource whose content id is attachID plus the
            // array's hash code. The HTML must reference it as cid:attachID followed by that
            // number.
            if (messageOption.Attachment != null)
            {
                var imageIndex = messageOption.Attachment.GetHashCode();
                var image = bodyBuilder.LinkedResources.Add($"imgIDFile{imageIndex}.png", messageOption.Attachment, new ContentType("application", "octet-stream"));
                image.ContentId = $"attachID{imageIndex}";
            }

            // Content is always treated as HTML, and it has to be assigned first because the
            // base64 scan below rewrites this body.
            bodyBuilder.HtmlBody = messageOption.Content;

            ConvertBase64ToAttachImg(bodyBuilder);

            emailMessage.Body = bodyBuilder.ToMessageBody();

            return emailMessage;
        }

        /// <summary>
        /// Repeatedly finds the first "data:image/png;base64," and the next double quote after it,
        /// adds the data between them as a linked resource, and replaces it in the HTML with a cid
        /// reference. The prefix disappears after each replacement, so the next pass finds the next
        /// image. The loop stops when no prefix remains or when a prefix has no closing quote.
        /// </summary>
        private void ConvertBase64ToAttachImg(BodyBuilder bodyBuilder)
        {
            var end = -1;
            var prefix = "data:image/png;base64,";
            int start;

            do
            {
                start = bodyBuilder.HtmlBody.IndexOf(prefix);
                if (start != -1)
                {
                    end = bodyBuilder.HtmlBody.IndexOf("\"", start);
                    if (end != -1)
                    {
                        // For example, a prefix at index 10 and a quote at 40 keep characters 10
                        // to 39, and dropping the 22-character prefix leaves 8 base64 characters.
                        var imageHtmlString = bodyBuilder.HtmlBody.Remove(end).Remove(0, start);
                        imageHtmlString = imageHtmlString.Replace(prefix, "");
                        // The start index serves as the name and the content id, so an image at
                        // index 10 becomes attachID10 and its src becomes cid:attachID10. Invalid
                        // base64 throws FormatException, which the send's catch-all handles.
                        var image = bodyBuilder.LinkedResources.Add($"imgIDFile{start}.png", Convert.FromBase64String(imageHtmlString), new ContentType("application", "octet-stream"));
                        image.ContentId = $"attachID{start}";
                        // Replace rewrites every identical copy of the same data URI, so repeated
                        // images share one resource.
                        bodyBuilder.HtmlBody = bodyBuilder.HtmlBody.Replace(prefix + imageHtmlString, $"cid:attachID{start}");
                    }
                }
            }
            while (start != -1 && end != -1);
        }

        /// <summary>
        /// "587" gives 587, while null, empty, non-numeric or out-of-range values such as "70000"
        /// give 0.
        /// </summary>
        private int GetSmtpPort(string? port)
        {
            if (string.IsNullOrEmpty(port))
            {
                return 0;
            }

            int portStr;
            if (int.TryParse(port, out portStr)
                && portStr >= 0
                && portStr <= 65535)
            {
                return portStr;
            }

            return 0;
        }
    }
}
