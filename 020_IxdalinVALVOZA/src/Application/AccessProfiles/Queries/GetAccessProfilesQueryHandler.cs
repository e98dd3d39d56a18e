/*
 * Returns one page of access profiles as a list model wrapped in a result. Handle decodes the
 * request's cursor, applies the requested sort, pages the repository query, runs it
 * asynchronously, maps the rows with AutoMapper and builds the next cursor from the row count. Any
 * exception raised inside that pipeline is logged and returned as a failure result rather than
 * thrown.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.AccessProfiles;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.AccessProfiles.Queries
{
    /// <summary>
    /// Query handler for the GetAccessProfilesQuery class.
    /// </summary>
    internal sealed class GetAccessProfilesQueryHandler : IRequestHandler<GetAccessProfilesQuery, ResultModel<AccessProfileListModel>>
    {
        private readonly ILogger<GetAccessProfilesQueryHandler> _logger;
        private readonly IAccessProfileRepository _repository;
        private readonly ICursorService _cursor;
        private readonly IMapper _mapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAccessProfilesQueryHandler"/> class.
        /// </summary>
        /// <param name="logger">The <see cref="ILogger{TCategoryName}"/> instance.</param>
        /// <param name="mapper">The <see cref="IMapper"/> instance.</param>
        /// <param name="repository">The <see cref="IAccessProfileRepository"/> instance.</param>
        /// <param name="cursorService">The <see cref="ICursorService"/> instance.</param>
        public GetAccessProfilesQueryHandler(ILogger<GetAccessProfilesQueryHandler> logger, IMapper mapper, IAccessProfileRepository repository, ICursorService cursorService)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _cursor = cursorService ?? throw new ArgumentNullException(nameof(cursorService));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        /// <inheritdoc/>
        public async Task<ResultModel<AccessProfileListModel>> Handle(GetAccessProfilesQuery request, CancellationToken cancellationToken)
        {
            // A null request is thrown before the try block, so it reaches the caller instead of
            // becoming a failure result.
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAccessProfilesQueryHandler));

            try
            {
                // Decoding happens inside the try block, so if Decode throws on the cursor string
                // the caller gets a failure result.
                var cursor = _cursor.Decode(request.NextCursor);

                // Sort the data based on the column and direction specified.
                var orderColumn = request.SortOrder?.OrderColumn ?? AccessProfileOrderColumn.None;
                // Without a SortOrder, the query uses AccessProfileOrderColumn.None and ascending
                // direction.
                var direction = request.SortOrder?.SortingDirection ?? SortingDirections.Ascending;

                // Ordering is applied before Paging so each page is cut from the sorted sequence;
                // AsNoTracking keeps these read-only rows out of the change tracker.
                var data = _repository.AllAccessProfiles
                                      .AsNoTracking()
                                      .OrderByCriteria(orderColumn, direction)
                                      .Paging(cursor);
                var accessProfiles = await data.ToListAsync(cancellationToken);

                // A next cursor for Page + 1 is emitted only when the page came back full. With
                // PageSize 20 on page 3, 20 rows give Encode(4), while 12 rows give null and end
                // the paging.
                var result = new AccessProfileListModel
                {
                    AccessProfiles = _mapper.Map<List<AccessProfileModel>>(accessProfiles),
                    NextCursor = accessProfiles.Count == cursor.PageSize ? _cursor.Encode(cursor.Page + 1) : null,
                };

                return ResultModel<AccessProfileListModel>.SuccessModelResult(result);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(GetAccessProfilesQueryHandler));
                // Cancellation of ToListAsync raises an OperationCanceledException, which is also
                // caught here and turned into a failure result.
                return ResultModel<AccessProfileListModel>.FailureModelResult(ex, false);
            }
        }
    }
}
