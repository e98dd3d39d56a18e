/*
 * Produces tender text by reading the raw text for a node and language, parsing it, and wrapping
 * the parse result in a new FormattedText. A null from the reader goes to the parser unchanged.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class DefaultTenderTextProvider : ITenderTextProvider
    {
        private readonly IPimTenderTextReader _pimReader;
        private readonly IFormattedTextParser _parser;

        public DefaultTenderTextProvider(IPimTenderTextReader pimReader,IFormattedTextParser parser)
        {
            _pimReader = pimReader;
            _parser = parser;
        }

        public FormattedText GetTenderText(Node node, string languageCode)
        {
            return new FormattedText(_parser.Parse(_pimReader.GetTenderText(node,languageCode)));
        }
    }
}
