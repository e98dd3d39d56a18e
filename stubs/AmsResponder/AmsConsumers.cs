// Stand-in for the Access Management System (AMS) on the message broker: answers the requests that
// VALVOZA's AMS integration (021) sends, from the in-memory AmsDirectory. The licence answer always
// refuses (no licence values): a licence server always refuses.
using Ixdalin.MessageBroker.Contracts.Commands.Events;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using MassTransit;
using LicenseResponse = Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses.LicenseResponse;

namespace Stubs.AmsResponder;

public sealed class AmsConsumers(AmsDirectory directory, Action<string> log) :
    IConsumer<LicenseRequest>,
    IConsumer<ICredentialHolderRequest>,
    IConsumer<IBulkCredentialHolderRequest>,
    IConsumer<AddPersonRequest>,
    IConsumer<UpdatePersonRequest>,
    IConsumer<DeletePersonRequest>,
    IConsumer<PublishEventCommand>
{
    public Task Consume(ConsumeContext<LicenseRequest> context)
    {
        var keys = context.Message.Keys ?? new List<string>();
        log($"licence request [{string.Join(", ", keys)}]: refused, no licence");
        return context.RespondAsync(new LicenseResponse { LicenseValues = directory.GetLicenseValues(keys) });
    }

    public Task Consume(ConsumeContext<ICredentialHolderRequest> context)
    {
        var request = context.Message;
        var offset = int.TryParse(request.PagingRequest?.Cursor, out var cursor) ? cursor : 0;
        var persons = directory.Find(request.CredentialHolderId, request.FirstName, request.LastName, offset,
            request.PagingRequest?.Limit ?? 100);
        log($"credential holders {request.CredentialHolderId ?? request.LastName ?? "*"}: {persons.Count}");
        return context.RespondAsync<ICredentialHolderResponse>(new CredentialHolderResponse { CredentialHolders = persons });
    }

    public Task Consume(ConsumeContext<IBulkCredentialHolderRequest> context)
    {
        var persons = directory.FindMany(context.Message.CredentialHolderIds);
        log($"credential holders (bulk): {persons.Count}");
        return context.RespondAsync<ICredentialHolderResponse>(new CredentialHolderResponse { CredentialHolders = persons });
    }

    public Task Consume(ConsumeContext<AddPersonRequest> context)
    {
        var r = context.Message;
        var (id, errorCode, errorMessage) = directory.Add(r.FirstName, r.LastName, r.DateOfBirth, r.PersonClassId, r.CompanyId, r.DivisionId);
        log($"add person {r.FirstName} {r.LastName}: {id ?? errorMessage}");
        return context.RespondAsync(new PersonModifiedResponse { Id = id, Success = id is not null, ErrorCode = errorCode, ErrorMessage = errorMessage });
    }

    public Task Consume(ConsumeContext<UpdatePersonRequest> context)
    {
        var r = context.Message;
        var (errorCode, errorMessage) = directory.Update(r.Id, r.FirstName, r.LastName, r.DateOfBirth, r.PersonClassId, r.CompanyId);
        log($"update person {r.Id}: {errorMessage ?? "done"}");
        return context.RespondAsync(new PersonModifiedResponse { Id = r.Id, Success = errorCode == 0, ErrorCode = errorCode, ErrorMessage = errorMessage });
    }

    public Task Consume(ConsumeContext<DeletePersonRequest> context)
    {
        var (errorCode, errorMessage) = directory.Delete(context.Message.Id);
        log($"delete person {context.Message.Id}: {errorMessage ?? "done"}");
        return context.RespondAsync(new PersonModifiedResponse { Id = context.Message.Id, Success = errorCode == 0, ErrorCode = errorCode, ErrorMessage = errorMessage });
    }

    /// <summary>Audit trail: AMS keeps the events VALVOZA publishes.</summary>
    public Task Consume(ConsumeContext<PublishEventCommand> context)
    {
        var specification = context.Message.EventSpecification;
        if (specification is not null)
        {
            directory.Record(specification);
            log($"event {specification.EventTypeId} by {specification.UserName}");
        }

        return Task.CompletedTask;
    }

    private sealed class CredentialHolderResponse : ICredentialHolderResponse
    {
        public IList<CredentialHolder> CredentialHolders { get; init; }
    }
}
