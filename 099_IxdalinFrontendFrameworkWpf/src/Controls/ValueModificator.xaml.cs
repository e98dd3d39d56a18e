/*
 * Implements an integer spin control whose Value is held between MinimumValue and MaximumValue by
 * dependency-property coercion, and is edited through a templated text box and up/down buttons.
 * PreviewValueEntered filters keystrokes and TextValueChanged checks each text edit. Typed text
 * only becomes Value when the box loses focus or when a button or arrow key steps it. Setting
 * Value raises the direct ValueChanged routed event and writes the number back into the text box.
 * EnableButtonsUpAndDown recomputes ButtonUpIsEnabled and ButtonDownIsEnabled whenever Value is
 * coerced, the read-only or enabled state changes, or the text parses to a new number.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for ValueModificator.xaml.
    /// </summary>
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_ButtonUp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_ButtonDown", Type = typeof(ButtonBase))]
    public class ValueModificator : Control
    {
        /// <summary>
        /// Allows to indicate if text field content can be manually changed.
        /// Identifies the <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly),
            typeof(bool),
            typeof(ValueModificator),
            new PropertyMetadata(false, OnIsReadOnlyChanged));

        /// <summary>
        /// Allows to indicate if components are activated.
        /// Identifies the <see cref="IsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            nameof(IsEnabled),
            typeof(bool),
            typeof(ValueModificator),
            new PropertyMetadata(true, OnIsEnabledChanged));

        /// <summary>
        /// Identifies the <see cref="ValueChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged",
            RoutingStrategy.Direct,
            typeof(ValueChangedEventHandler),
            typeof(ValueModificator));

        /// <summary>
        /// Identifies the <see cref="MaximumValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumValueProperty = DependencyProperty.Register(
            nameof(MaximumValue),
            typeof(int),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(100, MaximumValueChanged, CoerceMaximumValue));

        /// <summary>
        /// Identifies the <see cref="MinimumValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty = DependencyProperty.Register(
            nameof(MinimumValue),
            typeof(int),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(0, MinimumValueChanged, CoerceMinimumValue));

        /// <summary>
        /// Identifies the <see cref="Increment"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            nameof(Increment),
            typeof(int),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(1, null, CoerceIncrementValue));

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value),
            typeof(int),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(0, ValueChangedCallback, CoerceValue),
            ValidateValue);

        /// <summary>
        /// Identifies the <see cref="ButtonDownIsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonDownIsEnabledProperty = DependencyProperty.Register(
            nameof(ButtonDownIsEnabled),
            typeof(bool),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="ButtonUpIsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonUpIsEnabledProperty = DependencyProperty.Register(
            nameof(ButtonUpIsEnabled),
            typeof(bool),
            typeof(ValueModificator),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Starts as a detached TextBox so the static property callbacks, which can run before
        /// OnApplyTemplate, always have an object to write to. OnApplyTemplate swaps in
        /// PART_TextBox when the template provides one.
        /// </summary>
        private TextBox partTextBox = new TextBox();

        /// <summary>
        /// Represents the method that will handle the value changed routed event.
        /// </summary>
        /// <param name="sender">The object where the event was raised.</param>
        /// <param name="e">The arguments of the value changed event as <see cref="ValueChangedEventArgs"/>.</param>
        public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);

        /// <summary>
        /// Initializes static members of the <see cref="ValueModificator"/> class.
        /// </summary>
        static ValueModificator()
        {
            // The default look comes from a theme style keyed by this type, and that style must
            // supply the PART_ names read in OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ValueModificator),
                new FrameworkPropertyMetadata(typeof(ValueModificator)));
        }

        /// <summary>
        /// Occurs when the value changed property of the ValueModificator control is changed.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged
        {
            add
            {
                // The event is registered with RoutingStrategy.Direct, so only handlers attached
                // to this control receive it and it does not bubble to parents.
                AddHandler(ValueChangedEvent, value);
            }

            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control can receive focus and respond to user interaction.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control can receive focus and respond to user interaction.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum value allowed for property "Value".
        /// </summary>
        public int MaximumValue
        {
            get { return (int)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum value allowed for property "Value".
        /// </summary>
        public int MinimumValue
        {
            get { return (int)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the increment value to use when clicking on the increment and decrement buttons.
        /// </summary>
        public int Increment
        {
            get { return (int)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the ValueModificator.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ValueModificator's button Down is enabled.
        /// </summary>
        public bool ButtonDownIsEnabled
        {
            get { return (bool)GetValue(ButtonDownIsEnabledProperty); }
            set { SetValue(ButtonDownIsEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ValueModificator's button Up is enabled.
        /// </summary>
        public bool ButtonUpIsEnabled
        {
            get { return (bool)GetValue(ButtonUpIsEnabledProperty); }
            set { SetValue(ButtonUpIsEnabledProperty, value); }
        }

        /// <summary>
        /// Creates the visual tree for this element using code.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (this.GetTemplateChild("PART_TextBox") is TextBox textBoxTemplatePart)
            {
                this.partTextBox = textBoxTemplatePart;
                // Copies the current read-only and enabled state into the real text box before
                // wiring handlers, because until now the callbacks only reached the placeholder
                // box.
                this.partTextBox.IsReadOnly = this.IsReadOnly;
                this.partTextBox.IsEnabled = this.IsEnabled;
                this.partTextBox.PreviewKeyDown += this.PreviewValueEntered;
                this.partTextBox.TextChanged += this.TextValueChanged;
                this.partTextBox.LostFocus += this.TextValueLostFocus;
                // Assigning Text raises TextValueChanged, which parses the number and refreshes
                // the button flags.
                this.partTextBox.Text = Value.ToString();
            }

            // Both buttons are optional, and a template without them simply offers no click
            // stepping.
            if (this.GetTemplateChild("PART_ButtonUp") is ButtonBase buttonUp)
            {
                buttonUp.Click += this.IncrementValue;
            }

            if (this.GetTemplateChild("PART_ButtonDown") is ButtonBase buttonDown)
            {
                buttonDown.Click += this.DecrementValue;
            }
        }

        /// <summary>
        /// Pushes the new read-only state to the text box and disables both step buttons while
        /// read-only. The new value is passed straight from args.
        /// </summary>
        private static void OnIsReadOnlyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is ValueModificator valueModificator)
            {
                valueModificator.partTextBox.IsReadOnly = (bool)args.NewValue;

                EnableButtonsUpAndDown(valueModificator, valueModificator.Value, (bool)args.NewValue);
            }
        }

        /// <summary>
        /// This IsEnabled is a dependency property registered on this class, separate from the one
        /// inherited from UIElement. Its changes are forwarded only to the text box and the button
        /// flags.
        /// </summary>
        private static void OnIsEnabledChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is ValueModificator valueModificator)
            {
                valueModificator.partTextBox.IsEnabled = (bool)args.NewValue;

                EnableButtonsUpAndDown(valueModificator, valueModificator.Value, valueModificator.IsReadOnly);
            }
        }

        /// <summary>
        /// Raises a maximum that would fall below MinimumValue up to it: with MinimumValue 10,
        /// setting MaximumValue to 5 stores 10.
        /// </summary>
        private static object CoerceMaximumValue(DependencyObject d, object value)
        {
            int maxValue = value is int ? (int)value : int.MaxValue;
            int minValue = ((ValueModificator)d).MinimumValue;
            if (maxValue < minValue)
            {
                return minValue;
            }

            return value;
        }

        private static void MaximumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueModificator valueModificator = (ValueModificator)d;
            // Re-coerces the minimum first and then Value, so Value is clamped against the settled
            // range. Increment is not re-coerced here.
            valueModificator.CoerceValue(MinimumValueProperty);
            valueModificator.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Mirrors CoerceMaximumValue: with MaximumValue 100, setting MinimumValue to 150 stores
        /// 100.
        /// </summary>
        private static object CoerceMinimumValue(DependencyObject d, object value)
        {
            int minValue = value is int ? (int)value : int.MinValue;
            int maxValue = ((ValueModificator)d).MaximumValue;
            if (minValue > maxValue)
            {
                return maxValue;
            }

            return value;
        }

        /// <summary>
        /// Runs the same re-coercion chain as MaximumValueChanged, with the roles swapped.
        /// </summary>
        private static void MinimumValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueModificator valueModificator = (ValueModificator)d;
            valueModificator.CoerceValue(MaximumValueProperty);
            valueModificator.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Caps Increment at the width of the range: with MinimumValue 0 and MaximumValue 100, an
        /// Increment of 150 becomes 100. It runs when Increment is set, later range changes do not
        /// re-run it, and no lower bound is applied.
        /// </summary>
        private static object CoerceIncrementValue(DependencyObject d, object value)
        {
            int increment = value is int ? (int)value : int.MaxValue;
            ValueModificator valueModificator = (ValueModificator)d;
            int absoluteMaxMinValue = valueModificator.MaximumValue - valueModificator.MinimumValue;

            // Increment value should not be higher than absoluteMaxMinValue
            if (increment > absoluteMaxMinValue)
            {
                return absoluteMaxMinValue;
            }

            return value;
        }

        /// <summary>
        /// Raises ValueChanged with the old and new values before the text box is updated, so
        /// handlers still see the previous text. The Text assignment that follows then triggers
        /// TextValueChanged.
        /// </summary>
        private static void ValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ValueModificator valueModificator = (ValueModificator)d;
            ValueChangedEventArgs eventArgs = new ValueChangedEventArgs(ValueChangedEvent, d, (int)e.OldValue, (int)e.NewValue);
            valueModificator.RaiseEvent(eventArgs);

            valueModificator.partTextBox.Text = e.NewValue.ToString();
        }

        /// <summary>
        /// Rejects exactly int.MinValue and int.MaxValue. WPF throws an ArgumentException from
        /// SetValue when this returns false, so neither extreme can ever be stored.
        /// </summary>
        private static bool ValidateValue(object value)
        {
            if ((int)value > int.MinValue && (int)value < int.MaxValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clamps Value into the range MinimumValue to MaximumValue: with range 0..100, -5 becomes
        /// 0, 150 becomes 100 and 42 stays 42. As a side effect it refreshes the button flags using
        /// the raw requested value. For -5 that disables Down and enables Up, the same outcome as
        /// for the clamped 0.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value)
        {
            int newValue = (int)value;
            int minValue = ((ValueModificator)d).MinimumValue;
            int maxValue = ((ValueModificator)d).MaximumValue;
            bool readOnlyValue = ((ValueModificator)d).IsReadOnly;
            int retValue;

            if (newValue <= minValue)
            {
                retValue = minValue;
            }
            else if (newValue >= maxValue)
            {
                retValue = maxValue;
            }
            else
            {
                retValue = (int)value;
            }

            // Runs on every coercion, including coercions forced by range changes, so the flags
            // follow the current range.
            EnableButtonsUpAndDown((ValueModificator)d, newValue, readOnlyValue);

            return retValue;
        }

        /// <summary>
        /// Steps from the text box contents rather than from Value, so a number that was typed but
        /// not yet committed is the starting point. Unparseable text such as "" or "-" makes the
        /// click do nothing.
        /// </summary>
        private void IncrementValue(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(this.partTextBox.Text, out int newValue))
            {
                if (newValue > this.MaximumValue)
                {
                    newValue = this.MaximumValue;
                }

                if (newValue < this.MinimumValue)
                {
                    newValue = this.MinimumValue;
                }

                // At the maximum no step is added. Otherwise the sum may overshoot and is clamped
                // when assigned to Value: with range 0..10, Increment 3 and text "9", the box
                // shows "12" and Value is stored as 10.
                if (newValue != this.MaximumValue)
                {
                    newValue += this.Increment;
                }

                this.partTextBox.Text = newValue.ToString();
                this.partTextBox.CaretIndex = this.partTextBox.Text.Length;

                // Value is set after the text, so the coercion, the ValueChanged event and the
                // final button flags all come from this assignment.
                this.Value = newValue;
            }
        }

        /// <summary>
        /// Mirrors IncrementValue: it clamps the parsed text, subtracts Increment unless already at
        /// the minimum, and lets Value coercion absorb any undershoot.
        /// </summary>
        private void DecrementValue(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(this.partTextBox.Text, out int newValue))
            {
                if (newValue > this.MaximumValue)
                {
                    newValue = this.MaximumValue;
                }

                if (newValue < this.MinimumValue)
                {
                    newValue = this.MinimumValue;
                }

                if (newValue != this.MinimumValue)
                {
                    newValue -= this.Increment;
                }

                this.partTextBox.Text = newValue.ToString();
                this.partTextBox.CaretIndex = this.partTextBox.Text.Length;

                this.Value = newValue;
            }
        }

        /// <summary>
        /// Filters keys before the text box handles them. Setting e.Handled stops the key from
        /// reaching the box, while a plain break lets it through.
        /// </summary>
        private void PreviewValueEntered(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Space is swallowed so no blank can be typed into the number.
                case Key.Space:
                    e.Handled = true;
                    break;
                case Key.Up:
                case Key.Add:
                    // When read-only, the arrow and plus keys are left unhandled and reach the
                    // text box; otherwise they step Value.
                    if (this.IsReadOnly)
                    {
                        break;
                    }

                    this.IncrementValue(sender, e);
                    e.Handled = true;
                    break;
                case Key.Down:
                case Key.Subtract:
                    if (this.IsReadOnly)
                    {
                        break;
                    }

                    this.DecrementValue(sender, e);
                    e.Handled = true;
                    break;
                // Editing, navigation and digit keys pass through, and the text they produce is
                // checked afterwards in TextValueChanged.
                case Key.Back:
                case Key.Tab:
                case Key.End:
                case Key.Home:
                case Key.Left:
                case Key.Right:
                case Key.Delete:
                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                // C and V pass so clipboard shortcuts work. Plain letters they produce fail the
                // parse in TextValueChanged and are removed there.
                case Key.C:
                case Key.V:
                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                // OemMinus allows a sign to be typed, whereas Key.Subtract, the keypad minus, is
                // used above for decrementing.
                case Key.OemMinus:
                    break;
                // Any other key, including Enter and the remaining letters, never reaches the text
                // box.
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Up is enabled only while below MaximumValue and Down only while above MinimumValue, and
        /// both need the control enabled and not read-only. With range 0..10, a value of 0 gives Up
        /// true and Down false. The value and the read-only state are passed in because callers
        /// check a typed or raw value, or a state not yet visible through the property.
        /// </summary>
        private static void EnableButtonsUpAndDown(ValueModificator valueModificator, int newValue, bool readOnlyValue)
        {
            valueModificator.ButtonDownIsEnabled = valueModificator.IsEnabled && !readOnlyValue && newValue > valueModificator.MinimumValue;
            valueModificator.ButtonUpIsEnabled = valueModificator.IsEnabled && !readOnlyValue && newValue < valueModificator.MaximumValue;
        }

        /// <summary>
        /// Validates each edit of the text box while typing. It never changes Value, only the
        /// button flags, and leaves the commit to TextValueLostFocus or the step methods.
        /// </summary>
        private void TextValueChanged(object sender, TextChangedEventArgs e)
        {
            // Only the first change in the batch is inspected.
            TextChange textChange = e.Changes.FirstOrDefault();

            if (textChange == null)
            {
                return;
            }

            // Allow a minus sign to be typed in
            if (this.partTextBox.Text.Substring(textChange.Offset, textChange.AddedLength) == "-")
            {
                // A lone inserted "-" is accepted without parsing. Text like "1-2" can therefore
                // stay in the box until focus is lost, where it fails to parse and is replaced by
                // Value.
                return;
            }

			// An empty box is allowed so the user can clear it before typing; nothing is parsed
			// and the flags are left as they were.
			if (this.partTextBox.Text == string.Empty)
			{
				this.partTextBox.Text = string.Empty;
				return;
			}

			// Prevent overflow of value.
			int maxValueLength = int.MaxValue.ToString().Length;

            // int.MaxValue has 10 digits, so text longer than 10 characters is cut back by
            // removing the characters just added.
            if (this.partTextBox.Text.Length > maxValueLength)
            {
                this.partTextBox.Text = this.partTextBox.Text.Remove(textChange.Offset, textChange.AddedLength);
                return;
            }

            // Text that does not parse as an int, such as a letter or a digit string beyond int
            // range, loses the characters just added. That assignment raises this handler again
            // for the restored text.
            if (!int.TryParse(this.partTextBox.Text, out int textBoxValue))
            {
                this.partTextBox.Text = this.partTextBox.Text.Remove(textChange.Offset, textChange.AddedLength);
                return;
            }

            // The flags follow the typed number, so typing 10 with range 0..10 disables Up before
            // the value is committed.
            EnableButtonsUpAndDown(this, textBoxValue, this.IsReadOnly);

            // Puts the caret after the inserted characters.
            this.partTextBox.CaretIndex = textChange.Offset + textChange.AddedLength;
        }

        /// <summary>
        /// Commits the typed text to Value when the box loses focus, clamping it to the range
        /// explicitly. Text that fails to parse leaves Value unchanged.
        /// </summary>
        private void TextValueLostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus is a routed event, so only sources that are TextBoxes are handled.
            if (e.OriginalSource is TextBox textBox)
            {
                // Value in textBox should not overflow.
                if (int.TryParse(this.partTextBox.Text, out int textBoxValue))
                {
                    if (textBoxValue <= this.MaximumValue && textBoxValue >= this.MinimumValue)
                    {
                        this.Value = textBoxValue;
                    }
                    else if (textBoxValue > this.MaximumValue)
                    {
                        this.Value = this.MaximumValue;
                    }
                    else if (textBoxValue < this.MinimumValue)
                    {
                        this.Value = this.MinimumValue;
                    }
                }

                // Always resynchronises the text with Value, because assigning a Value equal to
                // the current one raises no change callback. With Value already 100 and
                // MaximumValue 100, typed "500" stores 100 unchanged, and only this line turns the
                // text back to "100". It also replaces empty or unparseable text with the current
                // number.
                if (textBox.Text != this.Value.ToString())
                {
                    textBox.Text = this.Value.ToString();
                }
            }
        }
    }
}
