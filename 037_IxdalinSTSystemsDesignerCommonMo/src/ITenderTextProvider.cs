// ReSharper disable once CheckNamespace
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The tender text data provider.
    /// </summary>
    public interface ITenderTextProvider
    {
        /// <summary>
        /// Obtains the tender text of specified node using specified language code.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <param name="languageCode">The current language code.</param>
        /// <returns>Tender text of specified node using specified language code.
        /// If data are not provided for specified language code <see langword="null"/> is returned.</returns>
        FormattedText GetTenderText(Node node, string languageCode);
    }
}
