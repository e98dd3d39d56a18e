/*
 * Answers a paged, filtered person-list request through MediatR. It starts from a no-tracking
 * query over the repository's persons, with their name and access data loaded, and passes it
 * through each optional filter in turn. It then orders the query, counts the filtered rows before
 * paging, fetches one page and maps it to list models. A next cursor is returned only when the
 * page came back full. Exceptions raised inside the main body are logged and returned as a failure
 * result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Queries;

internal sealed class GetPersonsQueryHandler : IRequestHandler<GetPersonsQuery, ResultModel<PersonListModel>>
{
    #region Private Fields
    private readonly ILogger<GetPersonsQueryHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IPersonRepository _personRepository;
    private readonly ICursorService _cursor;
    #endregion

    #region Constructor
    public GetPersonsQueryHandler(ILogger<GetPersonsQueryHandler> logger, IMapper mapper, IPersonRepository personRepository, ICursorService cursorService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _cursor = cursorService ?? throw new ArgumentNullException(nameof(cursorService));
    }
    #endregion

    #region IRequestHandler implementation
    public async Task<ResultModel<PersonListModel>> Handle(GetPersonsQuery request, CancellationToken cancellationToken)
    {
        // This check sits outside the try block, so a null request throws to the caller instead of
        // becoming a failure result.
        if (request == null) throw new ArgumentNullException(nameof(request));
        
        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetPersonsQueryHandler));
        try
        {
            // The decoded cursor supplies the Page and PageSize values that drive both the paging
            // step and the next-cursor decision below.
            var cursor = _cursor.Decode(request.NextCursor);
            // Without a sort order, the query uses PersonOrderColumn.None and ascending direction.
            var orderColumn = request.SortOrder?.OrderColumn ?? PersonOrderColumn.None;
            var sortDirection = request.SortOrder?.SortingDirection ?? SortingDirections.Ascending;
            
            // Access is included twice so that both AccessType and AccessProfile are loaded
            // beneath it. Those are needed for the mapping and for the type and profile filters.
            IQueryable<Person> query = _personRepository.AllPersons
                .AsNoTracking()
                .Include(p => p.Name)
                .Include(p => p.Access)
                .ThenInclude(da => da.AccessType)
                .Include(p => p.Access)
                .ThenInclude(da => da.AccessProfile);
            
            // Each filter returns the query unchanged when its input is null or selects nothing.
            // Active filters stack, so a person must pass all of them.
            query = ApplySearchStringFilter(query, request.Search);
            query = ApplyConnectionFilter(query, request.PersonConnectionFilter);
            query = ApplyUserTypeFilter(query, request.UserTypeFilter);
            query = ApplyDeviceTypeFilter(query, request.DeviceUserFilter);
            query = ApplyPersonActiveFilter(query, request.PersonActiveFilter);
            query = ApplyPersonActiveOnFilter(query, request.PersonActiveOnFilter);
            query = ApplyAccessProfileFilter(query, request.AccessProfileFilter);
            query = query.OrderByCriteria(orderColumn, sortDirection);
            
            // The count is taken after filtering and ordering but before paging.
            // TotalNumberOfRecords is therefore the whole filtered set, not the page size.
            var totalNumberOfRecords = await query.CountAsync(cancellationToken);

            query = query.Paging(cursor);
            
            var personList = await query.ToListAsync(cancellationToken);
            var persons = _mapper.Map<List<PersonBasicInformationModel>>(personList);

            // With PageSize 20, a page of 20 rows encodes Page + 1 as the next cursor. A page of
            // 13 rows yields null, which signals the end.
            var result = new PersonListModel
            {
                Persons = persons,
                NextCursor = persons.Count == cursor.PageSize ? _cursor.Encode(cursor.Page + 1) : null,
                TotalNumberOfRecords = totalNumberOfRecords
            };
            
            return ResultModel<PersonListModel>.SuccessModelResult(result);
        }
        catch (Exception exc)
        {
            // Any exception thrown after the request check, including a cancellation, is caught
            // here. The caller receives a failure result instead.
            _logger.LogError(exc, "{Handler} failed.", nameof(GetPersonsQueryHandler));
            return ResultModel<PersonListModel>.FailureModelResult(exc, false);
        }
    }
    #endregion

    #region Private methods
    
    /// <summary>
    /// Persons without access data or without an access profile drop out once an id is given.
    /// </summary>
    private static IQueryable<Person> ApplyAccessProfileFilter(IQueryable<Person> query, AccessProfileFilter filter)
    {
        if (filter == null) return query;
        if (filter.AccessProfileId != null)
        {
            query = query.Where(x => x.Access != null && x.Access.AccessProfile != null && x.Access.AccessProfile.Id == filter.AccessProfileId.Value);
        }
        return query;
    }

    /// <summary>
    /// Start and End are applied independently, so either can be given alone. Once End is set,
    /// persons whose AccessEndDate is null are excluded.
    /// </summary>
    private static IQueryable<Person> ApplyPersonActiveOnFilter(IQueryable<Person> query, PersonActiveOnFilter filter)
    {
        if (filter == null) return query;
        if (filter.Start != null)
        {
            query = query.Where(x => x.Access != null && x.Access.AccessStartDate >= filter.Start.Value);
        }
        if (filter.End != null)
        {
            query = query.Where(x => x.Access != null && x.Access.AccessEndDate != null && x.Access.AccessEndDate <= filter.End.Value);
        }
        return query;
    }

    /// <summary>
    /// The two flags become a set of accepted IsActive values. Both set gives {true, false}, which
    /// still drops persons without access data. Neither set leaves the query unfiltered.
    /// </summary>
    private static IQueryable<Person> ApplyPersonActiveFilter(IQueryable<Person> query, PersonActiveFilter filter)
    {
        if (filter == null) return query;
        var activeValues = new HashSet<bool>();
        if (filter.Active == true) activeValues.Add(true);
        if (filter.Inactive == true) activeValues.Add(false);
        if (activeValues.Count > 0)
        {
            query = query.Where(x => x.Access != null && activeValues.Contains(x.Access.IsActive));
        }
        return query;
    }

    /// <summary>
    /// MultiDevice maps to true and SingleDevice to false. With either flag set, persons whose
    /// IsMultiDeviceUser is null are excluded.
    /// </summary>
    private static IQueryable<Person> ApplyDeviceTypeFilter(IQueryable<Person> query, DeviceUserFilter filter)
    {
        if (filter == null) return query;
        var deviceTypeValues = new HashSet<bool>();
        if (filter.MultiDevice == true) deviceTypeValues.Add(true);
        if (filter.SingleDevice == true) deviceTypeValues.Add(false);
        if (deviceTypeValues.Count > 0)
        {
            query = query.Where(x => x.IsMultiDeviceUser != null && deviceTypeValues.Contains(x.IsMultiDeviceUser.Value));
        }
        return query;
    }

    /// <summary>
    /// Each true flag adds that access type's id, and a person matches any selected id. For
    /// example, UserStandard plus UserOneTime keeps persons with either type.
    /// </summary>
    private static IQueryable<Person> ApplyUserTypeFilter(IQueryable<Person> query, UserTypeFilter filter)
    {
        if (filter == null) return query;
        var userTypeValues = new HashSet<int>();
        if (filter.UserStandard == true) userTypeValues.Add(PersonAccessType.UserStandard.Id);
        if (filter.InstallerStandard == true) userTypeValues.Add(PersonAccessType.InstallerStandard.Id);
        if (filter.UserTemporary == true) userTypeValues.Add(PersonAccessType.UserTemporary.Id);
        if (filter.InstallerTemporary == true) userTypeValues.Add(PersonAccessType.InstallerTemporary.Id);
        if (filter.UserOneTime == true) userTypeValues.Add(PersonAccessType.UserOneTime.Id);
        if (filter.InstallerOneTime == true) userTypeValues.Add(PersonAccessType.InstallerOneTime.Id);
        if (userTypeValues.Count > 0)
        {
            query = query.Where(x => x.Access != null && userTypeValues.Contains(x.Access.AccessType.Id));
        }
        return query;
    }

    private static IQueryable<Person> ApplyConnectionFilter(IQueryable<Person> query, PersonConnectionFilter filter)
    {
        if (filter == null) return query;
        // Both flags set, or neither, leaves the list unfiltered. ValvozaAndAms alone keeps persons
        // with an ACE identifier; Valvoza alone keeps those without one.
        query = filter switch
        {
            { ValvozaAndAms: true, Valvoza: true } => query,
            { ValvozaAndAms: true } => query.Where(x => x.ACEPersonId != null),
            { Valvoza: true } => query.Where(x => x.ACEPersonId == null),
            _ => query
        };
        
        return query;
    }

    /// <summary>
    /// Only null or empty text skips the filter; whitespace-only text is still applied. A match on
    /// first or last name counts even when the person has no access data. The login check runs only
    /// for non-blank login ids.
    /// </summary>
    private static IQueryable<Person> ApplySearchStringFilter(IQueryable<Person> query, string filter)
    {
        if (string.IsNullOrEmpty(filter)) return query;
        query = query.Where(x => x.Name.LastName.Contains(filter) || x.Name.FirstName.Contains(filter) || 
                                 (x.Access != null && !String.IsNullOrWhiteSpace(x.Access.LoginID) && x.Access.LoginID.Contains(filter)));
        
        return query;
    }
    #endregion
}
