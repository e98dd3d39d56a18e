/*
 * Content control that carries settings for a main button and an additional button alongside its
 * content. For each button it holds a command and a caption, plus whether the main button acts as
 * default and whether the additional button acts as cancel. WindowContentPresenter wraps its child
 * in one of these when a main command is set, and copies its own values in. The static constructor
 * points the default style key at this type, so the themed style for WindowContent is the one
 * applied.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    public class WindowContent : ContentControl
    {
        /// <summary>
        /// Registered without metadata, so both commands and both captions default to null.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MainButtonCommandProperty =
            System.Windows.DependencyProperty.Register("MainButtonCommand", typeof(ICommand), typeof(WindowContent));

        public static readonly System.Windows.DependencyProperty AdditionalButtonCommandProperty =
            System.Windows.DependencyProperty.Register("AdditionalButtonCommand", typeof(ICommand), typeof(WindowContent));

        public static readonly System.Windows.DependencyProperty MainButtonTextProperty =
            System.Windows.DependencyProperty.Register("MainButtonText", typeof(string), typeof(WindowContent));

        public static readonly System.Windows.DependencyProperty AdditionalButtonTextProperty =
            System.Windows.DependencyProperty.Register("AdditionalButtonText", typeof(string), typeof(WindowContent));

        /// <summary>
        /// MainButtonIsDefault and AdditionalButtonIsCancel are registered with a default of true,
        /// so both flags stay on unless set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MainButtonIsDefaultProperty =
            System.Windows.DependencyProperty.Register("MainButtonIsDefault", typeof(bool), typeof(WindowContent), new System.Windows.PropertyMetadata(true));

        public static readonly System.Windows.DependencyProperty AdditionalButtonIsCancelProperty =
            System.Windows.DependencyProperty.Register("AdditionalButtonIsCancel", typeof(bool), typeof(WindowContent), new System.Windows.PropertyMetadata(true));

        static WindowContent()
        {
            System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowContent), new System.Windows.FrameworkPropertyMetadata(typeof(WindowContent)));
        }

        /// <summary>
        /// Each wrapper reads and writes its dependency property and carries Bindable(true), which
        /// marks it as a property usually used for binding.
        /// </summary>
        [System.ComponentModel.Bindable(true)]
        public ICommand MainButtonCommand
        {
            get => (ICommand)GetValue(MainButtonCommandProperty);
            set => SetValue(MainButtonCommandProperty, value);
        }

        [System.ComponentModel.Bindable(true)]
        public ICommand AdditionalButtonCommand
        {
            get => (ICommand)GetValue(AdditionalButtonCommandProperty);
            set => SetValue(AdditionalButtonCommandProperty, value);
        }

        [System.ComponentModel.Bindable(true)]
        public string MainButtonText
        {
            get => (string)GetValue(MainButtonTextProperty);
            set => SetValue(MainButtonTextProperty, value);
        }

        [System.ComponentModel.Bindable(true)]
        public string AdditionalButtonText
        {
            get => (string)GetValue(AdditionalButtonTextProperty);
            set => SetValue(AdditionalButtonTextProperty, value);
        }

        [System.ComponentModel.Bindable(true)]
        public bool MainButtonIsDefault
        {
            get => (bool)GetValue(MainButtonIsDefaultProperty);
            set => SetValue(MainButtonIsDefaultProperty, value);
        }

        [System.ComponentModel.Bindable(true)]
        public bool AdditionalButtonIsCancel
        {
            get => (bool)GetValue(AdditionalButtonIsCancelProperty);
            set => SetValue(AdditionalButtonIsCancelProperty, value);
        }
    }
}
