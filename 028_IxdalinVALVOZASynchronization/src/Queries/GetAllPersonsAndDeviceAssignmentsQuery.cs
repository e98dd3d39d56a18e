using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

/// <summary>
///   Represents a query to get all persons with their device assignments.
/// </summary>
/// <remarks>
///   Represents the request object that is sent to the <c>GetAllPersonsAndDeviceAssignmentsQueryHandler</c>.
/// </remarks>
internal sealed record GetAllPersonsAndDeviceAssignmentsQuery :
    IRequest<IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>>
{
    /// <summary>
    ///   Initializes a new instance of the <c>GetAllPersonsAndDeviceAssignmentsQuery</c>.
    /// </summary>
    /// <param name="context">The context of the synchronization process.</param>
    public GetAllPersonsAndDeviceAssignmentsQuery(SynchronizationContext context)
    {
        // The context is the only input this query carries, so a null context is rejected at
        // construction and anyone holding the query can read Context without checking it for null.
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    ///   Gets the context of the synchronization process.
    /// </summary>
    public SynchronizationContext Context { get; }
}
