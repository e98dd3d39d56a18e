/*
 * Wraps message-broker request/response calls that read, create, update and delete person records,
 * and uses AutoMapper to translate between the contract messages and AcePersonModel. Create and
 * update send their change request and, when the response reports success, re-read the person by
 * the returned id through GetPersonAsync, so callers receive the stored state rather than their
 * input. The current user context is attached to single-person reads and to every write, but not
 * to the bulk read. Error handling differs by method: the bulk read logs and rethrows, the single
 * read logs and returns null, and the writes let request exceptions propagate.
 */
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using Ixdalin.VALVOZA.Models.Persons;
using MassTransit;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Providers;

internal sealed class AceProvider : IAceProvider
{
    /// <summary>
    /// Fixed person class id sent on both create and update; the division id below is sent only on
    /// create, and update sends no division at all.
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
    public AceProvider(ILogger<AceProvider> logger,
                       IMemoryCache memoryCache,
                       IMapper mapper,
                       IRequestClient<ICredentialHolderRequest> personRequestClient,
                       IRequestClient<IBulkCredentialHolderRequest> bulkRequestClient,
                       IRequestClient<AddPersonRequest> addRequestClient,
                       IRequestClient<UpdatePersonRequest> updateRequestClient,
                       IRequestClient<DeletePersonRequest> deleteRequestClient,
                       IUserContextProvider userContextProvider)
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
    /// Returns mapped credential holders for many ids in one broker round trip.
    /// </summary>
    public async Task<IReadOnlyCollection<AcePersonModel>> GetPersonListAsync(IReadOnlyCollection<AcePersonId> acePersonIds, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.GetPersonList");

        // An empty id collection short-circuits to an empty list without sending any request.
        if (acePersonIds.Count is 0)
            return new List<AcePersonModel>();

        // The whole id collection is mapped into a single bulk request.
        var request = _mapper.Map<IBulkCredentialHolderRequest>(acePersonIds);

        try
        {
            var response = await _bulkRequestClient.GetResponse<ICredentialHolderResponse>(request, cancellationToken);

            return _mapper.Map<List<AcePersonModel>>(response.Message.CredentialHolders);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to query person data.");

            // Rethrowing keeps the original stack trace, so bulk-read failures reach the caller,
            // unlike GetPersonAsync, which swallows them.
            throw;
        }
    }

    public async Task<AcePersonModel> GetPersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.GetPerson");
        if (acePersonId is null) 
            throw new ArgumentNullException(nameof(acePersonId));

        // The id and the current user context are mapped together as a tuple into one request.
        var request = _mapper.Map<ICredentialHolderRequest>((acePersonId, _userContextProvider.GetUserContext()));

        try
        {
            var response = await _personRequestClient.GetResponse<ICredentialHolderResponse>(request, cancellationToken);
            // Only the first returned holder is used; an empty holder list makes FirstOrDefault
            // pass null to the mapper.
            var model = _mapper.Map<AcePersonModel>(response.Message.CredentialHolders.FirstOrDefault());
            return model;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to query person data.");
            // Every failure, including timeout and cancellation, becomes null, so callers cannot
            // tell "not found" from "request failed".
            return null;
        }
    }

    public async Task<AcePersonModel> CreatePersonAsync(AcePersonModel model, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Create");
        if (model is null)
            throw new ArgumentNullException(nameof(model));

        // Only first and last name are copied from the model; the class and division come from the
        // constants above.
        var request = new AddPersonRequest
        {
            FirstName = model.FirstName,
            LastName = model.LastName,
            PersonClassId = EmployeePersonClassId,
            DivisionId = CommonDivisionId,
            UserContext = _userContextProvider.GetUserContext()
        };

        // Exceptions from the request client are not caught here and propagate to the caller.
        var response = await _addRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);

        if (response.Message.Success)
        {
            // Re-reading gives the caller the stored record; if this read fails, null is returned
            // even though the add itself succeeded.
            var getResponse = await GetPersonAsync(response.Message.Id, cancellationToken);
            return getResponse;
        }

        // An unsuccessful response yields null rather than an exception.
        return null;
    }

    public async Task<AcePersonModel> UpdatePersonAsync(AcePersonModel model, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Update");

        if (model is null)
            throw new ArgumentNullException(nameof(model));
        // The model's Id selects the record to change; only the names and the fixed class id are
        // sent.
        var request = new UpdatePersonRequest
        {
            Id = model.Id,
            FirstName = model.FirstName,
            LastName = model.LastName,
            PersonClassId = EmployeePersonClassId,
            UserContext = _userContextProvider.GetUserContext()
        };

        var response = await _updateRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);

        if (response.Message.Success)
        {
            // Same re-read as in create, so a failed follow-up read also yields null here.
            var getResponse = await GetPersonAsync(response.Message.Id, cancellationToken);
            return getResponse;
        }

        return null;
    }

    public async Task<bool> DeletePersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Ace.Delete");

        // Both null and empty ids are rejected, and both throw ArgumentNullException.
        if (string.IsNullOrEmpty(acePersonId))
            throw new ArgumentNullException(nameof(acePersonId));

        var request = new DeletePersonRequest
        {
            Id = acePersonId,
            UserContext = _userContextProvider.GetUserContext()
        };

        var response = await _deleteRequestClient.GetResponse<PersonModifiedResponse>(request, cancellationToken);
        // Returns the broker's success flag; request exceptions propagate unhandled.
        return response.Message.Success;
    }
}
