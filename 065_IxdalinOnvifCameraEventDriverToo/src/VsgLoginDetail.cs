namespace Ixdalin.OnvifCameraEventDriverTool
{
    using System.Security;

    /// <summary>
    /// Class to hold VSG login detail.
    /// </summary>
    public class VsgLoginDetail
    {
        #region Constants

        /// <summary>
        /// Default network address.
        /// </summary>
        public const string DEFAULT_NETWORK_ADDRESS = "localhost";

        /// <summary>
        /// Default protocol.
        /// </summary>
        public const string DEFAULT_PROTOCOL = "https";

        /// <summary>
        /// Default username.
        /// </summary>
        public const string DEFAULT_USERNAME = "service";

        /// <summary>
        /// Default HTTPs port (for remote connection)
        /// </summary>
        public const int DEFAULT_HTTPS_PORT = 8443;

        /// <summary>
        /// The max port number.
        /// </summary>
        public const int MAX_PORT_NUMBER = 65535;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VsgLoginDetail"/> class.
        /// </summary>
        public VsgLoginDetail()
        {
            // Both constructors start here, so a detail created without arguments points at the
            // local gateway over HTTPS with the service account and an empty password.
            this.Protocol = DEFAULT_PROTOCOL;
            this.NetworkAddress = DEFAULT_NETWORK_ADDRESS;
            // DEFAULT_HTTPS_PORT matches the "https" default, so changing one of the two defaults
            // means changing the other as well.
            this.Port = DEFAULT_HTTPS_PORT; // use default protocol port.
            this.UserName = DEFAULT_USERNAME;
            // An empty SecureString rather than null, so code that reads Password never has to
            // test it for null.
            this.Password = new SecureString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VsgLoginDetail"/> class.
        /// </summary>
        /// <param name="networkAddress">The network address</param>
        /// <param name="port">The port number</param>
        /// <param name="username">The username</param>
        /// <param name="password">The password</param>
        public VsgLoginDetail(string networkAddress, int port, string username, SecureString password)
            : this()
        {
            // The values passed here replace the defaults set by this(). Protocol is not a
            // parameter, so it always stays at DEFAULT_PROTOCOL. No range check is made here
            // against MAX_PORT_NUMBER, and null values are stored as given.
            this.NetworkAddress = networkAddress;
            this.Port = port;
            this.UserName = username;
            this.Password = password;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the connection protcol.
        /// </summary>
        public string Protocol { get; }

        /// <summary>
        /// Gets the connection port.
        /// </summary>
        public int Port { get; }

        /// <summary>
        /// Gets the network address (IP address or DNS name).
        /// </summary>
        public string NetworkAddress { get; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        public string UserName { get; }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public SecureString Password { get; }

        #endregion
    }
}
