/*
 * Sends typed push messages to one device token: a deleted-credential notice or an old-to-new
 * thumbprint change, each reporting success.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface IPushNotificationService
    {
        Task<bool> SendCredentialDeletedNotificationAsync(string inviteKey, string companyId, string token, CancellationToken cancellationToken);
        Task<bool> SendThumbprintChangedNotificationAsync(string oldThumbprint, string newThumbprint, string token, CancellationToken cancellationToken);
    }
}
