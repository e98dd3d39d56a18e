using System;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Color converter class that lightens or darkens a <see cref="Color"/> by a correction factor.
    /// </summary>
    public class ColorBrightnessConverter : ColorConverterBase
    {
        /// <summary>
        /// The correction factor (i.e. positive values lighten, negative values darken).
        /// </summary>
        public double CorrectionFactor { get; set; }

        /// <summary>
        /// Converts the specified <see cref="Color"/> using the specified correction factor.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> to convert.</param>
        protected override Color GetConvertedColor(Color color)
        {
// ReSharper disable BuiltInTypeReferenceStyle
            Single r = color.R;
            Single g = color.G;
            Single b = color.B;
// ReSharper restore BuiltInTypeReferenceStyle

            // NOTE: Mixing the double/float values makes the code uglier, but has
            //       the advantage of avoiding excessive casting.
            if (CorrectionFactor < 0)
            {
                // This means, the generated color should be darker.
                var factor = (Single)Math.Max(1.0 + CorrectionFactor, 0.0);

                r *= factor;
                g *= factor;
                b *= factor;
            }
            else
            {
                // Otherwise, use float version of CorrectionFactor.
                var factor = (Single)Math.Min(CorrectionFactor, 1.0);

                r += (255 - r) * factor;
                g += (255 - g) * factor;
                b += (255 - b) * factor;
            }

            // The casts truncate rather than round, and alpha is kept unchanged.
            return Color.FromArgb(color.A, (Byte)r, (Byte)g, (Byte)b);
        }
    }
}
