/*
 * Checks a JWT issuer against the configured valid issuers, also accepting short-host forms of
 * dotted issuer URIs. It returns the issuer unchanged or throws
 * SecurityTokenInvalidIssuerException.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;

namespace Ixdalin.Ace.CredentialManagement.Common
{
    public static class IssuerValidator
    {
        public static string ValidateIssuer(string issuer, SecurityToken securityToken, TokenValidationParameters validationParameters)
        {
            // A null token and a token of another type both end here.
            if (null == securityToken as JwtSecurityToken)
                throw new ArgumentNullException(nameof(securityToken),
                   $"{nameof(securityToken)} cannot be null.");

            if (null == validationParameters)
                throw new ArgumentNullException(nameof(validationParameters),
                    $"{nameof(validationParameters)} cannot be null.");

            var validIssuers = new List<string>();

            if (null != validationParameters.ValidIssuers)
            {
                foreach(var item in validationParameters.ValidIssuers)
                {
                    validIssuers.Add(item);

                    if (item.IndexOf('.') != -1)
                    {
                        try
                        {
                            var url = new Uri(item);
                            var nameandport = url.Host.Remove(url.Host.IndexOf('.'));
                            validIssuers.Add($"{url.Scheme}://{nameandport}{url.AbsolutePath}".TrimEnd('/'));
                            validIssuers.Add($"{url.Scheme}://{nameandport}:{url.Port}{url.AbsolutePath}".TrimEnd('/'));
                        }
                        catch { }

                    }
                }
            }
            if (null != validationParameters.ValidIssuer)
                validIssuers.Add(validationParameters.ValidIssuer);

            // The comparison is exact and case-sensitive. The original entries keep any trailing
            // slash, while the added forms do not.
            if (!validIssuers.Contains(issuer))
            {
                throw new SecurityTokenInvalidIssuerException("Issuer does not match any of the valid issuers provided for this application.");
            }

            return issuer;
        }
    }
}
