using System.Net.Http.Headers;
using System.Net.Http.Json;
using Google.Apis.Auth.OAuth2;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services
{
    /// <summary>
    /// Sends data messages to one device through the Firebase Cloud Messaging HTTP v1 API
    /// (POST {Endpoint}v1/projects/{ProjectId}/messages:send), authorised with an OAuth2 token of
    /// the service account in the credential file.
    /// </summary>
    public class FirebasePushNotificationService : BaseService<FirebasePushNotificationService>, IFirebasePushNotificationService
    {
        private const string MessagingScope = "https://www.googleapis.com/auth/firebase.messaging";

        private readonly HttpClient _httpClient;
        private readonly FirebaseConfig _config;
        private readonly Lazy<ITokenAccess> _credential;

        public FirebasePushNotificationService(ILogger<FirebasePushNotificationService> logger, HttpClient httpClient, IOptions<FirebaseConfig> config)
            : base(logger)
        {
            _httpClient = httpClient;
            _config = config.Value;
            // Read at the first push; a missing key file is tried again at the next one.
            _credential = new Lazy<ITokenAccess>(() => CredentialFactory.FromFile<ServiceAccountCredential>(_config.CredentialFile).ToGoogleCredential().CreateScoped(MessagingScope), LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// Returns true when FCM accepted the message; a refused message or a failed call is
        /// logged and gives false.
        /// </summary>
        public async Task<bool> SendAsync(Dictionary<string, string> messageData, string token, CancellationToken cancellationToken)
        {
            try
            {
                var accessToken = await _credential.Value.GetAccessTokenForRequestAsync(cancellationToken: cancellationToken);
                var address = new Uri(new Uri(_config.Endpoint), $"v1/projects/{_config.ProjectId}/messages:send");
                using var request = new HttpRequestMessage(HttpMethod.Post, address)
                {
                    Content = JsonContent.Create(new { message = new { token, data = messageData } }),
                };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                using var response = await _httpClient.SendAsync(request, cancellationToken);
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }

                Logger.LogWarning("Push notification was refused: {StatusCode} {Body}", response.StatusCode, await response.Content.ReadAsStringAsync(cancellationToken));
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Logger.LogError(ex, "Push notification could not be sent");
            }

            return false;
        }
    }
}
