/*
 * Reads the username as the value of the principal's first name-identifier claim, or null when the
 * principal or that claim is absent.
 */
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Access.MobileAccessBackend.Common;

public class CurrentUser(ClaimsPrincipal user)
{
    private readonly ClaimsPrincipal _user = user;

    public string Username => _user?.Claims.FirstOrDefault(f =>
            f.Type == ClaimTypes.NameIdentifier)
        ?.Value;
}
