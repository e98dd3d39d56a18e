namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

/// <summary>
/// Service which provides support for the formated text.
/// </summary>
public class FormatTextService : IFormatTextService
{
    /// <summary>
    /// The maximum number of characters.
    /// </summary>
    private const int MaxNumberOfChar = 45;

    /// <summary>
    /// Cuts the text if it exceeds the maximum number of characters.
    /// </summary>
    /// <param name="text">The text which should eventually be modified.</param>
    /// <returns>The modified text.</returns>
    public string CutTextIfNeeded(string text)
    {
        // Throws on null text. A 50-character text becomes its first 45 characters plus "... ", so
        // the result is 49 characters long.
        if (text.Length > MaxNumberOfChar)
        {
            return text.Substring(0, MaxNumberOfChar) + "... ";
        }

        return text;
    }
}
