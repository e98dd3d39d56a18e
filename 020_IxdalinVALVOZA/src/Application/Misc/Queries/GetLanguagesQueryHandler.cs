/*
 * Returns the names of all PersonLanguage entries, upper-cased, as a read-only list for a
 * parameterless MediatR query. Any exception while building the list is logged and turned into a
 * failure result instead of being propagated.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Models.Misc;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Misc.Queries;

[EmptyMediatorRequest]
internal sealed record GetLanguagesQuery : IRequest<ResultModel<LanguagesModel>>;

internal sealed class GetLanguagesQueryHandler :
    IRequestHandler<GetLanguagesQuery, ResultModel<LanguagesModel>>
{
    private readonly ILogger<GetLanguagesQueryHandler> _logger;

    public GetLanguagesQueryHandler(
        ILogger<GetLanguagesQueryHandler> logger
        )
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public Task<ResultModel<LanguagesModel>> Handle(GetLanguagesQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetLanguagesQueryHandler));

        try
        {
            // ToUpperInvariant makes the casing independent of the server's current culture, so
            // every host returns the same strings.
            var languages = PersonLanguage.List()
                .Select(pl => pl.Name.ToUpperInvariant())
                .ToList();

            // AsReadOnly wraps the list, so code that receives the model cannot add or remove
            // entries through this property.
            var model = new LanguagesModel
            {
                Languages = languages.AsReadOnly()
            };

            return Task.FromResult(ResultModel<LanguagesModel>.SuccessModelResult(model));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetLanguagesQueryHandler));
            return Task.FromResult(ResultModel<LanguagesModel>.FailureModelResult(ex));
        }
    }
}
