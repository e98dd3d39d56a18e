/*
 * Applies a multi-user range update. It maps the command's models to domain MultiUserRange objects
 * and passes them, with the caller's concurrency token, to IMultiUserRangesService. The service
 * returns a response and a new token. An unsuccessful response becomes a failure result, while
 * success returns the submitted ranges together with the new token for the caller's next update.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.MultiUserRanges;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.MultiUserRanges.Commands;

internal sealed class UpdateMultiUserRangesCommandHandler : IRequestHandler<UpdateMultiUserRangesCommand, ResultModel<MultiUserRangesListModel>>
{
    private readonly ILogger<UpdateMultiUserRangesCommandHandler> _logger;
    private readonly IMultiUserRangesService _multiUserRangesService;
    private readonly IMapper _mapper;

    public UpdateMultiUserRangesCommandHandler(ILogger<UpdateMultiUserRangesCommandHandler> logger, IMultiUserRangesService multiUserRangesService, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _multiUserRangesService = multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    /// <inheritdoc/>
    public async Task<ResultModel<MultiUserRangesListModel>> Handle(UpdateMultiUserRangesCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateMultiUserRangesCommandHandler));
        try
        {
            var domainModels = _mapper.Map<List<MultiUserRange>>(request.MultiUserRanges);
            // The returned tuple is deconstructed here. newConcurrencyToken is used only on the
            // success path and is dropped when the response fails.
            var (response, newConcurrencyToken) = await _multiUserRangesService.UpdateAsync(domainModels, request.ConcurrencyToken, cancellationToken);

            if (!response.Successful)
            {
                return response.Error.ToFailureModelResult<MultiUserRangesListModel>();
            }

            // The result is built from the request rather than read back from the service, so it
            // shows exactly what was submitted.
            var multiUserRangesListModel = new MultiUserRangesListModel()
            {
                MultiUserRanges = request.MultiUserRanges,
                ConcurrencyToken = newConcurrencyToken
            };

            return ResultModel<MultiUserRangesListModel>.SuccessModelResult(multiUserRangesListModel);
        }
        catch (Exception ex)
        {
            // This catch also covers mapping errors and any cancellation exception from the
            // awaited call. After logging, each of these becomes a failure result.
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdateMultiUserRangesCommandHandler));
            return ResultModel<MultiUserRangesListModel>.FailureModelResult(ex);
        }
    }
}
