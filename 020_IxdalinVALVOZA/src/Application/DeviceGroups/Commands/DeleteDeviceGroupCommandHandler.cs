/*
 * Deletes a device group through the device group service after checking that it exists, passing
 * the request's concurrency token to the delete. A missing group yields a not-found failure
 * result, and any exception from the lookup or the delete is logged and returned as a failure
 * result rather than rethrown.
 */
namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

using MediatR;
using Microsoft.Extensions.Logging;

using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Services;

using System;
using System.Threading.Tasks;
using System.Threading;

internal sealed class DeleteDeviceGroupCommandHandler : IRequestHandler<DeleteDeviceGroupCommand, ResultModel>
{
  private readonly ILogger<DeleteDeviceGroupCommandHandler> _logger;
  private readonly IDeviceGroupService _deviceGroupService;

  public DeleteDeviceGroupCommandHandler(ILogger<DeleteDeviceGroupCommandHandler> logger, IDeviceGroupService deviceGroupService)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _deviceGroupService = deviceGroupService ?? throw new ArgumentNullException(nameof(deviceGroupService));
  }

  public async Task<ResultModel> Handle(DeleteDeviceGroupCommand request, CancellationToken cancellationToken)
  {
    if (request == null)
    {
      // A null request is the only case that escapes as an exception; everything after this point
      // is caught below.
      throw new ArgumentNullException(nameof(request));
    }

    _logger.LogInformation("Called Handle for {Handler}.", nameof(DeleteDeviceGroupCommandHandler));

    try
    {
      var e = await _deviceGroupService.GetAsync(request.Id, cancellationToken);

      if (e == null)
      {
        // DeleteAsync is never reached for a missing group.
        return ResultModel.FailureResultNotFound(new DeviceGroupNotFoundException());
      }

      await _deviceGroupService.DeleteAsync(request.Id, request.ConcurrencyToken, cancellationToken);

      return ResultModel.SuccessResult();
    }
    catch (Exception e)
    {
      _logger.LogError(e, "{Handler} failed.", nameof(DeleteDeviceGroupCommandHandler));
      return ResultModel.FailureResult(e);
    }
  }
}
