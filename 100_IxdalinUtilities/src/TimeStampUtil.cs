using System;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// <para>
    /// Provides several time stamp output formats encapsulated within TimeStampUtil.Format.
    /// </para>
    /// </summary>
    public class TimeStampUtil
    {
        public enum Format
        {
            LONG,
            SHORT
        };

        /// <summary>
		///  <para>
		/// Produces a time stamp in the desired format. LONG format produces a time stamp of the following format:
		/// year-month-day--hour:minute:second:millisecond. SHORT format produces a time stamp in
		/// the following format: hour:minute:second:millisecond. The fields are not padded with leading zeros.
        /// </para>
        /// </summary>
        public static String GetTimeStamp(Format TimeStampFormat)
        {
            String TimeStamp = null;
            switch (TimeStampFormat)
            {
                case Format.LONG:
                    TimeStamp = longFormatTimestamp();
                    break;
                case Format.SHORT:
                    TimeStamp = shortFormatTimestamp();
                    break;
            }
            // Any Format value other than LONG or SHORT, such as one cast from an integer, returns
            // null.
            return TimeStamp;
        }

        private static string longFormatTimestamp()
        {
            // Now is read once so all fields share one instant; separate reads could straddle a
            // second boundary.
            DateTime x = System.DateTime.Now;
            return (x.Year + "-" + x.Month + "-" + x.Day + "--" +
                x.Hour + ":" + x.Minute + ":" + x.Second + ":" + x.Millisecond);
        }
        private static string shortFormatTimestamp()
        {
            DateTime x = System.DateTime.Now;
            // At 09:05:03.007 this yields "9:5:3:7".
            return (x.Hour + ":" + x.Minute + ":" + x.Second + ":" + x.Millisecond);
        }
    }

}
