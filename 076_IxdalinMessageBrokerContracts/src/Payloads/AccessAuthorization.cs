namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System.Collections.Generic;

    /// <summary>
    ///     Access Authorization.
    /// </summary>
    public class AccessAuthorization
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets the time model.
        /// </summary>
        /// <value>
        ///     The time model.
        /// </value>
        public TimeModel TimeModel { get; set; }

        /// <summary>
        ///     Gets or sets the mac device.
        /// </summary>
        /// <value>
        ///     The mac device.
        /// </value>
        public Device MacDevice { get; set; }

        /// <summary>
        ///     Gets or sets the entrances.
        /// </summary>
        /// <value>
        ///     The entrances.
        /// </value>
        public IEnumerable<AccessAuthorizationEntrance> Entrances { get; set; }

        /// <summary>
        ///     Gets or sets the division.
        /// </summary>
        /// <value>
        ///     The division.
        /// </value>
        public string DivisionId { get; set; }
    }
}
