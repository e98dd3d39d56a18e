/*
 * Asks the license service for the "ismum" and "maxmappanels" keys over a MassTransit
 * request/response call and converts the answer with AsLicenseModel. Any failure, or a response
 * without values, becomes an empty list. Callers then get an unlicensed model with zero users and
 * devices instead of an exception.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using Ixdalin.VALVOZA.AMS.Integration.Extensions;
using Ixdalin.VALVOZA.Infrastructure.Models;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MassTransit;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.AMS.Integration.Licensing;

internal sealed class LicensingService : ILicensingService
{
    private readonly ILogger<LicensingService> _logger;
    private readonly IRequestClient<LicenseRequest> _requestClient;

    public LicensingService(ILogger<LicensingService> logger, IRequestClient<LicenseRequest> client)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _requestClient = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken)
    {
        return (await GetLicensesAsync(cancellationToken)).AsLicenseModel();
    }

    private async Task<IReadOnlyList<License>> GetLicensesAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Requesting licenses ...");

        try
        {
            // Requests exactly the two keys that AsLicenseModel reads.
            var request = new LicenseRequest()
            {
                Keys = new List<string> { "ismum", "maxmappanels" }
            };

            var response = await _requestClient.GetResponse<Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses.LicenseResponse>(request, cancellationToken);
            if (response?.Message.LicenseValues is not null)
            {
                return response.Message.LicenseValues.ToList();
            }
        }
        catch (Exception e)
        {
            // Every exception is caught, cancellation included; the method then falls through to
            // the empty list.
            _logger.LogError(e, "Failed to request a VALVOZA license");
        }

        return new List<License>();
    }
}
