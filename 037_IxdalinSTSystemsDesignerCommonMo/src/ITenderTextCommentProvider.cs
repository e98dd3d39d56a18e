// ReSharper disable once CheckNamespace
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The tender text comment provider.
    /// </summary>
    public interface ITenderTextCommentProvider
    {
        /// <summary>
        /// Obtains the tender comment of specified node using specified language code.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <param name="languageCode">The current language code.</param>
        /// <returns>Tender text comment of specified node using specified language code.
        /// If data are not provided for specified language code <see langword="null"/> is returned.</returns>
        FormattedText GetTenderTextComment(Node node, string languageCode);
    }
}
