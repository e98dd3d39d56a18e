using System;
using System.Diagnostics.Contracts;
using System.Net;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
  /// <summary>
  /// Helper that enables the binding to a <see cref="SecureString"/> property.
  /// </summary>
  public static class PasswordBoxBindingHelper
  {
    /// <summary>
    /// {0} receives the configured property name.
    /// </summary>
    private const string InvalidPropertyType = "The specified property \"{0}\" needs to be of type SecureString and must not be readonly.";

    /// <summary>
    /// Name of a SecureString property on the box's DataContext that mirrors the typed password.
    /// </summary>
    public static readonly DependencyProperty PasswordPropertyNameProperty =
        DependencyProperty.RegisterAttached(
            "PasswordPropertyName",
            typeof(string),
            typeof(PasswordBoxBindingHelper),
            new PropertyMetadata(null, OnPasswordPropertyNameChanged));

    /// <summary>
    /// Sets the property name from the bound DataContext-Object to be used.
    /// The Property has to be of Type <see cref="SecureString"/>.
    /// </summary>
    /// <param name="box"><see cref="PasswordBox"/> to attach the property to.</param>
    /// <param name="value">Value.</param>
    public static void SetPasswordPropertyName(PasswordBox box, string value)
    {
      box?.SetValue(PasswordPropertyNameProperty, value);
    }

    /// <summary>
    /// Gets the attached property from the given <see cref="PasswordBox"/>
    /// </summary>
    /// <param name="box"><see cref="PasswordBox"/> to get the property from.</param>
    /// <returns>Property value.</returns>
    public static string GetPasswordPropertyName(PasswordBox box)
    {
      return (string)box?.GetValue(PasswordPropertyNameProperty);
    }

    private static void OnPasswordPropertyNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is PasswordBox passwordBox)
      {
        // Unhook first so changing the name repeatedly never stacks PasswordChanged handlers.
        passwordBox.PasswordChanged -= OnPasswordChanged;

        if (passwordBox.DataContext != null)
        {
          CheckSpecifiedPropertyAndHookPasswordChanged(passwordBox, (string)e.NewValue);
        }
        else
        {
          // Without a DataContext yet, wait for Loaded; the handler unhooks itself so this runs
          // once.
          passwordBox.Loaded += OnPasswordBoxLoaded;
        }
      }
    }

    private static void OnPasswordBoxLoaded(object sender, RoutedEventArgs e)
    {
      if (sender is PasswordBox passwordBox)
      {
        passwordBox.Loaded -= OnPasswordBoxLoaded;

        CheckSpecifiedPropertyAndHookPasswordChanged(passwordBox, GetPasswordPropertyName(passwordBox));
      }
    }

    /// <summary>
    /// A null or empty name, or one the DataContext lacks, quietly hooks nothing; a wrong type or a
    /// missing setter throws.
    /// </summary>
    private static void CheckSpecifiedPropertyAndHookPasswordChanged(PasswordBox passwordBox, string newPasswordPropName)
    {
      var property = GetProperty(passwordBox.DataContext, newPasswordPropName);

      // check for invalid property
      if (property == null)
      {
        return;
      }

      // Check property type. Has to be of type SecureString. Needs to have a public setter.
      if (property.PropertyType != typeof(SecureString) || !property.CanWrite)
      {
        throw new InvalidOperationException(string.Format(InvalidPropertyType, newPasswordPropName));
      }

      var value = property.GetValue(passwordBox.DataContext) as SecureString;
      // Apply previously mapped value
      var oldValue = new NetworkCredential(string.Empty, value).Password;
      // Only a non-empty existing value is copied into the box, so an empty one leaves the box as
      // it is.
      if (!string.IsNullOrEmpty(oldValue))
      {
        passwordBox.Password = oldValue;
      }

      // Hook to get notified about changes.
      passwordBox.PasswordChanged += OnPasswordChanged;
    }

    private static void OnPasswordChanged(object sender, RoutedEventArgs e)
    {
      // The property is looked up on every change, so it follows the current DataContext; if that
      // lacks it, the change is dropped.
      var passwordBox = (PasswordBox)sender;
      var propertyName = GetPasswordPropertyName(passwordBox);
      var property = GetProperty(passwordBox.DataContext, propertyName);

      property?.SetValue(passwordBox.DataContext, passwordBox.SecurePassword);
    }

    private static PropertyInfo GetProperty(object obj, string propertyName)
    {
      if (string.IsNullOrEmpty(propertyName))
      {
        return null;
      }

      return obj?.GetType().GetProperty(propertyName);
    }
  }
}
