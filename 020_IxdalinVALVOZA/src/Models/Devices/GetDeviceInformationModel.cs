namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// This model is used to provide attributes to detect a MAP5000 device.
/// </summary>
public sealed record GetDeviceInformationModel
{
    /// <summary>
    /// Gets the username.
    /// </summary>
    public string Username { get; }

    /// <summary>
    /// Gets the passcode.
    /// </summary>
    public string Passcode { get; }

    /// <summary>
    /// Gets the IPV4 of the device to query.
    /// </summary>
    public string IPV4 { get; }

    /// <summary>
    /// Get the port.
    /// </summary>
    public ushort Port { get; }

    /// <summary>
    /// Gets the thumbprint
    /// </summary>
    public string? Thumbprint { get; }

    /// <summary>
    /// Whitespace-only ipv4, username or passcode throws ArgumentException, the same as null or
    /// empty. Port is not checked, so zero is accepted.
    /// </summary>
    public GetDeviceInformationModel(string ipv4, ushort port, string username, string passcode, string thumbprint)
    {
        if (string.IsNullOrWhiteSpace(ipv4))
        {
            throw new ArgumentException("ipv4 cannot be null or empty.", nameof(ipv4));
        }

        if (string.IsNullOrWhiteSpace(username))
        {
            throw new ArgumentException("username cannot be null or empty.", nameof(username));
        }

        if (string.IsNullOrWhiteSpace(passcode))
        {
            throw new ArgumentException("passcode cannot be null or empty.", nameof(passcode));
        }

        IPV4 = ipv4;
        Port = port;
        Username = username;
        Passcode = passcode;
        // Thumbprint is stored as given, without a check. It is the only value here that may be
        // null or blank.
        Thumbprint = thumbprint;
    }
}
