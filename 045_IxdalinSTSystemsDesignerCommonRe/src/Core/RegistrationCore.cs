using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>The registration country and culture the application keeps.</summary>
    public class ApplicationSettings
    {
        public string CountryId { get; set; }
        public CultureInfo CultureInfo { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>Where the registration state lives (the app config): server URL, marker, offline code.</summary>
    public interface IRegistrationServiceHost
    {
        string ReadBaseUrl();
        string ReadRegistrationMarker();
        void StoreRegistrationMarker(string marker);
        string ReadOfflineRegistrationCode();
        void StoreOfflineRegistrationCode(string code);
    }

    /// <summary>Who is registering: application id and version, and its country settings.</summary>
    public interface IApplicationDataProvider
    {
        string ApplicationID { get; }
        string ApplicationVersion { get; }
        ApplicationSettings ReadApplicationSettings();
        void StoreApplicationSettings(ApplicationSettings settings);
    }

    public interface IInstallationSignatureProvider
    {
        DateTime InstallationDate { get; }
    }

    public enum ResponseStatus
    {
        Ok,
        NotFound,
        Error
    }

    /// <summary>Answer of the registration server; RegistrationObject is a RegistrationMarker as JSON.</summary>
    public class Response
    {
        public ResponseStatus Status { get; set; }
        public string RegistrationObject { get; set; }
    }

    public interface IRegistrator
    {
        Task<Response> CheckStatus(string computerSignature, string applicationID);
        Task<Response> Register(RegistrationRequestData data, string computerSignature, string applicationID);
    }

    /// <summary>
    /// Client of the registration server at the configured ServerURL: POST JSON to
    /// api/registration/status and api/registration/register. HTTP 404 means the licence is not found;
    /// any other failure, or no URL, is an error.
    /// </summary>
    public class Registrator : IRegistrator
    {
        private readonly IRegistrationServiceHost _host;

        public Registrator(IRegistrationServiceHost host)
        {
            _host = host;
        }

        public Task<Response> CheckStatus(string computerSignature, string applicationID)
        {
            return PostAsync("api/registration/status", new { ComputerSignature = computerSignature, ApplicationID = applicationID });
        }

        public Task<Response> Register(RegistrationRequestData data, string computerSignature, string applicationID)
        {
            return PostAsync("api/registration/register", new { Data = data, ComputerSignature = computerSignature, ApplicationID = applicationID });
        }

        private async Task<Response> PostAsync(string path, object body)
        {
            var baseUrl = _host.ReadBaseUrl();
            if (string.IsNullOrEmpty(baseUrl))
            {
                return new Response { Status = ResponseStatus.Error };
            }
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                    var reply = await client.PostAsync(new Uri(new Uri(baseUrl.TrimEnd('/') + "/"), path), content).ConfigureAwait(false);
                    if (reply.StatusCode == HttpStatusCode.NotFound)
                    {
                        return new Response { Status = ResponseStatus.NotFound };
                    }
                    if (!reply.IsSuccessStatusCode)
                    {
                        return new Response { Status = ResponseStatus.Error };
                    }
                    var text = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return JsonConvert.DeserializeObject<Response>(text) ?? new Response { Status = ResponseStatus.Error };
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is JsonException || e is UriFormatException)
            {
                return new Response { Status = ResponseStatus.Error };
            }
        }
    }

    /// <summary>The start-up registration check (a licence check) and the registration country.</summary>
    public interface IRegistrationService
    {
        /// <summary>What the start-up popup shows while the check and the registration flow run.</summary>
        object ViewModel { get; }

        /// <summary>True when the installation is registered (now or after the user registered).</summary>
        Task<bool> CheckRegistrationStatus();

        event EventHandler RegistrationCompleted;

        string RegistrationCountry { get; }
    }
}
