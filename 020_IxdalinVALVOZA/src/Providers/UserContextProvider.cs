/*
 * Gives callers the user context of the current HTTP request, or null when there is no active
 * request to read it from.
 */
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Microsoft.AspNetCore.Http;
using System;

namespace Ixdalin.VALVOZA.Providers
{
    public sealed class UserContextProvider : IUserContextProvider
    {
        private readonly IHttpContextAccessor _contextAccessor;

        public UserContextProvider(IHttpContextAccessor contextAccessor)
        {
            _contextAccessor = contextAccessor ?? throw new ArgumentNullException(nameof(contextAccessor));
        }

        public UserContext GetUserContext()
        {
            // Returning null here keeps GetUserContext from reading a context that does not exist.
            if (_contextAccessor.HttpContext is null)
            {
                return null;
            }

            return _contextAccessor.GetUserContext();
        }
    }
}
