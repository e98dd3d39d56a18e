/*
 * Limits endpoints tagged BackChannel so that they match only requests arriving on the configured
 * back channel port. The port is read once, in the constructor, from the
 * HttpServer:Endpoints:BackChannel section. AppliesToEndpoints keeps the policy out of matching
 * when no port is configured, when dynamic endpoints are present, or when no endpoint carries
 * segment metadata. When it does apply, ApplyAsync invalidates BackChannel candidates whose
 * connection local port differs and leaves FrontChannel and untagged endpoints untouched.
 */
namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Routing;
    using Microsoft.AspNetCore.Routing.Matching;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// Matcher Policy for Api segments.
    /// </summary>
    public sealed class ApiSegmentMatcherPolicy : MatcherPolicy, IEndpointSelectorPolicy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiSegmentMatcherPolicy"/> class.
        /// </summary>
        /// <param name="configuration">Configuration instance.</param>
        public ApiSegmentMatcherPolicy(IConfiguration configuration)
        {
            ArgumentNullException.ThrowIfNull(configuration);
            // Resolved once and stored in a get-only property, so every request is compared
            // against this value for the lifetime of the instance.
            this.BackChannelPort = GetBackChannelPort(configuration);
        }

        /// <inheritdoc/>
        public override int Order => 100;

        /// <summary>
        /// Gets the back channel port.
        /// </summary>
        public int? BackChannelPort { get; }

        /// <inheritdoc/>
        public bool AppliesToEndpoints(IReadOnlyList<Endpoint> endpoints)
        {
            ArgumentNullException.ThrowIfNull(endpoints);

            // Returning false means routing never calls ApplyAsync for this endpoint set. All
            // three conditions must hold.
            return
                    this.BackChannelPort != null
                 && !ContainsDynamicEndpoints(endpoints)
                 && endpoints.Any(endpoint => endpoint.Metadata.GetMetadata<IApiSegmentMetadata>() != null);
        }

        /// <inheritdoc/>
        public Task ApplyAsync(HttpContext httpContext, CandidateSet candidates)
        {
            ArgumentNullException.ThrowIfNull(httpContext);
            ArgumentNullException.ThrowIfNull(candidates);

            for (var i = 0; i < candidates.Count; i++)
            {
                // Candidates already rejected by earlier policies or constraints are skipped.
                if (candidates.IsValidCandidate(i))
                {
                    // A null port means no back channel is configured, so no candidate is
                    // restricted.
                    if (this.BackChannelPort != null)
                    {
                        IApiSegmentMetadata? metadata;
                        metadata = candidates[i].Endpoint.Metadata.GetMetadata<IApiSegmentMetadata>();
                        if ((metadata != null)
                            &&
                            (metadata.Segment == ApiSegment.BackChannel))
                        {
                            // Example: the back channel port is 5001 and a request arrives on
                            // local port 443. The BackChannel candidate is invalidated, so routing
                            // cannot select it for that request.
                            if (httpContext.Connection.LocalPort != this.BackChannelPort.Value)
                            {
                                candidates.SetValidity(i, false);
                            }
                        }
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Get back channel port.
        /// </summary>
        /// <param name="configuration">Configuration details.</param>
        /// <returns>Port number.</returns>
        private static int? GetBackChannelPort(IConfiguration configuration)
        {
            var section = configuration.GetSection("HttpServer:Endpoints:BackChannel");

            if (section == null)
            {
                return null;
            }

            var config = new EndpointConfiguration();
            section.Bind(config);
            // If the section is absent or has no Port key, binding leaves Port null, and that null
            // disables the policy.
            return config.Port;
        }
    }
}
