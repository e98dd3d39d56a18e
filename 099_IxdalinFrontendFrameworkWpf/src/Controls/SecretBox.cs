/*
 * Edits a secret through two template text boxes: a masking box that shows eight bullet characters
 * as a placeholder, and a plain box that is revealed once typing starts. Focusing the masking box
 * clears it and starts listening for text changes. The first change copies the text into
 * SecretText, moves focus and the caret to the end of the plain box, and hides the masking box.
 * Losing focus restores the placeholder, and a change of IsModified from true to false swaps the
 * boxes back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Controls that masks its value with '*' chars.
    /// To track modifications, it uses &apos;IsModified&apos;
    /// status property.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_PasswordBox", Type = typeof(TextBox))]
    public class SecretBox : Control
    {
        private const String TextBoxTemplateName = "PART_TextBox";
        private const String PasswordBoxTemplateName = "PART_PasswordBox";

        private const Char PasswordChar = '●';
        /// <summary>
        /// Eight copies of PasswordChar, shown whatever the actual length of SecretText is.
        /// </summary>
        private static readonly String PasswordBoxDefaultText = new String(PasswordChar, 8);

        private TextBox textBox;
        private TextBox passwordBox;

        /// <summary>
        /// Binds two-way by default, so text copied from the masking box flows back to a bound
        /// source without an explicit Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SecretTextProperty = DependencyProperty.Register(
            "SecretText", typeof(String), typeof(SecretBox), 
            new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsModifiedProperty = DependencyProperty.Register(
            "IsModified", typeof(Boolean), typeof(SecretBox), 
            new FrameworkPropertyMetadata(false, OnIsModifiedPropertyChanged));
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register(
            "MaxLength", typeof(Int32), 
            typeof(SecretBox), new PropertyMetadata(Int32.MaxValue));

        /// <summary>
        /// Gets or sets secret value.
        /// </summary>
        public String SecretText
        {
            get
            {
                return (String)GetValue(SecretTextProperty);
            }
            set
            {
                SetValue(SecretTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets modification status.
        /// It usually triggers when value was set last time.
        /// </summary>
        public Boolean IsModified
        {
            get
            {
                return (Boolean)GetValue(IsModifiedProperty);
            }
            set
            {
                SetValue(IsModifiedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets limit of chars in SecretText.
        /// </summary>
        public Int32 MaxLength
        {
            get
            {
                return (Int32)GetValue(MaxLengthProperty);
            }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }

        static SecretBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SecretBox), new FrameworkPropertyMetadata(typeof(SecretBox)));
        }

        /// <summary>
        /// Override default template to add behaviors.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // textBox gets no handlers, so it is simply looked up again, while the old masking box
            // is detached before the new template part replaces it.
            textBox = GetTemplateChild(TextBoxTemplateName) as TextBox;

            if (passwordBox != null)
            {
                passwordBox.GotFocus -= OnPasswordBoxGotFocus;
                passwordBox.LostFocus -= OnPasswordBoxLostFocus;
            }

            passwordBox = GetTemplateChild(PasswordBoxTemplateName) as TextBox;

            if (passwordBox != null)
            {
                passwordBox.GotFocus += OnPasswordBoxGotFocus;
                passwordBox.LostFocus += OnPasswordBoxLostFocus;
                // The placeholder is set while no TextChanged handler is attached, so it is not
                // copied into SecretText.
                passwordBox.Text = PasswordBoxDefaultText;
            }

            base.OnApplyTemplate();
        }
        

        private void OnPasswordBoxTextChanged(object sender, RoutedEventArgs e)
        {
            // Copy new value from PasswordBox to SecretText and switch to TextBox
            this.SecretText = passwordBox.Text;
            // Focusing the plain box takes focus from the masking box, whose LostFocus handler
            // then unhooks this handler and restores the placeholder.
            this.textBox.Visibility = Visibility.Visible;
            this.textBox.Focus();
            this.textBox.CaretIndex = this.textBox.Text.Length;
            this.passwordBox.Visibility = Visibility.Collapsed;
        }

        private void OnPasswordBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Clearing happens before subscribing so the emptied text does not trigger the switch;
            // only the first real edit does.
            this.passwordBox.Text = String.Empty;
            this.passwordBox.TextChanged += OnPasswordBoxTextChanged;
        }

        private void OnPasswordBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before restoring the placeholder keeps those eight characters out of
            // SecretText.
            this.passwordBox.TextChanged -= OnPasswordBoxTextChanged;
            this.passwordBox.Text = PasswordBoxDefaultText;
        }

        private void HideText()
        {
            this.textBox.Visibility = Visibility.Collapsed;
            this.passwordBox.Visibility = Visibility.Visible;
        }
        
        private static void OnIsModifiedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SecretBox secretBox)
            {
                // Only a change from true to false hides the plain box; setting IsModified to
                // true, or to false when it is already false, leaves the view as it is.
                if ((Boolean)e.OldValue && !(Boolean)e.NewValue)
                {
                    secretBox.HideText();
                }
            }
        }
    }
}
