/*
 * Empty SignalR hub that adds nothing to the base Hub class.
 */
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.CredentialManagement.Common.Hubs
{
    public class PersonHub : Hub
    {
        public PersonHub() { }
    }
}
