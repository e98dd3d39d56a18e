/*
 * Request for several credential holders by id and company name. Nullable flags choose whether
 * credentials and PersClassNavigation are included.
 */
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders
{
    public interface IBulkCredentialHolderRequest : IRequest
    {
        IEnumerable<string> CredentialHolderIds { get; }

        string CompanyName { get; }

        bool? IncludeCredentials { get; }

        bool? IncludePersClassNavigation { get; }
    }
}
