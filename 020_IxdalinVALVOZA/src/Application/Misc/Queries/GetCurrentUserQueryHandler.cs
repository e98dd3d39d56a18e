/*
 * Answers a parameterless MediatR query for the signed-in user. It first registers a fixed set of
 * language codes on the shared current-user provider, then maps that provider to a
 * CurrentUserModel with AutoMapper. The provider's Languages dictionary is keyed by culture code
 * and is changed on each call, so the mapped model includes those entries. Only the concrete
 * CurrentUserProvider type is mapped; any other implementation gives a not-found failure result.
 */
using System.Globalization;
using AutoMapper;
using Ixdalin.VALVOZA.AMS.Integration.Provider;
using Ixdalin.VALVOZA.Application.Exceptions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Misc.Queries;

[EmptyMediatorRequest]
internal sealed record GetCurrentUserQuery : IRequest<ResultModel<CurrentUserModel>>;

internal sealed class GetCurrentUserQueryHandler :
    IRequestHandler<GetCurrentUserQuery, ResultModel<CurrentUserModel>>
{
    private readonly ILogger<GetCurrentUserQueryHandler> _logger;
    private readonly ICurrentUserProvider _currentUser;
    private readonly IMapper _mapper;

    public GetCurrentUserQueryHandler(
        ILogger<GetCurrentUserQueryHandler> logger,
        ICurrentUserProvider currentUser,
        IMapper mapper
        )
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _currentUser = currentUser ?? throw new ArgumentNullException(nameof(currentUser));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public Task<ResultModel<CurrentUserModel>> Handle(GetCurrentUserQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetCurrentUserQueryHandler));
        // Each code is turned into a CultureInfo. A code the host does not support throws
        // CultureNotFoundException, which is logged and skipped so the remaining codes are still
        // added.
        var languages = new string[] { "en-US", "de-DE", "nl-NL", "pl-PL" };
        foreach (var languageCode in languages)
        {

            try
            {
                if (string.IsNullOrWhiteSpace(languageCode))
                {
                    continue;
                }

                CultureInfo settingsLanguage = new CultureInfo(languageCode);
                // Dictionary Add throws on a duplicate key, so this check lets the loop run on
                // every request without failing after the first.
                if (!_currentUser.Languages.ContainsKey(languageCode))
                {
                    _currentUser.Languages.Add(languageCode, GetLanguageName(settingsLanguage));
                }
            }
            catch (CultureNotFoundException ex)
            {
                _logger.LogError(ex, "{Handler} - Settings contain a language that is not supported on the system", nameof(GetCurrentUserQueryHandler));
            }
        }

        // The languages are registered before this type check, so they are added to the provider
        // even when the result is a failure.
        if (_currentUser is not CurrentUserProvider)
        {
            return Task.FromResult(ResultModel<CurrentUserModel>.FailureModelResultNotFound(new UserContextMissingException()));
        }

        var result = ResultModel<CurrentUserModel>.SuccessModelResult(_mapper.Map<CurrentUserModel>(_currentUser as CurrentUserProvider));

        return Task.FromResult(result);
    }

    /// <summary>
    /// Returns the two-letter language code in upper case, for example "de-DE" becomes "DE", and
    /// this is stored as the dictionary value.
    /// </summary>
    private static string GetLanguageName(CultureInfo cult) => cult.TwoLetterISOLanguageName.ToUpper();
}
