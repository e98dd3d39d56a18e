/*
 * Adapts one time component, read and written through a getter and setter delegate pair, for
 * binding. Text formats the current value through the token and parses edited text back through
 * the token's spec, and IncrementCommand steps the value through the spec's Increment by an
 * integer delta. The owner must call OnTargetPropertyChanged when the underlying value changes
 * elsewhere, so bound text refreshes.
 */
using System;
using System.Globalization;
using log4net;
using System.Windows.Input;
using Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat;
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    internal class TimeComponentViewModelImp<T> : TimeComponentViewModel
    {
        private static readonly ILog Logger = LogManager.GetLogger(nameof(TimeComponentViewModelImp<T>));

        private readonly TimeFormatToken<T> token;

        public override ITimeFormatToken Token => token;

        public TimeComponentViewModelImp(TimeFormatToken<T> token, Func<T> valueGetter, Action<T> valueSetter)
        {
            this.token = token;
            this.valueGetter = valueGetter;
            this.valueSetter = valueSetter;
            IncrementCommand = new DelegateCommand<int>(OnIncrement);
        }

        private void OnIncrement(int delta) => Value = token.Spec.Increment(Value, delta);

        private T Value
        {
            get => valueGetter();
            set => valueSetter(value);
        }

        public override string Text
        {
            get => token.GetString(Value);

            set
            {
                try
                {
                    // ApplyValue gets the current value and the current UI culture's date and time
                    // format. If it throws, the setter is never reached, so the value stays as it
                    // was and the error is only logged.
                    Value = token.Spec.ApplyValue(Value, value, CultureInfo.CurrentUICulture.DateTimeFormat);
                }
                catch (Exception ex) when (!ex.IsCritical())
                {
                    Logger.Error($"Failed to set text value '{value}' for TimeComponentViewModel (Component is {token.Component}). Error details: {ex.Message}");
                }
            }
        }

        public override ICommand IncrementCommand { get; }

        private readonly Func<T> valueGetter;

        private readonly Action<T> valueSetter;

        internal override void OnTargetPropertyChanged() => RaisePropertyChanged(nameof(Text));
    }
}
