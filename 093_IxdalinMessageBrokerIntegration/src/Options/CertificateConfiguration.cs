using Bond;

namespace Ixdalin.MessageBroker.Integration.Options
{
    /// <summary>
    /// The certificate configuration.
    /// </summary> 
    [Schema]
    public class CertificateConfiguration
    {
        /// <summary>
        /// Store name. This information is relevant when reading certificate from store
        /// </summary> 
        [Id(0)]
        public string StoreName { get; set; }

        /// <summary>
        /// Store Location. This information is relevant when reading certificate from store
        /// </summary> 
        [Id(1)]
        public string StoreLocation { get; set; }

        /// <summary>
        /// Thumbprint. This information is relevant when reading certificate from store
        /// </summary> 
        [Id(2)]
        public string Thumbprint { get; set; }

        /// <summary>
        /// File name. This information is relevant when reading certificate from disk
        /// </summary> 
        [Id(3)]
        public string FilePath { get; set; }

        /// <summary>
        /// File password. This information is relevant when reading certificate from disk
        /// </summary> 
        [Id(4)]
        public string Password { get; set; }
    }
}
