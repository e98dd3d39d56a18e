namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway
{
    using System.Diagnostics.CodeAnalysis;
    using System.Net;

    /// <summary>
    /// The web client service.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.IWebClientService" />
    [SuppressMessage("NDepend", "ND1101:FromNowAllTypesAddedShouldBe100PercentCoveredByTests", Justification = "We can't test this class at this phase. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91966")]
    public class WebClientService : System.IDisposable, IWebClientService
    {
        private readonly WebClient _webClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebClientService"/> class.
        /// </summary>
        public WebClientService()
        {
            // DefaultWebProxy can be null when no proxy is configured, in which case setting
            // Credentials throws here.
            var proxy = WebRequest.DefaultWebProxy;
            // This sets the credentials on the process-wide default proxy, so every other request
            // using that proxy also sends the current user's credentials.
            proxy.Credentials = CredentialCache.DefaultCredentials;

            // One WebClient is kept for the life of this service; WebClient does not allow
            // concurrent operations, so calls must not overlap.
            _webClient = new WebClient
            {
                Proxy = proxy,
            };
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="fileName">Name of the file.</param>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91590")]
        public void DownloadFile(System.Uri address, string fileName)
        {
            // Errors from the transfer, such as a WebException, reach the caller unhandled.
            _webClient.DownloadFile(address, fileName);
        }

        /// <summary>
        /// Dispose the Instance.
        /// </summary>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91590")]
        public void Dispose()
        {
            // After disposal the service must not be used for further downloads.
            _webClient.Dispose();
        }
    }
}
