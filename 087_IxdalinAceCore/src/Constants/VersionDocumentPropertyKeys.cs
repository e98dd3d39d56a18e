namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Defines the keys for properties of version documents.
    /// </summary>
    public static class VersionDocumentPropertyKeys
    {
        /// <summary>
        /// The access control system version property.
        /// </summary>
        public const string AccessControlSystemVersion = "VersionDocumentPropertyKeys.AccessControlSystemVersion";
    }
}
