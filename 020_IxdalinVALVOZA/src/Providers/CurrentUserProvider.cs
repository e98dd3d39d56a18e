/*
 * Exposes the current HTTP request's user claims as typed properties and resolves a display
 * culture from a request cookie. The constructor captures the user and the request once. When no
 * HttpContext exists, it installs an empty one, so claim lookups return null or empty results
 * instead of throwing. The culture is computed lazily and cached per instance. JSON attributes
 * control serialization: the role is written as "userRole" text, while the claim-derived ids and
 * the culture are excluded.
 */
using Ixdalin.VALVOZA.Common.Enums;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Globalization;
using System.Security.Claims;

namespace Ixdalin.VALVOZA.Providers;

internal sealed class CurrentUserProvider : ICurrentUserProvider
{
    private readonly ClaimsPrincipal _user;
    private readonly HttpRequest _request;
    private CultureInfo _language;

    public CurrentUserProvider(IHttpContextAccessor accessor)
    {
        if (accessor is null)
        {
            throw new ArgumentNullException(nameof(accessor));
        }

        // The fallback context is stored on the accessor itself, so later readers of the accessor
        // in the same flow see it too.
        accessor.HttpContext ??= new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(Array.Empty<Claim>()))
        };

        _user = accessor.HttpContext.User;
        _request = accessor.HttpContext.Request;

        Languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    [JsonIgnore]
    public string Username => _user?.FindFirst(f => f.Type == "http://boschsecurity.com/claims/username")?.Value;

    [JsonIgnore]
    public string ACEUserID => _user?.FindFirst(f => f.Type == "http://boschsecurity.com/claims/userid")?.Value;

    [JsonIgnore]
    public string ACEPersonID => _user?.FindFirst(f => f.Type == "http://boschsecurity.com/claims/personid")?.Value;

    public string LastName =>
        _user?.FindFirst(f => f.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname")
            ?.Value;

    public string FirstName =>
        _user?.FindFirst(f => f.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname")
            ?.Value;
    /// <summary>
    /// Collects every granted-division claim value in claim order; with no such claims the list is
    /// empty.
    /// </summary>
    public IReadOnlyList<string> Divisions => _user.FindAll(f => f.Type == "http://boschsecurity.com/claims/granteddivision").Select(x => x.Value).ToList();

    [JsonProperty("userRole")]
    public string UserRoleStr => UserRole?.ToString();
    [JsonIgnore]
    public UserRole? UserRole => _user?.FindAll(x => x.Type.Contains("/mmum")).Select(x => x.Type).ToArray() switch
    {
        null => null,
        var r when r.Contains("http://boschsecurity.com/claims/mmum_administrator") => Common.Enums.UserRole.Administrator,
        var r when r.Contains("http://boschsecurity.com/claims/mmum_controlroom") => Common.Enums.UserRole.ControlRoom,
        var r when r.Contains("http://boschsecurity.com/claims/mmum_operator") => Common.Enums.UserRole.Operator,
        _ => null
    };
    /// <summary>
    /// Case-insensitive map created empty; nothing in this class fills it.
    /// </summary>
    public Dictionary<string, string> Languages { get; }

    [JsonIgnore]
    public CultureInfo Language
    {
        get
        {
            // Computed on first access and then reused for the lifetime of this instance.
            if (_language == null)
            {
                _language = GetLanguage();
            }

            return _language;
        }
    }

    private CultureInfo GetLanguage()
    {
        var defaultForLang = CultureInfo.GetCultureInfo("en-US");

        if (_request is null)
            return defaultForLang;

        // A culture name from the "user-language" cookie overrides the en-US default.
        var lang = _request.Cookies["user-language"];

        if (!string.IsNullOrEmpty(lang))
        {
            try
            {
                // A name that GetCultureInfo rejects throws; the empty catch swallows that, and
                // en-US is kept.
                defaultForLang = CultureInfo.GetCultureInfo(lang);
            }
            catch
            {
            }
        }

        return defaultForLang;
    }
}
