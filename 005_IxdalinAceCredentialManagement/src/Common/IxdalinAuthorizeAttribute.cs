using Microsoft.AspNetCore.Authorization;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class IxdalinAuthorizeAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// With no roles given, Roles stays unset and any authenticated user passes.
        /// </summary>
        public IxdalinAuthorizeAttribute(params UserRoleEnum[] roles)
        {
            if (roles is null || !roles.Any()) // no roles' restriction
                return;

            // Roles take their enum names and are joined with commas, so names must match the role
            // claim values that ClaimsTransformer adds.
            Roles = string.Join(',', roles.Select(x =>
            {
                return x.ToString();
            }));
        }
    }
}
