/*
 * SignalR hub with no methods of its own; the sync worker broadcasts to its clients through the
 * hub context.
 */
using Microsoft.AspNetCore.SignalR;

namespace Ixdalin.Ace.VisitorManagement.Common.Hubs
{
    public class VisitHub : Hub
    {
        public VisitHub()
        {
        }
    }
}
