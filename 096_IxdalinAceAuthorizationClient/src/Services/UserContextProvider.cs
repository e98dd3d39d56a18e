/*
 * Injectable wrapper over the GetUserContext extension: it returns null when no HttpContext is
 * current, such as outside a request, and otherwise delegates to the extension, which also returns
 * null when no user name claim is present.
 */
using System;
using Microsoft.AspNetCore.Http;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.Ace.Authorization.Client.Extensions;

namespace Ixdalin.Ace.Authorization.Client.Services
{
    internal sealed class UserContextProvider: IUserContextProvider
    {
        private readonly IHttpContextAccessor _contextAccessor;
        
        public UserContextProvider(IHttpContextAccessor contextAccessor)
        {
            _contextAccessor = contextAccessor ?? throw new ArgumentNullException(nameof(contextAccessor));
        }
        
        public UserContext GetUserContext()
        {
            return _contextAccessor.HttpContext == null ? null : _contextAccessor.GetUserContext();
        }

    }
}
