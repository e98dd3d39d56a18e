using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Defines attached dependency properties for handling ValidationErrors.
    /// </summary>
    public class ValidationErrorBehavior : DependencyObject
    {
        /// <summary>
        /// Identifies the HandleInnerErrors attached property.
        /// </summary>
        public static readonly DependencyProperty HandleInnerErrorsProperty =
            DependencyProperty.RegisterAttached("HandleInnerErrors", typeof(bool), typeof(ValidationErrorBehavior), new PropertyMetadata(false, OnHandleInnerErrorsPropertyValueChanged));

        /// <summary>
        /// Identifies the HasErrors attached property.
        /// </summary>
        public static readonly DependencyProperty HasErrorsProperty =
            DependencyProperty.RegisterAttached("HasErrors", typeof(bool), typeof(ValidationErrorBehavior));

        /// <summary>
        /// Identifies the ValidationError attached property.
        /// </summary>
        public static readonly DependencyProperty ValidationErrorProperty =
            DependencyProperty.RegisterAttached("ValidationError", typeof(ValidationError), typeof(ValidationErrorBehavior));

        #region Public

        /// <summary>
        /// Sets the value indicating whether the associated control should handle inner errors.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <param name="value">Indicates whether the associated control should handle inner errors.</param>
        public static void SetHandleInnerErrors(DependencyObject sender, bool value)
        {
            sender?.SetValue(HandleInnerErrorsProperty, value);
        }

        /// <summary>
        /// Gets the value indicating whether the associated control should handle inner errors.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <returns>Returns true if associated control should handle inner errors.</returns>
        public static bool GetHandleInnerErrors(DependencyObject sender)
        {
            return (bool)(sender?.GetValue(HandleInnerErrorsProperty) ?? false);
        }

        /// <summary>
        /// Sets the HasErrors property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <param name="value">Indicates whether any validation errors are set.</param>
        public static void SetHasErrors(DependencyObject sender, bool value)
        {
            sender?.SetValue(HasErrorsProperty, value);
        }

        /// <summary>
        /// Gets the HasErrors property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <returns>Returns true if there is any validation error otherwise false.</returns>
        public static bool GetHasErrors(DependencyObject sender)
        {
            return (bool)(sender?.GetValue(HasErrorsProperty) ?? false);
        }

        /// <summary>
        /// Sets the Validation Error.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <param name="value">The individual validation errors.</param>
        public static void SetValidationError(DependencyObject sender, ValidationError value)
        {
            sender?.SetValue(ValidationErrorProperty, value);
        }

        /// <summary>
        /// Gets the Validation Error.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <returns>Returns individual validation errors.</returns>
        public static ValidationError GetValidationError(DependencyObject sender)
        {
            return (ValidationError)sender?.GetValue(ValidationErrorProperty);
        }
        #endregion

        #region Private

        /// <summary>
        /// Occurs when the <see cref="HandleInnerErrorsProperty"/> property value has changed.
        /// </summary>
        private static void OnHandleInnerErrorsPropertyValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The handler tracks the active validation errors. HasErrors is set while any remain,
            // and ValidationError holds the most recently added one still active.
            var activeErrors = new List<ValidationError>();
            EventHandler<ValidationErrorEventArgs> validationErrorHandler = (s, e) =>
            {
                var dependencyObject = s as DependencyObject;
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    activeErrors.Add(e.Error);
                }
                else
                {
                    activeErrors.Remove(e.Error);
                }

                var hasError = activeErrors.Count > 0;
                SetHasErrors(dependencyObject, hasError);
                SetValidationError(dependencyObject, hasError ? activeErrors[activeErrors.Count - 1] : null);
            };

            if (args.NewValue as bool? == true)
            {
                // Validation raises these events only for bindings with NotifyOnValidationError
                // enabled.
                Validation.AddErrorHandler(sender, validationErrorHandler);
            }
            else
            {
                Validation.RemoveErrorHandler(sender, validationErrorHandler);
            }
        }
        #endregion
    }
}
