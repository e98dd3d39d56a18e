/*
 * Turns MediatR domain notifications about persons, devices, device groups, device assignments,
 * configuration, backup/restore history and backup and restore runs into audit trail entries
 * published through IAuditTrailService. Entity-change handlers map the event's Created, Updated or
 * Deleted action to a type ID string, and for groups, assignments and history also to a localized
 * resource text; any other action publishes nothing. Backup and restore lifecycle handlers always
 * publish, using a fixed type ID and the event's user context. Every handler ends in one of two
 * private SendAuditTrailEventAsync overloads, which fill an EventSpecificationBuilder with only
 * the parts supplied and hand it to the service. Apart from its two injected dependencies, the
 * class keeps no state between events.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.Common.Languages;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Device = Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate.Device;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DomainEventHandler;

using Resources = Ixdalin.VALVOZA.Common.Languages.Resources;

/// <summary>
/// Registered for sixteen notification types; MediatR calls the Handle overload matching each
/// published event's type, and the person, device and device group events are also handled by
/// EntityChangedDomainEventHandler.
/// </summary>
internal sealed class AuditTrailDomainEventHandler :
    INotificationHandler<PersonChangedDomainEvent>,
    INotificationHandler<DeviceChangedDomainEvent>,
    INotificationHandler<DeviceGroupChangedDomainEvent>,
    INotificationHandler<DeviceAssignmentChangedDomainEvent>,
    INotificationHandler<ConfigurationChangedDomainEvent>,
    INotificationHandler<BackupCancellationRequestDomainEvent>,
    INotificationHandler<BackupCanceledDomainEvent>,
    INotificationHandler<BackupFailedDomainEvent>,
    INotificationHandler<BackupStartedDomainEvent>,
    INotificationHandler<BackupCompletedDomainEvent>,
    INotificationHandler<RestoreCancellationRequestDomainEvent>,
    INotificationHandler<RestoreCanceledDomainEvent>,
    INotificationHandler<RestoreFailedDomainEvent>,
    INotificationHandler<RestoreStartedDomainEvent>,
    INotificationHandler<RestoreCompletedDomainEvent>,
    INotificationHandler<BackupRestoreHistoryChangedDomainEvent>
{
    private readonly ILogger<AuditTrailDomainEventHandler> _logger;
    private readonly IAuditTrailService _auditTrailService;

    /// <summary>
    /// Both dependencies are required, so a missing registration fails when the handler is built
    /// rather than when the first event arrives.
    /// </summary>
    public AuditTrailDomainEventHandler(ILogger<AuditTrailDomainEventHandler> logger, IAuditTrailService auditTrailService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _auditTrailService = auditTrailService ?? throw new ArgumentNullException(nameof(auditTrailService));
    }

    public Task Handle(PersonChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Only the three CRUD actions yield a type ID; for any other action typeId stays null and
        // the handler returns a completed task without publishing anything.
        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => @"MUMPERSON.EV.CREATED",
            EntityActions.Updated => "MUMPERSON.EV.UPDATED",
            EntityActions.Deleted => "MUMPERSON.EV.DELETED",
            _ => null
        };

        // Naming the person argument binds this call to the device/person overload, so the entry
        // carries the person's last name, first name and ACE person ID.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, person: domainEvent.Person,
            cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(DeviceChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => @"DEVICE.EV.CREATED",
            EntityActions.Updated => "DEVICE.EV.UPDATED",
            EntityActions.Deleted => "DEVICE.EV.DELETED",
            _ => null
        };

        // Naming the device argument selects the device/person overload; the builder then records
        // only the device's name.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, device: domainEvent.Device,
            cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(DeviceGroupChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => @"DEVICEGROUP.EV.CREATED",
            EntityActions.Updated => "DEVICEGROUP.EV.UPDATED",
            EntityActions.Deleted => "DEVICEGROUP.EV.DELETED",
            _ => null
        };

        // Picks the localized template for the action; any other action gives an empty template,
        // but that text is never sent because typeId is then null.
        var id = domainEvent.Action switch
        {
            EntityActions.Created => Resources.EventTypeId_DeviceGroup_Created_With_Param,
            EntityActions.Updated => Resources.EventTypeId_DeviceGroup_Updated_With_Param,
            EntityActions.Deleted => Resources.EventTypeId_DeviceGroup_Deleted_With_Param,
            _ => string.Empty,
        };

        // Replaces every occurrence of the <groupName> placeholder, matched case-insensitively
        // under the current culture; for a group named Lab A, both <groupName> and <GROUPNAME> in
        // the template become Lab A.
        var text = id.Replace(
            oldValue: "<groupName>",
            newValue: domainEvent.DeviceGroup.Name,
            comparisonType: StringComparison.CurrentCultureIgnoreCase
        );

        // The group name is also sent as the groupName property alongside the text.
        var properties = new Dictionary<string, string>
        {
            { "groupName", domainEvent.DeviceGroup.Name },
        };

        // device: null is named only to select the device/person overload; no device or person is
        // attached, so the entry carries the type ID, the text and the groupName property.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, device: null, text: text, properties: properties, cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(DeviceAssignmentChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // we only support CRUD assignments. If your business logic requires to also change a device
        // assignment without touching the database, we need to extend that method...

        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => "DEVICEASSIGN.EV.CREATED",
            EntityActions.Updated => "DEVICEASSIGN.EV.UPDATED",
            EntityActions.Deleted => "DEVICEASSIGN.EV.DELETED",
            _ => null
        };

        // The assignment links a device and a person; both are passed on to the audit entry below
        // when present.
        var assignment = domainEvent.DeviceAssignment;

        // Same pattern as for device groups: a localized template per action, with <loginID> as
        // the placeholder this time.
        var id = domainEvent.Action switch
        {
            EntityActions.Created => Resources.EventTypeId_DeviceAssignment_Created_With_Param,
            EntityActions.Updated => Resources.EventTypeId_DeviceAssignment_Updated_With_Param,
            EntityActions.Deleted => Resources.EventTypeId_DeviceAssignment_Deleted_With_Param,
            _ => string.Empty
        };

        // A missing person is only logged as a warning; the event is still audited, with the
        // fallback login ID in text and property.
        if (assignment.Person is null)
        {
            _logger.LogWarning("Received domain event of device assignment without person attached");
        }

        // Falls back to ??? when the person, its Access or its LoginID is null; only the first of
        // these cases is logged above.
        var loginId = assignment.Person?.Access?.LoginID ?? "???";

        var text = id.Replace(
            oldValue: "<loginID>",
            newValue: loginId,
            comparisonType: StringComparison.CurrentCultureIgnoreCase
        );

        var properties = new Dictionary<string, string>()
        {
            { "loginID", loginId }
        };

        // The device and person are passed positionally, which binds to the device/person
        // overload; either one that is null is simply left out of the entry.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, assignment.Device, assignment.Person,
            text: text, properties: properties,
            cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(ConfigurationChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => "CONFIGURATION.EV.CREATED",
            EntityActions.Updated => "CONFIGURATION.EV.UPDATED",
            EntityActions.Deleted => "CONFIGURATION.EV.DELETED",
            _ => null
        };

        // Configuration entries carry only the type ID; device: null is there just to select the
        // device/person overload.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, device: null,
            cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(BackupRestoreHistoryChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        var typeId = domainEvent.Action switch
        {
            EntityActions.Created => "BACKUPRESTOREHISTORY.EV.CREATED",
            EntityActions.Updated => "BACKUPRESTOREHISTORY.EV.UPDATED",
            EntityActions.Deleted => "BACKUPRESTOREHISTORY.EV.DELETED",
            _ => null
        };

        // History texts are resource strings without placeholders and are passed on unchanged.
        var id = domainEvent.Action switch
        {
            EntityActions.Created => Resources.EventTypeId_BackupRestoreHistory_Created,
            EntityActions.Updated => Resources.EventTypeId_BackupRestoreHistory_Updated,
            EntityActions.Deleted => Resources.EventTypeId_BackupRestoreHistory_Deleted,
            _ => string.Empty,
        };

        // device: null selects the device/person overload, whose text parameter carries the
        // history text.
        return typeId != null ? SendAuditTrailEventAsync(
            typeId, device: null, text: id,
            cancellationToken: cancellationToken
        ) : Task.CompletedTask;
    }

    public Task Handle(BackupCancellationRequestDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Naming userContext binds to the second overload, the only one with that parameter; each
        // backup and restore handler below follows this same shape with its own fixed type ID.
        return SendAuditTrailEventAsync(
            typeId: "BACKUP.EV.CANCELREQ", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(BackupCanceledDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "BACKUP.EV.CANCELLED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(BackupFailedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "BACKUP.EV.FAILED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(BackupStartedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "BACKUP.EV.STARTED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(BackupCompletedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "BACKUP.EV.COMPLETED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(RestoreCancellationRequestDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "RESTORE.EV.CANCELREQ", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(RestoreCanceledDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "RESTORE.EV.CANCELLED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(RestoreFailedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "RESTORE.EV.FAILED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(RestoreStartedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "RESTORE.EV.STARTED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    public Task Handle(RestoreCompletedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        return SendAuditTrailEventAsync(
            typeId: "RESTORE.EV.COMPLETED", userContext: domainEvent.UserContext,
            cancellationToken: cancellationToken
        );
    }

    /// <summary>
    /// Each optional part is added only when it is not null, and properties only when the
    /// dictionary holds at least one entry. The service's task is returned directly, so any failure
    /// it reports reaches whoever awaits the handler.
    /// </summary>
    private Task SendAuditTrailEventAsync(
        string typeId, Device? device = default, Person? person = default, string? text = default,
        IDictionary<string, string>? properties = default, CancellationToken cancellationToken = default
    )
    {
        var builder = new EventSpecificationBuilder(eventTypeId: typeId);

        if (device != null)
        {
            // Only the device name is recorded, not its ID.
            builder = builder.WithDevice(device.Name);
        }

        if (person != null)
        {
            // Records last name, first name and ACE person ID; person.Name must be set, since it
            // is read without a null check.
            builder = builder
                .WithPerson(person.Name.LastName, person.Name.FirstName, personId: person.ACEPersonId);
        }

        if (text != null)
        {
            builder = builder.WithText(text);
        }

        if (properties != null && properties.Count > 0)
        {
            builder.WithProperties(properties);
        }

        return _auditTrailService.PublishAsync(builder, cancellationToken);
    }

    /// <summary>
    /// Overload for events that carry a UserContext instead of a device or person; text and
    /// properties follow the same rules as in the first overload.
    /// </summary>
    private Task SendAuditTrailEventAsync(
        string typeId, string? text = default, UserContext? userContext = default, IDictionary<string, string>? properties =
            default, CancellationToken cancellationToken = default
    )
    {
        var builder = new EventSpecificationBuilder(eventTypeId: typeId);

        if (userContext != null)
        {
            // Attaches the user context taken from the event.
            builder = builder.WithContext(userContext);
        }

        if (text != null)
        {
            builder = builder.WithText(text);
        }

        if (properties != null && properties.Count > 0)
        {
            builder.WithProperties(properties);
        }

        return _auditTrailService.PublishAsync(builder, cancellationToken);
    }
}
