using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client.Models;

namespace Ixdalin.Platform.Access.Client
{
    /// <summary>
    /// The operations with their response body only.
    /// </summary>
    public static class AmsClientExtensions
    {
        public static async Task<VersionDocument> GetAsync(this IVersion operations, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetWithHttpMessagesAsync(null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<IList<DeviceType>> GetAllAsync(this IDeviceTypes operations, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetAllWithHttpMessagesAsync(null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<IList<StateType>> GetAllAsync(this IStateTypes operations, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetAllWithHttpMessagesAsync(null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<IList<EventType>> GetAllAsync(this IEventTypes operations, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetAllWithHttpMessagesAsync(null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<IList<CommandType>> GetAllAsync(this ICommandTypes operations, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetAllWithHttpMessagesAsync(null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<IList<Device>> GetAllAsync(this IDevices operations, string parentId = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetAllWithHttpMessagesAsync(parentId, null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<Device> GetAsync(this IDevices operations, string id, string acceptLanguage = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetWithHttpMessagesAsync(id, acceptLanguage, null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }


        public static async Task<AcsCredential> GetAsync(this IAcsCredentials operations, string id, string acceptLanguage = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetWithHttpMessagesAsync(id, acceptLanguage, null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<CredentialHolder> GetAsync(this ICredentialHolders operations, string id, string acceptLanguage = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetWithHttpMessagesAsync(id, acceptLanguage, null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }

        public static async Task<CredentialHolderPhoto> GetPhotoAsync(this ICredentialHolders operations, string id, int? width = default(int?), int? height = default(int?), string acceptLanguage = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var result = await operations.GetPhotoWithHttpMessagesAsync(id, width, height, acceptLanguage, null, cancellationToken).ConfigureAwait(false))
            {
                return result.Body;
            }
        }
    }
}
