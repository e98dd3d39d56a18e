namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The tender text service.
    /// </summary>
    /// <remarks>Provides access to project specific instances of <see cref="ITenderTextProvider"/>.</remarks>
    public interface ITenderTextService
    {
        /// <summary>
        /// Gets the tender text subheading of specified node.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <returns>Tender text subheading for chosen node
        /// or <see langword="null"/> if no data provider is defined for specified product.</returns>
        string GetTenderTextSubheading(Node node);

        /// <summary>
        /// Gets the tender text of specified node.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <returns>Tender text for chosen node
        /// or <see langword="null"/> if no data provider is defined for specified product.</returns>
        FormattedText GetTenderText(Node node);

        /// <summary>
        /// Gets the tender text comment of specified node.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <returns>Tender text comment for chosen node
        /// or <see langword="null"/> if no data provider is defined for specified product.</returns>
        FormattedText GetTenderTextComment(Node node);
    }
}
