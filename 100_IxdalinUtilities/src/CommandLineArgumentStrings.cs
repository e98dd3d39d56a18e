namespace Ixdalin.Utilities
{
    /// <summary>
    /// Class that contains the various Strings used as command line arguments.
    /// </summary>
    public static class CommandLineArgumentStrings
    {
        /// <summary>
        /// Argument used to start ClientSDK on specified port
        /// </summary>
        public static readonly string ClientSDKPort = "ClientSDKPort";

        /// <summary>
        /// Default value if ClientSDKPort is not specified by user.
        /// </summary>
        public static readonly int ClientSDKPortDefault = 0;

        /// <summary>
        /// Argument used to enable starting of ClientSDK Server.
        /// </summary>
        public static readonly string EnableClientSDK = "EnableClientSDK";

        /// <summary>
        /// Default value if EnableClientSDK is not specified by user.
        /// </summary>
        public static readonly bool EnableClientSDKDefault = true;

        /// <summary>
        /// Argument to set local configuration path
        /// </summary>
        public static readonly string LocalConfig = "LocalConfig";

        /// <summary>
        /// Default value if LocalConfig is not mentioned by user
        /// </summary>
        public static readonly string LocalConfigDefault = string.Empty;
    }
}
