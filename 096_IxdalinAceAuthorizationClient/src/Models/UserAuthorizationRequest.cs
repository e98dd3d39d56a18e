/*
 * Bus request message for the authorization service.
 */
using System;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization;

namespace Ixdalin.Ace.Authorization.Client.Models
{
    internal class UserAuthorizationRequest : IUserAuthorizationRequest
    {
        public UserAuthorizationRequest(
            string? token = null,
            string? workstationName = null,
            string? appItemId = null)
        {
            // A missing token is replaced with a fresh random GUID string, so AccessToken is never
            // null.
            AccessToken = token ?? Guid.NewGuid().ToString();
            // A null workstation falls back to this process's machine name.
            WorkstationName = workstationName ?? Environment.MachineName;
            AppItemId = appItemId;
        }

        public string AccessToken { get; }

        public string WorkstationName { get; }

        public string? AppItemId { get; }
    }
}
