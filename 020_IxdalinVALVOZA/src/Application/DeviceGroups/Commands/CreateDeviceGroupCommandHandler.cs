/*
 * Handles a MediatR request that creates a device group. It first rejects a name that an existing
 * group already uses, then adds a new DeviceGroup with null as its third constructor argument. It
 * saves the change through the repository's unit of work and maps the saved entity to a Group
 * model. Duplicates, save errors and thrown exceptions all come back as a failed ResultModel
 * instead of propagating.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands
{
    /// <summary>
    /// A handler to create a <see cref="DeviceGroup"/>.
    /// </summary>
    internal sealed class CreateDeviceGroupCommandHandler : IRequestHandler<CreateDeviceGroupCommand, ResultModel<Group>>
    {
        private readonly ILogger<CreateDeviceGroupCommandHandler> _logger;
        private readonly IMapper _mapper;
        private readonly IDeviceGroupRepository _deviceGroupRepository;

        #region Constructors

        public CreateDeviceGroupCommandHandler(ILogger<CreateDeviceGroupCommandHandler> logger, IDeviceGroupRepository deviceGroupRepository, IMapper mapper)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
        }

        #endregion

        #region IRequestHandler

        /// <summary>
        /// Handles the <see cref="CreateDeviceGroupCommand"/> to create a <see cref="DeviceGroup"/>.
        /// </summary>
        /// <param name="request">The <see cref="CreateDeviceGroupCommand"/>.</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>The <see cref="Group"/> representing the created device group.</returns>
        public async Task<ResultModel<Group>> Handle(CreateDeviceGroupCommand request, CancellationToken cancellationToken)
        {
            // The try also covers the null check, so a null request is logged and returned as a
            // failure result rather than thrown to the caller.
            try
            {
                if (request == null) { throw new ArgumentNullException(nameof(request)); }

                _logger.LogInformation("Called Handle for {Handler}.", nameof(CreateDeviceGroupCommandHandler));

                // Only existence matters here: the first group with an equal Name is fetched and
                // then used just for the null test.
                var exists = await _deviceGroupRepository.AllDeviceGroups.Where(x => x.Name == request.Name).FirstOrDefaultAsync(cancellationToken);
                if (exists != null)
                {
                    _logger.LogInformation("{Handler} - A device group named {Name} already exists", nameof(CreateDeviceGroupCommandHandler), request.Name);
                    // A duplicate name is an expected outcome, so it is returned as a failure
                    // carrying DeviceGroupWithSameNameAlreadyExistsException, not thrown, and is
                    // logged at information level rather than as an error.
                    return ResultModel<Group>.FailureModelResult(new DeviceGroupWithSameNameAlreadyExistsException(request.Name), false);
                }

                // request.Order is already 0 when the command was built without an order.
                var deviceGroup = await _deviceGroupRepository.AddAsync(new DeviceGroup(request.Name, request.Order, null), cancellationToken);
                // Nothing reaches the database until SaveEntitiesAsync runs, and its result is
                // checked before anything is mapped.
                var result = await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                if (!result.Successful)
                {
                    return result.Error!.ToFailureModelResult<Group>(false);
                }

                // Mapping runs only after a successful save and uses the instance that AddAsync
                // returned.
                return ResultModel<Group>.SuccessModelResult(_mapper.Map<Group>(deviceGroup));
            }
            catch (Exception ex)
            {
                // Any exception is logged with its stack and turned into a failure result, so
                // callers always get a ResultModel.
                _logger.LogError(ex, "{Handler} failed.", nameof(CreateDeviceGroupCommandHandler));
                return ResultModel<Group>.FailureModelResult(ex, false);
            }
        }

        #endregion
    }
}
