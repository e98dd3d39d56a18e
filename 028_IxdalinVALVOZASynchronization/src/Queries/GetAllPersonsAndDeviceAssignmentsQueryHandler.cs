/*
 * Loads every person who qualifies for synchronization, along with the related data used later,
 * and maps each person to the list of their device assignments. The query reads without change
 * tracking and fetches page by page. The pages are then flattened into one dictionary keyed by
 * Person, and failures are logged and rethrown.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Common.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

internal sealed class GetAllPersonsAndDeviceAssignmentsQueryHandler(
    ILogger<GetAllPersonsAndDeviceAssignmentsQueryHandler> logger,
    IPersonRepository personRepository)
    : IRequestHandler<GetAllPersonsAndDeviceAssignmentsQuery, IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>>
{
    private readonly ILogger<GetAllPersonsAndDeviceAssignmentsQueryHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IPersonRepository _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));

    public async Task<IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>>> Handle(GetAllPersonsAndDeviceAssignmentsQuery request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllPersonsAndDeviceAssignmentsQueryHandler));

        ArgumentNullException.ThrowIfNull(request, nameof(request));

        try
        {
            // Each ThenInclude extends only the Include just before it, which is why
            // DeviceAssignments, SmartKey and Access are named several times. AsSplitQuery loads
            // these collections in separate SQL queries instead of one wide join. Only persons
            // with at least one device assignment and an Access whose LoginID is neither null nor
            // empty are kept. Ordering by Id gives the paging a fixed order, and
            // PageSizeInGettingPersons from the request context sets the page size.
            var persons = await _personRepository.AllPersons
                                                .AsNoTracking()
                                                .Include(x => x.DeviceAssignments)
                                                .Include(x => x.DeviceAssignments)
                                                .ThenInclude(x => x.AssignmentType)
                                                .Include(x => x.DeviceAssignments)
                                                .ThenInclude(x => x.Device)
                                                .Include(x => x.DeviceAssignments)
                                                .ThenInclude(x => x.DeviceGroup)
                                                .Include(x => x.SmartKey)
                                                .ThenInclude(x => x!.SmartKeyType)
                                                .Include(x => x.SmartKey)
                                                .ThenInclude(x => x!.Profile)
                                                .Include(x => x.Access)
                                                .ThenInclude(x => x!.AccessType)
                                                .Include(x => x.Access)
                                                .ThenInclude(da => da!.AccessProfile)
                                                .Include(x => x.Language)
                                                .AsSplitQuery()
                                                .Where(x =>
                                                    x.DeviceAssignments.Count > 0 &&
                                                    x.Access != null &&
                                                    !string.IsNullOrEmpty(x.Access.LoginID))
                                                .OrderBy(x => x.Id)
                                                .PaginatedResultAsync(request.Context.PageSizeInGettingPersons, cancellationToken);

            // SelectMany flattens the pages, and each person becomes a key mapped to a new list of
            // its DeviceAssignments. ToDictionary throws on a duplicate key, for example if the
            // same person came back on two pages.
            return persons
                    .SelectMany(x => x.Select(y => new KeyValuePair<Person, IReadOnlyList<DeviceAssignment>>(y, y.DeviceAssignments.ToList())))
                    .ToDictionary(x => x.Key, x => x.Value);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(GetAllPersonsAndDeviceAssignmentsQueryHandler));
            // The bare throw keeps the original stack trace for the caller after logging.
            throw;
        }
    }
}
