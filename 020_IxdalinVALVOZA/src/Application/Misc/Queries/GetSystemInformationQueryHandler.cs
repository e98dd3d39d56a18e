/*
 * Reports details of the host serving the request for a parameterless MediatR query: the installed
 * operating-system UI culture name, the local DNS host name, and the version and product version
 * from IVersionProvider. All values are gathered in one try block. A failure in any of them, such
 * as a host-name lookup error, produces a logged failure result instead of a partial model.
 */
using System.Globalization;
using System.Net;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Providers;
using Ixdalin.VALVOZA.Models.Misc;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Misc.Queries;

[EmptyMediatorRequest]
internal sealed record GetSystemInformationQuery : IRequest<ResultModel<SystemInformationModel>>;

internal sealed class GetSystemInformationQueryHandler :
    IRequestHandler<GetSystemInformationQuery, ResultModel<SystemInformationModel>>
{
    private readonly ILogger<GetSystemInformationQueryHandler> _logger;
    private readonly IVersionProvider _versionProvider;

    public GetSystemInformationQueryHandler(
        ILogger<GetSystemInformationQueryHandler> logger,
        IVersionProvider versionProvider)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _versionProvider = versionProvider ?? throw new ArgumentNullException(nameof(versionProvider));
    }

    public Task<ResultModel<SystemInformationModel>> Handle(GetSystemInformationQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetSystemInformationQueryHandler));

        try
        {
            // InstalledUICulture is the culture of the installed operating system, not the current
            // thread or request culture, so a value such as "en-US" does not depend on the caller.
            var hostLanguage = CultureInfo.InstalledUICulture.Name;
            // Dns.GetHostName returns the local machine's name and can throw SocketException,
            // which the catch below turns into a failure result.
            var hostName = Dns.GetHostName();
            var versionModel = _versionProvider.GetVersion();

            var model = new SystemInformationModel
            {
                OperatingSystemLanguage = hostLanguage,
                ServerName = hostName,
                Version = versionModel.Version,
                ProductVersion = versionModel.ProductVersion
            };

            return Task.FromResult(ResultModel<SystemInformationModel>.SuccessModelResult(model));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetSystemInformationQueryHandler));
            return Task.FromResult(ResultModel<SystemInformationModel>.FailureModelResult(ex));
        }
    }
}
