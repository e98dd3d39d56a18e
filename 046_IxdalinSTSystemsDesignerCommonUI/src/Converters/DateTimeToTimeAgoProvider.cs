/*
 * Formats how long ago a DateTime was as localized text, first in whole hours and then in whole
 * days.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Provides time ago string
    /// </summary>
    public class DateTimeToTimeAgoProvider : IValueConverter
    {
	    private const int _hoursInDay = 24;

	    /// <inheritdoc/>
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
			if (!(value is DateTime))
			{
				return null;
			}
            var time = ( DateTime ) value;
			// Subtract ignores DateTime.Kind, so the value is compared as if it were UTC; the cast
			// truncates, so 1.9 hours becomes 1, and a future time gives a negative count that
			// falls into the first branch.
			int dtDiff = (int)DateTime.UtcNow.Subtract(time).TotalHours; //we should work in hours difference only
            
            if (dtDiff < 1)
            {
                return Resources.LessThanOneHourString;
            }
            if (dtDiff < _hoursInDay) // hours
            {
	            return string.Format(dtDiff == 1? Resources.HoursAgoStringFormatSingular : Resources.HoursAgoStringFormatPlural,
		            dtDiff);
            }
            // days
            dtDiff /= _hoursInDay;
			// Integer division truncates the days: 30 hours gives 1 day (singular form) and 50
			// hours gives 2 days (plural form).
			return string.Format(dtDiff == 1? Resources.DaysAgoStringFormatSingle : Resources.DaysAgoStringFormatPlural, dtDiff);

		}			  

		/// <inheritdoc/>
		public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
