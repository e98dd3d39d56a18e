namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The tender text data providers factory.
    /// </summary>
    public interface ITenderTextDataProvidersFactory
    {
        /// <summary>
        /// Gets the tender text data provider.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Tender text provider.</returns>
        ITenderTextProvider GetTenderTextProvider(Node node);

        /// <summary>
        /// Gets the tender text comment data provider.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Tender text comment provider.</returns>
        ITenderTextCommentProvider GetCommentProvider(Node node);
    }
}
