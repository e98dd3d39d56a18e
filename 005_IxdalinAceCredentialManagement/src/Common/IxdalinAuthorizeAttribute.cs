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

            // Roles are the names of the role claims that ClaimsTransformer adds (ACSAdministrator,
            // Operator) whose flags include an asked role, joined with commas.
            Roles = string.Join(',', roles.SelectMany(x =>
            {
                return new[] { UserRoleEnum.ACSAdministrator, UserRoleEnum.Operator }.Where(claimRole => claimRole.HasFlag(x)).Select(claimRole => claimRole.ToString());
            }).Distinct());
        }
    }
}
