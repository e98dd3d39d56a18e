namespace Ixdalin.VALVOZA.Models;

/// <summary>
/// Identity server model.
/// </summary>
public sealed record IdentityServerModel
{
    /// <summary>
    /// The authority of IDS
    /// </summary>
    public string authority { get; init; } = default!;

    /// <summary>
    /// The client id of token
    /// </summary>
    public string client_id { get; init; } = default!;

    /// <summary>
    ///  The redirect url
    /// </summary>
    public string redirect_uri { get; init; } = default!;

    /// <summary>
    /// Response type - code
    /// </summary>
    public string response_type { get; init; } = default!;

    /// <summary>
    /// Scope of user stored in  token
    /// </summary>
    public string scope { get; init; } = default!;

    /// <summary>
    /// Redirect url after logout
    /// </summary>
    public string post_logout_redirect_uri { get; init; } = default!;

    /// <summary>
    /// Set whether automatic silent renew is enabled
    /// </summary>
    public bool automaticSilentRenew { get; init; }

    /// <summary>
    /// Set true of monitor session  = true
    /// </summary>
    public bool monitorSession { get; init; }

    /// <summary>
    /// Set silent_redirect_uri 
    /// </summary>
    public string silent_redirect_uri { get; init; } = default!;

    /// <summary>
    /// Interval in milliseconds to check the user’s session
    /// </summary>
    public int checkSessionInterval { get; init; }

    /// <summary>
    /// When using the silent_redirect_uri, access_token expiration information is cleared from local storage,
    /// but the timeout to make the network request is still active.Use silentRequestTimeout to timeout the network request.
    /// </summary>
    public int silentRequestTimeout { get; init; }
}
