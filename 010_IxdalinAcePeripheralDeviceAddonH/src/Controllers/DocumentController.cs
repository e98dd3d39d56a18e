/*
 * Serves GET api/document/scan by handing the request's cancellation token to the scanner app
 * service and returning its result. Any exception thrown on the way is logged and turned into an
 * unsuccessful DocumentScanResult carrying the exception's message, so the caller always gets a
 * result body and not an error status.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.AppServices;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Controllers
{
    using Common = Ixdalin.Ace.PeripheralDeviceAddon.Common;

    [ApiController]
    [Route("api/[controller]")]
    public class DocumentController : Controller
    {
        private readonly DocumentScannerAppService _documentScannerAppService;
        private readonly ILogger<DocumentController> _logger;

        public DocumentController(
            DocumentScannerAppService documentScannerAppService,
            ILogger<DocumentController> logger)
        {
            _documentScannerAppService = documentScannerAppService;
            _logger = logger;
        }

        [HttpGet("scan")]
        public async Task<Common.Contracts.DocumentScanResult> ScanDocument(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Invoking scan document...");
            try
            {
                return await _documentScannerAppService.ReadDocumentAsync(cancellationToken);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error while scanning document");

                // Any exception is caught here, including a cancellation exception if the service
                // throws one. It comes back as a normal response with IsSuccessful false, so
                // clients must check that flag and not the HTTP status.
                return new Common.Contracts.DocumentScanResult()
                {
                    IsSuccessful = false,
                    ErrorMessage = e.Message,
                };
            }
        }
    }
}
