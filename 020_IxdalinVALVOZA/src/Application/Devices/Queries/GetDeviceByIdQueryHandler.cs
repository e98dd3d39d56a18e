using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

/// <summary>
/// Handling <see cref="GetDeviceByIdQuery"/> (Query) requests.
/// </summary>
internal sealed class GetDeviceByIdQueryHandler : IRequestHandler<GetDeviceByIdQuery, ResultModel<DeviceConfig>>
{
    #region Fields

    /// <summary>
    /// Instance of ILogger interface.
    /// </summary>
    private readonly ILogger<GetDeviceByIdQueryHandler> _logger;

    /// <summary>
    /// Instance of interface IDeviceRepository.
    /// </summary>
    private readonly IDeviceRepository _deviceRepository;

    private readonly IMapper _mapper;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="GetDeviceByIdQueryHandler"/> class.
    /// Ctor initializes fields used in class.
    /// </summary>
    /// <param name="logger"> An instance of ILogger. </param>
    /// <param name="deviceRepository"> An instance of IDeviceRepository. </param>
    /// <param name="mapper"> An instance of IMapper. </param>
    public GetDeviceByIdQueryHandler(ILogger<GetDeviceByIdQueryHandler> logger, IDeviceRepository deviceRepository, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    /// <summary>
    /// Main logic of Query <see cref="GetDeviceByIdQueryHandler"/>. This is where query is processed to perform assigned action.
    /// </summary>
    /// <param name="request">Request is input parameter for query.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Result.</returns>
    public async Task<ResultModel<DeviceConfig>> Handle(GetDeviceByIdQuery request, CancellationToken cancellationToken)
    {
        // A null request throws rather than returning a failure result, because this check sits
        // outside the try block.
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetDeviceByIdQueryHandler));

        try
        {
            Device? device = await _deviceRepository.GetAsync(request.DeviceId, cancellationToken);
            // A missing device gets a not-found result, kept apart from the generic failure in the
            // catch, so callers can tell the two cases apart.
            if (device is null)
            {
                _logger.LogInformation("{Handler} - Panel {DeviceId} not found", nameof(GetDeviceByIdQueryHandler), request.DeviceId);
                return ResultModel<DeviceConfig>.FailureModelResultNotFound(new Domain.Exceptions.Devices.DeviceNotFoundException());
            }

            // The password is removed before mapping because the mapper copies the device as it
            // stands at that moment; moving this after Map would let the password into the
            // returned DeviceConfig.
            device.ExcludePassword();
            return ResultModel<DeviceConfig>.SuccessModelResult(_mapper.Map<DeviceConfig>(device));
        }
        catch (Exception exception)
        {
            // Any exception, cancellation included, is logged and turned into a failure result
            // instead of propagating.
            _logger.LogError(exception, "{Handler} failed.", nameof(GetDeviceByIdQueryHandler));
            return ResultModel<DeviceConfig>.FailureModelResult(exception);
        }
    }

    #endregion
}
