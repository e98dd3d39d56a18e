/*
 * Turns the two domain notification kinds into flat string dictionaries and hands them to the
 * lower-level push sender, which delivers them to one device token. Each message carries a
 * NotificationType entry holding the enum's integer as text, so receivers can tell the kinds
 * apart, plus two kind-specific entries. Success is logged with the token and the message keys
 * only, and the sender's boolean is passed back unchanged; a failed send is neither logged nor
 * thrown here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Enums;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services
{
    public class PushNotificationService : BaseService<PushNotificationService>, IPushNotificationService
    {
        private readonly IFirebasePushNotificationService _pushNotificationService;
        
        public PushNotificationService(
            ILogger<PushNotificationService> logger,
            IFirebasePushNotificationService pushNotificationService)
            : base(logger)
        {
            // Fails at construction rather than at the first send when the sender is missing.
            _pushNotificationService = pushNotificationService ?? throw new System.ArgumentNullException(nameof(pushNotificationService));
        }

        public async Task<bool> SendCredentialDeletedNotificationAsync(string inviteKey, string companyId, string token, CancellationToken cancellationToken)
        {
            // NotificationType becomes "1" here; the invite key and company ID go in as given, and
            // a dictionary value may be null.
            var messageData = new Dictionary<string, string>
            {
                { "NotificationType", ((int)NotificationTypeEnum.CredentialDeleted).ToString() },
                { "InviteKey", inviteKey },
                { "MobileBackendCompanyId", companyId }
            };

            var result = await _pushNotificationService.SendAsync(messageData, token, cancellationToken);

            if (result)
            {
                // Only the keys are joined into the log, here
                // "NotificationType|InviteKey|MobileBackendCompanyId", so the invite key and
                // company ID values stay out of it.
                Logger.LogInformation("CredentialDeleted Push notification has been sent. NotificationToken = '{InviteNotificationToken}'; messageData = '{Join}'", token, string.Join("|", messageData.Select(x => x.Key)));
            }

            return result;
        }

        public async Task<bool> SendThumbprintChangedNotificationAsync(string oldThumbprint, string newThumbprint, string token, CancellationToken cancellationToken)
        {
            // NotificationType becomes "2"; the receiver gets both thumbprints to swap the old one
            // for the new one.
            var messageData = new Dictionary<string, string>
            {
                { "NotificationType", ((int)NotificationTypeEnum.ThumbprintChanged).ToString() },
                { "OldThumbprint", oldThumbprint },
                { "NewThumbprint", newThumbprint }
            };

            var result = await _pushNotificationService.SendAsync(messageData, token, cancellationToken);

            if (result)
            {
                // Logs "NotificationType|OldThumbprint|NewThumbprint", never the thumbprint values
                // themselves.
                Logger.LogInformation("ThumbprintChanged Push notification has been sent. NotificationToken = '{InviteNotificationToken}'; messageData = '{Join}'", token, string.Join("|", messageData.Select(x => x.Key)));
            }

            return result;
        }
        
    }
}
