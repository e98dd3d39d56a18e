/*
 * Finds the lowest unused login number for a multi-device user by comparing the configured
 * multi-user ranges against the login IDs already held by multi-device persons. Ranges come from
 * the ranges service and used IDs from the person repository. The first range value not yet taken
 * is returned as a three-digit string. Missing ranges, exhausted ranges and any thrown exception
 * each become a failure result rather than propagating.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Extensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Queries;

/// <summary>
/// Represents query for getting the next free user identifier for a multi device user as <see cref="FreeUserIdModel"/>.
/// </summary>
[EmptyMediatorRequest]
internal sealed record GetNextFreeUserIdForMultiDeviceUserQuery() : IRequest<ResultModel<FreeUserIdModel>>;

/// <summary>
/// Represents the handler for processing the <see cref="GetNextFreeUserIdForMultiDeviceUserQuery"/> query.
/// </summary>
/// <param name="logger">The <see cref="ILogger{TCategoryName }"/> instance.</param>
/// <param name="personRepository">The <see cref="IPersonRepository"/> instance.</param>
/// <param name="multiUserRangesService"> The<see cref="IMultiUserRangesService"/></param>
internal sealed class GetNextFreeUserIdForMultiDeviceUserQueryHandler(
    ILogger<GetNextFreeUserIdForMultiDeviceUserQueryHandler> logger,
    IPersonRepository personRepository,
    IMultiUserRangesService multiUserRangesService) : IRequestHandler<GetNextFreeUserIdForMultiDeviceUserQuery, ResultModel<FreeUserIdModel>>
{
    /// <summary>
    /// The constructor guards make a missing dependency fail when the handler is built, not on
    /// first use.
    /// </summary>
    private readonly ILogger<GetNextFreeUserIdForMultiDeviceUserQueryHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IPersonRepository _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
    private readonly IMultiUserRangesService _multiUserRangesService = multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));

    /// <inheritdoc />
    public async Task<ResultModel<FreeUserIdModel>> Handle(GetNextFreeUserIdForMultiDeviceUserQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetNextFreeUserIdForMultiDeviceUserQueryHandler));

        try
        {
            var multiUserRanges = await _multiUserRangesService.GetAsync(cancellationToken);

            // Only the first tuple element is consulted; with no ranges there is nothing to
            // allocate from, so a not-found result is returned.
            if (multiUserRanges.Item1.IsEmpty)
            {
                return ResultModel<FreeUserIdModel>.FailureModelResultNotFound(new DeviceMultiDeviceRangesMissingException());
            }

            // Collects the numeric login IDs of persons explicitly flagged as multi-device users
            // who have an access record; persons without access are skipped.
            var usedUserId = await _personRepository.AllPersons
                .AsNoTracking()
                .Include(x => x.Access)
                .Where(x => x.IsMultiDeviceUser != null && x.IsMultiDeviceUser == true)
                .Where(x => x.Access != null)
                .Select(x => int.Parse(x.Access!.LoginID))
                .Distinct()
                .ToListAsync(cancellationToken);

            // Except removes taken IDs while keeping range order, so the earliest free ID wins;
            // e.g. range IDs 5, 6, 7 with 5 used yields 6.
            var userId = multiUserRanges.Item1
                .GetMultiUserIds()
                .Except(usedUserId)
                .FirstOrDefault();

            // FirstOrDefault gives 0 when every range ID is taken, which is treated as no free
            // login; otherwise 7 is returned as "007".
            return userId == default
                ? ResultModel<FreeUserIdModel>.FailureModelResult(new DeviceNoFreeLoginsException(), false)
                : ResultModel<FreeUserIdModel>.SuccessModelResult(new FreeUserIdModel { UserId = userId.ToString("000") });
        }
        catch (Exception exception)
        {
            // Errors are logged and turned into a failure result, so the caller always receives a
            // ResultModel.
            _logger.LogError(exception, "{Handler} failed.", nameof(GetNextFreeUserIdForMultiDeviceUserQueryHandler));

            return ResultModel<FreeUserIdModel>.FailureModelResult(exception, false);
        }
    }
}
