/*
 * Exposes card reading over HTTP: a GET to api/card/scan passes the request's cancellation token
 * to CardAppService.ReadCardAsync and returns its CardScanResult, logging each call.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.AppServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class CardController : Controller
    {
        private readonly CardAppService _cardAppService;
        private readonly ILogger<CardController> _logger;

        public CardController(CardAppService cardAppService, ILogger<CardController> logger)
        {
            _cardAppService = cardAppService;
            _logger = logger;
        }

        [HttpGet("scan")]
        public async Task<CardScanResult> ScanCard(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Invoking scan card...");

            try
            {
                return await _cardAppService.ReadCardAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while scanning card");

                // Every exception, cancellation included, is logged and turned into a result with
                // IsSuccessful false, so the caller gets a normal response body instead of an
                // error status; all other fields keep their defaults.
                return new CardScanResult { IsSuccessful = false };
            }
        }
    }
}
