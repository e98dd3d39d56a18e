using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Provides a behaviour to control the dialog result of a window by means of a DP
    /// </summary>
    public static class DialogResultBehaviour
    {
        /// <summary>
        /// Gets the dependency property that represents the dialog result of a window.
        /// </summary>
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(DialogResultBehaviour),
                new PropertyMetadata(OnDialogResultChanged));

        /// <summary>
        /// Handles the value change in the dialog result dependency property and updates the window's dialog result.
        /// </summary>
        /// <param name="d">The dependency object on which the property value changed.</param>
        /// <param name="e">The event data for the dependency property value update.</param>
        private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets other than a Window are ignored, so setting the property elsewhere has no
            // effect.
            if (d is Window window)
            {
                // WPF calls this only when the value actually changes, so setting the same result
                // twice runs it once. Window.DialogResult may only be set on a window opened with
                // ShowDialog.
                window.DialogResult = e.NewValue as bool?;
            }
        }

        /// <summary>
        /// Set the value of dependency property <see cref="DialogResultProperty"/> to the specified value.
        /// </summary>
        /// <param name="target">Target for write the value.</param>
        /// <param name="value">Value to write.</param>
        public static void SetDialogResult(DependencyObject target, bool? value)
        {
            target?.SetValue(DialogResultProperty, value);
        }
    }
}
