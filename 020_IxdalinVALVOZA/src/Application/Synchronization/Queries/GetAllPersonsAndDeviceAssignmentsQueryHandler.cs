/*
 * Loads each person who qualifies for synchronization, together with their device assignments and
 * related data, and returns every person as a key mapped to a list of those assignments. The query
 * filters, orders by Id and fetches page by page using the page size from the request's context.
 * The pages are then flattened into one dictionary. Any failure is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Extensions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Queries;

internal sealed class GetAllPersonsAndDeviceAssignmentsQueryHandler
    : IRequestHandler<GetAllPersonsAndDeviceAssignmentsQuery, IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>>
{
    private readonly ILogger<GetAllPersonsAndDeviceAssignmentsQueryHandler> _logger;
    private readonly IPersonRepository _personRepository;

    public GetAllPersonsAndDeviceAssignmentsQueryHandler(ILogger<GetAllPersonsAndDeviceAssignmentsQueryHandler> logger,
        IPersonRepository personRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
    }

    public async Task<IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>> Handle(
        GetAllPersonsAndDeviceAssignmentsQuery request, CancellationToken cancellationToken)
    {
        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllPersonsAndDeviceAssignmentsQueryHandler));

        // AsNoTracking means the context does not track the loaded entities, and AsSplitQuery
        // loads the included collections with separate SQL queries instead of one large join. The
        // filter keeps only persons with at least one device assignment, a non-null Access and a
        // non-empty LoginID, and ordering by Id gives the pages a fixed order. For example, a
        // person with two assignments becomes a key whose value is a list holding those two
        // assignments.
        try
        {
            // get paginated results for persons
            IEnumerable<IEnumerable<Person>> persons = await _personRepository.AllPersons
                .AsNoTracking()
                .Include(x => x.DeviceAssignments)
                .Include(x => x.DeviceAssignments)
                .ThenInclude(x => x.DeviceGroup)
                .Include(x => x.DeviceAssignments)
                .ThenInclude(x => x.Device)
                .Include(x => x.DeviceAssignments)
                .ThenInclude(x => x.AssignmentType)
                .Include(x => x.SmartKey)
                .ThenInclude(x => x.SmartKeyType)
                .Include(x => x.SmartKey)
                .ThenInclude(x => x.Profile)
                .Include(x => x.Access)
                .ThenInclude(x => x.AccessType)
                .Include(x => x.Access)
                .ThenInclude(da => da.AccessProfile)
                .Include(x => x.Language)
                .AsSplitQuery()
                .Where(x => x.DeviceAssignments.Any() && x.Access != null &&
                            !string.IsNullOrEmpty(x.Access.LoginID))
                .OrderBy(x => x.Id)
                .PaginatedResultAsync(request.Context.PageSizeInGettingPersons, cancellationToken);

            // Map all persons to person with device assignments
            return persons.SelectMany(x => x.Select(y => new KeyValuePair<Person, IReadOnlyList<DeviceAssignment>>(y, y.DeviceAssignments.ToList()))).ToDictionary(x => x.Key, x => x.Value);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(GetAllPersonsAndDeviceAssignmentsQueryHandler));
            // A bare throw keeps the original stack trace, so the caller gets the same exception
            // after it has been logged.
            throw;
        }
    }
}
