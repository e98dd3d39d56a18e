namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using Ixdalin.MessageBroker.Contracts.Enums;

    /// <summary>
    ///     Access Authorization Entrance.
    /// </summary>
    public class AccessAuthorizationEntrance
    {
        /// <summary>
        ///     Gets or sets the entrance.
        /// </summary>
        /// <value>
        ///     The entrance.
        /// </value>
        public Device Entrance { get; set; }

        /// <summary>
        ///     Gets or sets the direction.
        /// </summary>
        /// <value>
        ///     The direction.
        /// </value>
        public AccessAuthorizationDirection Direction { get; set; }
    }
}
