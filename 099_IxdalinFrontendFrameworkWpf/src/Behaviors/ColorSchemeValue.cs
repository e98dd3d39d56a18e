/*
 * Defines named color scheme constants whose implicit values count up from 0 in declaration order:
 * PlainScheme is 0 and MajorHighlightTurquoise is 17.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public enum ColorSchemeValue
    {
        PlainScheme,
        NeutralScheme,
        SmallScheme,
        IntegratedScheme,
        MinorAccentScheme,
        MajorAccentScheme,
        MinorSignalNeutralScheme,
        MinorSignalErrorScheme,
        MinorSignalWarningScheme,
        MinorSignalSuccessScheme,
        MajorSignalNeutralScheme,
        MajorSignalErrorScheme,
        MajorSignalWarningScheme,
        MajorSignalSuccessScheme,
        MajorHighlightPurple,
        MajorHighlightBlue,
        MajorHighlightGreen,
        /// <summary>
        /// Adding members anywhere but after this one shifts the numeric values of all later
        /// members.
        /// </summary>
        MajorHighlightTurquoise,
    }
}
