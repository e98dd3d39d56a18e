using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.ACAuthApproval
{
    /// <summary>
    /// Interface to create a request for AC Authorization assignment.
    /// </summary>
    public interface IRequestACAuthAssignmentRequest : IRequest
    {
        /// <summary>
        /// The person the listed authorization ids are requested for. The ids returned by this
        /// request are what approve, decline and retract act on.
        /// </summary>
        string PersonId { get; set; }

        /// <summary>
        /// Gets or Sets the card requests.
        /// </summary>
        List<string> AuthorizationIds { get; set; }

        /// <summary>
        /// Gets or sets Name of the requestor.
        /// </summary>
        string OperatorName { get; set; }
    }
}
