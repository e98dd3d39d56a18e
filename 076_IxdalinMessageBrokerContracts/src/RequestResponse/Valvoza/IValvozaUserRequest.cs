/*
 * Request for one Valvoza user, identified by a settable PersonId string.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    public interface IValvozaUserRequest : IRequest
    {
        string PersonId { get; set; }
    }
}
