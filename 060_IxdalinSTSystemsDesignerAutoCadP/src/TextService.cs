/*
 * Removes listed characters from text by matching the text against a single regex character class
 * built from a fixed list; each match is replaced, by default with nothing.
 */
using System.Text.RegularExpressions;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public static class TextService
    { 
        private static readonly string[] _forbiddenCharacters =
        {
            "\"|,|/|:|;|<|=|>|\\\\|`|||;|ℂ|ℇ",
            "ℊ|ℋ|ℌ|ℍ|ℎ|ℏ|ℐ|ℑ|ℒ|ℓ|ℕ|ℙ|ℚ|ℛ",
            "ℜ|ℝ|ℤ|Ω|ℨ|K|Å|ℬ|ℭ|ℯ|ℰ|ℱ|Ⅎ|ℳ",
            "ℴ|ℵ|ℶ|ℷ|ℸ|ℹ|ℼ|ℽ|ℾ|ℿ|ⅅ|ⅆ|ⅇ|ⅈ",
            "",
            "ﬠ|ﬡ|ﬢ|ﬣ|ﬤ|ﬥ|ﬦ|ﬧ|ﬨ|﬩|שׁ|שׂ|שּׁ|שּׂ",
            "אַ|אָ|אּ|בּ|גּ|דּ|הּ|וּ|זּ|טּ|יּ|ךּ|כּ|לּ",
            "מּ|נּ|סּ|ףּ|פּ|צּ|קּ|רּ|שּ|תּ|וֹ|בֿ|כֿ|פֿ"
        };

        public static string FilterForbiddenCharacters(string input, string replacement = "")
        {
            // The list pieces are joined with | inside square brackets, where | is literal, so
            // pipe characters are removed as well; for example "a/b" becomes "ab".
            var regex = new Regex($"[{string.Join("|", _forbiddenCharacters)}]", RegexOptions.Compiled | RegexOptions.CultureInvariant);
            // Regex.Replace throws ArgumentNullException when input is null.
            return regex.Replace(input, replacement);
        }
    }
}
