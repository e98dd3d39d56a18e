/*
 * Parses formatted text into a list of FormattedTextItem entries.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IFormattedTextParser
    {
        List<FormattedTextItem> Parse(string formattedText);
    }
}
