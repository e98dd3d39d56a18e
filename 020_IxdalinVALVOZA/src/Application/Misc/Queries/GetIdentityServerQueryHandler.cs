/*
 * Builds the client-side identity-provider settings for a parameterless MediatR query from two
 * option sections. The authority is the only value that is validated. When it is blank, the
 * handler logs an error and returns a failure wrapping AuthorityConfigurationMissingException.
 * Otherwise the provider settings are copied across, and three callback addresses are built from
 * the client app's scheme, host and port.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Ixdalin.VALVOZA.Application.Exceptions;
using Ixdalin.VALVOZA.Common.Models ;
using Ixdalin.VALVOZA.Models;
using MediatR;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.Misc.Queries;

[EmptyMediatorRequest]
internal sealed record GetIdentityServerQuery : IRequest<ResultModel<IdentityServerModel>>;

internal sealed class GetIdentityServerQueryHandler :
    IRequestHandler<GetIdentityServerQuery, ResultModel<IdentityServerModel>>
{
    private readonly ILogger<GetIdentityServerQueryHandler> _logger;
    /// <summary>
    /// IOptionsSnapshot computes the options once per request scope, so reloaded configuration is
    /// picked up by later requests.
    /// </summary>
    private readonly IOptionsSnapshot<IdentityProviderOptions> _identityProviderOptions;
    private readonly IOptionsSnapshot<ClientAppOptions> _clientAppOptions;

    public GetIdentityServerQueryHandler(
        ILogger<GetIdentityServerQueryHandler> logger,
        IOptionsSnapshot<IdentityProviderOptions> identityProviderOptions,
         IOptionsSnapshot<ClientAppOptions> clientAppOptions)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _identityProviderOptions = identityProviderOptions ?? throw new ArgumentNullException(nameof(identityProviderOptions));
        _clientAppOptions = clientAppOptions ?? throw new ArgumentNullException(nameof(clientAppOptions));
    }

    public Task<ResultModel<IdentityServerModel>> Handle(GetIdentityServerQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        var idp = _identityProviderOptions.Value;

        var clientAppOptions = _clientAppOptions.Value;

        // A null, empty or whitespace-only authority fails here. The informational log further
        // down is written only on the success path.
        if (string.IsNullOrWhiteSpace(idp.Authority))
        {
            _logger.LogError("Authority URL is not defined.");
            return Task.FromResult(ResultModel<IdentityServerModel>.FailureModelResult(new AuthorityConfigurationMissingException()));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetIdentityServerQueryHandler));

        IdentityServerModel identityServerModel = new()
        {
            authority = idp.Authority,
            client_id = idp.ClientId,
            redirect_uri = $"{clientAppOptions.Scheme}://{clientAppOptions.Host}:{clientAppOptions.Port}/signin",
            response_type = idp.ResponseType,
            scope = idp.Scope,
            post_logout_redirect_uri = $"{clientAppOptions.Scheme}://{clientAppOptions.Host}:{clientAppOptions.Port}/signout",
            automaticSilentRenew = idp.AutomaticSilentRenew,
            monitorSession = idp.MonitorSession,
            silent_redirect_uri = $"{clientAppOptions.Scheme}://{clientAppOptions.Host}:{clientAppOptions.Port}/silentrefresh",
            checkSessionInterval = idp.CheckSessionInterval,
            silentRequestTimeout = idp.SilentRequestTimeout
        };

        // The handler does no I/O, so the model is returned through an already completed task.
        return Task.FromResult(ResultModel<IdentityServerModel>.SuccessModelResult(identityServerModel));
    }
}
