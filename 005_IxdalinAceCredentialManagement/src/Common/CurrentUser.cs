/*
 * Exposes the signed-in user's identity, role and preview state alongside settable per-user
 * settings. It reads claims of the wrapped ClaimsPrincipal on every property access, and the claim
 * names it reads are those ClaimsTransformer writes. A null principal makes each claim-based
 * property return null, false or an empty string. Properties marked JsonIgnore stay out of
 * serialized output, while the role is serialized as "userRole".
 */
using System.Linq;
using System.Collections.Generic;
using System.Security.Claims;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System.Text.Json.Serialization;
using System;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    /// <summary>
    /// Authorized user information class 
    /// </summary>
    public class CurrentUser
    {
        public const string PersonIDClaim = "PersonId";
        public const string UserIDClaim = "UserId";
        public const string IsActivePreviewMode = "IsActivePreviewMode";

        private ClaimsPrincipal user;

        public CurrentUser(ClaimsPrincipal user)
        {
            this.user = user;
            // Created here so the get-only ConfigurationSystem and Languages are never null.
            // Languages matches keys without regard to case.
            ConfigurationSystem = new CurrentUserConfigurationSystem();
            Languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True exactly when a non-empty NameIdentifier claim is present.
        /// </summary>
        public bool IsAuthorized { get => !string.IsNullOrEmpty(Username); }

        [JsonIgnore]
        public string Username
        {
            get
            {
                return user?.Claims?.FirstOrDefault(f => f.Type == ClaimTypes.NameIdentifier)?.Value;
            }
        }

        [JsonIgnore]
        public string ACEUserID
        {
            get
            {
                return user?.Claims?.FirstOrDefault(f => f.Type == UserIDClaim)?.Value;
            }
        }

        [JsonIgnore]
        public string ACEPersonID
        {
            get
            {
                return user?.Claims?.FirstOrDefault(f => f.Type == PersonIDClaim)?.Value;
            }
        }

        public string LastName { get => user?.Claims?.FirstOrDefault(f => f.Type == ClaimTypes.Surname)?.Value; }
        public string FirstName { get => user?.Claims?.FirstOrDefault(f => f.Type == ClaimTypes.GivenName)?.Value; }

        [JsonPropertyName("userRole")]
        public string UserRoleStr { get => UserRole?.ToString(); }

        [JsonIgnore]
        public UserRoleEnum? UserRole
        {
            get
            {
                // A missing principal and a principal with no role claims both give null here.
                var roleClaims = user?.FindAll(x => x.Type == ClaimTypes.Role)?.Select(x => x.Value).ToList();
                if (roleClaims == null || !roleClaims.Any())
                    return null;

                // Keeps claims that exactly name a UserRoleEnum member and returns the one with
                // the lowest numeric value. When role claims exist but none matches,
                // FirstOrDefault yields the enum's zero value rather than null.
                return roleClaims
                    .Where(c => Enum.IsDefined(typeof(UserRoleEnum), c))
                    .Select(a => Enum.Parse<UserRoleEnum>(a))
                    .OrderBy(x => (int)x)
                    .FirstOrDefault();
            }
        }

        public bool IsActivePreview
        {
            get
            {
                var isActivePreviewTokrn = user?.Claims?.FirstOrDefault(f => f.Type == IsActivePreviewMode)?.Value;
                // Only the exact value "1", as set by ClaimsTransformer, counts as active.
                return isActivePreviewTokrn == "1";
            }
        }

        /// <summary>
        /// Checks if a specific mobile access API action is permitted by the claim
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool CheckMobileAccessScope(string scope)
        {
            if (!string.IsNullOrEmpty(scope))
            {
                // Requires a "scope" claim whose value equals the requested scope exactly. A null
                // or empty scope is always denied.
                return user?.Claims?.Any(f => f.Type == "scope" && f.Value == scope) ?? false;
            }
            else
            {
                return false;
            }
        }

        [JsonIgnore]
        public string IsPreviewUserID
        {
            get
            {
                // Outside preview mode the result is an empty string, even when a user ID claim
                // exists.
                if (!IsActivePreview)
                {
                    return "";
                }
                return ACEUserID;
            }
        }

        public CurrentUserConfigurationSystem ConfigurationSystem { get; }

        public Dictionary<string, string> Languages { get; }

        public int StartoverTimeoutAskSeconds { get; set; }

        public int StartoverTimeoutResetSeconds { get; set; }

        public int MaximumUploadFileSizeBytes { get; set; }

        public string MobileAccessBackend { get; set; }

        public bool IsMobileAccessEnabled { get; set; }
    }
}
