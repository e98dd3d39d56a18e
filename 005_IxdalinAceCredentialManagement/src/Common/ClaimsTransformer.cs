/*
 * Enriches an authenticated principal with account data from the Ace service. The NameIdentifier
 * claim is looked up through GetUserInfoAsync. The returned IDs, names and a role derived from the
 * user's rights are appended to a copy of the existing claims. For administrators,
 * CheckPreviewMode may then swap that role for a configured preview role. The claim types
 * "UserId", "PersonId" and IsActivePreviewMode are the ones CurrentUser reads back.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Microsoft.AspNetCore.Authentication;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public class ClaimsTransformer : IClaimsTransformation
    {
        private readonly IAceService AceService;
        private readonly IConfigurationService ConfigurationService;

        public ClaimsTransformer(IAceService aceService, IConfigurationService configurationService)
        {
            AceService = aceService;
            ConfigurationService = configurationService;
        }

        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {
            var existingClaimsIdentity = (ClaimsIdentity)principal?.Identity;

            var claims = new List<Claim>();

            // All original claims are copied first. A principal without a NameIdentifier claim
            // therefore comes back unchanged, apart from being a new instance with the same
            // authentication type.
            claims.AddRange(principal.Claims);

            var userID = existingClaimsIdentity?.Claims.FirstOrDefault(f => f.Type == ClaimTypes.NameIdentifier)?.Value;
            if (!string.IsNullOrWhiteSpace(userID))
            {
                var resultUserInfo = await AceService.GetUserInfoAsync(userID);
                if (resultUserInfo.ResultCode == ResultCode.ACE_OK)
                {
                    // Null fields become empty strings because a Claim value cannot be null.
                    claims.Add(new Claim("UserId", resultUserInfo.Model.UserID ?? ""));
                    claims.Add(new Claim("PersonId", resultUserInfo.Model.PersonID ?? ""));

                    claims.Add(new Claim(ClaimTypes.GivenName, resultUserInfo.Model.FirstName ?? ""));
                    claims.Add(new Claim(ClaimTypes.Surname, resultUserInfo.Model.LastName ?? ""));
                    if (resultUserInfo.Model.UserRights.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(resultUserInfo.Model.UserID ?? ""))
                        {
                            // A right counts when its ItemID equals the given constant and its
                            // Rights string contains "0". Entries with null Rights never count.
                            var canBeUserEditor = resultUserInfo.Model.UserRights.Any(ur => ur.ItemID == "FF0000080000D103" && ur.Rights?.Contains("0", System.StringComparison.CurrentCultureIgnoreCase) == true);
                            var canBeAdmin = resultUserInfo.Model.UserRights.Any(ur => ur.ItemID == "FF0000080000D102" && ur.Rights?.Contains("0", System.StringComparison.CurrentCultureIgnoreCase) == true);
                            // The admin check comes first, so a user matching both constants gets
                            // only the ACSAdministrator role claim.
                            if (canBeAdmin)
                            {
                                claims.Add(new Claim(ClaimTypes.Role, UserRoleEnum.ACSAdministrator.ToString(), "http://www.w3.org/2001/XMLSchema#string"));
                            }
                            else if (canBeUserEditor)
                            {
                                claims.Add(new Claim(ClaimTypes.Role, UserRoleEnum.Operator.ToString(), "http://www.w3.org/2001/XMLSchema#string"));
                            }

                            await CheckPreviewMode(canBeAdmin, resultUserInfo.Model.UserID, claims);
                        }
                    }
                }
                else
                {
                    // Any result code other than ACE_OK aborts the transformation with the service
                    // errors joined by commas.
                    throw new AceSdkException(string.Join(",", resultUserInfo.Errors));
                }
            }

            return new ClaimsPrincipal(new ClaimsIdentity(claims, existingClaimsIdentity.AuthenticationType));
        }

        /// <summary>
        /// Only administrators are checked, and the user ID is passed as personID. When the
        /// configuration service answers ACE_OK with a model, every role claim in the list is
        /// removed, including ones copied from the original principal. They are replaced by the
        /// model's role name plus an IsActivePreviewMode claim of "1".
        /// </summary>
        private async Task CheckPreviewMode(bool canBeAdmin, string personID, List<Claim> claims)
        {
            if (canBeAdmin)
            {
                var configuration = await ConfigurationService.GetPreviewConfigurationRoleAsync(personID);
                if (configuration.ResultCode == ResultCode.ACE_OK)
                {
                    if (configuration.Model != null)
                    {
                        //remove ACS role
                        claims.RemoveAll(c => c.Type == ClaimTypes.Role);

                        //add preview mode role
                        claims.Add(new Claim(CurrentUser.IsActivePreviewMode, "1"));
                        claims.Add(new Claim(ClaimTypes.Role, configuration.Model.ToString(), "http://www.w3.org/2001/XMLSchema#string"));
                    }
                }
            }
        }
    }
}
