/*
 * Sends an HTML email through MailKit, using connection settings either from the caller or from
 * the "general" configuration rows, with the stored password decrypted by the cryptography
 * service. SentEmail connects, authenticates when a user name exists, chooses the sender, builds
 * the MIME message, sends it and disconnects. Known MailKit and socket exceptions are mapped to
 * specific ErrorCode values. Message building turns inline base64 PNG images into linked resources
 * referenced by cid, links an optional attachment, and adds an optional .ics calendar file whose
 * description placeholder is filled with the HTML body folded into short lines.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MimeKit;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public class SmtpService : BaseService<SmtpService>, ISmtpService
    {
        protected ICryptographyService _cryptographyService;
        /// <summary>
        /// This is the line length passed to PrepareDescription for the .ics description.
        /// </summary>
        private readonly int _maxOctetsSymbol = 75;

        public SmtpService(
            ICryptographyService cryptographyService,
            ILogger<SmtpService> logger,
            VMContext dbContext)
            : base(logger, dbContext)
        {
            _cryptographyService = cryptographyService;
        }

        /// <summary>
        /// Send Email from smtp server
        /// </summary>
        /// <param name="messageOption">Message options(subject, content, resipients, tc)</param>
        /// <param name="smtpClientOption">User credential(password, username) and smtp server address(server adsress and port)</param>
        /// <param name="cancellationToken">token to send</param>
        /// <returns>result</returns>
        public async Task<ResultModel> SentEmail(EmailMessageOption messageOption, SmtpClientOption? smtpClientOption, CancellationToken cancellationToken = default)
        {
            ErrorCode errorCode;
            try
            {
                // The using block disposes the client on success and on every exception path.
                using (var smtp = new SmtpClient())
                {
                    // Find client option from configSystem if not exist
                    if (smtpClientOption == null)
                    {
                        // With no option given, every setting comes from the database.
                        smtpClientOption = await GetSmtpClientOption();
                    }
                    // Configuration for explicit password
                    else if (!smtpClientOption.IsPasswordExplicit)
                    {
                        // A caller-supplied option keeps its server and user, but its password is
                        // overwritten with the stored one. This assignment changes the caller's
                        // object.
                        smtpClientOption.Password = await GetSmtpPassword();
                    }

                    // An empty or invalid port is passed as 0, the default port.
                    await smtp.ConnectAsync(smtpClientOption.Server, GetSmtpPort(smtpClientOption.Port), smtpClientOption.SecureSocketOption, cancellationToken);
                    // Authentication happens only when a user name is set. That name then becomes
                    // both the display name and the address of the sender.
                    if (!string.IsNullOrEmpty(smtpClientOption.UserName))
                    {
                        await smtp.AuthenticateAsync(smtpClientOption.UserName, smtpClientOption.Password, cancellationToken);
                        // User name takes a priority by default
                        messageOption.Sender = new MailboxAddress(smtpClientOption.UserName, smtpClientOption.UserName);
                    }

                    // User sender takes a priority
                    if (!string.IsNullOrWhiteSpace(smtpClientOption.Sender))
                    {
                        // Parse throws on a malformed address, and that exception falls through to
                        // the general catch.
                        messageOption.Sender = MailboxAddress.Parse(smtpClientOption.Sender);
                    }

                    // The message is built only after the sender is chosen, because
                    // CreateMimeMessageFromEmailMessage reads messageOption.Sender.
                    await smtp.SendAsync(CreateMimeMessageFromEmailMessage(messageOption), cancellationToken);
                    await smtp.DisconnectAsync(true, cancellationToken);
                    return ResultModel.SuccessResult();
                }
            }
            catch (SmtpCommandException smtpCommandException)
            {
                Logger.LogError(smtpCommandException, "Invalid address.");
                // A rejected message with an unavailable mailbox is treated as missing permission
                // to send as that sender. Every other command error is reported as an invalid
                // address.
                if (smtpCommandException.ErrorCode == SmtpErrorCode.MessageNotAccepted && smtpCommandException.StatusCode == SmtpStatusCode.MailboxUnavailable)
                {
                    errorCode = ErrorCode.NotHavePermissionAsSender;
                }
                else
                {
                    errorCode = ErrorCode.InvalidAddress;
                }
            }
            catch (AuthenticationException authEx)
            {
                Logger.LogError(authEx, "Username and Password not accepted.");
                errorCode = ErrorCode.AuthenticationInvalidCredentials;
            }
            catch (SslHandshakeException sslHandshakeException)
            {
                Logger.LogError(sslHandshakeException, "An error occurred while attempting to establish an SSL or TLS connection.");
                errorCode = ErrorCode.EstablishSSLorTLSConnection;
            }
            catch (SmtpProtocolException smtpProtocolException)
            {
                Logger.LogError(smtpProtocolException, "The SMTP server has unexpectedly disconnected.");
                errorCode = ErrorCode.SmtpProtocolIncorrect;
            }
            catch (SocketException socketEx)
            {
                string message;
                // Only host-not-found and timeout get their own codes. Every other socket error is
                // reported as a general socket exception.
                switch (socketEx.SocketErrorCode)
                {
                    case SocketError.HostNotFound:
                        message = "No such host is known.";
                        errorCode = ErrorCode.NoSuchHostKnown;
                        break;
                    case SocketError.TimedOut:
                        message = "The connection attempt timed out, or the connected host has failed to respond.";
                        errorCode = ErrorCode.SocketTimeOut;
                        break;
                    default:
                        message = "General socket exception";
                        errorCode = ErrorCode.SocketGeneralException;
                        break;
                }

                Logger.LogError(socketEx, message);
            }
            catch (NotSupportedException notEx)
            {
                Logger.LogError(notEx, "The SMTP server does not support authentication.");
                errorCode = ErrorCode.NotSupportAthentification;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Sent Email method has exception.");
                // Only this branch returns the exception text. The specific catches return just
                // their code.
                return ResultModel.FailureResult(ErrorCode.SmtpIncorrect, ex.Message);
            }

            // This is reached only from the specific catches, each of which assigns errorCode.
            return ResultModel.FailureResult(errorCode);
        }

        private async Task<SmtpClientOption> GetSmtpClientOption()
        {
            var option = new SmtpClientOption();
            // Only keys listed in ConfigurationHelper.SmtpClientOptions within the "general" group
            // are loaded.
            var smtpOptions = await dbContext.ConfigurationSystems.Where(g => g.Group == "general" && ConfigurationHelper.SmtpClientOptions.Contains(g.Key)).ToListAsync();
            foreach (var setting in smtpOptions)
            {
                switch (setting.Key)
                {
                    case "SmtpServer":
                        option.Server = setting.Value;
                        break;
                    case "SmtpPort":
                        option.Port = setting.Value;
                        break;
                    case "SmtpSecureConnectionType":
                        SecureSocketOptions sso;
                        // If parsing fails, sso keeps the enum's default value.
                        Enum.TryParse<SecureSocketOptions>(setting.Value, out sso);
                        option.SecureSocketOption = sso;
                        break;
                    case "SmtpUsername":
                        option.UserName = setting.Value;
                        break;
                    case "SmtpSender":
                        option.Sender = setting.Value;
                        break;
                    case "SmtpPassword":
                        option.Password = _cryptographyService.DecryptPassword(setting.Value);
                        break;
                    default:
                        // A listed key with no case here is logged as a warning and ignored.
                        Logger.LogWarning("Smtp key = {SettingKey} value = {SettingValue} is not found!", setting.Key, setting.Value);
                        break;
                }
            }
            return option;
        }

        private async Task<string> GetSmtpPassword()
        {
            // A missing password row yields an empty password.
            var smtpPassword = await dbContext.ConfigurationSystems.FirstOrDefaultAsync(g => g.Group == "general" && g.Key == "SmtpPassword");
            if (smtpPassword == null)
            {
                return string.Empty;
            }

            return _cryptographyService.DecryptPassword(smtpPassword.Value);
        }

        private MimeMessage CreateMimeMessageFromEmailMessage(EmailMessageOption messageOption)
        {
            var message = new MimeMessage
            {
                Subject = messageOption.Subject,
            };

            // From is set only when SentEmail chose a sender.
            if (messageOption.Sender != null)
            {
                message.From.Add(messageOption.Sender);
            }

            message.To.AddRange(messageOption.Receivers);

            // Test emails go only to the To recipients. Cc and Bcc are dropped.
            if (!messageOption.IsTestEmail)
            {
                if (messageOption.CarbonCopyRecepients.Count > 0)
                {
                    message.Cc.AddRange(messageOption.CarbonCopyRecepients);
                }
                if (messageOption.BindCarbonCopyRecepients.Count > 0)
                {
                    message.Bcc.AddRange(messageOption.BindCarbonCopyRecepients);
                }
            }

            var bodyBuilder = new BodyBuilder();

            if (messageOption.Attachment != null)
            {
                var hashCode = messageOption.Attachment.GetHashCode();
                // The attachment's hash code appears in both the file name and the content ID.
                bodyBuilder.LinkedResources.Add($"imgIDFile{hashCode}.png", messageOption.Attachment, new ContentType("application", "octet-stream")).ContentId = $"attachID{hashCode}";
            }

            bodyBuilder.HtmlBody = messageOption.Content;
            // This must run after HtmlBody is set, because it rewrites that body.
            ConvertBase64ToAttachImg(bodyBuilder);

            if (!string.IsNullOrWhiteSpace(messageOption.IcsFileContent))
            {
                // The placeholder receives the body after image conversion, so cid references
                // appear instead of base64 data. An empty body removes the placeholder.
                var icsFileContent = messageOption.IcsFileContent.Replace("{{EmailBodyDescriptionFromTemplate}}", string.IsNullOrWhiteSpace(bodyBuilder.HtmlBody) ? string.Empty : PrepareDescription(bodyBuilder.HtmlBody, _maxOctetsSymbol));
                // The calendar file is named after the subject and encoded as UTF-8.
                bodyBuilder.Attachments.Add($"{messageOption.Subject}.ics", Encoding.UTF8.GetBytes(icsFileContent), new ContentType("text", "calendar"));
            }

            message.Body = bodyBuilder.ToMessageBody();
            return message;
        }

        private void ConvertBase64ToAttachImg(BodyBuilder bodyBuilder)
        {
            var endIndex = -1;
            var base64VerifyString = "data:image/png;base64,";
            int startIndex;
            do
            {
                // Each pass finds the first remaining base64 PNG prefix.
                startIndex = bodyBuilder.HtmlBody.IndexOf(base64VerifyString);
                if (startIndex != -1)
                {
                    // The data is taken to end at the next double quote, as in a src="..."
                    // attribute.
                    endIndex = bodyBuilder.HtmlBody.IndexOf("\"", startIndex);
                    if (endIndex != -1)
                    {
                        var blobImgString = bodyBuilder.HtmlBody.Remove(endIndex).Remove(0, startIndex);
                        blobImgString = blobImgString.Replace(base64VerifyString, "");
                        // Example: a prefix found at index 10 with data "AAAA" links the decoded
                        // bytes as imgIDFile10.png with content ID attachID10. FromBase64String
                        // throws on invalid data.
                        bodyBuilder.LinkedResources.Add($"imgIDFile{startIndex}.png", Convert.FromBase64String(blobImgString), new ContentType("application", "octet-stream")).ContentId = $"attachID{startIndex}";
                        // Every identical occurrence is replaced with the cid reference, so the
                        // next IndexOf moves on to a different image.
                        bodyBuilder.HtmlBody = bodyBuilder.HtmlBody.Replace(base64VerifyString + blobImgString, $"cid:attachID{startIndex}");
                    }
                }
            }
            while ((startIndex != -1) && (endIndex != -1));
        }

        /// <summary>
        /// Returns 0 (the default port of the secure socket option) for an empty, non-numeric or
        /// out-of-range (0..65535) port. Otherwise it returns the parsed number.
        /// </summary>
        private int GetSmtpPort(string port)
        {
            if (string.IsNullOrEmpty(port))
            {
                return 0;
            }
            else
            {
                int portNmbr;
                // Examples: "587" gives 587, while "70000" and "abc" give 0.
                if (!int.TryParse(port, out portNmbr) || (portNmbr < 0) || (portNmbr > 65535))
                {
                    return 0;
                }
            }

            return int.Parse(port);
        }

        /// <summary>
        /// Modify description for *.ics file, each line must not be more maxCount octets in length
        /// </summary>
        /// <param name="contentTemplate">Description</param>
        /// <param name="maxCount">Max octets symbols</param>
        /// <returns>Description</returns>
        private string PrepareDescription(string contentTemplate, int maxCount)
        {
            if (!string.IsNullOrWhiteSpace(contentTemplate)
                && contentTemplate.Replace("\r", string.Empty)?.Replace("\n", string.Empty)?.Split(maxCount) is { } arrContentTemplate)
            {
                var descriptionForInviteMessage = string.Empty;

                foreach (string str in arrContentTemplate)
                {
                    // Each piece starts with a space and ends with a newline, which is the
                    // iCalendar continuation-line form.
                    descriptionForInviteMessage += " " + str + "\n";
                }

                // Example: the pieces "abc" and "def" produce " abc\n def\n", which Trim turns
                // into "abc\n def".
                return descriptionForInviteMessage.Trim();
            }
            return string.Empty;
        }
    }
}
