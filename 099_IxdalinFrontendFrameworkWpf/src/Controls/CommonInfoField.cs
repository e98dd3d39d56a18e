/*
 * Templated control that shows a message with a category; it adds no behaviour, and everything it
 * shows comes from its style.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class CommonInfoField : Control
    {
        /// <summary>
        /// Defaults to None until a category is set.
        /// </summary>
        public static readonly DependencyProperty CategoryProperty =
            DependencyProperty.Register(
                nameof(Category),
                typeof(CommonInfoCategory),
                typeof(CommonInfoField),
                new PropertyMetadata(CommonInfoCategory.None));

        /// <summary>
        /// Defaults to null, so a field with no message assigned shows no text.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                nameof(Message),
                typeof(string),
                typeof(CommonInfoField),
                new PropertyMetadata(null));

        /// <summary>
        /// Points the default style key at this type, so WPF looks up the theme style keyed by
        /// CommonInfoField.
        /// </summary>
        static CommonInfoField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CommonInfoField),
                new FrameworkPropertyMetadata(typeof(CommonInfoField)));
        }

        public CommonInfoCategory Category
        {
            get => (CommonInfoCategory)this.GetValue(CategoryProperty);

            set => this.SetValue(CategoryProperty, value);
        }

        public string Message
        {
            get => (string)this.GetValue(MessageProperty);

            set => this.SetValue(MessageProperty, value);
        }
    }
}
