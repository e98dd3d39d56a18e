/*
 * Exposes the signed-in user of the current HTTP request. It offers claim values such as the user
 * name, ids and names, a role derived from role claims, and a culture read from a cookie. The user
 * and request are captured once in the constructor, so values reflect the context when the
 * provider was resolved. Claim-based properties are re-read on each access, while the culture is
 * computed once and kept.
 */
using System.Globalization;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;
using Ixdalin.VALVOZA.Common.Enums;

namespace Ixdalin.VALVOZA.AMS.Integration.Provider
{
    /// <summary>
    /// Enables to access the current user web API request
    /// </summary>
    public sealed class CurrentUserProvider : ICurrentUserProvider
    {
        private readonly ClaimsPrincipal _user;
        private readonly HttpRequest _request;
        private CultureInfo? _language;

        public CurrentUserProvider(IHttpContextAccessor accessor)
        {
            if (accessor == null)
            {
                throw new ArgumentNullException(nameof(accessor));
            }

            // make sure we always have a context
            if (accessor.HttpContext == null)
            {
                // The substitute context holds an identity with no claims, so every claim lookup
                // returns null. It is stored on the accessor, so later reads of
                // accessor.HttpContext see it as well.
                accessor.HttpContext = new DefaultHttpContext()
                {
                    User = new ClaimsPrincipal(new ClaimsIdentity())
                };
            }

            _user = accessor.HttpContext.User;
            _request = accessor.HttpContext.Request;

            Languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each claim property returns the value of the first claim of that type, or null when the
        /// user has none.
        /// </summary>
        [JsonIgnore]
        public string? Username => _user?.FindFirst(f => f.Type == GeneralClaimTypes.UserName)?.Value;

        [JsonIgnore]
        public string? ACEUserID => _user?.FindFirst(f => f.Type == GeneralClaimTypes.UserId)?.Value;

        [JsonIgnore]
        public string? ACEPersonID => _user?.FindFirst(f => f.Type == GeneralClaimTypes.PersonId)?.Value;

        public string? LastName => _user?.FindFirst(f => f.Type == ClaimTypes.Surname)?.Value;

        public string? FirstName => _user?.FindFirst(f => f.Type == ClaimTypes.GivenName)?.Value;

        /// <summary>
        /// UserRole itself is excluded from JSON; the role is serialized under "userRole" as its
        /// enum name, or null.
        /// </summary>
        [JsonProperty("userRole")]
        public string? UserRoleStr => UserRole?.ToString();

        [JsonIgnore]
        public UserRole? UserRole
        {
            get
            {
                // Claim types containing "/mmum" are collected and checked against the known role
                // types in priority order: Administrator, then ControlRoom, then Operator. A user
                // with both operator and administrator claims gets Administrator; none of them
                // gives null.
                var mmumClaims = _user?.FindAll(x => x.Type.Contains("/mmum"))
                    .Select(x => x.Type)
                    .ToArray() ?? Array.Empty<string>();

                return mmumClaims.Contains(MapMultiUserManagementClaimTypes.Administrator)
                    ? VALVOZA.Common.Enums.UserRole.Administrator
                    : mmumClaims.Contains(MapMultiUserManagementClaimTypes.ControlRoom)
                        ? VALVOZA.Common.Enums.UserRole.ControlRoom
                        : mmumClaims.Contains(MapMultiUserManagementClaimTypes.Operator)
                            ? VALVOZA.Common.Enums.UserRole.Operator
                            : null;
            }
        }

        /// <summary>
        /// Case-insensitive map, created empty in the constructor; nothing in this class fills it.
        /// </summary>
        public Dictionary<string, string> Languages { get; }

        [JsonIgnore]
        public CultureInfo Language
        {
            get
            {
                // Computed on first access and reused for the rest of the provider's lifetime.
                if (_language == null)
                {
                    _language = GetLanguage();
                }

                return _language;
            }
        }

        /// <summary>
        /// Defaults to en-US. A non-empty "user-language" cookie replaces it when the runtime
        /// accepts its culture name, so "de-DE" gives de-DE. A name that GetCultureInfo rejects
        /// throws; the exception is swallowed, leaving en-US.
        /// </summary>
        private CultureInfo GetLanguage()
        {
            var language = CultureInfo.GetCultureInfo("en-US");
            if (_request == null)
            {
                return language;
            }

            var userLanguage = _request.Cookies["user-language"];
            if (!string.IsNullOrEmpty(userLanguage))
            {
                try
                {
                    language = CultureInfo.GetCultureInfo(userLanguage);
                }
                catch
                {
                    // no impact
                }
            }

            return language;
        }
    }
}
