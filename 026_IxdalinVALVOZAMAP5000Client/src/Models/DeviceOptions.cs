namespace Ixdalin.VALVOZA.MAP5000.Client.Models;

/// <summary>
/// Where and how to reach one panel: address, port, credentials, the pinned server certificate
/// thumbprint (none: any certificate is taken) and the request timeout.
/// </summary>
public sealed record DeviceOptions
{
    private static readonly TimeSpan _defaultTimeout = TimeSpan.FromSeconds(30);

    public DeviceOptions(string ipv4, ushort port, string user, string password, string? thumbprint = null, TimeSpan timeout = default, Guid deviceId = default)
    {
        IPV4 = ipv4;
        Port = port;
        User = user;
        Password = password;
        Thumbprint = thumbprint;
        Timeout = timeout > TimeSpan.Zero ? timeout : _defaultTimeout;
        DeviceId = deviceId;
    }

    public string IPV4 { get; }

    public ushort Port { get; }

    public string User { get; }

    public string Password { get; }

    public string? Thumbprint { get; }

    public TimeSpan Timeout { get; }

    public Guid DeviceId { get; }

    /// <summary>The cache and lock key of the panel: its address and port.</summary>
    public string Key() => $"{IPV4}:{Port}";
}
