/*
 * Builds a UserContext payload from the current request's principal. The user name is the first
 * non-empty of three identifier claims, the workstation name comes from reverse DNS of the remote
 * address, every claim is copied into payload claims, and granted divisions are parsed into a
 * key-to-value map. Returns null when the accessor or principal is null or no user name is found.
 * Unlike WorkstationNameResolver, it calls Dns directly, keeps the full host name without trimming
 * at the first dot, and caches nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Http;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Factories;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;
using System.Security.Claims;
using Claim = System.Security.Claims.Claim;

namespace Ixdalin.Ace.Authorization.Client.Extensions
{
    public static class HttpContextAccessorExtensions
    {
        public static UserContext GetUserContext(this IHttpContextAccessor contextAccessor)
        {
            if (contextAccessor == null)
            {
                return null;
            }

            var httpContextClaimsPrincipal = contextAccessor.HttpContext.User;
            if (httpContextClaimsPrincipal == null)
            {
                return null;
            }

            var userName = GetUserName(contextAccessor.HttpContext?.User);
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }

            string workstationName = null;

            // With no remote address, workstationName stays null in the resulting context.
            if (contextAccessor.HttpContext.Connection?.RemoteIpAddress != null)
            {
                var ipPAdress = contextAccessor.HttpContext.Connection?.RemoteIpAddress.ToString();
                // When the reverse lookup fails, the IP text itself becomes the workstation name.
                workstationName = GetHostName(ipPAdress) ?? ipPAdress;
            }

            var grantedDivisions = GetUserDivisions(httpContextClaimsPrincipal);

            // All claims are copied, including the granted-division claims already summarized in
            // grantedDivisions.
            var claims = httpContextClaimsPrincipal.Claims
                .Select(x => ClaimsFactory.CreateClaim(x.Type, x.Value))
                .ToList();

            return UserContextFactory.CreateUserContext(userName, workstationName, claims, grantedDivisions);
        }

        private static string GetHostName(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }

            try
            {
                // A blocking reverse lookup runs on every call; any exception becomes null so the
                // caller falls back to the address.
                var entry = Dns.GetHostEntry(ipAddress);
                
                return entry.HostName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static IDictionary<string, string> GetUserDivisions(ClaimsPrincipal principal)
        {
            var divisions = principal.Claims.Where(x => x.Type == GeneralClaimTypes.GrantedDivision).ToList();

            if (divisions.Count == 0)
            {
                return new Dictionary<string, string>();
            }

            // Each value is split at commas and keyed by its first part, e.g. 3,'abc' gives key 3
            // and value 'abc' with its quotes kept.
            return divisions.Select(e => e.Value.Split(','))
                .ToDictionary(x => x[0], y => y[1]);
        }

        private static string GetUserName(ClaimsPrincipal principal)
        {
            if (principal == null)
            {
                return null;
            }

            // Identity server can return 'sub' or 'NameIdentifier' depending on implementation
            // Implicit token returns 'client_id'
            var userName = principal.FindFirst("sub")?.Value;

            if (!string.IsNullOrEmpty(userName))
            {
                return userName;
            }

            userName =
                principal.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier")?.Value;

            if (!string.IsNullOrEmpty(userName))
            {
                return userName;
            }

            return principal.FindFirst("client_id")?.Value;
        }
    }
}
