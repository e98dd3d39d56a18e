/*
 * Enriches an authenticated principal with claims and granted divisions from the authorization
 * service through a MassTransit request client. TransformAsync builds a request from the bearer
 * token, the caller's workstation name (resolved through IWorkstationNameResolver) and the host
 * application name. It then awaits one of two response types, and on success HandleOkResponse
 * attaches a new ClaimsIdentity. Errors are logged and rethrown. DnsResolver is the IDnsResolver
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.Ace.Authorization.Client.Models;
using MassTransit;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using IAuthorizationResponse = Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization.IUserAuthorizationResponse;
using IAuthorizationRequest = Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization.IUserAuthorizationRequest;
using IErrorResponse = Ixdalin.MessageBroker.Contracts.RequestResponse.IErrorResponse;

namespace Ixdalin.Ace.Authorization.Client.Services
{
    internal sealed class ClaimsTransformation : IClaimsTransformation
    {
        private readonly ILogger<ClaimsTransformation> _logger;
        private readonly IRequestClient<IAuthorizationRequest> _requestClient;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IHostEnvironment _hostEnvironment;
        private readonly IWorkstationNameResolver _workstationNameResolver;

        public ClaimsTransformation(
            ILogger<ClaimsTransformation> logger,
            IRequestClient<IAuthorizationRequest> requestClient,
            IHttpContextAccessor httpContextAccessor,
            IHostEnvironment hostEnvironment,
            IWorkstationNameResolver workstationNameResolver)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _requestClient = requestClient ?? throw new ArgumentNullException(nameof(requestClient));
            _httpContextAccessor = httpContextAccessor ?? throw new ArgumentNullException(nameof(httpContextAccessor));
            _hostEnvironment = hostEnvironment ?? throw new ArgumentNullException(nameof(hostEnvironment));
            _workstationNameResolver = workstationNameResolver ?? throw new ArgumentNullException(nameof(workstationNameResolver));
        }

        /// <summary>
        /// ASP.NET Core may call this more than once per request. The HasIxdalinClaim check makes
        /// later calls return the principal without sending another bus request.
        /// </summary>
        public async Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
        {
            _logger.LogInformation("Middleware: TransformAsync invoked.");

            // Anonymous principals skip the service call and are returned unchanged.
            if (principal.Identity.IsAuthenticated && !principal.HasIxdalinClaim())
            {
                _logger.LogDebug("Middleware: Fetching Ixdalin claims from Authorization service...");
                try
                {
                    // This is null when the Authorization header is absent or malformed; the
                    // request then carries a random GUID instead.
                    var token = _httpContextAccessor.HttpContext.AccessToken();
                    var remoteAddress = _httpContextAccessor.HttpContext?.Connection?.RemoteIpAddress?.ToString();
                    // A missing remote address yields a null name, and the request falls back to
                    // Environment.MachineName.
                    var workstation = _workstationNameResolver.GetHostName(remoteAddress);
                    var appItemId = _hostEnvironment?.ApplicationName;
                    var request = new UserAuthorizationRequest(token, workstation, appItemId);
                    // Only one of the two tasks completes successfully (the other is cancelled), so
                    // whichever succeeded decides between the success and error branches.
                    var (response, fault) = await _requestClient.GetResponse<IAuthorizationResponse, IErrorResponse>(request);

                    if (response.IsCompletedSuccessfully)
                    {
                        HandleOkResponse(principal, (await response).Message);
                    }
                    else if (fault.IsCompletedSuccessfully)
                    {
                        // A service error reply becomes an exception carrying its ErrorMessage,
                        // which is caught below, logged and rethrown.
                        throw new InvalidOperationException((await fault).Message.ErrorMessage);
                    }
                    else
                    {
                        throw new InvalidOperationException($"Middleware: Unknown Response type from Authorization service.");
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError("Middleware: " + ex.Message, ex);
                    // A bare throw keeps the stack trace and lets the failure reach the
                    // authentication pipeline instead of returning an unenriched principal.
                    throw;
                }
            }

            return principal;
        }

        /// <summary>
        /// Collects new claims into one list and attaches them as a single extra identity; the
        /// principal's existing identities are not modified.
        /// </summary>
        private void HandleOkResponse(ClaimsPrincipal principal, IAuthorizationResponse response)
        {
            var userClaims = response.UserContext.Claims;
            var claims = new List<Claim>();
            foreach (var userClaim in userClaims)
            {
                // A service claim is skipped if the principal already has any claim of that type,
                // whatever its value; only the principal is checked, so two service claims of a
                // new type are both added.
                if (!principal.HasClaim(c => c.Type == userClaim.Type))
                {
                    claims.Add(new Claim(userClaim.Type, userClaim.Value));
                }
            }
                 
            var grantedDivisions = response.UserContext.GrantedDivisions;
            foreach (var division in grantedDivisions)
            {
                // Example: key 3 and value abc give 3,'abc', the same form that
                // HasIxdalinDivisionClaim and GetUserDivisions split on the comma.
                var value = $"{division.Key},'{division.Value}'";
                if (!principal.HasIxdalinDivisionClaim(value))
                { 
                    claims.Add(new Claim(GeneralClaimTypes.GrantedDivision, value));
                }
            }
                
            _logger.LogInformation($"Middleware: Found Ixdalin user claims: {userClaims.Count}; Divisions: {grantedDivisions.Count}.");

            // The identity has no authentication type, so it reports IsAuthenticated as false,
            // while principal.Identity still returns the earlier identity.
            principal.AddIdentity(new ClaimsIdentity(claims));
        }
    }

    /// <summary>
    /// Wraps Dns.GetHostEntry behind IDnsResolver so WorkstationNameResolver depends only on the
    /// interface; lookup errors propagate to the caller.
    /// </summary>
    internal sealed class DnsResolver : IDnsResolver
    {
        public System.Net.IPHostEntry GetHostEntry(string ipAddress)
        {
            return System.Net.Dns.GetHostEntry(ipAddress);
        }
    }
}
