/*
 * Asks for a fixed set of license keys over MassTransit request/response and converts the returned
 * values into a LicenseModel. Failures never reach the caller: they are logged, and an empty list
 * is converted instead.
 */
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using MassTransit;

namespace Ixdalin.VALVOZA.Application.Licensing;

internal sealed class LicensingService : ILicensingService
{
    private readonly ILogger<LicensingService> _logger;
    private readonly IRequestClient<LicenseRequest> _client;

    public LicensingService(ILogger<LicensingService> logger,
        IRequestClient<LicenseRequest> client)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _client = client ?? throw new ArgumentNullException(nameof(client));
    }

    public async Task<LicenseModel> GetLicenseAsync(CancellationToken cancellationToken)
    {
        var licenses = await GetLicensesAsync(cancellationToken);
        return licenses.AsLicenseModel();
    }

    #region private methods

    private async Task<IReadOnlyList<Ixdalin.MessageBroker.Contracts.Payloads.License>> GetLicensesAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Requesting licenses ...");
        try
        {
            // The request asks for exactly these two keys and no others.
            var keys = new List<string>()
            {
                "ismum",
                "maxmappanels"
            };
            var request = new LicenseRequest()
            {
                Keys = keys
            };
            // GetResponse waits for a LicenseResponse and throws on timeout, fault or
            // cancellation, and each of these lands in the catch below.
            var response = await _client.GetResponse<LicenseResponse>(request, cancellationToken);
            // A null response or null LicenseValues falls through to the empty list, just as an
            // exception does.
            if (response?.Message.LicenseValues is not null)
            {
                return response.Message.LicenseValues.ToList();
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to request a VALVOZA license");
        }
        // One empty list serves every failure path, so GetLicenseAsync always has a list to
        // convert.
        return new List<Ixdalin.MessageBroker.Contracts.Payloads.License>();
    }

    #endregion // private methods
}
