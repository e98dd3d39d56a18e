using System;
using System.Windows;
using System.Windows.Media;
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts Boolean objects to <see cref="Visibility"/> objects with reversed presentation, <c>false</c>
    /// is <see cref="Visibility.Visible"/>, <c>true</c> is <see cref="Visibility.Collapsed"/>.
    /// </summary>
    public class BooleanToInvertVisibilityConverter : BooleanConverter<Visibility>
    {
        /// <summary>
        /// BooleanConverter takes the true value first, so true gives Collapsed and false gives
        /// Visible.
        /// </summary>
        public BooleanToInvertVisibilityConverter()
            : base(Visibility.Collapsed, Visibility.Visible)
        {
        }
    }

    /// <summary>
    /// Converts Boolean values to requested brushes
    /// </summary>
    public class BooleanToBrushConverter : BooleanConverter<Brush>
    {
        /// <summary>
        /// Set brushes for true and false values
        /// </summary>
        public BooleanToBrushConverter()
            : base(new SolidColorBrush(Colors.Green), new SolidColorBrush(Colors.Red))
        {
        }
    }

    /// <summary>
    /// Converts Boolean values to string objects.
    /// </summary>
    public class BooleanToStringConverter : BooleanConverter<string>
    {
        public BooleanToStringConverter() : base(Ixdalin.Frontend.UiStrings.FrameworkWpf.BooleanToStringConverter_Default_True, Ixdalin.Frontend.UiStrings.FrameworkWpf.BooleanToStringConverter_Default_False)
        {
        }
    }

    /// <summary>
    /// Converts Boolean values to integer objects.
    /// </summary>
    public class BooleanToIntegerConverter : BooleanConverter<int>
    {
        /// <summary>
        /// Note the order: true maps to 0 and false to 1.
        /// </summary>
        public BooleanToIntegerConverter() : base(0, 1)
        {
        }
    }

    /// <summary>
    /// Converts Boolean values to their opposite value.
    /// </summary>
    public class BooleanToInvertValueConverter : BooleanConverter<bool>
    {
        /// <summary>
        /// True maps to false and false to true.
        /// </summary>
        public BooleanToInvertValueConverter() : base(false, true)
        {
        }
    }
}
