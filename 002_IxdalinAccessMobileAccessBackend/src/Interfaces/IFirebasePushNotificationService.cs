/*
 * Sends a string key-value message to one device token, reporting success as a boolean.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface IFirebasePushNotificationService
    {
        Task<bool> SendAsync(Dictionary<string, string> messageData, string token, CancellationToken cancellationToken);
    }
}
