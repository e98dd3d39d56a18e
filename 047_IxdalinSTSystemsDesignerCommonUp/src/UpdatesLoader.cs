/*
 * Fetches update info and update files from the host's base URL over HTTP and turns the JSON
 * responses into DTOs. Both public methods build a query URL and share ExecuteRequestAsync, which
 * creates a fresh HttpClient per call with a fifteen-minute timeout. Every failure path returns
 * null instead of throwing: not found, any other error status, or any exception. Callers therefore
 * see null for both "no update" and "failed".
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public class UpdatesLoader : IUpdatesLoader
    {
        private const string InfoPath = "/api/installer/info";
        private const string FilePath = "/api/installer/update";

        // Depending on Network the default 100 seconds read timeout might not be not enough 
        // in case of a bad network connection. The user will then be provided with an option 
        // to retry or cancel the download.
        private const int DownloadSetupTimeOutMin = 15;

        private readonly string _baseUrl;
        private readonly ILogger _logger;

        public UpdatesLoader(IUpdatesHost host, ILogger logger)
        {
            _logger = logger;
            if (host == null)
            {
                throw new ArgumentNullException(nameof(host));
            }

            // The base URL is read once here, so later changes on the host are not seen.
            _baseUrl = host.ReadBaseUrl();
        }

        public async Task<UpdateDataDTO> GetInfo(string applicationId)
        {
            string url = GetURL(InfoPath, applicationId);
            return await ExecuteRequestAsync<UpdateDataDTO>(httpClient => httpClient.GetAsync(url));
        }

        public async Task<UpdateFileDTO> GetFile(string applicationId)
        {
            string url = GetURL(FilePath, applicationId);
            return await ExecuteRequestAsync<UpdateFileDTO>(httpClient => httpClient.GetAsync(url));
        }

        private string GetURL(string path, string applicationId)
        {
            // The id is percent-escaped: base B and id "My App" give
            // "B/api/installer/info?Application=My%20App".
            return _baseUrl + path + "?Application=" + Uri.EscapeDataString(applicationId);
        }

        private async Task<T> ExecuteRequestAsync<T>(Func<HttpClient, Task<HttpResponseMessage>> getResponseMessage) where T : class
        {
            try
            {
                // AllowAutoRedirect lets a redirected request reach its final response before the
                // status is checked.
                HttpClientHandler httpClientHandler = new HttpClientHandler { AllowAutoRedirect = true };
                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    // TimeSpan(0, 15, 0) is fifteen minutes. When the timeout expires, HttpClient
                    // raises TaskCanceledException, which is caught below.
                    httpClient.Timeout = new TimeSpan(0, DownloadSetupTimeOutMin, 0);
                    HttpResponseMessage response = await getResponseMessage.Invoke(httpClient);
                    if (response.IsSuccessStatusCode)
                    {
                        // A success body that is not valid JSON for T throws, and the general
                        // handler catches it and returns null.
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }

                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        // Not found is treated as no data and is returned without logging.
                        return default(T);
                    }

                    // Other non-success statuses are logged with the full response text and fall
                    // through to null.
                    _logger.Error(response.ToString());
                }
            }
            catch (HttpRequestException httpRequestException)
            {
                _logger.Error(httpRequestException, string.Empty);
            }
            catch (TaskCanceledException taskCanceledException)
            {
                _logger.Error(taskCanceledException, string.Empty);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, string.Empty);
            }

            return default(T);
        }
    }
}
