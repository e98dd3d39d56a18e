/*
 * Request to delete a Valvoza user, identified by a settable PersonId string.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    public interface IValvozaUserDeleteRequest : IRequest
    {
        string PersonId { get; set; }
    }
}
