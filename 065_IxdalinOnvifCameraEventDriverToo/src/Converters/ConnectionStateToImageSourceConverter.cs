/*
 * Maps a ConnectionState value to a status icon for WPF data binding, building a new BitmapImage
 * from a relative image path on each call. Connecting, Offline and Online each get their own icon;
 * null, a non-ConnectionState object or any other enum member falls through to the unknown icon.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Ixdalin.OnvifCameraEventDriverTool.Common;

namespace Ixdalin.OnvifCameraEventDriverTool.Converters
{
    public class ConnectionStateToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ConnectionState)
            {
                switch ((ConnectionState)value)
                {
                    case ConnectionState.Connecting:
                        return new BitmapImage(new System.Uri("/Images/State_Connection_Connecting_24.png", UriKind.Relative));
                    case ConnectionState.Offline:
                        return new BitmapImage(new System.Uri("/Images/State_Connection_Offline_24.png", UriKind.Relative));
                    case ConnectionState.Online:
                        return new BitmapImage(new System.Uri("/Images/State_Connection_Connected_24.png", UriKind.Relative));
                }
            }

            return new BitmapImage(new System.Uri("/Images/State_Connection_Unknown_24.png", UriKind.Relative));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only; binding back from an icon to a state throws.
            throw new NotImplementedException();
        }
    }
}
