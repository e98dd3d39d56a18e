/*
 * Handles ChangeDeviceToSecureCommand by loading the device, asking the device provider for the
 * certificate thumbprint at the device's IPv4 address and port, storing that thumbprint through
 * the device service with the command's concurrency token, and then publishing an audit trail
 * event. A missing device or an empty thumbprint returns a not-found result, and any exception is
 * logged and returned as a failure result instead of propagating.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed class ChangeDeviceToSecureCommandHandler(
    ILogger<ChangeDeviceToSecureCommandHandler> logger,
    IAuditTrailService auditTrailService,
    IDeviceService deviceService,
    IDeviceProvider deviceProvider) : IRequestHandler<ChangeDeviceToSecureCommand, Common.Models.ResultModel>
{
    private readonly ILogger<ChangeDeviceToSecureCommandHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IAuditTrailService _auditTrailService = auditTrailService ?? throw new ArgumentNullException(nameof(auditTrailService));
    private readonly IDeviceService _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
    private readonly IDeviceProvider _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));

    public async Task<Common.Models.ResultModel> Handle(ChangeDeviceToSecureCommand request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(ChangeDeviceToSecureCommandHandler));

        try
        {
            var device = await _deviceService.GetDeviceAsync(request.DeviceId, cancellationToken);
            if (device == null)
            {
                return Common.Models.ResultModel.FailureResultNotFound(new DeviceNotFoundException());
            }

            var thumbprint = await _deviceProvider.GetCertificateThumbprintAsync(device.NetworkAddress.IPV4, device.NetworkAddress.Port, cancellationToken);
            // A null or empty thumbprint is treated as not found, so the device service is never
            // called and the device is left unchanged.
            if (string.IsNullOrEmpty(thumbprint))
            {
                return Common.Models.ResultModel.FailureResultNotFound(new DeviceFailedToRequestThumbprintException());
            }

            // The audit event is sent only after this call returns; if the call throws, the catch
            // returns a failure and no event is published.
            await _deviceService.ChangeDeviceToSecure(device, thumbprint, request.ConcurrencyToken, cancellationToken);

            await SendAuditTrailEventAsync(device, cancellationToken);

            return Common.Models.ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            // A failure while publishing the audit event also lands here, so a failure result can
            // come back after the device was already changed.
            _logger.LogError(ex, "{Handler} failed.", nameof(ChangeDeviceToSecureCommandHandler));

            return Common.Models.ResultModel.FailureResult(ex);
        }
    }

    private Task SendAuditTrailEventAsync(Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate.Device device, CancellationToken cancellationToken)
    {
        // The event is published under the fixed key DEVICE.EV.CHANGEDTOSECURE and carries only
        // the device name.
        var spec = new EventSpecificationBuilder("DEVICE.EV.CHANGEDTOSECURE")
            .WithDevice(device.Name);

        return _auditTrailService.PublishAsync(spec, cancellationToken);
    }
}
