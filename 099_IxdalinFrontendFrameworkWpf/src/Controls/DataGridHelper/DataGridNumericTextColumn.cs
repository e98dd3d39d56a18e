/*
 * Text column whose editing TextBox rejects typed characters that would leave the text unparsable
 * as the configured NumericType. PrepareCellForEdit hooks PreviewTextInput on the editing TextBox
 * each time a cell enters edit mode. The handler builds the text the keystroke would produce and
 * marks the event handled to block it.
 */
using System.Globalization;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Ixdalin.Frontend.Framework.Wpf.Controls.DataGridHelper;


namespace Ixdalin.Frontend.Framework.Wpf.Controls.DataGridHelper
{
    ///<summary>
    ///                     DataGridTextColumn for inputting numbers only
    ///</summary>

    public class DataGridNumericTextColumn : DataGridTextColumn
    {
        public NumericType NumericType
        {
            get
            {
                return (NumericType)GetValue(NumericTypeProperty);
            }
            set
            {
                SetValue(NumericTypeProperty, value);
            }
        }

        /// <summary>
        /// Defaults to AnInteger.
        /// </summary>
        public static readonly DependencyProperty NumericTypeProperty =
            DependencyProperty.Register("NumericType", typeof(NumericType), typeof(DataGridNumericTextColumn),
                new PropertyMetadata(NumericType.AnInteger));


        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            var textbox = editingElement as TextBox;
            if (textbox != null)
            {
                // Editing elements that are not TextBoxes get no filtering.
                textbox.PreviewTextInput += OnEditPreviewTextInput;
            }
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        /// <summary>
        /// Rejects a keystroke when the current text with the new input applied no longer parses.
        /// The input replaces the selection, or is inserted at the caret when nothing is selected.
        /// </summary>
        private void OnEditPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!(e.Source is TextBox textBox))
                return;

            // Example: text "125" with "2" selected (start 1, length 1) and input "7" gives "175";
            // with no selection and the caret at 3, the same input gives "1257".
            var editText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength)
                .Insert(textBox.SelectionStart, e.Text);
            switch (this.NumericType)
            {
                case NumericType.AnInteger:
                    // A lone negative sign is let through so that a negative number can be
                    // started. Otherwise current-culture int parsing applies, so "-5" passes while
                    // "5a" or a value beyond Int32 range is rejected.
                    if (editText != NumberFormatInfo.CurrentInfo.NegativeSign && !int.TryParse(editText, out int result))
                    {
                        e.Handled = true;
                    }
                    break;
                case NumericType.AnDouble:
                    // Only digits and an invariant '.' are accepted: "12.5" passes, but "-1",
                    // "1,5" and text with spaces are rejected.
                    if (!double.TryParse(editText, NumberStyles.AllowDecimalPoint,
                        CultureInfo.InvariantCulture, out double resultDouble))
                    {
                        e.Handled = true;
                    }
                    break;
                default:
                    // Any other enum value throws from inside the input event.
                    throw new InvalidEnumArgumentException(BadNumericTypeMsg);
            }
        }
        private const string BadNumericTypeMsg = "NumericType has a bad value";
    }
}
