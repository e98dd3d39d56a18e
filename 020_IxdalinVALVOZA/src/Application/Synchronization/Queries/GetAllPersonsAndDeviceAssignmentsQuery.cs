/*
 * A MediatR request whose response maps each person to a read-only list of device assignments; its
 * synchronization context is mandatory, and a null one throws ArgumentNullException.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed record GetAllPersonsAndDeviceAssignmentsQuery : IRequest<IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>>
{
    public GetAllPersonsAndDeviceAssignmentsQuery(SynchronizationContext context)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public SynchronizationContext Context { get; }
}
