using System;
using System.Globalization;
using System.Windows.Data;
using Media = System.Windows.Media;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Turns an icon part's SVG transform into a WPF transform, with SVG's argument rules:
    /// translate(tx [ty=0]), scale(sx [sy=sx]), rotate(angle [cx cy]), matrix(a b c d e f).
    /// No transform, or too few values, gives null.
    /// </summary>
    public class TransformConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var transform = value as Transform;
            if (transform == null || transform.Values.Count == 0)
            {
                return null;
            }

            var v = transform.Values;
            Media.Transform result;
            switch (transform.Type)
            {
                case TransformType.Translate:
                    result = new Media.TranslateTransform(v[0], v.Count > 1 ? v[1] : 0);
                    break;
                case TransformType.Scale:
                    result = new Media.ScaleTransform(v[0], v.Count > 1 ? v[1] : v[0]);
                    break;
                case TransformType.Rotate:
                    result = v.Count > 2 ? new Media.RotateTransform(v[0], v[1], v[2]) : new Media.RotateTransform(v[0]);
                    break;
                case TransformType.Matrix:
                    if (v.Count < 6)
                    {
                        return null;
                    }

                    result = new Media.MatrixTransform(v[0], v[1], v[2], v[3], v[4], v[5]);
                    break;
                default:
                    return null;
            }

            result.Freeze();
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
