/*
 * Declares an asynchronous lookup of an access token string for a given management server id.
 */
using System;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public interface IAuthenticationTokenServiceClient
    {
        Task<string> GetAccessTokenForManagementServerAsync(Guid managementServerId);
    }
}
