using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    /// <summary>
    /// Asks for credential holders by id or by name, company and person class, a page at a time.
    /// </summary>
    public interface ICredentialHolderRequest : IRequest
    {
        string CredentialHolderId { get; }

        string FirstName { get; }

        string LastName { get; }

        string CompanyName { get; }

        PersonClassType? PersonClassType { get; }

        PagingRequest PagingRequest { get; }

        UserContext UserContext { get; }
    }
}
