using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Extends the text box with application specific behavior
    /// </summary>
    public class TextBoxExtensions : DependencyObject
    {
        /// <summary>
        /// The allow numeric property
        /// </summary>
        public static readonly DependencyProperty AllowNumericProperty =
            DependencyProperty.RegisterAttached("AllowNumeric", typeof(bool), typeof(TextBoxExtensions), new PropertyMetadata(false, OnAllowanceChange));

        /// <summary>
        /// The positive numeric only property
        /// </summary>
        public static readonly DependencyProperty PositiveNumericOnlyProperty =
            DependencyProperty.RegisterAttached("PositiveNumericOnly", typeof(bool), typeof(TextBoxExtensions));

        /// <summary>
        /// The select all on focus property
        /// </summary>
        public static readonly DependencyProperty SelectAllOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllOnFocus", typeof(bool), typeof(TextBoxExtensions), new PropertyMetadata(false, OnSelectAllOnFocusChange));

        /// <summary>
        /// The change focus on enter property
        /// </summary>
        public static readonly DependencyProperty ChangeFocusOnEnterProperty =
            DependencyProperty.RegisterAttached("ChangeFocusOnEnter", typeof(bool), typeof(TextBoxExtensions), new PropertyMetadata(false, OnChangeFocusOnEnterChange));

        /// <summary>
        /// Gets the allow numeric flag
        /// </summary>
        /// <param name="s">The control.</param>
        /// <returns>true if the control validates significant numeric characters only, otherwise false.</returns>
        public static bool GetAllowNumeric(DependencyObject s)
        {
            return (bool)(s?.GetValue(AllowNumericProperty) ?? false);
        }

        /// <summary>
        /// Sets the allow numeric flag
        /// </summary>
        /// <param name="s">The control.</param>
        /// <param name="value">A boolean value that indicates whether the control allows numeric characters only.</param>
        public static void SetAllowNumeric(DependencyObject s, bool value)
        {
            s?.SetValue(AllowNumericProperty, value);
        }

        /// <summary>
        /// Gets the positive numeric only flag
        /// </summary>
        /// <param name="s">The control.</param>
        /// <returns>true if the control allows positive numeric values only, otherwise false.</returns>
        public static bool GetPositiveNumericOnly(DependencyObject s)
        {
            return (bool)(s?.GetValue(PositiveNumericOnlyProperty) ?? false);
        }

        /// <summary>
        /// Sets the positive numeric only flag
        /// </summary>
        /// <param name="s">The control.</param>
        /// <param name="value">A boolean value that indicates whether the control allows positive numeric only.</param>
        public static void SetPositiveNumericOnly(DependencyObject s, bool value)
        {
            s?.SetValue(PositiveNumericOnlyProperty, value);
        }

        /// <summary>
        /// Gets the value, which indicates whether the text box should select all text on focus.
        /// </summary>
        /// <param name="s">The control.</param>
        /// <returns>true if the control should select all text on focus, otherwise false.</returns>
        public static bool GetSelectAllOnFocus(DependencyObject s)
        {
            return (bool)(s?.GetValue(SelectAllOnFocusProperty) ?? false);
        }

        /// <summary>
        /// Sets the value, which indicates whether the text box should select all text on focus.
        /// </summary>
        /// <param name="s">The control.</param>
        /// <param name="value">A boolean value that indicates whether the control should select all text on focus.</param>
        public static void SetSelectAllOnFocus(DependencyObject s, bool value)
        {
            s?.SetValue(SelectAllOnFocusProperty, value);
        }

        /// <summary>
        ///  Gets the value, which indicates whether the focus should be changed when the "Return" button is pressed.
        /// </summary>
        /// <param name="s">The control.</param>
        /// <returns>true if the focus should be changed on "Return" button press, otherwise false.</returns>
        public static bool GetChangeFocusOnEnter(DependencyObject s)
        {
            return (bool)(s?.GetValue(ChangeFocusOnEnterProperty) ?? false);
        }

        /// <summary>
        ///  Sets the value, which indicates whether the focus should be changed when the "Return" button is pressed.
        /// </summary>
        /// <param name="s">The control.</param>
        /// <param name="value">A boolean value that indicates whether the control should change focus when the "Return" button is pressed.</param>
        public static void SetChangeFocusOnEnter(DependencyObject s, bool value)
        {
            s?.SetValue(ChangeFocusOnEnterProperty, value);
        }

        /// <summary>
        /// Called when [Allowance change].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnAllowanceChange(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            textBox.PreviewKeyDown -= PreviewKeyDownHandler;
            textBox.PreviewTextInput -= OnPreviewTextInput;
            DataObject.RemovePastingHandler(textBox, OnDataPasting);

            if (args.NewValue as bool? == true)
            {
                // Space is blocked at key level rather than through text input. The paste handler
                // covers text that reaches the box without typing.
                textBox.PreviewKeyDown += PreviewKeyDownHandler;
                textBox.PreviewTextInput += OnPreviewTextInput;
                DataObject.AddPastingHandler(textBox, OnDataPasting);
            }
        }

        /// <summary>
        /// Prevents the space key press.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private static void PreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (sender is TextBox)
            {
                // Only the space key is suppressed. Every other key, including Back and Delete,
                // passes, so deletions are never validated and can leave the box empty.
                e.Handled = e.Key == Key.Space;
            }
        }

        /// <summary>
        /// Called when [preview text input].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs" /> instance containing the event data.</param>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
            {
                return;
            }

            // Use SelectionStart property to find out the caret position.
            // Insert the previewed text into the existing text in the textbox.
            e.Handled = !IsParsableAndOk(textBox, GetResultText(sender, e.Text));
        }

        /// <summary>
        /// Called when [data pasting].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataObjectPastingEventArgs" /> instance containing the event data.</param>
        private static void OnDataPasting(object sender, DataObjectPastingEventArgs e)
        {
            var type = typeof(string);
            var textBox = sender as TextBox;

            // Pastes with no text format are cancelled outright. Text pastes are merged with the
            // current text and selection first, then validated like typed input.
            if (!e.DataObject.GetDataPresent(type) ||
                !IsParsableAndOk(textBox, GetResultText(sender, (string)e.DataObject.GetData(type))))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Determines whether [is parsable and ok] [the specified text box].
        /// </summary>
        /// <param name="textBox">The text box.</param>
        /// <param name="str">The string.</param>
        /// <returns>
        ///   <c>true</c> if [is parsable and ok] [the specified text box]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsParsableAndOk(TextBox textBox, string str)
        {
            int n;
            // int.TryParse accepts a leading sign and surrounding whitespace and fails outside the
            // int range, so "2147483648" is rejected. With PositiveNumericOnly set, zero and
            // negative numbers are rejected as well.
            return int.TryParse(str, out n) &&
                   textBox != null &&
                   (!GetPositiveNumericOnly(textBox) || n > 0);
        }

        /// <summary>
        /// Gets the result text.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="textToInsert">The text to insert.</param>
        /// <returns>Insert the previewed text into the existing text in the textbox.</returns>
        private static string GetResultText(object sender, string textToInsert)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return null;
            }

            // The selected range is replaced by the inserted text. Example: Text "12345",
            // SelectionStart 1, SelectionLength 2 gives index 3, textBefore "1" and textAfter "45", so
            // inserting "9" yields "1945". When the selection reaches the end, textAfter is empty.
            var selectionStart = textBox.SelectionStart;
            var index = selectionStart + textBox.SelectionLength;

            var textBefore = textBox.Text.Substring(0, textBox.SelectionStart);
            var textAfter = (index <= textBox.Text.Length - 1) ? textBox.Text.Substring(index) : string.Empty;

            return textBefore + textToInsert + textAfter;
        }

        /// <summary>
        /// Handles the Changed event of the SelectAllOnFocus control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnSelectAllOnFocusChange(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            if (args.NewValue as bool? == true)
            {
                textBox.GotKeyboardFocus += TextBoxOnGotKeyboardFocus;
                textBox.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
            }
            else
            {
                textBox.GotKeyboardFocus -= TextBoxOnGotKeyboardFocus;
                textBox.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
            }
        }

        /// <summary>
        /// Handles the GotKeyboardFocus event of the TextBoxOnGotKeyboardFocus control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private static void TextBoxOnGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the PreviewMouseLeftButtonDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs" /> instance containing the event data.</param>
        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as UIElement;
            TextBox textBox = null;

            // The search starts at the parent of the clicked element and climbs until a TextBox is
            // found or the root is passed.
            while (dependencyObject != null && textBox == null)
            {
                dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);
                textBox = dependencyObject as TextBox;
            }

            // Handling the first click that focuses the box stops the mouse-down from placing the
            // caret, which would undo the SelectAll done on focus. Clicks inside an already
            // focused box pass through normally.
            if (textBox != null && !textBox.IsKeyboardFocusWithin)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when the change focus on enter flag changes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnChangeFocusOnEnterChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            // For this bool property OldValue is always a boxed value, so the handler is always
            // removed before it may be re-added. This keeps repeated true assignments from
            // subscribing twice.
            if (e.OldValue != null)
            {
                textBox.PreviewKeyUp -= OnEnterPreviewKeyUpHandler;
            }

            if (e.NewValue as bool? == true)
            {
                textBox.PreviewKeyUp += OnEnterPreviewKeyUpHandler;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:EnterPreviewKeyUpHandler" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs" /> instance containing the event data.</param>
        private static void OnEnterPreviewKeyUpHandler(object sender, KeyEventArgs e)
        {
            // Reacting on key up means the Return press has fully reached the text box before
            // focus moves away.
            if (sender is TextBox tb && e.Key == Key.Return)
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                var gotFocus = System.Windows.Media.VisualTreeHelper.GetParent(tb) as UIElement;

                // Focus moves to the nearest focusable visual ancestor. If none exists, gotFocus
                // ends null and focus stays where it is.
                while (gotFocus?.Focusable == false)
                {
                    gotFocus = System.Windows.Media.VisualTreeHelper.GetParent(gotFocus) as UIElement;
                }

                gotFocus?.Focus();
            }
        }
    }
}
