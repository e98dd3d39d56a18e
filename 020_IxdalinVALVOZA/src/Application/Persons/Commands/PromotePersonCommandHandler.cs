/*
 * Handles promoting an existing person to a person in the ACE system. It loads the person through
 * the person service and refuses a missing or already-linked person. It then sends a mapped copy
 * to the ACE provider and stores the link between the local person and the id the provider
 * returned, passing on the caller's concurrency token. Expected failures come back as failure
 * results, and any exception raised along the way is logged and also turned into a failure result.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Services;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Handler for the <see cref="PromotePersonCommand" />.
/// </summary>
internal sealed class PromotePersonCommandHandler : IRequestHandler<PromotePersonCommand, ResultModel<AcePersonModel>>
{
    private readonly ILogger<PromotePersonCommandHandler> _logger;
    private readonly IPersonService _personService;
    private readonly IAceProvider _aceProvider;
    private readonly IMapper _mapper;

    /// <summary>
    /// Constructs a new <see cref="PromotePersonCommandHandler" />.
    /// </summary>
    /// <param name="logger">The logger instance.</param>
    /// <param name="personService">The person service instance.</param>
    /// <param name="aceProvider">The ACE provider instance.</param>
    /// <param name="mapper">The mapper instance.</param>
    public PromotePersonCommandHandler(
        ILogger<PromotePersonCommandHandler> logger,
        IPersonService personService,
        IAceProvider aceProvider,
        IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _aceProvider = aceProvider ?? throw new ArgumentNullException(nameof(aceProvider));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _personService = personService ?? throw new ArgumentNullException(nameof(personService));
    }

    /// <inheritdoc />
    public async Task<ResultModel<AcePersonModel>> Handle(PromotePersonCommand request, CancellationToken cancellationToken)
    {
        // This runs outside the try block, so a null request throws instead of becoming a failure
        // result.
        ArgumentNullException.ThrowIfNull(request);

        _logger.LogInformation("Called Handle for {Handler}.", nameof(PromotePersonCommandHandler));
        try
        {
            var person = await _personService.GetValvozaPersonAsync(
                request.PersonId,
                cancellationToken);

            if (person is null)
            {
                return ResultModel<AcePersonModel>.FailureModelResultNotFound(new PersonNotFoundException());
            }

            // A non-empty ACEPersonId means the person is already linked. An empty string counts
            // as not linked.
            if (!string.IsNullOrEmpty(person.ACEPersonId))
            {
                return ResultModel<AcePersonModel>.FailureModelResult(new PersonAlreadyPromotedException());
            }

            // The provider call runs before anything is stored locally. The association below is
            // written only once the provider has returned a created person.
            var aceCreateResult = await _aceProvider.CreatePersonAsync(
                _mapper.Map<AcePersonModel>(person),
                cancellationToken);

            // A null result from the provider is treated as a failed export, and no association is
            // written.
            if (aceCreateResult is null)
            {
                return ResultModel<AcePersonModel>.FailureModelResult(new PersonExportToAmsException());
            }

            await _personService.CreateAceAssociationAsync(
                person,
                request.ConcurrencyToken,
                aceCreateResult.Id,
                cancellationToken);

            return ResultModel<AcePersonModel>.SuccessModelResult(aceCreateResult);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(PromotePersonCommandHandler));
            return ResultModel<AcePersonModel>.FailureModelResult(ex);
        }
    }
}
