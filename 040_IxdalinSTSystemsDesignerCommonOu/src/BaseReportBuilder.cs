/*
 * Fills placeholder tokens in a spreadsheet's header and footer text for derived report builders,
 * rewriting each header and footer string in place by plain text replacement.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    internal abstract class BaseReportBuilder
    {
        protected void ReplaceHeaderFooterPlaceholders(OpenXmlElement document, Dictionary<string, string> placeholderValues)
        {
            // Only the first HeaderFooter under the element is changed; any later ones keep their
            // tokens.
            var header = document.Descendants<HeaderFooter>().FirstOrDefault();

            if (null != header)
            {
                // Any of these four parts may be absent, which the null check in
                // ReplaceXstringPlaceholders absorbs.
                ReplaceXstringPlaceholders(header.EvenFooter, placeholderValues);
                ReplaceXstringPlaceholders(header.OddFooter, placeholderValues);
                ReplaceXstringPlaceholders(header.EvenHeader, placeholderValues);
                ReplaceXstringPlaceholders(header.OddHeader, placeholderValues);
            }
        }

        private void ReplaceXstringPlaceholders(XstringType xstring, Dictionary<string, string> placeholderValues)
        {
            if (null != xstring)
            {
                var fullText = xstring.Text;

                foreach (var placeholder in placeholderValues)
                {
                    // Replacements run in sequence, so a value containing another key may itself
                    // be replaced; e.g. "Page {T}" with {T}->"Sales" becomes "Page Sales".
                    fullText = fullText.Replace(placeholder.Key, placeholder.Value);
                }

                xstring.Text = fullText;
            }
        }
    }
}
