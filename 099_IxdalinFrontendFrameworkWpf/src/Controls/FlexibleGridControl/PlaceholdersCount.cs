/*
 * Placeholder counts for each side of a grid, which can be created from a string through the
 * attached TypeConverter, for example in a XAML attribute.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    [TypeConverter(typeof(PlaceholdersCountConverter))]
    public class PlaceholdersCount
    {
        public PlaceholdersCount(int left, int top, int right, int bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    public class PlaceholdersCountConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Splits on commas and spaces and drops empty parts; int.Parse throws on parts
                // that are not numbers or are out of range, instead of returning null.
                var numbers = text.Split(new[] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                switch (numbers.Count)
                {
                    case 4:
                        return new PlaceholdersCount(numbers[0], numbers[1], numbers[2], numbers[3]);
                    // Two numbers are mirrored as left/right and top/bottom: "1,2" gives left 1,
                    // top 2, right 1, bottom 2.
                    case 2:
                        return new PlaceholdersCount(numbers[0], numbers[1], numbers[0], numbers[1]);
                    case 1:
                        return new PlaceholdersCount(numbers[0], numbers[0], numbers[0], numbers[0]);
                }
            }

            // Input that is not a string, or that holds 0, 3 or more than 4 numbers, yields null.
            return null;
        }
    }
}
