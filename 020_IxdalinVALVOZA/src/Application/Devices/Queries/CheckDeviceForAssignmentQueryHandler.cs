using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

/// <summary>
/// Handler for CheckDeviceForAssignmentQuery request.
/// </summary>
internal sealed class CheckDeviceForAssignmentQueryHandler : IRequestHandler<CheckDeviceForAssignmentQuery, ResultModel<bool>>
{
    #region Fields

    /// <summary>
    /// Instance of ILogger interface.
    /// </summary>
    private readonly ILogger<CheckDeviceForAssignmentQueryHandler> _logger;

    /// <summary>
    /// Instance of interface IDeviceAssignmentRepository.
    /// </summary>
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CheckDeviceForAssignmentQueryHandler"/> class.
    /// Ctor initializes field used in class
    /// </summary>
    /// <param name="logger"> An instance of ILogger. </param>
    /// <param name="deviceAssignmentRepository"> An instance of IDeviceAssignmentRepository. </param>
    public CheckDeviceForAssignmentQueryHandler(ILogger<CheckDeviceForAssignmentQueryHandler> logger, IDeviceAssignmentRepository deviceAssignmentRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
    }

    #endregion

    #region Methods

    /// <summary>
    /// Main logic of CheckDeviceForAssignmentQueryHandler.
    /// This is where command is processed to perform assigned action.
    /// </summary>
    /// <param name="request">Request is input parameter for CheckDeviceForAssignmentQuery.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>ResultModel representing success or failure.</returns>
    public async Task<ResultModel<bool>> Handle(CheckDeviceForAssignmentQuery request, CancellationToken cancellationToken)
    {
        // A null request throws rather than returning a failure result, because this check sits
        // outside the try block.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(CheckDeviceForAssignmentQueryHandler));

        // Every exception from the repository, cancellation included, becomes a failure result
        // instead of propagating, so callers must inspect the result rather than catch.
        try
        {
            // The repository's answer is passed through unchanged; both true and false count as
            // success.
            bool result = await _deviceAssignmentRepository.CheckDeviceForAssignmentsAsync(request.DeviceId, cancellationToken);
            return ResultModel<bool>.SuccessModelResult(result);
        }
        catch (Exception exception)
        {
            // The exception is logged here because the failure result is all the caller receives.
            _logger.LogError(exception, "{Handler} failed.", nameof(CheckDeviceForAssignmentQueryHandler));
            return ResultModel<bool>.FailureModelResult(exception);
        }
    }

    #endregion
}
