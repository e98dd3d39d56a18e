using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Text box that takes only numbers: digits, the current culture's decimal separator and a
    /// leading minus sign, typed or pasted.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !IsNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (!(e.DataObject.GetData(typeof(string)) is string text) || !IsNumeric(text))
            {
                e.CancelCommand();
            }
        }

        private static bool IsNumeric(string text)
        {
            var format = CultureInfo.CurrentCulture.NumberFormat;
            return text.All(c => char.IsDigit(c)
                                 || format.NumberDecimalSeparator.IndexOf(c) >= 0
                                 || format.NegativeSign.IndexOf(c) >= 0);
        }
    }
}
