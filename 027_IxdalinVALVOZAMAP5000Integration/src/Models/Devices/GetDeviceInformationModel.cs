namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;

/// <summary>
/// Represents the model to get device information.
/// </summary>
public sealed record GetDeviceInformationModel
{
    #region Attributes

    /// <summary>
    /// The fields are readonly and set only in the constructor, so instances cannot change after
    /// creation.
    /// </summary>
    private readonly string username;
    private readonly string passcode;
    private readonly string ipv4;
    private readonly ushort port;
    private readonly string thumbprint;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="GetDeviceInformationModel"/> class.
    /// </summary>
    /// <param name="ipv4">The ipv4.</param>
    /// <param name="port">The port.</param>
    /// <param name="username">The username.</param>
    /// <param name="passcode">The passcode.</param>
    /// <param name="thumbprint">The thumbprint.</param>
    /// <exception cref="System.ArgumentException">ipv4 cannot be null or empty. - ipv4
    /// or
    /// username cannot be null or empty. - username
    /// or
    /// passcode cannot be null or empty. - passcode</exception>
    public GetDeviceInformationModel(string ipv4, ushort port, string username, string passcode, string thumbprint)
    {
        // The checks run in this order, so when several arguments are invalid the exception names
        // ipv4. Whitespace-only values are rejected as well as null or empty ones.
        if(string.IsNullOrWhiteSpace(ipv4))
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

        // Values are stored as given, without trimming. Port is not checked, so 0 is accepted.
        // Thumbprint is not checked and may be null or empty.
        this.ipv4 = ipv4;
        this.port = port;
        this.username = username;
        this.passcode = passcode;
        this.thumbprint = thumbprint;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the username.
    /// </summary>
    /// <value>
    /// The username.
    /// </value>
    public string Username => this.username;

    /// <summary>
    /// Gets the passcode.
    /// </summary>
    /// <value>
    /// The passcode.
    /// </value>
    public string Passcode => this.passcode;

    /// <summary>
    /// Gets the ipv4.
    /// </summary>
    /// <value>
    /// The ipv4.
    /// </value>
    public string IPV4 => this.ipv4;

    /// <summary>
    /// Gets the port.
    /// </summary>
    /// <value>
    /// The port.
    /// </value>
    public ushort Port => this.port;

    /// <summary>
    /// Gets the thumbprint value.
    /// </summary>
    /// <value>
    /// The thumbprint value.
    /// </value>
    public string Thumbprint => this.thumbprint;

    #endregion
}
