namespace Ixdalin.VALVOZA.Models
{
    /// <summary>
    /// Represents the <see cref="ClientAppOptions" />
    /// </summary>
    /// <remarks>
    /// Initializes a new instance of the <see cref="ClientAppOptions"/> class.
    /// </remarks>
    public sealed record ClientAppOptions
    {
        /// <summary>
        /// Gets the host
        /// </summary>
        public string Host { get; init; }

        /// <summary>
        /// Gets the port
        /// </summary>
        public int Port { get; init; }

        /// <summary>
        /// Gets the scheme
        /// </summary>
        public string Scheme { get; init; }
    }
}
