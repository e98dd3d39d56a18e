using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Exceptions.Licenses;
using Ixdalin.VALVOZA.Infrastructure.Services;

namespace Ixdalin.VALVOZA.Middlewares;

/// <summary>
/// Lets an API request through only while AMS grants the VALVOZA licence; otherwise the request
/// ends with 403 and the translated licence error.
/// </summary>
internal sealed class LicensingMiddleware : IMiddleware
{
    private readonly ILogger<LicensingMiddleware> _logger;
    private readonly ILicensingService _licensingService;
    private readonly IExceptionTranslator _exceptionTranslator;

    public LicensingMiddleware(ILogger<LicensingMiddleware> logger, ILicensingService licensingService, IExceptionTranslator exceptionTranslator)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _licensingService = licensingService ?? throw new ArgumentNullException(nameof(licensingService));
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
    }

    public async Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
        ArgumentNullException.ThrowIfNull(context);
        ArgumentNullException.ThrowIfNull(next);

        var license = await _licensingService.GetLicenseAsync(context.RequestAborted);
        if (license.HasLicense)
        {
            await next(context);
            return;
        }

        _logger.LogWarning("Request {Path} refused: no VALVOZA licence.", context.Request.Path);
        context.Response.StatusCode = StatusCodes.Status403Forbidden;
        await context.Response.WriteAsync(_exceptionTranslator.Translate(new NoLicenseException()), context.RequestAborted);
    }
}
