using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI.Behaviours
{
    /// <summary>
    /// This is a behaviour on the <see cref="NumericTextBox"/>.
    /// Purpose of this class is to update the source of a <see cref="NumericTextBox"/> when it's no longer visible e.g., when the control is being disabled,
    /// By default the values are updated on <see cref="PropertyChangedEventArgs"/>. When the <see cref="NumericTextBox"/> gets disabled/hidden, the text entered in it is been copied in to the source and updated.
    /// </summary>
    public class NumericTextboxBindingOnHidingBehaviour : DependencyObject
    {
        /// <summary>
        /// DependencyProperty for TargetName Converter Property
        /// for property tracking
        /// </summary>
        public static readonly DependencyProperty TargetNameConverterProperty =
            DependencyProperty.RegisterAttached("TargetNameConverter", typeof(IValueConverter), typeof(NumericTextboxBindingOnHidingBehaviour));

        /// <summary>
        /// DependencyProperty for Target Name Property, to find the property on view model whose source needs to be updated.
        /// </summary>
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(NumericTextboxBindingOnHidingBehaviour), new PropertyMetadata(null, OnTargetPropertyNameChanged));

        /// <summary>
        /// DependencyProperty to set the Data context of <see cref="System.Windows.Controls.TextBox"/> whose source has to be updated
        /// </summary>
        private static readonly DependencyProperty StoredDataContextProperty =
            DependencyProperty.RegisterAttached("StoredDataContext", typeof(object), typeof(NumericTextboxBindingOnHidingBehaviour));

        /// <summary>
        /// Gets the target name converter.
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <returns>the converter</returns>
        public static IValueConverter GetTargetNameConverter(DependencyObject s)
        {
            // A null object yields null here, and the setters likewise do nothing for null.
            return s?.GetValue(TargetNameConverterProperty) as IValueConverter;
        }

        /// <summary>
        /// Sets the target name converter.
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <param name="value">The converter.</param>
        public static void SetTargetNameConverter(DependencyObject s, IValueConverter value)
        {
            s?.SetValue(TargetNameConverterProperty, value);
        }

        /// <summary>
        /// Gets the name of the target <see cref="TargetNameProperty"/>.
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <returns>the target property name.</returns>
        public static string GetTargetName(DependencyObject s)
        {
            return s?.GetValue(TargetNameProperty) as string;
        }

        /// <summary>
        /// Sets the name of the target <see cref="TargetNameProperty"/>
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <param name="value">The target property name.</param>
        public static void SetTargetName(DependencyObject s, string value)
        {
            s?.SetValue(TargetNameProperty, value);
        }

        /// <summary>
        /// Gets the data context of the targeted number textbox.
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <returns>View model.</returns>
        private static object GetStoredDataContext(DependencyObject s)
        {
            return s?.GetValue(StoredDataContextProperty);
        }

        /// <summary>
        /// Sets the data context of the targeted number textbox.
        /// </summary>
        /// <param name="s">The dependency object.</param>
        /// <param name="value">View model..</param>
        private static void SetStoredDataContext(DependencyObject s, object value)
        {
            s?.SetValue(StoredDataContextProperty, value);
        }

        /// <summary>
        /// Called when the target property name has to be changed in order to update the view model, in case the <see cref="NumericTextBox"/> has been hidden or disabled.
        /// This also registers the event to update the data context of type <see cref="DependencyPropertyChangedEventArgs"/> of <see cref="NumericTextBox"/> of clear and store.
        /// </summary>
        /// <param name="d">The dependency property object.</param>
        /// <param name="e"> Events changed of type <see cref="DependencyPropertyChangedEventArgs"/>.</param>
        private static void OnTargetPropertyNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is NumericTextBox numericTextbox)
            {
                // The write-back itself happens in the visibility handler, not in this change
                // callback.
                numericTextbox.IsVisibleChanged += NumericTextbox_IsVisibleChanged;
            }
            if (!string.IsNullOrEmpty(e.NewValue as string))
            {
                // This is a snapshot of the DataContext taken when the name is set. A later
                // DataContext change is not picked up until TargetName is set again, so the
                // write-back goes to this stored view model.
                SetStoredDataContext(d, ((NumericTextBox)d).DataContext);
            }
            else
            {
                // Clearing TargetName also drops the stored context, which turns the write-back
                // off.
                SetStoredDataContext(d, null);
            }
        }

        /// <summary>
        /// Numeric textbox is visible changed executed when the <see cref="NumericTextBox" /> is hidden this assigns the value
        /// From data context of type <see cref="NumericTextBox"/> to the view model.
        /// </summary>
        /// <param name="sender"> Event sender.</param>
        /// <param name="e"> Events args.</param>
        private static void NumericTextbox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is NumericTextBox numericTextBox))
            {
                return;
            }

            var dataContext = GetStoredDataContext(numericTextBox);

            // The write-back runs only on a visible-to-hidden transition. Becoming visible again
            // does nothing, and so does a missing stored context.
            if (e.NewValue is false && e.OldValue is true && dataContext != null)
            {
                var targetProperty = GetTargetName(numericTextBox);
                var targetConverter = GetTargetNameConverter(numericTextBox);
                var targetType = dataContext.GetType().GetProperty(targetProperty);

                // Only when the property is declared on PropertyDescriptor itself: if the
                // descriptor's definition is no longer among its node's property bag definitions,
                // the property no longer exists and nothing is written back.
                if (targetType.DeclaringType == typeof(PropertyDescriptor)
                    && !((PropertyDescriptor)dataContext).Node.PropertyBag.GetPropertyDefinitions().Any(d => d == ((PropertyDescriptor)dataContext).Definition.Definition))
                {
                    return;
                }

                // The converter turns the raw text into the property's own type, with no converter
                // parameter and the current UI culture. The same text can therefore convert
                // differently under another culture.
                var sourceUpdatedValue = targetConverter.ConvertBack(numericTextBox.Text, targetType.PropertyType, default, System.Globalization.CultureInfo.CurrentCulture);
                // The value is set only when it differs from the current one, compared with object
                // Equals on the boxed values. For example, 2.5 against 2.5 skips the setter call.
                if (!Equals(targetType.GetValue(dataContext), sourceUpdatedValue))
                {
                    targetType.SetValue(dataContext, sourceUpdatedValue);
                }
            }
        }
    }
}
