/*
 * Records one synchronization action for a device at a given time, with optional error details.
 * The device is held by its Guid, not by a Device reference. Every property has a private setter
 * and there is no update method, so an entry cannot change after it is built.
 */
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceHistory;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
public sealed class DeviceHistory : Entity, IAggregateRoot
{
    private DeviceHistory() { }

    public DeviceHistory(
        Guid deviceId,
        DateTimeOffset historyTime,
        SynchronizationAction action,
        SynchronizationErrorType? errorType = null,
        string? errorLocalizationKey = null,
        string? errorMessage = null)
    {
        // Guid.Empty is the only input refused. The error fields are stored as given, whether or
        // not the action failed.
        if (deviceId == Guid.Empty)
        {
            throw new DeviceHistoryBadDeviceIdentifierException();
        }

        DeviceId = deviceId;
        HistoryTime = historyTime;
        Action = action;
        ErrorType = errorType;
        ErrorLocalizationKey = errorLocalizationKey;
        ErrorMessage = errorMessage;
    }

    public Guid DeviceId { get; private set; }
    public DateTimeOffset HistoryTime { get; private set; }
    public SynchronizationAction Action { get; private set; }
    public SynchronizationErrorType? ErrorType { get; private set; }
    public string? ErrorLocalizationKey { get; private set; }
    public string? ErrorMessage { get; private set; }
}
