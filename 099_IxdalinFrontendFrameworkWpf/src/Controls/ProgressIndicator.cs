namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Represents the control for indicating activity of a long-running process in the UI. 
    /// It can be linked to the progress bar control of the UI.
    /// </summary>
    public class ProgressIndicator : ContentControl
    {
        /// <summary>
        /// Identifies the IsActive dependency property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive),
            typeof(bool),
            typeof(ProgressIndicator),
            new PropertyMetadata(false));

        /// <summary>
        /// Identifies the ProgressValue dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register(
            nameof(ProgressValue),
            typeof(double),
            typeof(ProgressIndicator),
            new PropertyMetadata(0D));

        /// <summary>
        /// Identifies the ProgressValueText dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressValueTextProperty = DependencyProperty.Register(
            nameof(ProgressValueText),
            typeof(string),
            typeof(ProgressIndicator),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the ProgressMinimum dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressMinimumProperty = DependencyProperty.Register(
            nameof(ProgressMinimum),
            typeof(double),
            typeof(ProgressIndicator),
            new PropertyMetadata(0D));

        /// <summary>
        /// Identifies the ProgressMaximum dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressMaximumProperty = DependencyProperty.Register(
            nameof(ProgressMaximum),
            typeof(double),
            typeof(ProgressIndicator),
            new PropertyMetadata(100D));

        /// <summary>
        /// Identifies the CancelCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
            nameof(CancelCommand),
            typeof(ICommand),
            typeof(ProgressIndicator),
            new PropertyMetadata(null));

        /// <summary>
        /// Initializes static members of the <see cref="ProgressIndicator"/> class.
        /// </summary>
        static ProgressIndicator()
        {
            // The look comes from the default style keyed to this type, not from ContentControl's
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressIndicator), new FrameworkPropertyMetadata(typeof(ProgressIndicator)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the long-running process is active or not.
        /// </summary>
        public bool IsActive
        {
            // No change callback is registered. Anything that reacts to activity must bind to this
            // property.
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Gets or sets the actual progress value.
        /// </summary>
        public double ProgressValue
        {
            // Not coerced into the range from ProgressMinimum to ProgressMaximum, and the minimum
            // is not kept below the maximum. A bound ProgressBar applies its own RangeBase
            // coercion.
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress value text.
        /// </summary>
        public string ProgressValueText
        {
            // Independent of ProgressValue. Nothing here formats the number into this text.
            // Defaults to an empty string, not null.
            get { return (string)GetValue(ProgressValueTextProperty); }
            set { SetValue(ProgressValueTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress minimum value.
        /// </summary>
        public double ProgressMinimum
        {
            get { return (double)GetValue(ProgressMinimumProperty); }
            set { SetValue(ProgressMinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress maximum value.
        /// </summary>
        public double ProgressMaximum
        {
            get { return (double)GetValue(ProgressMaximumProperty); }
            set { SetValue(ProgressMaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            // Defaults to null. This control neither executes the command nor queries CanExecute,
            // so both are left to whatever binds to it.
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }
    }
}
