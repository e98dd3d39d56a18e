using System.Globalization;
using Ixdalin.VALVOZA.Application.Resources.Services;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Resources.Queries;

/// <summary>
/// Mediator handler for GetResources.
/// </summary>
internal sealed record GetResourcesQuery : IRequest<ResultModel<string>>
{
    private readonly string _language;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetResourcesQuery" /> class.
    /// </summary>
    /// <param name="language">The language.</param>
    /// <exception cref="ArgumentNullException">language parameter is null or has whitespaces.</exception>
    public GetResourcesQuery(string language)
    {
        // Blank or whitespace-only languages are rejected here, so the handler can pass Language
        // straight to CultureInfo.
        if (string.IsNullOrWhiteSpace(language))
        {
            throw new ArgumentNullException(nameof(language));
        }

        _language = language;
    }

    /// <summary>
    /// The language.
    /// </summary>
    public string Language => _language;
}

internal sealed class GetResourcesQueryHandler : IRequestHandler<GetResourcesQuery, ResultModel<string>>
{
    private readonly ILogger<GetResourcesQueryHandler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetResourcesQueryHandler"/>.
    /// </summary>
    /// <param name="logger">The handler logger.</param>
    /// <exception cref="ArgumentNullException">logger parameter is null.</exception>
    public GetResourcesQueryHandler(ILogger<GetResourcesQueryHandler> logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Handle the given query.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken is to handle asynchronous operations cancelling.</param>
    /// <returns>
    /// A task with <see cref="ResultModel{T}" /> encapsulate resources in Json.
    /// </returns>
    public Task<ResultModel<string>> Handle(GetResourcesQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetResourcesQueryHandler));

        // en-US is the fallback when the requested name is not a culture the system knows. The
        // error is logged and the request still succeeds.
        var culture = new CultureInfo("en-US");
        try
        {
            culture = new CultureInfo(request.Language);
        }
        catch (CultureNotFoundException cnFex)
        {
            _logger.LogError(cnFex, "The requested language ({Language}) is not supported on the system", request.Language);
        }

        // This call is outside any try block, so a failure while reading resources propagates as
        // an exception instead of a failure result.
        var result = ResourcesSerializer.ResourcesAsJson(culture);

        // The work is synchronous, so the result is wrapped in a completed task.
        return Task.FromResult(ResultModel<string>.SuccessModelResult(result));
    }
}
