namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Credentials
{
    using Ixdalin.MessageBroker.Contracts.Enums;
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    ///     Update access card request.
    /// </summary>
    /// <seealso cref="Ixdalin.MessageBroker.Contracts.RequestResponse.IRequest" />
    /// <seealso cref="IRequest" />
    public class UpdateAccessCardRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>
        ///     The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the code data.
        /// </summary>
        /// <value>
        ///     The code data.
        /// </value>
        public byte[] CodeData { get; set; }

        /// <summary>
        ///     Gets or sets the type of the technology.
        /// </summary>
        /// <value>
        ///     The type of the technology.
        /// </value>
        public CardTechnologyType TechnologyType { get; set; }

        /// <summary>
        ///     Gets or sets the type of the data.
        /// </summary>
        /// <value>
        ///     The type of the data.
        /// </value>
        public CardDataType DataType { get; set; }

        /// <summary>
        ///     Gets or sets the number of bits.
        /// </summary>
        /// <value>
        ///     The number of bits.
        /// </value>
        public int NumberOfBits { get; set; }

        /// <summary>
        ///     Gets or sets the person identifier.
        /// </summary>
        /// <value>
        ///     The person identifier.
        /// </value>
        public string PersonId { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
