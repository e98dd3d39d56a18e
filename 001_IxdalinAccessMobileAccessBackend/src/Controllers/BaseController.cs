using System.Security.Claims;
using Ixdalin.Access.MobileAccessBackend.Common;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Access.MobileAccessBackend.Controllers;

/// <summary>
/// Base class of the API controllers: the controller's logger and the calling user.
/// </summary>
public abstract class BaseController<T>(ILogger<T> logger, ClaimsPrincipal user) : ControllerBase
{
    protected ILogger<T> Logger { get; } = logger;

    /// <summary>
    /// The user of the current request, from its token's claims.
    /// </summary>
    protected CurrentUser CurrentUserInfo { get; } = new CurrentUser(user);
}
