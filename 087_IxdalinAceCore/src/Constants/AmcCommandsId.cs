namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Command types implemented by Access Modular Controllers.
    /// </summary>
    public static class AmcCommandsId
    {
        /// <summary>
        /// Perform a cold start on the AMC.
        /// </summary>
        public const string ColdStart = "AmcColdStart";

        /// <summary>
        /// Perform a warm start on the AMC.
        /// </summary>
        public const string WarmStart = "AmcWarmStart";

        /// <summary>
        /// Send a key press to the AMC's keypad, e.g. a PIN code.
        /// </summary>
        public const string SecureSendKey = "SecureSendKey";
    }
}
