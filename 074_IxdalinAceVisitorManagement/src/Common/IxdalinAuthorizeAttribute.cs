/*
 * Lets role-based authorization be declared with enum values.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Microsoft.AspNetCore.Authorization;

#nullable enable
namespace Ixdalin.Ace.VisitorManagement.Common;

public class IxdalinAuthorizeAttribute : AuthorizeAttribute
{
    public IxdalinAuthorizeAttribute(params UserRoleEnum[] userRoles)
    {
        // With no roles, Roles stays unset and any authenticated user passes; two roles become
        // their enum names joined by a comma.
        if (userRoles != null && userRoles.Length != 0)
        {
            Roles = string.Join(',', userRoles.Select(x => x.ToString()));
        }
    }

}
