/*
 * Fixed text within a time format, reported as the Static component rather than as an editable
 * value.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    public class TimeFormatLiteral : ITimeFormatToken
    {
        public TimeFormatLiteral(string value)
        {
            Value = value;
        }

        public TimeComponentId Component => TimeComponentId.Static;

        public string Value { get; }
    }
}
