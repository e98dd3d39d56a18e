using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Json.Serialization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    /// <summary>
    /// Authorized user information, read from the claims of the user's token (identity server):
    /// the name identifier is the ACE logon name; "UserId"/"PersonId" the ACE user and person;
    /// the role claim a <see cref="UserRoleEnum"/> name; "AceApiError" an error of the ACE user
    /// lookup; "IsActivePreviewMode" = "1" the administrator's preview of another role.
    /// </summary>
    public class CurrentUser
    {
        public const string PersonIDClaim = "PersonId";
        public const string UserIDClaim = "UserId";
        public const string AceApiErrorClaim = "AceApiError";
        public const string IsActivePreviewMode = "IsActivePreviewMode";

        private readonly ClaimsPrincipal user;

        public CurrentUser(ClaimsPrincipal user)
        {
            this.user = user;
            ConfigurationSystem = new CurrentUserConfigurationSystem();
            Languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        private string ClaimValue(string type) => user?.Claims?.FirstOrDefault(f => f.Type == type)?.Value;

        /// <summary>
        /// A user counts as authorized when a non-empty NameIdentifier claim is present.
        /// </summary>
        public bool IsAuthorized { get => !string.IsNullOrEmpty(Username); }

        [JsonIgnore]
        public string Username { get => ClaimValue(ClaimTypes.NameIdentifier); }

        [JsonIgnore]
        public string ACEUserID { get => ClaimValue(UserIDClaim); }

        [JsonIgnore]
        public string ACEPersonID { get => ClaimValue(PersonIDClaim); }

        [JsonIgnore]
        public bool IsAceApiError { get => !string.IsNullOrEmpty(AceApiError); }

        [JsonIgnore]
        public string AceApiError { get => ClaimValue(AceApiErrorClaim); }

        public string LastName { get => ClaimValue(ClaimTypes.Surname); }
        public string FirstName { get => ClaimValue(ClaimTypes.GivenName); }

        [JsonPropertyName("userRole")]
        public string UserRoleStr { get => UserRole?.ToString(); }

        [JsonIgnore]
        public UserRoleEnum? UserRole
        {
            get
            {
                // Role claims that are not enum names are ignored; of several, the lowest value wins.
                var roleClaims = user?.FindAll(x => x.Type == ClaimTypes.Role)?.Select(x => x.Value).ToList();
                if (roleClaims == null || !roleClaims.Any(c => Enum.IsDefined(typeof(UserRoleEnum), c)))
                    return null;

                return roleClaims
                    .Where(c => Enum.IsDefined(typeof(UserRoleEnum), c))
                    .Select(a => Enum.Parse<UserRoleEnum>(a))
                    .OrderBy(x => (int)x)
                    .First();
            }
        }

        public bool IsActivePreview { get => ClaimValue(IsActivePreviewMode) == "1"; }

        /// <summary>
        /// Checks if a specific mobile access API action is permitted by a "scope" claim.
        /// </summary>
        public bool CheckMobileAccessScope(string scope)
        {
            if (string.IsNullOrEmpty(scope))
                return false;
            return user?.Claims?.Any(f => f.Type == "scope" && f.Value.Split(' ').Contains(scope)) ?? false;
        }

        /// <summary>
        /// The ACE user ID while preview mode is active, else an empty string.
        /// </summary>
        [JsonIgnore]
        public string IsPreviewUserID { get => IsActivePreview ? ACEUserID : ""; }

        public CurrentUserConfigurationSystem ConfigurationSystem { get; }

        public Dictionary<string, string> Languages { get; }

        public int StartoverTimeoutAskSeconds { get; set; }

        public int StartoverTimeoutResetSeconds { get; set; }

        public int MaximumUploadFileSizeBytes { get; set; }

        public string MobileAccessBackend { get; set; }

        public bool IsMobileAccessEnabled { get; set; }
    }
}
