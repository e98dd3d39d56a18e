/*
 * Turns a bound object into a Visibility through its base converter; two shared instances differ
 * only in whether the null result is Collapsed or Hidden.
 */
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts null objects to <see cref="Visibility"/> objects.
    /// </summary>
    /// <remarks>http://www.codeproject.com/KB/WPF/WPFBindingExtension.aspx </remarks>
    public class NullToVisibilityConverter : NullConverter<Visibility>
    {
        public static readonly NullToVisibilityConverter NullToCollapsed = new NullToVisibilityConverter();
        /// <summary>
        /// Differs from the default instance only in its Null property, which is set to Hidden
        /// after construction.
        /// </summary>
        public static readonly NullToVisibilityConverter NullToHidden = new NullToVisibilityConverter
        {
            Null = Visibility.Hidden
        };

        public NullToVisibilityConverter()
            : base(Visibility.Collapsed, Visibility.Visible)
        {
        }
    }
}
