/*
 * Looks up a single person by ID through the repository and returns it as a PersonModel inside a
 * ResultModel. The handler maps the entity with AutoMapper, blanks the passcode and sorts the map
 * authorizations before wrapping the model in a success result. A missing person becomes a
 * not-found failure result. Any exception thrown during the lookup or mapping is logged and
 * returned as a failure result rather than rethrown.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using AutoMapper;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Common.Models;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.Persons.Queries
{
    /// <summary>
    /// Handles the GetPersonByIdQuery to retrieve person data by ID.
    /// </summary>
    internal sealed class GetPersonByIdQueryHandler : IRequestHandler<GetPersonByIdQuery, ResultModel<PersonModel>>
    {
        private readonly ILogger<GetPersonByIdQueryHandler> _logger;
        private readonly IPersonRepository _personRepository;
        private readonly IMapper _mapper;

        public GetPersonByIdQueryHandler(
            ILogger<GetPersonByIdQueryHandler> logger,
            IMapper mapper,
            IPersonRepository personRepository)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        }

        /// <summary>
        /// Handles the execution of the GetPersonByIdQuery.
        /// </summary>
        /// <param name="request">The query request object.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task representing the result of the query execution.</returns>
        /// <exception cref="ArgumentNullException">Thrown when the request is null.</exception>
        public async Task<ResultModel<PersonModel>> Handle(GetPersonByIdQuery request, CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(GetPersonByIdQueryHandler));

            // Exceptions from the repository or the mapper, including OperationCanceledException
            // when the token is cancelled, are caught below and come back as a failure result, so
            // callers must check the result instead of relying on an exception.
            try
            {
                var person = await _personRepository.GetAsync(request.PersonId, cancellationToken);

                if (person is null)
                {
                    _logger.LogWarning("Person {PersonId} not found", request.PersonId);

                    return ResultModel<PersonModel>.FailureModelResultNotFound(new PersonNotFoundException());
                }

                var personModel = _mapper.Map<PersonModel>(person);
                // The passcode is cleared after mapping, so the returned model carries an empty
                // passcode whatever the mapper copied from the entity.
                personModel.Passcode = string.Empty;

                // The null-conditional keeps a null list as null. OrderBy is a stable ascending
                // sort, so authorizations created on days 3, 1, 1 come out as 1, 1, 3, with the
                // two day-1 entries in their original order.
                personModel.MapAuthorizations = personModel.MapAuthorizations
                    ?.OrderBy(x => x.CreationDate)
                    .ToList();

                return ResultModel<PersonModel>.SuccessModelResult(personModel);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(GetPersonByIdQueryHandler));

                return ResultModel<PersonModel>.FailureModelResult(ex, false);
            }
        }
    }
}
