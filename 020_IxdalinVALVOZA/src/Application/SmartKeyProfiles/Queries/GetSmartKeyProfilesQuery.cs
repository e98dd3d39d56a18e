using AutoMapper;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.SmartKeyProfiles;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.SmartKeyProfiles.Queries;

/// <summary>
/// Mediator query handler for getting a paginated list of smart key profiles.
/// </summary>
public sealed record GetSmartKeyProfilesQuery : IRequest<ResultModel<SmartKeyProfileListModel>>
{
    /// <summary>
    /// Gets the sort order, if any.
    /// </summary>
    public SmartKeyProfileSortOrder? SortOrder { get; init; } = null!;

    /// <summary>
    /// Gets the next cursor to retrieve the next result set.
    /// </summary>
    public NextCursor NextCursor { get; init; } = null!;
}

/// <summary>
/// Describes a sort order for a smart key profile list.
/// </summary>
public sealed record SmartKeyProfileSortOrder
{
    /// <summary>
    /// Gets the column to sort by.
    /// </summary>
    public SmartKeyProfileOrderColumn OrderColumn { get; init; } = SmartKeyProfileOrderColumn.None;

    /// <summary>
    /// Gets the ordering direction.
    /// </summary>
    public SortingDirections SortingDirection { get; init; } = SortingDirections.Ascending;
}

/// <summary>
/// Internal handler for <see cref="GetSmartKeyProfilesQuery"/>.
/// </summary>
internal sealed class GetSmartKeyProfilesQueryHandler : IRequestHandler<GetSmartKeyProfilesQuery, ResultModel<SmartKeyProfileListModel>>
{
    private readonly ILogger<GetSmartKeyProfilesQueryHandler> _logger;
    private readonly ISmartKeyProfileRepository _repository;
    private readonly ICursorService _cursor;
    private readonly IMapper _mapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetSmartKeyProfilesQueryHandler" /> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="mapper">The object mapper.</param>
    /// <param name="repository">The <see cref="ISmartKeyProfileRepository"/>.</param>
    /// <param name="cursorService">The cursor service.</param>
    /// <exception cref="ArgumentNullException">
    /// Logger, Repository, Mapper or CursorService is null.
    /// </exception>
    public GetSmartKeyProfilesQueryHandler(ILogger<GetSmartKeyProfilesQueryHandler> logger, IMapper mapper, ISmartKeyProfileRepository repository, ICursorService cursorService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        _cursor = cursorService ?? throw new ArgumentNullException(nameof(cursorService));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    /// <summary>
    /// Handle the given query.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken is to handle asynchronous operations cancelling.</param>
    /// <returns>
    /// A task with <see cref="ResultModel{T}"/>.
    /// </returns>
    /// <exception cref="ArgumentNullException">The request is null.</exception>
    public async Task<ResultModel<SmartKeyProfileListModel>> Handle(GetSmartKeyProfilesQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetSmartKeyProfilesQueryHandler));

        try
        {
            // The decoded cursor supplies the page number and row quantity. Both are used for
            // paging and for deciding whether another page exists.
            var cursor = _cursor.Decode(request.NextCursor);
            // Without a sort order the query falls back to column None and ascending, the same
            // defaults that SmartKeyProfileSortOrder uses.
            var orderColumn = request.SortOrder?.OrderColumn ?? SmartKeyProfileOrderColumn.None;
            var orderDirection = request.SortOrder?.SortingDirection ?? SortingDirections.Ascending;

            // Ordering is applied before paging so each page is cut from the same sequence.
            // AsNoTracking keeps these read-only entities out of the change tracker.
            var queryable = _repository.AllSmartKeyProfiles.AsNoTracking()
                .OrderByCriteria(orderColumn, orderDirection)
                .Paging(cursor);

            var smartKeyProfiles = await queryable.ToListAsync(cancellationToken);

            // A next cursor is issued only when the page came back full. With a page size of 20, 20
            // rows on page 3 yield a cursor for page 4, while 13 rows mark the end and NextCursor
            // stays null. When the total is an exact multiple of the page size, the last cursor
            // leads to an empty page.
            var smartKeyProfileListModel = new SmartKeyProfileListModel()
            {
                SmartKeyProfiles = _mapper.Map<List<SmartKeyProfileModel>>(smartKeyProfiles),
                NextCursor = smartKeyProfiles.Count == cursor.PageSize ? _cursor.Encode(cursor.Page + 1) : null!
            };

            return ResultModel<SmartKeyProfileListModel>.SuccessModelResult(smartKeyProfileListModel);
        }
        catch (Exception ex)
        {
            // Exceptions from decoding, querying or mapping are logged and returned as a failure
            // result.
            _logger.LogError(ex, "{Handler} failed.", nameof(GetSmartKeyProfilesQueryHandler));
            return ResultModel<SmartKeyProfileListModel>.FailureModelResult(ex);
        }
    }
}
