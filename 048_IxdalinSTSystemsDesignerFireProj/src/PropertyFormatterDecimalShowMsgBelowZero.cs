using System.Globalization;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Class PropertyFormatterDecimalShowMsgBelowZero
    /// </summary>
    public class PropertyFormatterDecimalShowMsgBelowZero : IPropertyFormatter
    {
        private readonly string _format;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyFormatterDecimalShowMsgBelowZero"/> class.
        /// </summary>
        /// <param name="decimals">no of decimal values needed after decimal.</param>
        public PropertyFormatterDecimalShowMsgBelowZero(int decimals)
        {
            // With decimals = 2 the format is "#0.00", so 3.456 is shown as "3.46" and 0.5 as
            // "0.50".
            _format = "#0." + new string('0', decimals);
        }

        /// <inheritdoc />
        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            if (value == null)
            {
                return null;
            }

            // A negative value is shown as a loop length overload message instead of a number. The
            // value must be boxed as a decimal or the cast throws.
            if ((decimal)value < 0)
            {
                return Ixdalin.ST.SystemsDesigner.Common.UI.TextResources.Resources.LoopLengthOverload;
            }

            return ((decimal)value).ToString(_format, CultureInfo.CurrentCulture);
        }
    }
}
