/*
 * Answers the multi-user ranges query. It reads the ranges and a concurrency token from the ranges
 * service, maps the ranges to list models, and wraps both in a success result. Any exception from
 * the service or the mapping is logged and returned as a failure result instead of being rethrown.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.Models.MultiUserRanges;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.MultiUserRanges.Queries;

internal sealed class GetMultiUserRangesQueryHandler(
    ILogger<GetMultiUserRangesQueryHandler> logger,
    IMultiUserRangesService multiUserRangesService,
    IMapper mapper)
    : IRequestHandler<GetMultiUserRangesQuery, ResultModel<MultiUserRangesListModel>>
{
    private readonly ILogger<GetMultiUserRangesQueryHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    
    private readonly IMultiUserRangesService _multiUserRangesService = multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));
    
    private readonly IMapper _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

    public async Task<ResultModel<MultiUserRangesListModel>> Handle(GetMultiUserRangesQuery request, CancellationToken cancellationToken)
    {
        // A null request is the only case that escapes as an exception, because this check runs
        // before the try block.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetMultiUserRangesQueryHandler));
        
        try
        {
            // The service returns the ranges and the token as one tuple; the token goes to the
            // caller unchanged, next to the mapped list.
            var (multiUserRanges, concurrencyToken) = await _multiUserRangesService.GetAsync(cancellationToken);
            
            var result = new MultiUserRangesListModel
            {
                MultiUserRanges = _mapper.Map<List<MultiUserRangeModel>>(multiUserRanges),
                ConcurrencyToken = concurrencyToken,
            };

            return ResultModel<MultiUserRangesListModel>.SuccessModelResult(result);
        }
        catch (Exception ex)
        {
            // Catching every exception means the caller always gets a ResultModel, with the
            // exception carried inside the failure result.
            _logger.LogError(ex, "{Handler} failed.", nameof(GetMultiUserRangesQueryHandler));

            return ResultModel<MultiUserRangesListModel>.FailureModelResult(ex);
        }
    }
}
