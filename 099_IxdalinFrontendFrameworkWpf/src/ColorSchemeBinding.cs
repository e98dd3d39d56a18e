/*
 * Supplies a brush chosen by two attached color-scheme properties of the element the binding is
 * set on. The class is both the MultiBinding and its own converter: the constructor wires two
 * self-relative bindings, and Convert turns their values into a resource key. The key is built
 * from a background name, a scheme name (left out for the focus border), the Color target's enum
 * name and "Brush". It is then looked up in the static Resources dictionary, which every instance
 * shares. A key with no brush behind it yields magenta rather than failing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Ixdalin.Frontend.Framework.Wpf.Behaviors;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class ColorSchemeBinding : MultiBinding, IMultiValueConverter
    {
        /// <summary>
        /// Picks which brush this binding yields; its enum name becomes part of the resource key,
        /// so each target needs matching brush entries in Resources.
        /// </summary>
        public ColorSchemeTarget Color { get; set; }

        /// <summary>
        /// Static, so replacing it changes the lookup source for every ColorSchemeBinding in the
        /// process, including ones already applied, the next time they convert.
        /// </summary>
        public static ResourceDictionary Resources { get; set; } = new ResourceDictionary
        {
            Source = new Uri("/Ixdalin.Vms.Frontend.ConfigClient.Wpf.Styles;component/Themes/Config.Colors.xaml", UriKind.Relative)
        };

        public ColorSchemeBinding()
        {
            // Acting as its own converter lets Convert see both bound values in one call and
            // rebuild the key whenever either attached property changes.
            Converter = this;
            // One-way because ConvertBack throws; a two-way binding would fail on the first write
            // back.
            Mode = BindingMode.OneWay;

            // RelativeSource Self reads the attached property from the element that owns this
            // binding, not from its DataContext.
            var backgroundBinding = new Binding
            {
                Path = new PropertyPath(ColorSchemeBehavior.BackgroundColorSchemeProperty),
                RelativeSource = new RelativeSource(RelativeSourceMode.Self)
            };

            var schemeBinding = new Binding
            {
                Path = new PropertyPath(ColorSchemeBehavior.ColorSchemeProperty),
                RelativeSource = new RelativeSource(RelativeSourceMode.Self)
            };

            // Order is part of the contract: Convert reads values[0] as the background and
            // values[1] as the scheme.
            Bindings.Add(backgroundBinding);
            Bindings.Add(schemeBinding);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but exactly two values gives null instead of a brush.
            if (values == null || values.Length != 2)
            {
                return null;
            }

            if (Resources is null)
            {
                throw new System.InvalidOperationException("missing property ColorSchemeBinding.Resources");
            }

            // Direct casts expect both attached properties to hold their enum values; any other
            // object, such as an unset marker, makes the cast throw.
            var background = (BackgroundColor) values[0];
            var colorSchemeValue = (ColorSchemeValue) values[1];

            // An element with no background set is treated as sitting on the primary background,
            // so None never reaches BackgroundColorString.
            if (background == BackgroundColor.None)
            {
                background = BackgroundColor.PrimaryBackground;
            }

            SolidColorBrush brush = null;

            // The focus border brush depends only on the background; for example Primary with
            // FocusBorder gives the key "PrimaryFocusBorderBrush".
            if (Color == ColorSchemeTarget.FocusBorder)
            {
                brush = Find(BackgroundColorString(background) + Color + "Brush");
            }
            else
            {
                // For example, a secondary background with MinorSignalErrorScheme builds
                // "Secondary" + "MinorSignalError" + the target name + "Brush".
                brush = Find(BackgroundColorString(background) + ColorSchemeValueString(colorSchemeValue) + Color + "Brush");
            }

            if (brush == null)
            {
                // Magenta marks a missing or non-brush entry on screen so a bad key shows up
                // without throwing.
                return new SolidColorBrush(Colors.Magenta);
            }

            return brush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Linear scan of the dictionary's entries that returns the first key equal to name; an
        /// entry that isn't a SolidColorBrush yields null, and a non-string key makes the cast
        /// throw.
        /// </summary>
        private static SolidColorBrush Find(string name)
        {
            foreach (System.Collections.DictionaryEntry entry in Resources)
            {
                if ((string) entry.Key == name)
                {
                    return entry.Value as SolidColorBrush;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each supported background to its key prefix; None is already replaced by the
        /// caller, and any unlisted value throws.
        /// </summary>
        private string BackgroundColorString(BackgroundColor backgroundColorScheme)
        {
            switch (backgroundColorScheme)
            {
                case BackgroundColor.PrimaryBackground:
                    return "Primary";
                case BackgroundColor.SecondaryBackground:
                    return "Secondary";
                case BackgroundColor.ContrastBackground:
                    return "Contrast";
                case BackgroundColor.FloatingBackground:
                    return "Floating";
                default:
                    throw new NotImplementedException(backgroundColorScheme + " is not implemented");
            }
        }

        /// <summary>
        /// Scheme values become the middle part of the key: "Scheme" is stripped where present, so
        /// PlainScheme gives "Plain", while highlight values keep their whole name, such as
        /// "MajorHighlightBlue"; unlisted values throw.
        /// </summary>
        private string ColorSchemeValueString(ColorSchemeValue colorSchemeValue)
        {
            switch (colorSchemeValue)
            {
                case ColorSchemeValue.MinorAccentScheme:
                    return "Minor";
                case ColorSchemeValue.MajorAccentScheme:
                    return "Major";
                case ColorSchemeValue.PlainScheme:
                    return nameof(ColorSchemeValue.PlainScheme).Replace("Scheme", "");
                case ColorSchemeValue.NeutralScheme:
                    return "Neutral";
                case ColorSchemeValue.SmallScheme:
                    return "Small";
                case ColorSchemeValue.IntegratedScheme:
                    return "Integrated";
                case ColorSchemeValue.MinorSignalNeutralScheme:
                    return nameof(ColorSchemeValue.MinorSignalNeutralScheme).Replace("Scheme", "");

                case ColorSchemeValue.MinorSignalErrorScheme:
                    return nameof(ColorSchemeValue.MinorSignalErrorScheme).Replace("Scheme", "");

                case ColorSchemeValue.MinorSignalWarningScheme:
                    return nameof(ColorSchemeValue.MinorSignalWarningScheme).Replace("Scheme", "");

                case ColorSchemeValue.MinorSignalSuccessScheme:
                    return nameof(ColorSchemeValue.MinorSignalSuccessScheme).Replace("Scheme", "");

                case ColorSchemeValue.MajorSignalNeutralScheme:
                    return nameof(ColorSchemeValue.MajorSignalNeutralScheme).Replace("Scheme", "");

                case ColorSchemeValue.MajorSignalErrorScheme:
                    return nameof(ColorSchemeValue.MajorSignalErrorScheme).Replace("Scheme", "");

                case ColorSchemeValue.MajorSignalWarningScheme:
                    return nameof(ColorSchemeValue.MajorSignalWarningScheme).Replace("Scheme", "");

                case ColorSchemeValue.MajorSignalSuccessScheme:
                    return nameof(ColorSchemeValue.MajorSignalSuccessScheme).Replace("Scheme", "");

                case ColorSchemeValue.MajorHighlightPurple:
                    return nameof(ColorSchemeValue.MajorHighlightPurple);
                case ColorSchemeValue.MajorHighlightBlue:
                    return nameof(ColorSchemeValue.MajorHighlightBlue);
                case ColorSchemeValue.MajorHighlightGreen:
                    return nameof(ColorSchemeValue.MajorHighlightGreen);
                case ColorSchemeValue.MajorHighlightTurquoise:
                    return nameof(ColorSchemeValue.MajorHighlightTurquoise);
                default:
                    throw new ArgumentOutOfRangeException(nameof(colorSchemeValue), colorSchemeValue, null);
            }
        }
    }
}
