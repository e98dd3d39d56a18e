using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Custom progress bar control.
    /// </summary>
    public class CustomProgressBar : ProgressBar
    {
        /// <summary>
        /// The value description property.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty;

        static CustomProgressBar()
        {
            ValueTextProperty = DependencyProperty.Register(
                "ValueText",
                typeof(string),
                typeof(CustomProgressBar));

            // The style key points at this type, so a default style for CustomProgressBar must
            // exist in the theme resources or the control has no template.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CustomProgressBar),
                new FrameworkPropertyMetadata(typeof(CustomProgressBar)));
        }

        /// <summary>
        /// Gets or sets the value description.
        /// </summary>
        /// <value>
        /// The value description.
        /// </value>
        public string ValueText
        {
            get { return (string)GetValue(ValueTextProperty); }
            set { SetValue(ValueTextProperty, value); }
        }
    }
}
