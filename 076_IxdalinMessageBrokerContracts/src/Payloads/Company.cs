namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    /// <summary>
    ///     The company data structure needed for API.
    /// </summary>
    public class Company
    {
        /// <summary>
        ///     The _Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     The _Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     The Shortname of Company.
        /// </summary>
        public string ShortName { get; set; }
    }
}
