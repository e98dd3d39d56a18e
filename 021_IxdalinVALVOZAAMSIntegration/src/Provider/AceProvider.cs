/*
 * Talks to the ACE person service through MassTransit request clients to list, read, create,
 * update and delete persons. Every request except the bulk list carries the current user context
 * from IUserContextProvider. Responses are converted to AcePersonModel with AutoMapper. On
 * success, create and update read the person again through GetPersonAsync using the id from the
 * response. Error handling differs by method: the list query logs and rethrows, the single read
 * logs and returns null, and create, update and delete let request failures propagate.
 */
using AutoMapper;
using Ixdalin.Ace.Authorization.Client.Services;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using MassTransit;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.AMS.Integration.Provider;

internal sealed class AceProvider : IAceProvider
{
    /// <summary>
    /// Fixed person class sent with every create and update; the division is set only on create.
    /// </summary>
    private const string EmployeePersonClassId = "FF0000E500000001";
    private const string CommonDivisionId = "FF0000D300000002";

    private readonly ILogger<AceProvider> _logger;
    private readonly IMapper _mapper;

    private readonly IRequestClient<ICredentialHolderRequest> _personRequestClient;
    private readonly IRequestClient<IBulkCredentialHolderRequest> _bulkRequestClient;
    private readonly IRequestClient<AddPersonRequest> _addRequestClient;
    private readonly IRequestClient<UpdatePersonRequest> _updateRequestClient;
    private readonly IRequestClient<DeletePersonRequest> _deleteRequestClient;
    private readonly IUserContextProvider _userContextProvider;

    public IMemoryCache Cache { get; private set; }

    public AceProvider(
        ILogger<AceProvider> logger,
        IMemoryCache memoryCache,
        IMapper mapper,
        IRequestClient<ICredentialHolderRequest> personRequestClient,
        IRequestClient<IBulkCredentialHolderRequest> bulkRequestClient,
        IRequestClient<AddPersonRequest> addRequestClient,
        IRequestClient<UpdatePersonRequest> updateRequestClient,
        IRequestClient<DeletePersonRequest> deleteRequestClient,
        IUserContextProvider userContextProvider
        )
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _personRequestClient = personRequestClient ?? throw new ArgumentNullException(nameof(personRequestClient));
        _bulkRequestClient = bulkRequestClient ?? throw new ArgumentNullException(nameof(bulkRequestClient));
        _addRequestClient = addRequestClient ?? throw new ArgumentNullException(nameof(addRequestClient));
        _updateRequestClient = updateRequestClient ?? throw new ArgumentNullException(nameof(updateRequestClient));
        _deleteRequestClient = deleteRequestClient ?? throw new ArgumentNullException(nameof(deleteRequestClient));
        _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
        Cache = memoryCache ?? throw new ArgumentNullException(nameof(memoryCache));
    }

    /// <summary>
    /// Builds one bulk request from all ids, so the number of persons returned depends on what the
    /// service finds, not on the id count.
    /// </summary>
    public async Task<IReadOnlyCollection<AcePersonModel>> GetPersonListAsync(
        IReadOnlyCollection<AcePersonId> acePersonIds,
        CancellationToken cancellationToken
    )
    {
        _logger.LogInformation("Called Ace.GetPersonList");

        // [Optimization]
        if (acePersonIds.Count == 0)
        {
            return new List<AcePersonModel>();
        }

        var request = _mapper.Map<IBulkCredentialHolderRequest>(acePersonIds);

        try
        {
            var response = await _bulkRequestClient.GetResponse<ICredentialHolderResponse>(request, cancellationToken);

            return _mapper.Map<List<AcePersonModel>>(response.Message.CredentialHolders);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to query person data.");
            // Unlike GetPersonAsync, failures here are rethrown after logging, so callers see the
            // exception.
            throw;
        }
    }

    /// <summary>
    /// Returns null when the request fails. An empty response passes null from FirstOrDefault to
    /// the mapper.
    /// </summary>
    public async Task<AcePersonModel?> GetPersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.GetPerson");

        if (acePersonId is null)
        {
            throw new ArgumentNullException(nameof(acePersonId));
        }

        // The id and the current user context are mapped together as a tuple into the request.
        var request = _mapper.Map<ICredentialHolderRequest>((acePersonId, _userContextProvider.GetUserContext()));

        try
        {
            var response = await _personRequestClient.GetResponse<ICredentialHolderResponse>(request, cancellationToken);

            return _mapper.Map<AcePersonModel>(response.Message.CredentialHolders.FirstOrDefault());
        }
        catch (Exception e)
        {
            // Cancellation is caught here too, so a cancelled read returns null instead of
            // throwing.
            _logger.LogError(e, "Failed to query person data.");

            // It is expected people may not been onboarded and this method may throw an exception.
            return null;
        }
    }

    public async Task<AcePersonModel?> CreatePersonAsync(AcePersonModel model, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Create");

        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        // Only the names come from the model. Class and division are fixed, and the new id comes
        // back in the response.
        var request = new AddPersonRequest()
        {
            FirstName = model.FirstName,
            LastName = model.LastName,
            PersonClassId = EmployeePersonClassId,
            DivisionId = CommonDivisionId,
            UserContext = _userContextProvider.GetUserContext(),
        };

        var response = await _addRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);

        // On success the person is read back by the returned id, so the result reflects what the
        // service stored; it is still null if that read fails. A failed add returns null without a
        // read.
        return response.Message.Success ? await GetPersonAsync(response.Message.Id, cancellationToken) : null;
    }

    public async Task<AcePersonModel?> UpdatePersonAsync(AcePersonModel model, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Update");

        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        // Unlike create, this request sets no DivisionId.
        var request = new UpdatePersonRequest()
        {
            Id = model.Id!,
            FirstName = model.FirstName,
            LastName = model.LastName,
            PersonClassId = EmployeePersonClassId,
            UserContext = _userContextProvider.GetUserContext()
        };

        var response = await _updateRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);

        // Same read-back as create, using the id from the update response.
        return response.Message.Success ? await GetPersonAsync(response.Message.Id, cancellationToken) : null;
    }

    public async Task<bool> DeletePersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Delete");

        // Null, empty or whitespace ids are rejected before any request is sent.
        ArgumentException.ThrowIfNullOrWhiteSpace(acePersonId, nameof(acePersonId));

        var request = new DeletePersonRequest() { Id = acePersonId, UserContext = _userContextProvider.GetUserContext() };
        var response = await _deleteRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);

        // Only the service's success flag is returned; request failures propagate as exceptions.
        return response.Message.Success;
    }
}
